namespace DAL.Konstante
{
	/// <summary>
	/// The program features a company can switch on (constants of the kind Projektschalter, by
	/// number). The values are stored, so they must not change.
	/// </summary>
	public enum ProjektschalterID
	{
		Auftragsbearbeitung_erweitert = 1,
		RechnungsadresseAufFormular = 2,
		ListePreisangaben = 3,
		/// <summary> The daily closing prints the day's invoice journal </summary>
		Tagesabschluss_Rechnungsjournal = 4,
		/// <summary> The daily closing writes the FIBU export files </summary>
		Tagesabschluss_FIBU_Export = 5
	}
}
