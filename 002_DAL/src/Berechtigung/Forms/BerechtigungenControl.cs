using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Berechtigung.Forms
{
	/// <summary>
	/// The permissions screen (Stammdaten.Konfiguration.Berechtigungen); it comes with a later issue.
	/// </summary>
	public class BerechtigungenControl : ControlBaseFirmenDaten
	{
		public BerechtigungenControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Berechtigungen";
		}
	}
}
