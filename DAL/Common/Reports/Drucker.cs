namespace DAL.Common.Reports
{
	/// <summary>
	/// The printers a company sets up, one per use; each keeps its own page settings.
	/// </summary>
	public enum Drucker { None, Laser, Auftragsbestätigung, Lieferschein, Rechnung, CopyToClipboard }
}
