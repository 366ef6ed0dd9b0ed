using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Auftragsbearbeitung
{
	/// <summary>
	/// The open items screen (Aufträge.OffenePosten); it comes with a later issue.
	/// </summary>
	public class OffenePostenControl : ControlBaseFirmenDaten
	{
		public OffenePostenControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Offene Posten";
		}
	}
}
