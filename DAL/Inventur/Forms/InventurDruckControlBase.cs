using System;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Common.Reports;
using DAL.Firmendaten;

namespace DAL.Inventur.Forms
{
	/// <summary>
	/// The shape of the two stocktaking printouts: a line that says what is printed, print (F8)
	/// and preview (F9) of the report the screen makes (Bericht).
	/// </summary>
	public class InventurDruckControlBase : ControlBaseFirmenDaten, ControlPrint
	{
		public InventurDruckControlBase(FirmenDaten fd, string HeaderText, string Beschreibung) : base(fd)
		{
			this.HeaderText = HeaderText;
			Label l = new Label();
			l.Text = Beschreibung;
			l.Location = new System.Drawing.Point(8, 11);
			l.AutoSize = true;
			Controls.Add(l);
			AddMenuItem("Drucken", new EventHandler(Print), Shortcut.F8);
			AddMenuItem("Vorschau", new EventHandler(PrintPreview), Shortcut.F9);
		}

		/// <summary> The report to print; null if there is nothing to print, the user told so </summary>
		protected virtual MLReport Bericht()
		{
			return null;
		}

		public void Print(object sender, EventArgs e)
		{
			MLReport r = Bericht();
			if(r != null)
				r.PrintToPrinter(1);
		}

		public void PrintPreview(object sender, EventArgs e)
		{
			MLReport r = Bericht();
			if(r != null)
				MLReportPreview.Show(r);
		}
	}
}
