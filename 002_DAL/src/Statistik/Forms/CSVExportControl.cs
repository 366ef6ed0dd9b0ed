using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Statistik.Forms
{
	/// <summary>
	/// The statistics CSV export screen (Statistik.Export); it comes with a later issue.
	/// </summary>
	public class CSVExportControl : ControlBaseFirmenDaten
	{
		public CSVExportControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Statistikexport";
		}
	}
}
