namespace DAL.Auftrag.Reports
{
	/// <summary>
	/// The date an order or offer list is filtered, ordered and grouped by.
	/// </summary>
	public enum Sortierdatum { Angebotsdatum, Auftragsdatum, Lieferdatum }
}
