using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Konfiguration.Forms
{
	/// <summary>
	/// The document printing settings (Stammdaten.Konfiguration.Programmeinstellungen.Belegdruck); it comes with a later issue.
	/// </summary>
	public class Belegdruck : ControlBaseFirmenDaten
	{
		public Belegdruck(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Belegdruck";
		}
	}
}
