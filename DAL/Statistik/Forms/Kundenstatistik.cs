/*
 * Shows the restriction panel of the customer statistics and turns it into a ReportRestrictions
 * object for printing, previewing or, through the CSVExportControl subclass, exporting. The panel
 * holds from/to ranges for customer and sales rep numbers, industry, customer group, sales area
 * and period, plus a header-sheet choice and three grouping radio buttons. InitViewLists binds the
 * boxes to the company's lists and sets a default range covering everything. It must run before
 * PrepareRestrictions, which reads those selections. Print and PrintPreview both call
 * PrepareRestrictions and then build a KundenStatistik report from the result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Teslab.YesNoControl;
using DAL.Statistik.Reports;
using DAL.Common.Forms;

namespace DAL.Statistik.Forms
{
	public class Kundenstatistik : DAL.Common.Forms.ControlBaseFirmenDaten
	{
		private System.Windows.Forms.Label LabelKontaktNrBis;
		private System.Windows.Forms.Label LabelKontaktNrVon;
		private DAL.Kontakt.Forms.TextBoxKontakt TextBoxKontaktNummerVon;
        private DAL.Kontakt.Forms.TextBoxKontakt TextBoxKontaktNummerBis;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private DAL.Kontakt.Forms.TextBoxKontakt txtVertreterVon;
        private DAL.Kontakt.Forms.TextBoxKontakt txtVertreterBis;
		private DAL.Konstante.Forms.ComboBoxKonstante cboBrancheVon;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private DAL.Konstante.Forms.ComboBoxKonstante cboBrancheBis;
		private System.Windows.Forms.Label label5;
		private DAL.Konstante.Forms.ComboBoxKonstante cboKundengruppeVon;
		private DAL.Konstante.Forms.ComboBoxKonstante cboKundengruppeBis;
		private System.Windows.Forms.Label label6;
		private DAL.Konstante.Forms.ComboBoxKonstante cboVerkaufsgebietBis;
		private System.Windows.Forms.Label label7;
		private DAL.Konstante.Forms.ComboBoxKonstante cboVerkaufsgebietVon;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.DateTimePicker dtpZeitraumVon;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.DateTimePicker dtpZeitraumBis;
		protected Teslab.YesNoControl.YesNoControl ynKopfblatt;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.RadioButton rbKundennummer;
		private System.Windows.Forms.RadioButton rbEinzelrechnung;
		private System.Windows.Forms.RadioButton rbWgrp;
		private Teslab.AutoScalePanel.AutoScalePanel Panel;
		/// <summary>
		/// Used by the designer and by CSVExportControl, which sets _FirmenDaten after this runs.
		/// This constructor adds no print menu entries, so the export only offers its own command.
		/// </summary>
		public Kundenstatistik(): base(null)
		{
			
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
		}
		
        public Kundenstatistik(DAL.Firmendaten.FirmenDaten fd): base(fd)
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();

            // Menu entries exist only on the constructor that receives company data, since
            // printing needs _FirmenDaten.
            AddMenuItem("Drucken", new EventHandler(Print), Shortcut.F8);
            AddMenuItem("Druckvorschau", new EventHandler(PrintPreview), Shortcut.F9);
        }
		public override void InitViewLists()
		{
			// Skips setup in the designer, where _FirmenDaten is not available; the parameterless
			// constructor passes null to the base.
			if(DesignMode)
				return;

            TextBoxKontaktNummerVon.AllowNewKontaktnummer = true;
            TextBoxKontaktNummerBis.AllowNewKontaktnummer = true;
            txtVertreterVon.AllowNewKontaktnummer = true;
            txtVertreterBis.AllowNewKontaktnummer = true;

            TextBoxKontaktNummerVon.Text = "0";
            // "0" to "999999" spans every number the six-character boxes (MaxLength 6) can hold,
            // so the default filter excludes no customer.
            TextBoxKontaktNummerBis.Text = "999999";
            // Both customer number boxes search the company's contact list, while the sales rep
            // boxes below search its sales rep list.
            TextBoxKontaktNummerVon.KontaktViewList = this._FirmenDaten.KontaktViewList;
            TextBoxKontaktNummerBis.KontaktViewList = this._FirmenDaten.KontaktViewList;

			txtVertreterVon.Text = "0";
			txtVertreterBis.Text = "999999";
			txtVertreterVon.KontaktViewList = this._FirmenDaten.VertreterViewList;
			txtVertreterBis.KontaktViewList = this._FirmenDaten.VertreterViewList;

			cboBrancheBis.Konstanten = _FirmenDaten.Konstanten.Branche;
			cboBrancheVon.Konstanten = _FirmenDaten.Konstanten.Branche;
			cboKundengruppeVon.Konstanten = _FirmenDaten.Konstanten.Kundengruppe;
			cboKundengruppeBis.Konstanten = _FirmenDaten.Konstanten.Kundengruppe;
			cboVerkaufsgebietVon.Konstanten = _FirmenDaten.Konstanten.Verkaufsgebiet;
			cboVerkaufsgebietBis.Konstanten = _FirmenDaten.Konstanten.Verkaufsgebiet;
			// Setting SelectedIndex to 0 throws ArgumentOutOfRangeException when the constant list
			// is empty. On the bis side, Items.Count-1 would then be -1, which only clears the
			// selection.
			cboBrancheVon.SelectedIndex = 0;
			// Selecting the first item as "von" and the last as "bis" makes the default range
			// cover every value, assuming the list is ordered by Nummer.
			cboBrancheBis.SelectedIndex = cboBrancheBis.Items.Count-1;
			cboKundengruppeVon.SelectedIndex = 0;
			cboKundengruppeBis.SelectedIndex = cboKundengruppeBis.Items.Count-1;
			cboVerkaufsgebietVon.SelectedIndex = 0;
			cboVerkaufsgebietBis.SelectedIndex = cboVerkaufsgebietBis.Items.Count-1;
			// The date is built as a "dd.MM.yyyy" string, so parsing depends on the current
			// culture accepting that day-first dotted form; under a month-first culture this line
			// can throw or pick the wrong date.
			dtpZeitraumVon.Value = DateTime.Parse("01.01." + DateTime.Now.Year.ToString());
			// The start date falls at midnight of January 1 of the current year, while the end
			// keeps the current time of day. Entries later today therefore fall outside the
			// default range.
			dtpZeitraumBis.Value = DateTime.Now;

			// These three radio buttons form one group, so checking rbKundennummer clears the
			// others; the explicit false values keep the start state independent of the designer.
			rbKundennummer.Checked = true;
			// rbWgrp and rbEinzelrechnung are set explicitly so the start state does not depend on
			// the designer's settings.
			rbWgrp.Checked = false;
			rbEinzelrechnung.Checked = false;
		}
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Panel = new Teslab.AutoScalePanel.AutoScalePanel();
			this.ynKopfblatt = new Teslab.YesNoControl.YesNoControl();
			this.label11 = new System.Windows.Forms.Label();
			this.dtpZeitraumBis = new System.Windows.Forms.DateTimePicker();
			this.dtpZeitraumVon = new System.Windows.Forms.DateTimePicker();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.cboVerkaufsgebietBis = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.label7 = new System.Windows.Forms.Label();
			this.cboVerkaufsgebietVon = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.label8 = new System.Windows.Forms.Label();
			this.cboKundengruppeBis = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.label6 = new System.Windows.Forms.Label();
			this.cboKundengruppeVon = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.label5 = new System.Windows.Forms.Label();
			this.cboBrancheBis = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.cboBrancheVon = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.txtVertreterBis = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.txtVertreterVon = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.TextBoxKontaktNummerBis = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.TextBoxKontaktNummerVon = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.LabelKontaktNrBis = new System.Windows.Forms.Label();
			this.LabelKontaktNrVon = new System.Windows.Forms.Label();
			this.rbEinzelrechnung = new System.Windows.Forms.RadioButton();
			this.rbWgrp = new System.Windows.Forms.RadioButton();
			this.rbKundennummer = new System.Windows.Forms.RadioButton();
			this.Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// Panel
			// 
			this.Panel.Controls.AddRange(new System.Windows.Forms.Control[] {
																				this.ynKopfblatt,
																				this.label11,
																				this.dtpZeitraumBis,
																				this.dtpZeitraumVon,
																				this.label10,
																				this.label9,
																				this.cboVerkaufsgebietBis,
																				this.label7,
																				this.cboVerkaufsgebietVon,
																				this.label8,
																				this.cboKundengruppeBis,
																				this.label6,
																				this.cboKundengruppeVon,
																				this.label5,
																				this.cboBrancheBis,
																				this.cboBrancheVon,
																				this.label4,
																				this.label3,
																				this.txtVertreterBis,
																				this.txtVertreterVon,
																				this.label2,
																				this.label1,
																				this.TextBoxKontaktNummerBis,
																				this.TextBoxKontaktNummerVon,
																				this.LabelKontaktNrBis,
																				this.LabelKontaktNrVon,
																				this.rbEinzelrechnung,
																				this.rbWgrp,
																				this.rbKundennummer});
			this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
			this.Panel.Location = new System.Drawing.Point(0, 0);
			this.Panel.Name = "Panel";
			this.Panel.Size = new System.Drawing.Size(728, 304);
			this.Panel.TabIndex = 0;
			// 
			// ynKopfblatt
			// 
			this.ynKopfblatt.Auswahl1 = "&Ja";
			this.ynKopfblatt.Auswahl2 = "&Nein";
			this.ynKopfblatt.Location = new System.Drawing.Point(200, 152);
			this.ynKopfblatt.Name = "ynKopfblatt";
			this.ynKopfblatt.Size = new System.Drawing.Size(120, 24);
			this.ynKopfblatt.TabIndex = 229;
			this.ynKopfblatt.Value = false;
			// 
			// label11
			// 
			this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label11.Location = new System.Drawing.Point(8, 152);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(200, 23);
			this.label11.TabIndex = 230;
			this.label11.Text = "Kopfblatt drucken";
			// 
			// dtpZeitraumBis
			// 
			this.dtpZeitraumBis.CustomFormat = "dd.MMMM.yyyy";
			this.dtpZeitraumBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpZeitraumBis.Location = new System.Drawing.Point(440, 128);
			this.dtpZeitraumBis.Name = "dtpZeitraumBis";
			this.dtpZeitraumBis.Size = new System.Drawing.Size(184, 20);
			this.dtpZeitraumBis.TabIndex = 228;
			this.dtpZeitraumBis.Value = new System.DateTime(2002, 6, 26, 16, 48, 4, 74);
			// 
			// dtpZeitraumVon
			// 
			this.dtpZeitraumVon.CustomFormat = "dd.MMMM.yyyy";
			this.dtpZeitraumVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpZeitraumVon.Location = new System.Drawing.Point(200, 128);
			this.dtpZeitraumVon.Name = "dtpZeitraumVon";
			this.dtpZeitraumVon.Size = new System.Drawing.Size(184, 20);
			this.dtpZeitraumVon.TabIndex = 225;
			this.dtpZeitraumVon.Value = new System.DateTime(2002, 6, 26, 16, 48, 4, 74);
			// 
			// label10
			// 
			this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label10.Location = new System.Drawing.Point(392, 128);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(48, 23);
			this.label10.TabIndex = 227;
			this.label10.Text = "bis";
			// 
			// label9
			// 
			this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label9.Location = new System.Drawing.Point(8, 128);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(200, 23);
			this.label9.TabIndex = 226;
			this.label9.Text = "Zeitraum von";
			// 
			// cboVerkaufsgebietBis
			// 
			this.cboVerkaufsgebietBis.DALItemViewList = null;
			this.cboVerkaufsgebietBis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboVerkaufsgebietBis.Konstanten = null;
			this.cboVerkaufsgebietBis.Location = new System.Drawing.Point(440, 104);
			this.cboVerkaufsgebietBis.Name = "cboVerkaufsgebietBis";
			this.cboVerkaufsgebietBis.SelectedDALItemView = null;
			this.cboVerkaufsgebietBis.SelectedKonstante = null;
			this.cboVerkaufsgebietBis.SelectedKonstanteWert = "";
			this.cboVerkaufsgebietBis.Size = new System.Drawing.Size(184, 21);
			this.cboVerkaufsgebietBis.TabIndex = 224;
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(392, 104);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(48, 23);
			this.label7.TabIndex = 223;
			this.label7.Text = "bis";
			// 
			// cboVerkaufsgebietVon
			// 
			this.cboVerkaufsgebietVon.DALItemViewList = null;
			this.cboVerkaufsgebietVon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboVerkaufsgebietVon.Konstanten = null;
			this.cboVerkaufsgebietVon.Location = new System.Drawing.Point(200, 104);
			this.cboVerkaufsgebietVon.Name = "cboVerkaufsgebietVon";
			this.cboVerkaufsgebietVon.SelectedDALItemView = null;
			this.cboVerkaufsgebietVon.SelectedKonstante = null;
			this.cboVerkaufsgebietVon.SelectedKonstanteWert = "";
			this.cboVerkaufsgebietVon.Size = new System.Drawing.Size(184, 21);
			this.cboVerkaufsgebietVon.TabIndex = 222;
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label8.Location = new System.Drawing.Point(8, 104);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(200, 23);
			this.label8.TabIndex = 221;
			this.label8.Text = "Verkaufsgebiet von";
			// 
			// cboKundengruppeBis
			// 
			this.cboKundengruppeBis.DALItemViewList = null;
			this.cboKundengruppeBis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboKundengruppeBis.Konstanten = null;
			this.cboKundengruppeBis.Location = new System.Drawing.Point(440, 80);
			this.cboKundengruppeBis.Name = "cboKundengruppeBis";
			this.cboKundengruppeBis.SelectedDALItemView = null;
			this.cboKundengruppeBis.SelectedKonstante = null;
			this.cboKundengruppeBis.SelectedKonstanteWert = "";
			this.cboKundengruppeBis.Size = new System.Drawing.Size(184, 21);
			this.cboKundengruppeBis.TabIndex = 220;
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(392, 80);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(48, 23);
			this.label6.TabIndex = 219;
			this.label6.Text = "bis";
			// 
			// cboKundengruppeVon
			// 
			this.cboKundengruppeVon.DALItemViewList = null;
			this.cboKundengruppeVon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboKundengruppeVon.Konstanten = null;
			this.cboKundengruppeVon.Location = new System.Drawing.Point(200, 80);
			this.cboKundengruppeVon.Name = "cboKundengruppeVon";
			this.cboKundengruppeVon.SelectedDALItemView = null;
			this.cboKundengruppeVon.SelectedKonstante = null;
			this.cboKundengruppeVon.SelectedKonstanteWert = "";
			this.cboKundengruppeVon.Size = new System.Drawing.Size(184, 21);
			this.cboKundengruppeVon.TabIndex = 218;
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(8, 80);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(200, 23);
			this.label5.TabIndex = 217;
			this.label5.Text = "Kundengruppe von";
			// 
			// cboBrancheBis
			// 
			this.cboBrancheBis.DALItemViewList = null;
			this.cboBrancheBis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboBrancheBis.Konstanten = null;
			this.cboBrancheBis.Location = new System.Drawing.Point(440, 56);
			this.cboBrancheBis.Name = "cboBrancheBis";
			this.cboBrancheBis.SelectedDALItemView = null;
			this.cboBrancheBis.SelectedKonstante = null;
			this.cboBrancheBis.SelectedKonstanteWert = "";
			this.cboBrancheBis.Size = new System.Drawing.Size(184, 21);
			this.cboBrancheBis.TabIndex = 216;
			// 
			// cboBrancheVon
			// 
			this.cboBrancheVon.DALItemViewList = null;
			this.cboBrancheVon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboBrancheVon.Konstanten = null;
			this.cboBrancheVon.Location = new System.Drawing.Point(200, 56);
			this.cboBrancheVon.Name = "cboBrancheVon";
			this.cboBrancheVon.SelectedDALItemView = null;
			this.cboBrancheVon.SelectedKonstante = null;
			this.cboBrancheVon.SelectedKonstanteWert = "";
			this.cboBrancheVon.Size = new System.Drawing.Size(184, 21);
			this.cboBrancheVon.TabIndex = 213;
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(392, 56);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(48, 23);
			this.label4.TabIndex = 215;
			this.label4.Text = "bis";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(8, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(200, 23);
			this.label3.TabIndex = 214;
			this.label3.Text = "Branche von";
			// 
			// txtVertreterBis
			// 
			this.txtVertreterBis.DefaultValue = null;
			this.txtVertreterBis.KontaktView = null;
			this.txtVertreterBis.Location = new System.Drawing.Point(360, 32);
			this.txtVertreterBis.MaxLength = 6;
			this.txtVertreterBis.Name = "txtVertreterBis";
			this.txtVertreterBis.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Nummer;
			this.txtVertreterBis.TabIndex = 212;
			this.txtVertreterBis.Text = "999999";
			this.txtVertreterBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtVertreterVon
			// 
			this.txtVertreterVon.DefaultValue = null;
			this.txtVertreterVon.KontaktView = null;
			this.txtVertreterVon.Location = new System.Drawing.Point(200, 32);
			this.txtVertreterVon.MaxLength = 6;
			this.txtVertreterVon.Name = "txtVertreterVon";
			this.txtVertreterVon.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Nummer;
			this.txtVertreterVon.TabIndex = 211;
			this.txtVertreterVon.Text = "0";
			this.txtVertreterVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(312, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 23);
			this.label2.TabIndex = 210;
			this.label2.Text = "bis";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(200, 23);
			this.label1.TabIndex = 209;
			this.label1.Text = "Vertreter von";
			// 
			// TextBoxKontaktNummerBis
			// 
			this.TextBoxKontaktNummerBis.DefaultValue = null;
			this.TextBoxKontaktNummerBis.KontaktView = null;
			this.TextBoxKontaktNummerBis.Location = new System.Drawing.Point(360, 8);
			this.TextBoxKontaktNummerBis.MaxLength = 6;
			this.TextBoxKontaktNummerBis.Name = "TextBoxKontaktNummerBis";
			this.TextBoxKontaktNummerBis.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Nummer;
			this.TextBoxKontaktNummerBis.TabIndex = 2;
			this.TextBoxKontaktNummerBis.Text = "999999";
			this.TextBoxKontaktNummerBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// TextBoxKontaktNummerVon
			// 
			this.TextBoxKontaktNummerVon.DefaultValue = null;
			this.TextBoxKontaktNummerVon.KontaktView = null;
			this.TextBoxKontaktNummerVon.Location = new System.Drawing.Point(200, 8);
			this.TextBoxKontaktNummerVon.MaxLength = 6;
			this.TextBoxKontaktNummerVon.Name = "TextBoxKontaktNummerVon";
			this.TextBoxKontaktNummerVon.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Nummer;
			this.TextBoxKontaktNummerVon.TabIndex = 1;
			this.TextBoxKontaktNummerVon.Text = "0";
			this.TextBoxKontaktNummerVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelKontaktNrBis
			// 
			this.LabelKontaktNrBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelKontaktNrBis.Location = new System.Drawing.Point(312, 8);
			this.LabelKontaktNrBis.Name = "LabelKontaktNrBis";
			this.LabelKontaktNrBis.Size = new System.Drawing.Size(48, 23);
			this.LabelKontaktNrBis.TabIndex = 208;
			this.LabelKontaktNrBis.Text = "bis";
			// 
			// LabelKontaktNrVon
			// 
			this.LabelKontaktNrVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelKontaktNrVon.Location = new System.Drawing.Point(8, 8);
			this.LabelKontaktNrVon.Name = "LabelKontaktNrVon";
			this.LabelKontaktNrVon.Size = new System.Drawing.Size(200, 23);
			this.LabelKontaktNrVon.TabIndex = 207;
			this.LabelKontaktNrVon.Text = "Kundennummer von";
			// 
			// rbEinzelrechnung
			// 
			this.rbEinzelrechnung.Location = new System.Drawing.Point(200, 224);
			this.rbEinzelrechnung.Name = "rbEinzelrechnung";
			this.rbEinzelrechnung.Size = new System.Drawing.Size(200, 24);
			this.rbEinzelrechnung.TabIndex = 235;
			this.rbEinzelrechnung.Text = "Einzelrechnung ausdrucken";
			// 
			// rbWgrp
			// 
			this.rbWgrp.Location = new System.Drawing.Point(200, 200);
			this.rbWgrp.Name = "rbWgrp";
			this.rbWgrp.Size = new System.Drawing.Size(200, 24);
			this.rbWgrp.TabIndex = 234;
			this.rbWgrp.Text = "auf Warengruppe verdichten";
			// 
			// rbKundennummer
			// 
			this.rbKundennummer.Location = new System.Drawing.Point(200, 176);
			this.rbKundennummer.Name = "rbKundennummer";
			this.rbKundennummer.Size = new System.Drawing.Size(200, 24);
			this.rbKundennummer.TabIndex = 233;
			this.rbKundennummer.Text = "auf Kundennummer verdichten";
			// 
			// Kundenstatistik
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.Panel});
			this.HeaderText = "Kundenstatistik";
			this.Name = "Kundenstatistik";
			this.Size = new System.Drawing.Size(728, 512);
			this.Panel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Builds the report from the current panel settings and shows it in a preview window
		/// instead of printing.
		/// </summary>
		public void PrintPreview(Object sender, System.EventArgs e)
		{
			// A FormatException from non-numeric number boxes is not caught here and reaches the
			// caller of this handler. CSVExportControl catches the same exception and shows a
			// message instead.
			ReportRestrictions rs;
			rs = this.PrepareRestrictions();
            KundenStatistik vk = new KundenStatistik(this._FirmenDaten, rs);
			DAL.Common.Forms.MLReportPreview.Show(vk);
        }
		
		/// <summary>
		/// Takes the same path as PrintPreview, but sends the report straight to the printer.
		/// </summary>
		public void Print(Object sender, System.EventArgs e)
		{
			ReportRestrictions rs;
			rs = this.PrepareRestrictions();
            KundenStatistik vk = new KundenStatistik(this._FirmenDaten, rs);
			vk.Print();
		}
		
		/// <summary>
		/// Collects the panel settings into a ReportRestrictions object; all ranges are inclusive
		/// from/to pairs.
		/// </summary>
		public ReportRestrictions PrepareRestrictions()
		{
			ReportRestrictions returnValue;
			returnValue = new ReportRestrictions();
			// Empty boxes are reset to the widest range before parsing, because int.Parse throws
			// on an empty string; the reset also shows up in the text boxes themselves. Other
			// non-numeric text still throws.
			if(TextBoxKontaktNummerVon.Text == "")
				TextBoxKontaktNummerVon.Text = "0";
			if(TextBoxKontaktNummerBis.Text == "")
				TextBoxKontaktNummerBis.Text = "999999";
			if(txtVertreterVon.Text == "")
				txtVertreterVon.Text = "0";
			if(txtVertreterBis.Text == "")
				txtVertreterBis.Text = "999999";
			// "0" and "999999" parse to 0 and 999999. The code does not check that von is at most
			// bis, so a reversed pair is passed on as entered.
			returnValue.KundeVon = int.Parse(TextBoxKontaktNummerVon.Text);
			returnValue.KundeBis = int.Parse(TextBoxKontaktNummerBis.Text);
			returnValue.VertreterVon = int.Parse(txtVertreterVon.Text);
			returnValue.VertreterBis = int.Parse(txtVertreterBis.Text);
			// SelectedKonstante is dereferenced without a check, so each combo box must have a
			// selection; InitViewLists sets one, which assumes each constant list has at least one
			// entry.
			returnValue.BrancheVon = cboBrancheVon.SelectedKonstante.Nummer;
			returnValue.BrancheBis = cboBrancheBis.SelectedKonstante.Nummer;
			returnValue.KundengruppeVon = cboKundengruppeVon.SelectedKonstante.Nummer;
			returnValue.KundengruppeBis = cboKundengruppeBis.SelectedKonstante.Nummer;
			returnValue.VerkaufsgebietVon = cboVerkaufsgebietVon.SelectedKonstante.Nummer;
			returnValue.VerkaufsgebietBis = cboVerkaufsgebietBis.SelectedKonstante.Nummer;
			// The picker values are passed with their time of day, as the date pickers hold them.
			returnValue.DatumVon = dtpZeitraumVon.Value;
			returnValue.DatumBis = dtpZeitraumBis.Value;
			// Starts as false (Nein) from the designer and is never reset by InitViewLists, so it
			// keeps the user's last choice.
			returnValue.Kopfblatt = this.ynKopfblatt.Value;
			// Only two of the three radio buttons are passed on; when both flags are false,
			// rbEinzelrechnung is the one selected.
			returnValue.WarengruppeVerdichten = this.rbWgrp.Checked;
			// Example: with "auf Warengruppe verdichten" chosen, WarengruppeVerdichten is true and
			// KdNrVerdichten is false. With "Einzelrechnung ausdrucken" chosen, both flags are
			// false.
			returnValue.KdNrVerdichten = this.rbKundennummer.Checked;
			return returnValue;
		}
	}
}
