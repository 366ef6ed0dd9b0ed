using System;
using System.Windows.Forms;
using DAL.Common.Reports;

namespace DAL.Common.Forms
{
	/// <summary>
	/// The print-preview window of a report.
	/// </summary>
	public class MLReportPreview
	{
		public static void Show(MLReport Report)
		{
			PrintPreviewDialog dlg = new PrintPreviewDialog();
			dlg.Document = Report;
			dlg.WindowState = FormWindowState.Maximized;
			dlg.ShowDialog();
		}
	}
}
