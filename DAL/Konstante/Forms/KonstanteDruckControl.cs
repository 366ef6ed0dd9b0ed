/*
 * A screen with a short note and two menu items. Both build a new Konstantenliste for the company:
 * one sends it straight to the printer and the other opens it in the preview. Each call builds a
 * fresh report, so constants saved in the meantime are included.
 */
using System;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Konstante.Reports;

namespace DAL.Konstante.Forms
{
	/// <summary>
	/// The constants list printout (Stammdaten.Druck.Konstantenliste): every constant of the company.
	/// </summary>
	public class KonstanteDruckControl : ControlBaseFirmenDaten, ControlPrint
	{
		public KonstanteDruckControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Konstantenliste";
			Label l = new Label();
			l.Text = "Druckt alle Konstanten der Firma, nach Art und Nummer.";
			l.Location = new System.Drawing.Point(8, 11);
			l.AutoSize = true;
			Controls.Add(l);
			AddMenuItem("Drucken", new EventHandler(Print), Shortcut.F8);
			AddMenuItem("Vorschau", new EventHandler(PrintPreview), Shortcut.F9);
		}

		public void Print(object sender, EventArgs e)
		{
			new Konstantenliste(_FirmenDaten).PrintToPrinter(1);
		}

		public void PrintPreview(object sender, EventArgs e)
		{
			MLReportPreview.Show(new Konstantenliste(_FirmenDaten));
		}
	}
}
