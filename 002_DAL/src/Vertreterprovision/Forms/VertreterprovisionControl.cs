using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Vertreterprovision.Forms
{
	/// <summary>
	/// The sales agent commissions screen (Stammdaten.Vertreterprovisionen); it comes with a later issue.
	/// </summary>
	public class VertreterprovisionControl : ControlBaseFirmenDaten
	{
		public VertreterprovisionControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Vertreterprovisionen";
		}
	}
}
