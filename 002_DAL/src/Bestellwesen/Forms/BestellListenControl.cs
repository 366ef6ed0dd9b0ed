using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Bestellwesen.Forms
{
	/// <summary>
	/// The purchase order lists printout (Bestellwesen.Listendruck); it comes with a later issue.
	/// </summary>
	public class BestellListenControl : ControlBaseFirmenDaten
	{
		public BestellListenControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Bestelllisten";
		}
	}
}
