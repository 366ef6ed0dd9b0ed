using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.ImportExport.Forms
{
	/// <summary>
	/// The data export screen (Daten.Export); it comes with a later issue.
	/// </summary>
	public class ExportControl : ControlBaseFirmenDaten
	{
		public ExportControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Export";
		}
	}
}
