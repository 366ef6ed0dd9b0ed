using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The batch print screen (Angebote.Stapeldruck and Aufträge.Stapeldruck); it comes with a later issue.
	/// </summary>
	public class StapeldruckControl : ControlBaseFirmenDaten
	{
		public StapeldruckControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Stapeldruck";
		}
	}
}
