using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Konfiguration.Forms
{
	/// <summary>
	/// The day-end closing settings (Stammdaten.Konfiguration.Programmeinstellungen.Tagesabschluss); it comes with a later issue.
	/// </summary>
	public class TagesabschlussControl : ControlBaseFirmenDaten
	{
		public TagesabschlussControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Tagesabschluss";
		}
	}
}
