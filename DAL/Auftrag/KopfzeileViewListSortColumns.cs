namespace DAL.Auftrag
{
	/// <summary>
	/// Summary description for KopfzeileViewListSortColumns.
	/// </summary>
	public enum KopfzeileViewListSortColumns
	{
		/// <summary>
		/// Members follow the default numbering starting at 0, so reordering them changes any
		/// stored or mapped value.
		/// </summary>
		Verwaltungsnummer, 
		Kundennummer,
		Auftragsart,
		Zuname, 
		Vorname, 
		Auftragsdatum, 
		Status, 
		Lieferdatum,
		Auftragswert, 
		Rechnungsnummer}
}
