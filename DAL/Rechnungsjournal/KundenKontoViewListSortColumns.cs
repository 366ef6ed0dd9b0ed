namespace DAL.Rechnungsjournal
{
	/// <summary>
	/// Spaltenbezeichner für die Kundenkontoliste des Rechnungsjournal.
	/// </summary>
	public enum KundenKontoViewListSortColumns { Konto }
}
