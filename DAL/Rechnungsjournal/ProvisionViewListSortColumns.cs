namespace DAL.Rechnungsjournal
{
	/// <summary>
	/// Sortierspalten der Provisionsliste
	/// </summary>
	public enum ProvisionViewListSortColumns { Vertreter }
}
