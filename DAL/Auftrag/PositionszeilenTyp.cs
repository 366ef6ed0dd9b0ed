namespace DAL.Auftrag
{
	/// <summary>
	/// type of a position
	/// </summary>
	public enum PositionszeilenTyp { Artikelposition = 0, Textbausteinposition = 1,  Textposition = 2 }
}
