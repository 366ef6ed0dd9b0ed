using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The quotation lists printout (Angebote.Listendruck); it comes with a later issue.
	/// </summary>
	public class AngebotsListenControl : ControlBaseFirmenDaten
	{
		public AngebotsListenControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Angebotslisten";
		}
	}
}
