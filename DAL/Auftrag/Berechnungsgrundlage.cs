namespace DAL.Auftrag
{
	/// <summary>
	/// Summary description for Berechnungsgrundlage.
	/// </summary>
	public enum Berechnungsgrundlage { Bestellmenge, Liefermenge }
}
