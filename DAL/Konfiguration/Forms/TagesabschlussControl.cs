using System;
using DAL.Firmendaten;
using DAL.Konstante;

namespace DAL.Konfiguration.Forms
{
	/// <summary>
	/// The day-end closing settings (Stammdaten.Konfiguration.Programmeinstellungen.Tagesabschluss):
	/// which of its steps the daily closing takes.
	/// </summary>
	public class TagesabschlussControl : ProjektschalterControl
	{
		public TagesabschlussControl(FirmenDaten fd) : base(fd, "Tagesabschluss",
			new ProjektschalterID[] { ProjektschalterID.Tagesabschluss_Rechnungsjournal, ProjektschalterID.Tagesabschluss_FIBU_Export },
			new string[] { "Rechnungsjournal drucken", "FIBU-Export schreiben" })
		{
		}
	}
}
