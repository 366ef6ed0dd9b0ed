namespace DAL.Rechnungsjournal
{
	/// <summary>
	/// Typen der Rechnungsjournale: Das tägliche Rechnungsjournal und das Gesamtrechnungsjournal.
	/// </summary>
	public enum RechnungsjournalVariante { Täglich = 0, Alle = 1 }
}
