namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The masks of the document editing screen: the positions of the header (Maske1), the header
	/// itself (Maske2), and the choice of customer and header (Maske3).
	/// </summary>
	public enum AuftragMaske
	{
		Maske1,
		Maske2,
		Maske3
	}
}
