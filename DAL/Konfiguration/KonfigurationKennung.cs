namespace DAL.Konfiguration
{
	/// <summary>
	/// The settings of a kind of document; each value is that of its Belegart.
	/// </summary>
	public enum KonfigurationKennung
	{
		Auftragsbestätigung = Belegart.Auftragsbestätigung,
		Lieferschein = Belegart.Lieferschein,
		Rechnung = Belegart.Rechnung,
		Angebot = Belegart.Angebot,
		Bestellung = Belegart.Bestellung,
		Gutschrift = Belegart.Gutschrift
	}
}
