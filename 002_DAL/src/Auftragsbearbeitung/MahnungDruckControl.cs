using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Auftragsbearbeitung
{
	/// <summary>
	/// The dunning letter printout (Aufträge.Mahnungsdruck); it comes with a later issue.
	/// </summary>
	public class MahnungDruckControl : ControlBaseFirmenDaten
	{
		public MahnungDruckControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Mahnungsdruck";
		}
	}
}
