namespace DAL.Konfiguration
{
	/// <summary>
	/// Kind of a document. The values are stored (number ranges, form texts, document settings),
	/// so they must not change.
	/// </summary>
	public enum Belegart
	{
		Auftrag = 1,
		Auftragsbestätigung = 2,
		Lieferschein = 3,
		Rechnung = 4,
		Rechnungsnachweis = 5,
		Materialerfassung = 6,
		Angebot = 7,
		Bestellung = 8,
		Gutschrift = 9
	}
}
