using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Konfiguration.Forms
{
	/// <summary>
	/// The document numbers settings (Stammdaten.Konfiguration.Programmeinstellungen.Belegnummern); it comes with a later issue.
	/// </summary>
	public class Belegnummern : ControlBaseFirmenDaten
	{
		public Belegnummern(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Belegnummern";
		}
	}
}
