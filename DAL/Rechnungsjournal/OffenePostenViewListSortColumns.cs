namespace DAL.Rechnungsjournal
{
	/// <summary>
	/// Spaltenbezeichner für die Offene-Posten-Liste des Rechnungsjournal.
	/// </summary>
	public enum OffenePostenViewListSortColumns { Konto }
}
