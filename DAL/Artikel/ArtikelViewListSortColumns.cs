namespace DAL.Artikel
{
	/// <summary>
	/// Columns an article list is sorted by.
	/// </summary>
	public enum ArtikelViewListSortColumns { Nummer, MatchCode, Bezeichnung, ArtikelgruppeView }
}
