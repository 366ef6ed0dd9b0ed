using System;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Statistik.Reports;

namespace DAL.Statistik.Forms
{
	/// <summary>
	/// The statistics export (Statistik.Export): the customer statistics of the restrictions the
	/// customer statistics screen takes, written to a CSV file, one line per line the report
	/// prints (without its sums), below a line of its column headers.
	/// </summary>
	public class CSVExportControl : Kundenstatistik
	{
		private CSVDateiControl Datei;

		/// <summary> The restrictions of the customer statistics, without its print commands </summary>
		public CSVExportControl(FirmenDaten fd) : base()
		{
			_FirmenDaten = fd;
			HeaderText = "Statistikexport";
			Datei = new CSVDateiControl();
			Datei.Location = new System.Drawing.Point(0, 304);
			Controls.Add(Datei);
			AddMenuItem("Exportieren", new EventHandler(Exportieren_Click), Shortcut.None);
		}

		private void Exportieren_Click(object sender, EventArgs e)
		{
			ReportRestrictions rs;
			try
			{
				rs = PrepareRestrictions();
			}
			catch(FormatException)
			{
				MessageBox.Show("Bitte in die Nummernfelder nur Zahlen eingeben.", HeaderText);
				return;
			}
			KundenStatistikZeilen ks = new KundenStatistikZeilen(_FirmenDaten, rs);
			Datei.Schreiben(ks.Kopfzeile, ks.Zeilen(), HeaderText);
		}
	}
}
