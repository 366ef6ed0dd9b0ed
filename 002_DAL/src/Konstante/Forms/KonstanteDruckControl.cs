using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Konstante.Forms
{
	/// <summary>
	/// The constants list printout (Stammdaten.Druck.Konstantenliste); it comes with a later issue.
	/// </summary>
	public class KonstanteDruckControl : ControlBaseFirmenDaten
	{
		public KonstanteDruckControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Konstantenliste";
		}
	}
}
