namespace DAL.Lagerbuchhaltung
{
	/// <summary>
	/// Summary description for StücklängenViewListSortColumns.
	/// </summary>
	public enum StücklängenViewListSortColumns {  Artikelnummer, Nummer, Bezeichnung, Artikelbezeichnung, Gewicht, Gesamtmenge }
}
