using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Konfiguration.Forms
{
	/// <summary>
	/// The order processing settings (Stammdaten.Konfiguration.Programmeinstellungen.Auftragsbearbeitung); it comes with a later issue.
	/// </summary>
	public class Auftragsbearbeitung : ControlBaseFirmenDaten
	{
		public Auftragsbearbeitung(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Auftragsbearbeitung";
		}
	}
}
