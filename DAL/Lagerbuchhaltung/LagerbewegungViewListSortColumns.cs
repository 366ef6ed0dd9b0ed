namespace DAL.Lagerbuchhaltung
{
	/// <summary>
	/// Summary description for LagerbewegungViewListSortColumns.
	/// </summary>
	public enum LagerbewegungViewListSortColumns { Artikelnummer, Datum }
}
