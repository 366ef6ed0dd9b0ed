namespace DAL.Konfiguration
{
	/// <summary>
	/// Switches of a document's settings; each is a boolean column of the settings table.
	/// </summary>
	public enum BelegKonfigId { AuftragsnummerJN, AuftragsdatumJN, BestelldatumJN, LieferdatumJN, FirmenLogoDrucken, KundennummerDrucken,
		Auftragsbearbeitung_Faktura_FIBU_Lieferscheinkonfiguration_BelegkopieMit, Auftragsbearbeitung_Faktura_FIBU_RechnungMitEUBeschreibung }
}
