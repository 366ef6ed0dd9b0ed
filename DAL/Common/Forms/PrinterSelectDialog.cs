/*
 * Builds one row per Drucker, a label and a drop-down of the installed printers with the company's
 * stored printer preselected. On OK each chosen name is stored for the company; Abbrechen closes
 * without storing.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DAL.Common.Reports;

namespace DAL.Common.Forms
{
	/// <summary>
	/// Chooses the printer of each Drucker of a company; OK keeps the choice.
	/// </summary>
	public class PrinterSelectDialog : Form
	{
		private readonly string Firmenbezeichnung;
		/// <summary>
		/// Rows follow this order, so ComboBoxDrucker[i] belongs to Druckerliste[i].
		/// </summary>
		private readonly Drucker[] Druckerliste = { Drucker.Laser, Drucker.Auftragsbestätigung, Drucker.Lieferschein, Drucker.Rechnung };
		private ComboBox[] ComboBoxDrucker;

		public PrinterSelectDialog(string Firmenbezeichnung)
		{
			this.Firmenbezeichnung = Firmenbezeichnung;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			ComboBoxDrucker = new ComboBox[Druckerliste.Length];
			for(int i = 0; i < Druckerliste.Length; i++)
			{
				Label l = new Label();
				l.Location = new Point(8, 12 + i * 28);
				l.Size = new Size(130, 21);
				l.Text = Druckerliste[i].ToString();
				ComboBox cb = new ComboBox();
				cb.DropDownStyle = ComboBoxStyle.DropDownList;
				cb.Location = new Point(140, 8 + i * 28);
				cb.Size = new Size(240, 21);
				foreach(string Drucker in PrinterSettings.InstalledPrinters)
					cb.Items.Add(Drucker);
				cb.SelectedItem = StorablePageSettings.GetDefaultSettings(Firmenbezeichnung, Druckerliste[i]).PrinterSettings.PrinterName;
				ComboBoxDrucker[i] = cb;
				this.Controls.Add(l);
				this.Controls.Add(cb);
			}
			Button ok = new Button();
			ok.Text = "OK";
			ok.Location = new Point(224, 16 + Druckerliste.Length * 28);
			ok.Click += new EventHandler(OK_Click);
			Button abbrechen = new Button();
			abbrechen.Text = "Abbrechen";
			abbrechen.DialogResult = DialogResult.Cancel;
			abbrechen.Location = new Point(305, 16 + Druckerliste.Length * 28);
			this.Controls.Add(ok);
			this.Controls.Add(abbrechen);
			this.AcceptButton = ok;
			this.CancelButton = abbrechen;
			this.ClientSize = new Size(392, 48 + Druckerliste.Length * 28);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Drucker - " + Firmenbezeichnung;
			this.ResumeLayout(false);
		}

		private void OK_Click(object sender, EventArgs e)
		{
			// Rows left without a selection keep their stored printer.
			for(int i = 0; i < Druckerliste.Length; i++)
				if(ComboBoxDrucker[i].SelectedItem != null)
					StorablePageSettings.SetPrinterName(Firmenbezeichnung, Druckerliste[i], (string)ComboBoxDrucker[i].SelectedItem);
			DialogResult = DialogResult.OK;
		}
	}
}
