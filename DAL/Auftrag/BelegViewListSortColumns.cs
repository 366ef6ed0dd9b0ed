namespace DAL.Auftrag
{
	/// <summary>
	/// Summary description for BelegViewListSortColumns.
	/// </summary>
	public enum BelegViewListSortColumns { Verwaltungsnummer, Belegnummer, Belegdatum, Anschrift }
}
