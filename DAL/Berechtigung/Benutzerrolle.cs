namespace DAL.Berechtigung
{
	/// <summary>
	/// What a user may do in a company. The values are stored in the table berechtigungen, so
	/// they must not change.
	/// </summary>
	public enum Benutzerrolle
	{
		Sachbearbeiter = 0,
		Anwender = 1,
		Geschäftsführer = 2,
		Adminstrator = 3
	}
}
