using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.ImportExport.Forms
{
	/// <summary>
	/// The mail merge file export screen (Daten.ExportSerienbriefdatei); it comes with a later issue.
	/// </summary>
	public class ExportSerienbriefControl : ControlBaseFirmenDaten
	{
		public ExportSerienbriefControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Serienbriefdatei";
		}
	}
}
