/*
 * Lets the user pick a period and then print or preview the commission statement for it. The
 * constructor lays out two date pickers and adds the menu items Drucken (F8) and Vorschau (F9).
 * Both handlers go through Abrechnung, which checks the period, asks _FirmenDaten for the
 * commissions and builds the report. When Abrechnung returns null, the user has already seen a
 * message and the handler does nothing more.
 */
using System;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Rechnungsjournal.Reports;

namespace DAL.Rechnungsjournal.Forms
{
	/// <summary>
	/// The commission statement (Statistik.Provisionsabrechnung): prints per sales rep the
	/// commissions of the invoices dated in the period chosen, with his total.
	/// </summary>
	public class ProvisionsabrechnungControl : ControlBaseFirmenDaten, ControlPrint
	{
		private readonly DateTimePicker DateTimePickerVon = new DateTimePicker();
		private readonly DateTimePicker DateTimePickerBis = new DateTimePicker();

		public ProvisionsabrechnungControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Provisionsabrechnung";
			Label l = new Label();
			l.Text = "Rechnungen vom";
			l.Location = new System.Drawing.Point(8, 11);
			Label lBis = new Label();
			lBis.Text = "bis";
			lBis.Location = new System.Drawing.Point(280, 11);
			lBis.Width = 30;
			DateTimePickerVon.Location = new System.Drawing.Point(110, 8);
			DateTimePickerBis.Location = new System.Drawing.Point(312, 8);
			DateTimePickerVon.Width = DateTimePickerBis.Width = 160;
			DateTimePickerVon.Format = DateTimePickerBis.Format = DateTimePickerFormat.Short;
			// The default period runs from the first of the current month to today. For example,
			// on the 17th it covers the 1st to the 17th.
			DateTimePickerVon.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			DateTimePickerBis.Value = DateTime.Today;
			Controls.Add(l);
			Controls.Add(DateTimePickerVon);
			Controls.Add(lBis);
			Controls.Add(DateTimePickerBis);

			AddMenuItem("Drucken", new EventHandler(Print), Shortcut.F8);
			AddMenuItem("Vorschau", new EventHandler(PrintPreview), Shortcut.F9);
		}

		/// <summary> The statement of the period chosen; null, with a message, when the period is reversed or has no commission </summary>
		private Provisionsabrechnung Abrechnung()
		{
			// Date drops any time of day, so a one-day period with Von equal to Bis is accepted
			// and compared as whole days.
			DateTime Von = DateTimePickerVon.Value.Date, Bis = DateTimePickerBis.Value.Date;
			if(Von > Bis)
			{
				MessageBox.Show("Das Datum \"vom\" liegt nach dem Datum \"bis\".", HeaderText);
				return null;
			}
			// The same Von and Bis are passed on to the report, which prints them in its heading.
			ProvisionViewList Provisionen = _FirmenDaten.Provisionen(Von, Bis);
			if(Provisionen.Count == 0)
			{
				MessageBox.Show("Vom " + Von.ToShortDateString() + " bis " + Bis.ToShortDateString() + " ist keine Provision angefallen.", HeaderText);
				return null;
			}
			return new Provisionsabrechnung(Provisionen, Von, Bis);
		}

		public void Print(object sender, EventArgs e)
		{
			Provisionsabrechnung p = Abrechnung();
			// Null means the period was refused or had no commission, and the message has already
			// been shown.
			if(p != null)
				p.PrintToPrinter(1);
		}

		public void PrintPreview(object sender, EventArgs e)
		{
			Provisionsabrechnung p = Abrechnung();
			if(p != null)
				MLReportPreview.Show(p);
		}
	}
}
