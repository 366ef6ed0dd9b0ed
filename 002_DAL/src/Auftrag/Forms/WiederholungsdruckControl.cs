using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The reprint screen (Angebote.Wiederholungsdruck, Aufträge.Wiederholungsdruck and Bestellwesen.Wiederholungsdruck); it comes with a later issue.
	/// </summary>
	public class WiederholungsdruckControl : ControlBaseFirmenDaten
	{
		public WiederholungsdruckControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Wiederholungsdruck";
		}
	}
}
