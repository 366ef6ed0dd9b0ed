using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Bestellwesen.Forms
{
	/// <summary>
	/// The order proposal screen (Bestellwesen.Bestellvorschlag); it comes with a later issue.
	/// </summary>
	public class BestellvorschlagControl : ControlBaseFirmenDaten
	{
		public BestellvorschlagControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Bestellvorschlag";
		}
	}
}
