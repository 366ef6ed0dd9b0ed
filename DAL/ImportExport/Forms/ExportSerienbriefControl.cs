using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using DAL.Common.DBAL;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Kontakt.Forms;

namespace DAL.ImportExport.Forms
{
	/// <summary>
	/// The mail merge file export (Daten.ExportSerienbriefdatei): the addresses of the contacts
	/// ticked in the list of the company's customers, suppliers or all contacts, written to a
	/// CSV file that a word processor takes as the data source of a mail merge: a line of the
	/// field names, then one line per contact.
	/// </summary>
	public class ExportSerienbriefControl : ControlBaseFirmenDaten
	{
		/// <summary> The columns of $ADRESSEN$ written, in this order and under these names </summary>
		private static readonly string[] Felder = {
			"Nummer", "Anrede", "Vorname", "Zuname", "Name2", "Name3", "Strasse", "PLZ", "Ort", "Land",
			"Postfach", "Telefon", "Telefax", "Email" };

		private RadioButton RadioButtonKunden;
		private RadioButton RadioButtonLieferanten;
		private RadioButton RadioButtonAlle;
		private CSVDateiControl Datei;
		private KontaktListView ListViewKontakte;

		public ExportSerienbriefControl(FirmenDaten fd) : base(fd)
		{
			InitializeComponent();
			AddMenuItem("Exportieren", new EventHandler(Exportieren_Click), Shortcut.None);
		}

		private void InitializeComponent()
		{
			this.RadioButtonKunden = new RadioButton();
			this.RadioButtonLieferanten = new RadioButton();
			this.RadioButtonAlle = new RadioButton();
			this.Datei = new CSVDateiControl();
			this.ListViewKontakte = new KontaktListView();
			this.SuspendLayout();
			this.RadioButtonKunden.Location = new System.Drawing.Point(8, 8);
			this.RadioButtonKunden.Size = new System.Drawing.Size(100, 24);
			this.RadioButtonKunden.Text = "Kunden";
			this.RadioButtonKunden.Checked = true;
			this.RadioButtonKunden.CheckedChanged += new EventHandler(Auswahl_CheckedChanged);
			this.RadioButtonLieferanten.Location = new System.Drawing.Point(118, 8);
			this.RadioButtonLieferanten.Size = new System.Drawing.Size(100, 24);
			this.RadioButtonLieferanten.Text = "Lieferanten";
			this.RadioButtonLieferanten.CheckedChanged += new EventHandler(Auswahl_CheckedChanged);
			this.RadioButtonAlle.Location = new System.Drawing.Point(228, 8);
			this.RadioButtonAlle.Size = new System.Drawing.Size(100, 24);
			this.RadioButtonAlle.Text = "Alle Kontakte";
			this.RadioButtonAlle.CheckedChanged += new EventHandler(Auswahl_CheckedChanged);
			this.Datei.Location = new System.Drawing.Point(0, 34);
			this.ListViewKontakte.CheckBoxes = true;
			this.ListViewKontakte.Location = new System.Drawing.Point(8, 74);
			this.ListViewKontakte.Size = new System.Drawing.Size(700, 400);
			this.ListViewKontakte.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.Controls.Add(this.RadioButtonKunden);
			this.Controls.Add(this.RadioButtonLieferanten);
			this.Controls.Add(this.RadioButtonAlle);
			this.Controls.Add(this.Datei);
			this.Controls.Add(this.ListViewKontakte);
			this.HeaderText = "Serienbriefdatei";
			this.Name = "ExportSerienbriefControl";
			this.Size = new System.Drawing.Size(716, 482);
			this.ResumeLayout(false);
		}

		/// <summary> Lists the contacts of the kind chosen </summary>
		public override void InitViewLists()
		{
			if(DesignMode)
				return;
			string Zusatztabelle = RadioButtonKunden.Checked ? "$KUNDEN$" : RadioButtonLieferanten.Checked ? "$LIEFERANTEN$" : "";
			ListViewKontakte.DALItemViewList = new KontaktViewList(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, Zusatztabelle);
		}

		private void Auswahl_CheckedChanged(object sender, EventArgs e)
		{
			if(((RadioButton)sender).Checked)
				InitViewLists();
		}

		/// <summary> Writes the address of each contact ticked as a line of the file </summary>
		private void Exportieren_Click(object sender, EventArgs e)
		{
			ArrayList Zeilen = new ArrayList();
			DALItemDataAdapter da = new DALItemDataAdapter(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen.ReplaceTablenames("$ADRESSEN$"));
			foreach(ListViewItem Zeile in ListViewKontakte.Items)
				if(Zeile.Checked)
				{
					DataRow Adresse = da.Fill(new DataTable(), ((KontaktItemView)Zeile.Tag).ID).Rows[0];
					string[] Werte = new string[Felder.Length];
					for(int i = 0; i < Felder.Length; i++)
						Werte[i] = Convert.ToString(Adresse[Felder[i]]);
					Zeilen.Add(Werte);
				}
			if(Zeilen.Count == 0)
			{
				MessageBox.Show("Bitte die Kontakte ankreuzen, deren Anschrift in die Datei soll.", HeaderText);
				return;
			}
			Datei.Schreiben(Felder, Zeilen, HeaderText);
		}
	}
}
