/*
 * Lists three sort keys for an invoice journal list: number, date and customer number.
 */
namespace DAL.Rechnungsjournal
{
	/// <summary>
	/// Members take the default values 0, 1 and 2 in declaration order.
	/// </summary>
	public enum RechnungsjournalViewListSortColumns { Rechnungsnummer, Rechnungsdatum, Kundennummer }
}
