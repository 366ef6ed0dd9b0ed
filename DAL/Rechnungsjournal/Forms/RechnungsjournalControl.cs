/*
 * Shows an invoice journal as a Windows Forms control with a "von"/"bis" invoice-number range and
 * a "Täglich"/"Alle" variant list, and offers delete (F7), print (F8) and preview (F9).
 * InitViewLists fills both number boxes with lookup lists for the whole number range in the chosen
 * variant, and runs again whenever the variant changes. SelectedRechnungen parses the range,
 * queries the journal for the variant and sorts the result by invoice number. Print and
 * PrintPreview each build a report from that list, and Print then stamps a print status on the
 * same rows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Common.Reports;
using DAL.Stammdaten;
using DAL.Firmendaten;
using DAL.Auftrag;
using DAL.Auftrag.Forms;
using DAL.Rechnungsjournal.Reports;
using Teslab.AutoScalePanel;

namespace DAL.Rechnungsjournal.Forms
{
	/// <summary>
	/// The parameterless constructor passes null to the base and only builds the layout, with no
	/// menu items, search columns or variant handler.
	/// </summary>
	public class RechnungsjournalControl: ControlBaseFirmenDaten, ControlPrint
	{
		private Teslab.AutoScalePanel.AutoScalePanel Panel;
        private System.Windows.Forms.Label LabelVonAuftragsnummer;
        private System.Windows.Forms.Label LabelBisAuftragsnummer;
        private System.Windows.Forms.Label Variante;
        private DAL.Auftrag.Forms.TextBoxRechnungsJournalKopfzeile TextBoxVonRechnungsnummer;
        private DAL.Auftrag.Forms.TextBoxRechnungsJournalKopfzeile TextBoxBisRechnungsnummer;
		private System.Windows.Forms.ComboBox ComboBoxVariante;

		public RechnungsjournalControl() : base(null)
		{
			InitializeComponent();
		}

		public RechnungsjournalControl(FirmenDaten fd): base(fd)
		{
			InitializeComponent();
			// Both boxes look up entries by invoice number.
			TextBoxVonRechnungsnummer.SearchColumn = RechnungsjournalViewListSortColumns.Rechnungsnummer;
			TextBoxBisRechnungsnummer.SearchColumn = RechnungsjournalViewListSortColumns.Rechnungsnummer;
			AddMenuItem("Löschen", new EventHandler(Delete), Shortcut.F7);
			AddMenuItem("Drucken", new EventHandler(Print), Shortcut.F8);
			AddMenuItem("Vorschau", new EventHandler(PrintPreview), Shortcut.F9);
			// This is set before the handler below is attached, so the initial selection does not
			// call InitViewLists.
			ComboBoxVariante.SelectedIndex = 0;
			ComboBoxVariante.SelectedIndexChanged += new EventHandler(ComboBoxVariante_SelectedIndexChanged);
		}

		override public void InitViewLists()
		{
			// This skips the database query while the control is hosted in the designer.
			if (DesignMode)
				return;
			// this is a very dirty, quick, boring way.
			// self-adjusting to actual strings
			String strItem = (String)ComboBoxVariante.SelectedItem;
			// Both branches below overwrite this starting value.
			RechnungsjournalVariante rechnungsjournalVariante = RechnungsjournalVariante.Täglich;
			// The variant is read from the item text: only text starting with "a" or "A" selects
			// Alle, and everything else, "Täglich" included, falls back to Täglich.
			if ( strItem != "" && strItem.Substring(0, 1).ToLower() == "a" )
				rechnungsjournalVariante = RechnungsjournalVariante.Alle;
			else
				rechnungsjournalVariante = RechnungsjournalVariante.Täglich;
			// The lookup lists cover 0 to 9999999 whatever range is typed. Each box gets its own
			// list from a separate call.
			TextBoxVonRechnungsnummer.KopfzeileViewList = _FirmenDaten.RechnungsjournalViewList( 0, 9999999, rechnungsjournalVariante );
			TextBoxBisRechnungsnummer.KopfzeileViewList = _FirmenDaten.RechnungsjournalViewList( 0, 9999999, rechnungsjournalVariante );
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
			this.Panel = new Teslab.AutoScalePanel.AutoScalePanel();
			this.ComboBoxVariante = new System.Windows.Forms.ComboBox();
			this.LabelVonAuftragsnummer = new System.Windows.Forms.Label();
			this.Variante = new System.Windows.Forms.Label();
			this.LabelBisAuftragsnummer = new System.Windows.Forms.Label();
			this.TextBoxVonRechnungsnummer = new DAL.Auftrag.Forms.TextBoxRechnungsJournalKopfzeile();
			this.TextBoxBisRechnungsnummer = new DAL.Auftrag.Forms.TextBoxRechnungsJournalKopfzeile();
			this.Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// Panel
			// 
			this.Panel.Controls.AddRange(new System.Windows.Forms.Control[] {
																				this.ComboBoxVariante,
																				this.LabelVonAuftragsnummer,
																				this.Variante,
																				this.LabelBisAuftragsnummer,
																				this.TextBoxVonRechnungsnummer,
																				this.TextBoxBisRechnungsnummer});
			this.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Panel.Name = "Panel";
			this.Panel.Size = new System.Drawing.Size(528, 72);
			this.Panel.TabIndex = 0;
			// 
			// ComboBoxVariante
			// 
			this.ComboBoxVariante.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxVariante.Items.AddRange(new object[] {
															  "Täglich",
															  "Alle"});
			this.ComboBoxVariante.Location = new System.Drawing.Point(208, 40);
			this.ComboBoxVariante.Name = "ComboBoxVariante";
			this.ComboBoxVariante.Size = new System.Drawing.Size(312, 24);
			this.ComboBoxVariante.TabIndex = 21;
			// 
			// LabelVonAuftragsnummer
			// 
			this.LabelVonAuftragsnummer.Location = new System.Drawing.Point(8, 8);
			this.LabelVonAuftragsnummer.Name = "LabelVonAuftragsnummer";
			this.LabelVonAuftragsnummer.Size = new System.Drawing.Size(200, 23);
			this.LabelVonAuftragsnummer.TabIndex = 0;
			this.LabelVonAuftragsnummer.Text = "Von Rechnungsnummer";
			// 
			// Variante
			// 
			this.Variante.Location = new System.Drawing.Point(8, 40);
			this.Variante.Name = "Variante";
			this.Variante.Size = new System.Drawing.Size(200, 23);
			this.Variante.TabIndex = 0;
			this.Variante.Text = "Variante";
			// 
			// LabelBisAuftragsnummer
			// 
			this.LabelBisAuftragsnummer.Location = new System.Drawing.Point(360, 8);
			this.LabelBisAuftragsnummer.Name = "LabelBisAuftragsnummer";
			this.LabelBisAuftragsnummer.Size = new System.Drawing.Size(48, 23);
			this.LabelBisAuftragsnummer.TabIndex = 0;
			this.LabelBisAuftragsnummer.Text = "bis";
			// 
			// TextBoxVonRechnungsnummer
			// 
			this.TextBoxVonRechnungsnummer.KopfzeileItemView = null;
			this.TextBoxVonRechnungsnummer.Location = new System.Drawing.Point(208, 8);
			this.TextBoxVonRechnungsnummer.MaxLength = 6;
			this.TextBoxVonRechnungsnummer.Name = "TextBoxVonRechnungsnummer";
			this.TextBoxVonRechnungsnummer.Size = new System.Drawing.Size(128, 22);
			this.TextBoxVonRechnungsnummer.TabIndex = 2;
			this.TextBoxVonRechnungsnummer.Text = "0";
			this.TextBoxVonRechnungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxVonRechnungsnummer.Rechnungsnummer = 0;
			// 
			// TextBoxBisRechnungsnummer
			// 
			this.TextBoxBisRechnungsnummer.KopfzeileItemView = null;
			this.TextBoxBisRechnungsnummer.Location = new System.Drawing.Point(416, 8);
			this.TextBoxBisRechnungsnummer.MaxLength = 6;
			this.TextBoxBisRechnungsnummer.Name = "TextBoxBisRechnungsnummer";
			this.TextBoxBisRechnungsnummer.TabIndex = 3;
			this.TextBoxBisRechnungsnummer.Text = "999999";
			this.TextBoxBisRechnungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxBisRechnungsnummer.Rechnungsnummer = 999999;
			// 
			// RechnungsjournalControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.Panel});
			this.HeaderText = "Rechnungsjournal";
			this.Name = "RechnungsjournalControl";
			this.Size = new System.Drawing.Size(528, 72);
			this.Panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Printing
		#region ControlPrint Members

		/// <summary>
		/// Printing sends the report first, and only then sets the status: 'T' for index 0
		/// ("Täglich") and 'A' otherwise. If PrintToPrinter throws, no status is set.
		/// </summary>
		public void Print(object sender, System.EventArgs e)
		{
			// The list printed is the list whose status gets set.
			RechnungsjournalViewList Rechnungen = SelectedRechnungen;
			DAL.Rechnungsjournal.Reports.Rechnungsjournal rechnungsjournal = new DAL.Rechnungsjournal.Reports.Rechnungsjournal(_FirmenDaten, Rechnungen);
			rechnungsjournal.PrintToPrinter(1);
			// set print status
			if ( ComboBoxVariante.SelectedIndex == 0 )
				DAL.Rechnungsjournal.Reports.Rechnungsjournal.SetJournalEintragStatus( _FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, Rechnungen, 'T' );
			else
				DAL.Rechnungsjournal.Reports.Rechnungsjournal.SetJournalEintragStatus( _FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, Rechnungen, 'A' );
		}

		/// <summary>
		/// Preview runs its own query and sets no status, so it can be repeated without marking
		/// journal entries.
		/// </summary>
		public void PrintPreview(object sender, System.EventArgs e)
		{
			DAL.Rechnungsjournal.Reports.Rechnungsjournal rechnungsjournal = new DAL.Rechnungsjournal.Reports.Rechnungsjournal(_FirmenDaten, SelectedRechnungen);
            MLReportPreview.Show(rechnungsjournal);
		}

		#endregion

		#endregion

		#region Deleting
		
		/// <summary>
		/// Delete ignores the typed range and the variant. Which rows count as printed is decided
		/// entirely by DeletePrintedRechnungen.
		/// </summary>
		private void Delete(object sender, EventArgs e)
		{
			DAL.Rechnungsjournal.Reports.Rechnungsjournal.DeletePrintedRechnungen( _FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen );
		}

		#endregion

		private RechnungsjournalViewList SelectedRechnungen
		{
			get
			{ // Bisher gefundene Rechnungen werden nach Rechnungsnummer sortiert übergeben
				// If either box fails to parse, a message says so and the catch leaves that value and
				// any later one at 0. A bad "Von" gives a range of 0 to 0, and a bad "Bis" gives an end of 0.
				int StartRechnungsnummer = 0, EndeRechnungsnummer = 0;
				// After the message the query still runs with the fallback values, so a typing
				// error yields a list for that range rather than stopping. For example, "100" and
				// "abc" query 100 to 0.
				try
				{
					StartRechnungsnummer = int.Parse(TextBoxVonRechnungsnummer.Text);
					EndeRechnungsnummer = int.Parse(TextBoxBisRechnungsnummer.Text);
				} 
				catch(Exception)
				{
					MessageBox.Show("Bitte die Rechnungsnummern als Zahlen eingeben.", HeaderText);
				}
				RechnungsjournalViewList RechnungsInfo;
				// The variant is chosen here by index, while InitViewLists chooses it by item
				// text. Reordering or renaming the items must keep both in step.
				if ( ComboBoxVariante.SelectedIndex == 0 )
					RechnungsInfo = _FirmenDaten.RechnungsjournalViewList( StartRechnungsnummer, EndeRechnungsnummer, RechnungsjournalVariante.Täglich );
				else
					RechnungsInfo = _FirmenDaten.RechnungsjournalViewList( StartRechnungsnummer, EndeRechnungsnummer, RechnungsjournalVariante.Alle );
				// Each read runs a new query.
				RechnungsInfo.SortColumn = RechnungsjournalViewListSortColumns.Rechnungsnummer;
				return RechnungsInfo;
			}
		}

        /// <summary>
        /// A changed variant reloads the lookup lists of both number boxes.
        /// </summary>
        private void ComboBoxVariante_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            InitViewLists();
        }
	}
}
