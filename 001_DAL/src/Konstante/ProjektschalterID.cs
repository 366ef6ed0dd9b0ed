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
		ListePreisangaben = 3
	}
}
