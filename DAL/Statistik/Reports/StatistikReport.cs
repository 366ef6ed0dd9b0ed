using System;
using DAL.Common.Reports;

namespace DAL.Statistik.Reports
{
	/// <summary>
	/// Base of the statistics reports, printed on the company's laser printer.
	/// </summary>
	public class StatistikReport : MLReport
	{
		protected StatistikReport(DAL.Firmendaten.FirmenDaten fd) : base(Drucker.Laser)
		{
		}
	}
}
