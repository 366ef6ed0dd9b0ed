/*
 * Edits the header of the order that AuftragControl is working on, and prints its documents.
 * Before BindToData can run, the mask must know its AuftragControl, either through Anmelden or by
 * sitting inside one. BindToData fills the lists from the company's constants, binds the controls
 * to the KopfzeileItem and calls UpdateView to show the customer, the totals and the payment days.
 * EndCurrentEdit writes the bound values back, then the discount, but only to the header
 * remembered in _GebundeneKopfzeile. Print sends a report to the printer chosen in ComboBoxDrucker
 * without changing the report's own printer settings.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Common.Reports;
using DAL.Konstante;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The header mask (Maske2) of the document editing screen: dates, discount, terms, and what
	/// is printed how often. AuftragControl registers itself with the mask (Anmelden) and binds it
	/// to the header worked on (BindToData); Save_Click, which the mask of each kind overrides,
	/// saves it. ButtonSpeichern and Ctrl+S call Save_Click.
	/// </summary>
	public class Kopfzeile2Control : ControlBase
	{
		#region Control Design

		protected System.Windows.Forms.Panel panel1;
		protected System.Windows.Forms.Label LabelKundeninfo;
		protected System.Windows.Forms.Label LabelAuftragswert;
		protected System.Windows.Forms.Label LabelAuftragswertWährung;
		protected System.Windows.Forms.Label LabelUSTBetrag;
		protected System.Windows.Forms.Label LabelUSTBetragWährung;
		protected System.Windows.Forms.Label LabelAuftragsrabatt;
		/// <summary>
		/// AllowNegativeNumbers is false, so the box only ever holds the size of the discount;
		/// ComboBoxAuftragsrabattInProzent carries its sign.
		/// </summary>
		protected Teslab.DoubleTextBox.DoubleTextBox TextBoxAuftragsrabatt;
		protected System.Windows.Forms.ComboBox ComboBoxAuftragsrabattInProzent;
		protected System.Windows.Forms.Label LabelAuftragsdatum;
		protected System.Windows.Forms.DateTimePicker DateTimeAuftragsdatum;
		protected System.Windows.Forms.Label LabelAngebotsdatum;
		protected System.Windows.Forms.DateTimePicker DateTimeAngebotsdatum;
		protected System.Windows.Forms.Label LabelKundenZahlungsbedingung;
		protected System.Windows.Forms.ComboBox ComboBoxZahlungsbedingung;
		/// <summary>
		/// Filled by ZahlungsbedingungAnzeigen with the days of the terms chosen in
		/// ComboBoxZahlungsbedingung.
		/// </summary>
		protected System.Windows.Forms.Label ZahlungsbedingungKunden;
		protected System.Windows.Forms.Label LabelKundenVersandart;
		protected System.Windows.Forms.ComboBox ComboBoxVersandart;
		protected System.Windows.Forms.Label LabelKundenLieferbedingung;
		protected System.Windows.Forms.ComboBox ComboBoxLieferbedingung;
		protected System.Windows.Forms.Label LabelLieferdatum;
		protected System.Windows.Forms.DateTimePicker DateTimeLieferdatum;
		protected System.Windows.Forms.Label LabelValutadatum;
		protected Teslab.YesNoControl.YesNoControl YesNoValutadatum;
		protected System.Windows.Forms.DateTimePicker DateTimeValutadatum;
		protected System.Windows.Forms.Label LabelKundenRechnungsart;
		protected System.Windows.Forms.ComboBox ComboBoxRechnungsart;
		/// <summary>
		/// Lies at the same place as ComboBoxRechnungsart and starts hidden.
		/// </summary>
		protected System.Windows.Forms.Label LabelKeineSammelrechnung;
		protected System.Windows.Forms.Label LabelLieferscheinnummer;
		protected System.Windows.Forms.TextBox TextBoxLieferscheinnummer;
		protected System.Windows.Forms.Label LabelAuftragsbestätigung;
		protected Teslab.YesNoControl.YesNoControl YesNoAuftragsbestätigung;
		protected System.Windows.Forms.Label LabelAuftragsbestätigungMitPreis;
		protected Teslab.YesNoControl.YesNoControl YesNoAuftragsbestätigungMitPreis;
		protected System.Windows.Forms.Label LabelLieferschein;
		protected Teslab.YesNoControl.YesNoControl YesNoLieferschein;
		protected System.Windows.Forms.Label LabelLieferscheinMitPreis;
		protected Teslab.YesNoControl.YesNoControl YesNoLieferscheinMitPreis;
		protected System.Windows.Forms.Label LabelAnzahlAusdrucke;
		protected Teslab.DoubleTextBox.DoubleTextBox TextBoxKundenAnzahlAuftragsbestätigungen;
		protected Teslab.DoubleTextBox.DoubleTextBox TextBoxKundenAnzahlLieferscheine;
		protected Teslab.DoubleTextBox.DoubleTextBox TextBoxKundenAnzahlRechnungen;
		protected System.Windows.Forms.Label LabelUSTBefreiungstext;
		protected System.Windows.Forms.ComboBox ComboBoxUSTBefreiungstext;
		/// <summary>
		/// Made visible by UpdateView whenever UIDGültig rejects the header's UID_Nr.
		/// </summary>
		protected System.Windows.Forms.Label LabelWarnInvalidUID;
		protected System.Windows.Forms.Label LabelSofortdruck;
		protected Teslab.YesNoControl.YesNoControl YesNoSofortdruck;
		protected System.Windows.Forms.Label label1;
		protected Teslab.YesNoControl.YesNoControl YesNoFirmenLogo;
		protected System.Windows.Forms.Label LabelDrucker;
		/// <summary>
		/// Entry 0 is the default entry; Print changes the printer only when a later entry is
		/// chosen.
		/// </summary>
		protected System.Windows.Forms.ComboBox ComboBoxDrucker;
		protected System.Windows.Forms.Button ButtonSpeichern;

		#endregion

		/// <summary> The screen hosting the mask; null until it is known (Anmelden) </summary>
		protected AuftragControl _AuftragControl = null;
		/// <summary> The header whose discount TextBoxAuftragsrabatt shows; null while the mask is not bound </summary>
		private Kopfzeile _GebundeneKopfzeile = null;

		#region constructor

		public Kopfzeile2Control()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Index 0: the discount is an amount, index 1: a percentage (Auftragsrabatt stores
			// it as a negative number).
			ComboBoxAuftragsrabattInProzent.Items.Add("Betrag");
			ComboBoxAuftragsrabattInProzent.Items.Add("Prozent");
			// Amount stays the default until BindToData picks the index from the sign of the
			// stored discount.
			ComboBoxAuftragsrabattInProzent.SelectedIndex = 0;

			ComboBoxRechnungsart.Items.Add("Einzelrechnung");
			ComboBoxRechnungsart.Items.Add("Sammelrechnung");
			ComboBoxRechnungsart.SelectedIndex = 0;

			// The first entry prints each document on the printer set up for it (PrinterSelectDialog).
			ComboBoxDrucker.Items.Add("Standarddrucker des Belegs");
			// Printers come after the default entry so that index 0 always means the report's own
			// printer.
			DruckerEintragen();
			ComboBoxDrucker.SelectedIndex = 0;

			// A delegate made from a virtual method calls the override, so Ctrl+S reaches the
			// Save_Click of the subclass.
			AddMenuItem("Speichern", new EventHandler(Save_Click), Shortcut.CtrlS);
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// panel1 is docked to fill the mask and scrolls when the mask is smaller than 520 x 648.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.LabelKundeninfo = new System.Windows.Forms.Label();
			this.LabelAuftragswert = new System.Windows.Forms.Label();
			this.LabelAuftragswertWährung = new System.Windows.Forms.Label();
			this.LabelUSTBetrag = new System.Windows.Forms.Label();
			this.LabelUSTBetragWährung = new System.Windows.Forms.Label();
			this.LabelAuftragsrabatt = new System.Windows.Forms.Label();
			this.TextBoxAuftragsrabatt = new Teslab.DoubleTextBox.DoubleTextBox();
			this.ComboBoxAuftragsrabattInProzent = new System.Windows.Forms.ComboBox();
			this.LabelAuftragsdatum = new System.Windows.Forms.Label();
			this.DateTimeAuftragsdatum = new System.Windows.Forms.DateTimePicker();
			this.LabelAngebotsdatum = new System.Windows.Forms.Label();
			this.DateTimeAngebotsdatum = new System.Windows.Forms.DateTimePicker();
			this.LabelKundenZahlungsbedingung = new System.Windows.Forms.Label();
			this.ComboBoxZahlungsbedingung = new System.Windows.Forms.ComboBox();
			this.ZahlungsbedingungKunden = new System.Windows.Forms.Label();
			this.LabelKundenVersandart = new System.Windows.Forms.Label();
			this.ComboBoxVersandart = new System.Windows.Forms.ComboBox();
			this.LabelKundenLieferbedingung = new System.Windows.Forms.Label();
			this.ComboBoxLieferbedingung = new System.Windows.Forms.ComboBox();
			this.LabelLieferdatum = new System.Windows.Forms.Label();
			this.DateTimeLieferdatum = new System.Windows.Forms.DateTimePicker();
			this.LabelValutadatum = new System.Windows.Forms.Label();
			this.YesNoValutadatum = new Teslab.YesNoControl.YesNoControl();
			this.DateTimeValutadatum = new System.Windows.Forms.DateTimePicker();
			this.LabelKundenRechnungsart = new System.Windows.Forms.Label();
			this.ComboBoxRechnungsart = new System.Windows.Forms.ComboBox();
			this.LabelKeineSammelrechnung = new System.Windows.Forms.Label();
			this.LabelLieferscheinnummer = new System.Windows.Forms.Label();
			this.TextBoxLieferscheinnummer = new System.Windows.Forms.TextBox();
			this.LabelAuftragsbestätigung = new System.Windows.Forms.Label();
			this.YesNoAuftragsbestätigung = new Teslab.YesNoControl.YesNoControl();
			this.LabelAuftragsbestätigungMitPreis = new System.Windows.Forms.Label();
			this.YesNoAuftragsbestätigungMitPreis = new Teslab.YesNoControl.YesNoControl();
			this.LabelLieferschein = new System.Windows.Forms.Label();
			this.YesNoLieferschein = new Teslab.YesNoControl.YesNoControl();
			this.LabelLieferscheinMitPreis = new System.Windows.Forms.Label();
			this.YesNoLieferscheinMitPreis = new Teslab.YesNoControl.YesNoControl();
			this.LabelAnzahlAusdrucke = new System.Windows.Forms.Label();
			this.TextBoxKundenAnzahlAuftragsbestätigungen = new Teslab.DoubleTextBox.DoubleTextBox();
			this.TextBoxKundenAnzahlLieferscheine = new Teslab.DoubleTextBox.DoubleTextBox();
			this.TextBoxKundenAnzahlRechnungen = new Teslab.DoubleTextBox.DoubleTextBox();
			this.LabelUSTBefreiungstext = new System.Windows.Forms.Label();
			this.ComboBoxUSTBefreiungstext = new System.Windows.Forms.ComboBox();
			this.LabelWarnInvalidUID = new System.Windows.Forms.Label();
			this.LabelSofortdruck = new System.Windows.Forms.Label();
			this.YesNoSofortdruck = new Teslab.YesNoControl.YesNoControl();
			this.label1 = new System.Windows.Forms.Label();
			this.YesNoFirmenLogo = new Teslab.YesNoControl.YesNoControl();
			this.LabelDrucker = new System.Windows.Forms.Label();
			this.ComboBoxDrucker = new System.Windows.Forms.ComboBox();
			this.ButtonSpeichern = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.Controls.Add(this.ButtonSpeichern);
			this.panel1.Controls.Add(this.ComboBoxDrucker);
			this.panel1.Controls.Add(this.LabelDrucker);
			this.panel1.Controls.Add(this.YesNoFirmenLogo);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.YesNoSofortdruck);
			this.panel1.Controls.Add(this.LabelSofortdruck);
			this.panel1.Controls.Add(this.LabelWarnInvalidUID);
			this.panel1.Controls.Add(this.ComboBoxUSTBefreiungstext);
			this.panel1.Controls.Add(this.LabelUSTBefreiungstext);
			this.panel1.Controls.Add(this.TextBoxKundenAnzahlRechnungen);
			this.panel1.Controls.Add(this.TextBoxKundenAnzahlLieferscheine);
			this.panel1.Controls.Add(this.TextBoxKundenAnzahlAuftragsbestätigungen);
			this.panel1.Controls.Add(this.LabelAnzahlAusdrucke);
			this.panel1.Controls.Add(this.YesNoLieferscheinMitPreis);
			this.panel1.Controls.Add(this.LabelLieferscheinMitPreis);
			this.panel1.Controls.Add(this.YesNoLieferschein);
			this.panel1.Controls.Add(this.LabelLieferschein);
			this.panel1.Controls.Add(this.YesNoAuftragsbestätigungMitPreis);
			this.panel1.Controls.Add(this.LabelAuftragsbestätigungMitPreis);
			this.panel1.Controls.Add(this.YesNoAuftragsbestätigung);
			this.panel1.Controls.Add(this.LabelAuftragsbestätigung);
			this.panel1.Controls.Add(this.TextBoxLieferscheinnummer);
			this.panel1.Controls.Add(this.LabelLieferscheinnummer);
			this.panel1.Controls.Add(this.LabelKeineSammelrechnung);
			this.panel1.Controls.Add(this.ComboBoxRechnungsart);
			this.panel1.Controls.Add(this.LabelKundenRechnungsart);
			this.panel1.Controls.Add(this.DateTimeValutadatum);
			this.panel1.Controls.Add(this.YesNoValutadatum);
			this.panel1.Controls.Add(this.LabelValutadatum);
			this.panel1.Controls.Add(this.DateTimeLieferdatum);
			this.panel1.Controls.Add(this.LabelLieferdatum);
			this.panel1.Controls.Add(this.ComboBoxLieferbedingung);
			this.panel1.Controls.Add(this.LabelKundenLieferbedingung);
			this.panel1.Controls.Add(this.ComboBoxVersandart);
			this.panel1.Controls.Add(this.LabelKundenVersandart);
			this.panel1.Controls.Add(this.ZahlungsbedingungKunden);
			this.panel1.Controls.Add(this.ComboBoxZahlungsbedingung);
			this.panel1.Controls.Add(this.LabelKundenZahlungsbedingung);
			this.panel1.Controls.Add(this.DateTimeAngebotsdatum);
			this.panel1.Controls.Add(this.LabelAngebotsdatum);
			this.panel1.Controls.Add(this.DateTimeAuftragsdatum);
			this.panel1.Controls.Add(this.LabelAuftragsdatum);
			this.panel1.Controls.Add(this.ComboBoxAuftragsrabattInProzent);
			this.panel1.Controls.Add(this.TextBoxAuftragsrabatt);
			this.panel1.Controls.Add(this.LabelAuftragsrabatt);
			this.panel1.Controls.Add(this.LabelUSTBetragWährung);
			this.panel1.Controls.Add(this.LabelUSTBetrag);
			this.panel1.Controls.Add(this.LabelAuftragswertWährung);
			this.panel1.Controls.Add(this.LabelAuftragswert);
			this.panel1.Controls.Add(this.LabelKundeninfo);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(520, 648);
			this.panel1.TabIndex = 0;
			// 
			// LabelKundeninfo
			// 
			this.LabelKundeninfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.LabelKundeninfo.Location = new System.Drawing.Point(8, 8);
			this.LabelKundeninfo.Name = "LabelKundeninfo";
			this.LabelKundeninfo.Size = new System.Drawing.Size(500, 20);
			this.LabelKundeninfo.TabIndex = 1;
			// 
			// LabelAuftragswert
			// 
			this.LabelAuftragswert.Location = new System.Drawing.Point(8, 40);
			this.LabelAuftragswert.Name = "LabelAuftragswert";
			this.LabelAuftragswert.Size = new System.Drawing.Size(150, 20);
			this.LabelAuftragswert.TabIndex = 2;
			this.LabelAuftragswert.Text = "Auftragswert";
			this.LabelAuftragswert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LabelAuftragswertWährung
			// 
			this.LabelAuftragswertWährung.Location = new System.Drawing.Point(160, 40);
			this.LabelAuftragswertWährung.Name = "LabelAuftragswertWährung";
			this.LabelAuftragswertWährung.Size = new System.Drawing.Size(240, 20);
			this.LabelAuftragswertWährung.TabIndex = 3;
			this.LabelAuftragswertWährung.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelUSTBetrag
			// 
			this.LabelUSTBetrag.Location = new System.Drawing.Point(8, 64);
			this.LabelUSTBetrag.Name = "LabelUSTBetrag";
			this.LabelUSTBetrag.Size = new System.Drawing.Size(150, 20);
			this.LabelUSTBetrag.TabIndex = 4;
			this.LabelUSTBetrag.Text = "USt-Betrag";
			this.LabelUSTBetrag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LabelUSTBetragWährung
			// 
			this.LabelUSTBetragWährung.Location = new System.Drawing.Point(160, 64);
			this.LabelUSTBetragWährung.Name = "LabelUSTBetragWährung";
			this.LabelUSTBetragWährung.Size = new System.Drawing.Size(240, 20);
			this.LabelUSTBetragWährung.TabIndex = 5;
			this.LabelUSTBetragWährung.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelAuftragsrabatt
			// 
			this.LabelAuftragsrabatt.Location = new System.Drawing.Point(8, 96);
			this.LabelAuftragsrabatt.Name = "LabelAuftragsrabatt";
			this.LabelAuftragsrabatt.Size = new System.Drawing.Size(150, 20);
			this.LabelAuftragsrabatt.TabIndex = 6;
			this.LabelAuftragsrabatt.Text = "Auftragsrabatt";
			this.LabelAuftragsrabatt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TextBoxAuftragsrabatt
			// 
			this.TextBoxAuftragsrabatt.AllowNegativeNumbers = false;
			this.TextBoxAuftragsrabatt.Decimal = 2;
			this.TextBoxAuftragsrabatt.Location = new System.Drawing.Point(160, 96);
			this.TextBoxAuftragsrabatt.Name = "TextBoxAuftragsrabatt";
			this.TextBoxAuftragsrabatt.Size = new System.Drawing.Size(96, 20);
			this.TextBoxAuftragsrabatt.TabIndex = 7;
			this.TextBoxAuftragsrabatt.Text = "0";
			this.TextBoxAuftragsrabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// ComboBoxAuftragsrabattInProzent
			// 
			this.ComboBoxAuftragsrabattInProzent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxAuftragsrabattInProzent.Location = new System.Drawing.Point(264, 96);
			this.ComboBoxAuftragsrabattInProzent.Name = "ComboBoxAuftragsrabattInProzent";
			this.ComboBoxAuftragsrabattInProzent.Size = new System.Drawing.Size(88, 21);
			this.ComboBoxAuftragsrabattInProzent.TabIndex = 8;
			// 
			// LabelAuftragsdatum
			// 
			this.LabelAuftragsdatum.Location = new System.Drawing.Point(8, 120);
			this.LabelAuftragsdatum.Name = "LabelAuftragsdatum";
			this.LabelAuftragsdatum.Size = new System.Drawing.Size(150, 20);
			this.LabelAuftragsdatum.TabIndex = 9;
			this.LabelAuftragsdatum.Text = "Auftragsdatum";
			this.LabelAuftragsdatum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// DateTimeAuftragsdatum
			// 
			this.DateTimeAuftragsdatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.DateTimeAuftragsdatum.Location = new System.Drawing.Point(160, 120);
			this.DateTimeAuftragsdatum.Name = "DateTimeAuftragsdatum";
			this.DateTimeAuftragsdatum.Size = new System.Drawing.Size(112, 20);
			this.DateTimeAuftragsdatum.TabIndex = 10;
			// 
			// LabelAngebotsdatum
			// 
			this.LabelAngebotsdatum.Location = new System.Drawing.Point(8, 144);
			this.LabelAngebotsdatum.Name = "LabelAngebotsdatum";
			this.LabelAngebotsdatum.Size = new System.Drawing.Size(150, 20);
			this.LabelAngebotsdatum.TabIndex = 11;
			this.LabelAngebotsdatum.Text = "Angebotsdatum";
			this.LabelAngebotsdatum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// DateTimeAngebotsdatum
			// 
			this.DateTimeAngebotsdatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.DateTimeAngebotsdatum.Location = new System.Drawing.Point(160, 144);
			this.DateTimeAngebotsdatum.Name = "DateTimeAngebotsdatum";
			this.DateTimeAngebotsdatum.Size = new System.Drawing.Size(112, 20);
			this.DateTimeAngebotsdatum.TabIndex = 12;
			this.DateTimeAngebotsdatum.ValueChanged += new System.EventHandler(this.DateTimeAngebotsdatum_ValueChanged);
			// 
			// LabelKundenZahlungsbedingung
			// 
			this.LabelKundenZahlungsbedingung.Location = new System.Drawing.Point(8, 168);
			this.LabelKundenZahlungsbedingung.Name = "LabelKundenZahlungsbedingung";
			this.LabelKundenZahlungsbedingung.Size = new System.Drawing.Size(150, 20);
			this.LabelKundenZahlungsbedingung.TabIndex = 13;
			this.LabelKundenZahlungsbedingung.Text = "Zahlungsbedingung";
			this.LabelKundenZahlungsbedingung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ComboBoxZahlungsbedingung
			// 
			this.ComboBoxZahlungsbedingung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxZahlungsbedingung.Location = new System.Drawing.Point(160, 168);
			this.ComboBoxZahlungsbedingung.Name = "ComboBoxZahlungsbedingung";
			this.ComboBoxZahlungsbedingung.Size = new System.Drawing.Size(240, 21);
			this.ComboBoxZahlungsbedingung.TabIndex = 14;
			this.ComboBoxZahlungsbedingung.SelectedIndexChanged += new System.EventHandler(this.ComboBoxZahlungsbedingung_SelectedIndexChanged);
			// 
			// ZahlungsbedingungKunden
			// 
			this.ZahlungsbedingungKunden.Location = new System.Drawing.Point(160, 192);
			this.ZahlungsbedingungKunden.Name = "ZahlungsbedingungKunden";
			this.ZahlungsbedingungKunden.Size = new System.Drawing.Size(240, 20);
			this.ZahlungsbedingungKunden.TabIndex = 15;
			// 
			// LabelKundenVersandart
			// 
			this.LabelKundenVersandart.Location = new System.Drawing.Point(8, 216);
			this.LabelKundenVersandart.Name = "LabelKundenVersandart";
			this.LabelKundenVersandart.Size = new System.Drawing.Size(150, 20);
			this.LabelKundenVersandart.TabIndex = 16;
			this.LabelKundenVersandart.Text = "Versandart";
			this.LabelKundenVersandart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ComboBoxVersandart
			// 
			this.ComboBoxVersandart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxVersandart.Location = new System.Drawing.Point(160, 216);
			this.ComboBoxVersandart.Name = "ComboBoxVersandart";
			this.ComboBoxVersandart.Size = new System.Drawing.Size(240, 21);
			this.ComboBoxVersandart.TabIndex = 17;
			// 
			// LabelKundenLieferbedingung
			// 
			this.LabelKundenLieferbedingung.Location = new System.Drawing.Point(8, 240);
			this.LabelKundenLieferbedingung.Name = "LabelKundenLieferbedingung";
			this.LabelKundenLieferbedingung.Size = new System.Drawing.Size(150, 20);
			this.LabelKundenLieferbedingung.TabIndex = 18;
			this.LabelKundenLieferbedingung.Text = "Lieferbedingung";
			this.LabelKundenLieferbedingung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ComboBoxLieferbedingung
			// 
			this.ComboBoxLieferbedingung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxLieferbedingung.Location = new System.Drawing.Point(160, 240);
			this.ComboBoxLieferbedingung.Name = "ComboBoxLieferbedingung";
			this.ComboBoxLieferbedingung.Size = new System.Drawing.Size(240, 21);
			this.ComboBoxLieferbedingung.TabIndex = 19;
			// 
			// LabelLieferdatum
			// 
			this.LabelLieferdatum.Location = new System.Drawing.Point(8, 264);
			this.LabelLieferdatum.Name = "LabelLieferdatum";
			this.LabelLieferdatum.Size = new System.Drawing.Size(150, 20);
			this.LabelLieferdatum.TabIndex = 20;
			this.LabelLieferdatum.Text = "Lieferdatum";
			this.LabelLieferdatum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// DateTimeLieferdatum
			// 
			this.DateTimeLieferdatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.DateTimeLieferdatum.Location = new System.Drawing.Point(160, 264);
			this.DateTimeLieferdatum.Name = "DateTimeLieferdatum";
			this.DateTimeLieferdatum.Size = new System.Drawing.Size(112, 20);
			this.DateTimeLieferdatum.TabIndex = 21;
			// 
			// LabelValutadatum
			// 
			this.LabelValutadatum.Location = new System.Drawing.Point(8, 288);
			this.LabelValutadatum.Name = "LabelValutadatum";
			this.LabelValutadatum.Size = new System.Drawing.Size(150, 20);
			this.LabelValutadatum.TabIndex = 22;
			this.LabelValutadatum.Text = "Valutadatum";
			this.LabelValutadatum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// YesNoValutadatum
			// 
			this.YesNoValutadatum.Location = new System.Drawing.Point(160, 288);
			this.YesNoValutadatum.Name = "YesNoValutadatum";
			this.YesNoValutadatum.Size = new System.Drawing.Size(120, 24);
			this.YesNoValutadatum.TabIndex = 23;
			// 
			// DateTimeValutadatum
			// 
			this.DateTimeValutadatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.DateTimeValutadatum.Location = new System.Drawing.Point(288, 288);
			this.DateTimeValutadatum.Name = "DateTimeValutadatum";
			this.DateTimeValutadatum.Size = new System.Drawing.Size(112, 20);
			this.DateTimeValutadatum.TabIndex = 24;
			// 
			// LabelKundenRechnungsart
			// 
			this.LabelKundenRechnungsart.Location = new System.Drawing.Point(8, 312);
			this.LabelKundenRechnungsart.Name = "LabelKundenRechnungsart";
			this.LabelKundenRechnungsart.Size = new System.Drawing.Size(150, 20);
			this.LabelKundenRechnungsart.TabIndex = 25;
			this.LabelKundenRechnungsart.Text = "Rechnungsart";
			this.LabelKundenRechnungsart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ComboBoxRechnungsart
			// 
			this.ComboBoxRechnungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxRechnungsart.Location = new System.Drawing.Point(160, 312);
			this.ComboBoxRechnungsart.Name = "ComboBoxRechnungsart";
			this.ComboBoxRechnungsart.Size = new System.Drawing.Size(240, 21);
			this.ComboBoxRechnungsart.TabIndex = 26;
			// 
			// LabelKeineSammelrechnung
			// 
			this.LabelKeineSammelrechnung.Location = new System.Drawing.Point(160, 312);
			this.LabelKeineSammelrechnung.Name = "LabelKeineSammelrechnung";
			this.LabelKeineSammelrechnung.Size = new System.Drawing.Size(240, 20);
			this.LabelKeineSammelrechnung.TabIndex = 27;
			this.LabelKeineSammelrechnung.Text = "Keine Sammelrechnung (andere Währung)";
			this.LabelKeineSammelrechnung.Visible = false;
			// 
			// LabelLieferscheinnummer
			// 
			this.LabelLieferscheinnummer.Location = new System.Drawing.Point(8, 336);
			this.LabelLieferscheinnummer.Name = "LabelLieferscheinnummer";
			this.LabelLieferscheinnummer.Size = new System.Drawing.Size(150, 20);
			this.LabelLieferscheinnummer.TabIndex = 28;
			this.LabelLieferscheinnummer.Text = "Lieferscheinnummer";
			this.LabelLieferscheinnummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TextBoxLieferscheinnummer
			// 
			this.TextBoxLieferscheinnummer.Location = new System.Drawing.Point(160, 336);
			this.TextBoxLieferscheinnummer.Name = "TextBoxLieferscheinnummer";
			this.TextBoxLieferscheinnummer.ReadOnly = true;
			this.TextBoxLieferscheinnummer.Size = new System.Drawing.Size(96, 20);
			this.TextBoxLieferscheinnummer.TabIndex = 29;
			this.TextBoxLieferscheinnummer.Text = "";
			this.TextBoxLieferscheinnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelAuftragsbestätigung
			// 
			this.LabelAuftragsbestätigung.Location = new System.Drawing.Point(8, 360);
			this.LabelAuftragsbestätigung.Name = "LabelAuftragsbestätigung";
			this.LabelAuftragsbestätigung.Size = new System.Drawing.Size(150, 20);
			this.LabelAuftragsbestätigung.TabIndex = 30;
			this.LabelAuftragsbestätigung.Text = "Auftragsbestätigung";
			this.LabelAuftragsbestätigung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// YesNoAuftragsbestätigung
			// 
			this.YesNoAuftragsbestätigung.Location = new System.Drawing.Point(160, 360);
			this.YesNoAuftragsbestätigung.Name = "YesNoAuftragsbestätigung";
			this.YesNoAuftragsbestätigung.Size = new System.Drawing.Size(120, 24);
			this.YesNoAuftragsbestätigung.TabIndex = 31;
			// 
			// LabelAuftragsbestätigungMitPreis
			// 
			this.LabelAuftragsbestätigungMitPreis.Location = new System.Drawing.Point(8, 384);
			this.LabelAuftragsbestätigungMitPreis.Name = "LabelAuftragsbestätigungMitPreis";
			this.LabelAuftragsbestätigungMitPreis.Size = new System.Drawing.Size(150, 20);
			this.LabelAuftragsbestätigungMitPreis.TabIndex = 32;
			this.LabelAuftragsbestätigungMitPreis.Text = "Auftragsbest. mit Preis";
			this.LabelAuftragsbestätigungMitPreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// YesNoAuftragsbestätigungMitPreis
			// 
			this.YesNoAuftragsbestätigungMitPreis.Location = new System.Drawing.Point(160, 384);
			this.YesNoAuftragsbestätigungMitPreis.Name = "YesNoAuftragsbestätigungMitPreis";
			this.YesNoAuftragsbestätigungMitPreis.Size = new System.Drawing.Size(120, 24);
			this.YesNoAuftragsbestätigungMitPreis.TabIndex = 33;
			// 
			// LabelLieferschein
			// 
			this.LabelLieferschein.Location = new System.Drawing.Point(8, 408);
			this.LabelLieferschein.Name = "LabelLieferschein";
			this.LabelLieferschein.Size = new System.Drawing.Size(150, 20);
			this.LabelLieferschein.TabIndex = 34;
			this.LabelLieferschein.Text = "Lieferschein";
			this.LabelLieferschein.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// YesNoLieferschein
			// 
			this.YesNoLieferschein.Location = new System.Drawing.Point(160, 408);
			this.YesNoLieferschein.Name = "YesNoLieferschein";
			this.YesNoLieferschein.Size = new System.Drawing.Size(120, 24);
			this.YesNoLieferschein.TabIndex = 35;
			// 
			// LabelLieferscheinMitPreis
			// 
			this.LabelLieferscheinMitPreis.Location = new System.Drawing.Point(8, 432);
			this.LabelLieferscheinMitPreis.Name = "LabelLieferscheinMitPreis";
			this.LabelLieferscheinMitPreis.Size = new System.Drawing.Size(150, 20);
			this.LabelLieferscheinMitPreis.TabIndex = 36;
			this.LabelLieferscheinMitPreis.Text = "Lieferschein mit Preis";
			this.LabelLieferscheinMitPreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// YesNoLieferscheinMitPreis
			// 
			this.YesNoLieferscheinMitPreis.Location = new System.Drawing.Point(160, 432);
			this.YesNoLieferscheinMitPreis.Name = "YesNoLieferscheinMitPreis";
			this.YesNoLieferscheinMitPreis.Size = new System.Drawing.Size(120, 24);
			this.YesNoLieferscheinMitPreis.TabIndex = 37;
			// 
			// LabelAnzahlAusdrucke
			// 
			this.LabelAnzahlAusdrucke.Location = new System.Drawing.Point(8, 456);
			this.LabelAnzahlAusdrucke.Name = "LabelAnzahlAusdrucke";
			this.LabelAnzahlAusdrucke.Size = new System.Drawing.Size(150, 20);
			this.LabelAnzahlAusdrucke.TabIndex = 38;
			this.LabelAnzahlAusdrucke.Text = "Anzahl AB / LS / RE";
			this.LabelAnzahlAusdrucke.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TextBoxKundenAnzahlAuftragsbestätigungen
			// 
			this.TextBoxKundenAnzahlAuftragsbestätigungen.AllowNegativeNumbers = false;
			this.TextBoxKundenAnzahlAuftragsbestätigungen.Decimal = 0;
			this.TextBoxKundenAnzahlAuftragsbestätigungen.Location = new System.Drawing.Point(160, 456);
			this.TextBoxKundenAnzahlAuftragsbestätigungen.Name = "TextBoxKundenAnzahlAuftragsbestätigungen";
			this.TextBoxKundenAnzahlAuftragsbestätigungen.Size = new System.Drawing.Size(32, 20);
			this.TextBoxKundenAnzahlAuftragsbestätigungen.TabIndex = 39;
			this.TextBoxKundenAnzahlAuftragsbestätigungen.Text = "1";
			this.TextBoxKundenAnzahlAuftragsbestätigungen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// TextBoxKundenAnzahlLieferscheine
			// 
			this.TextBoxKundenAnzahlLieferscheine.AllowNegativeNumbers = false;
			this.TextBoxKundenAnzahlLieferscheine.Decimal = 0;
			this.TextBoxKundenAnzahlLieferscheine.Location = new System.Drawing.Point(200, 456);
			this.TextBoxKundenAnzahlLieferscheine.Name = "TextBoxKundenAnzahlLieferscheine";
			this.TextBoxKundenAnzahlLieferscheine.Size = new System.Drawing.Size(32, 20);
			this.TextBoxKundenAnzahlLieferscheine.TabIndex = 40;
			this.TextBoxKundenAnzahlLieferscheine.Text = "1";
			this.TextBoxKundenAnzahlLieferscheine.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// TextBoxKundenAnzahlRechnungen
			// 
			this.TextBoxKundenAnzahlRechnungen.AllowNegativeNumbers = false;
			this.TextBoxKundenAnzahlRechnungen.Decimal = 0;
			this.TextBoxKundenAnzahlRechnungen.Location = new System.Drawing.Point(240, 456);
			this.TextBoxKundenAnzahlRechnungen.Name = "TextBoxKundenAnzahlRechnungen";
			this.TextBoxKundenAnzahlRechnungen.Size = new System.Drawing.Size(32, 20);
			this.TextBoxKundenAnzahlRechnungen.TabIndex = 41;
			this.TextBoxKundenAnzahlRechnungen.Text = "1";
			this.TextBoxKundenAnzahlRechnungen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelUSTBefreiungstext
			// 
			this.LabelUSTBefreiungstext.Location = new System.Drawing.Point(8, 480);
			this.LabelUSTBefreiungstext.Name = "LabelUSTBefreiungstext";
			this.LabelUSTBefreiungstext.Size = new System.Drawing.Size(150, 20);
			this.LabelUSTBefreiungstext.TabIndex = 42;
			this.LabelUSTBefreiungstext.Text = "USt-Befreiungstext";
			this.LabelUSTBefreiungstext.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ComboBoxUSTBefreiungstext
			// 
			this.ComboBoxUSTBefreiungstext.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxUSTBefreiungstext.Location = new System.Drawing.Point(160, 480);
			this.ComboBoxUSTBefreiungstext.Name = "ComboBoxUSTBefreiungstext";
			this.ComboBoxUSTBefreiungstext.Size = new System.Drawing.Size(240, 21);
			this.ComboBoxUSTBefreiungstext.TabIndex = 43;
			// 
			// LabelWarnInvalidUID
			// 
			this.LabelWarnInvalidUID.ForeColor = System.Drawing.Color.Red;
			this.LabelWarnInvalidUID.Location = new System.Drawing.Point(160, 504);
			this.LabelWarnInvalidUID.Name = "LabelWarnInvalidUID";
			this.LabelWarnInvalidUID.Size = new System.Drawing.Size(240, 20);
			this.LabelWarnInvalidUID.TabIndex = 44;
			this.LabelWarnInvalidUID.Text = "Achtung: UID-Nummer ungültig";
			this.LabelWarnInvalidUID.Visible = false;
			// 
			// LabelSofortdruck
			// 
			this.LabelSofortdruck.Location = new System.Drawing.Point(8, 528);
			this.LabelSofortdruck.Name = "LabelSofortdruck";
			this.LabelSofortdruck.Size = new System.Drawing.Size(150, 20);
			this.LabelSofortdruck.TabIndex = 45;
			this.LabelSofortdruck.Text = "Sofortdruck";
			this.LabelSofortdruck.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// YesNoSofortdruck
			// 
			this.YesNoSofortdruck.Location = new System.Drawing.Point(160, 528);
			this.YesNoSofortdruck.Name = "YesNoSofortdruck";
			this.YesNoSofortdruck.Size = new System.Drawing.Size(120, 24);
			this.YesNoSofortdruck.TabIndex = 46;
			this.YesNoSofortdruck.Value = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 552);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(150, 20);
			this.label1.TabIndex = 47;
			this.label1.Text = "Firmenlogo";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// YesNoFirmenLogo
			// 
			this.YesNoFirmenLogo.Location = new System.Drawing.Point(160, 552);
			this.YesNoFirmenLogo.Name = "YesNoFirmenLogo";
			this.YesNoFirmenLogo.Size = new System.Drawing.Size(120, 24);
			this.YesNoFirmenLogo.TabIndex = 48;
			// 
			// LabelDrucker
			// 
			this.LabelDrucker.Location = new System.Drawing.Point(8, 576);
			this.LabelDrucker.Name = "LabelDrucker";
			this.LabelDrucker.Size = new System.Drawing.Size(150, 20);
			this.LabelDrucker.TabIndex = 49;
			this.LabelDrucker.Text = "Drucker";
			this.LabelDrucker.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ComboBoxDrucker
			// 
			this.ComboBoxDrucker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxDrucker.Location = new System.Drawing.Point(160, 576);
			this.ComboBoxDrucker.Name = "ComboBoxDrucker";
			this.ComboBoxDrucker.Size = new System.Drawing.Size(240, 21);
			this.ComboBoxDrucker.TabIndex = 50;
			// 
			// ButtonSpeichern
			// 
			this.ButtonSpeichern.Location = new System.Drawing.Point(160, 608);
			this.ButtonSpeichern.Name = "ButtonSpeichern";
			this.ButtonSpeichern.Size = new System.Drawing.Size(96, 24);
			this.ButtonSpeichern.TabIndex = 51;
			this.ButtonSpeichern.Text = "Speichern";
			this.ButtonSpeichern.Click += new System.EventHandler(this.ButtonSpeichern_Click);
			// 
			// Kopfzeile2Control
			// 
			this.Controls.Add(this.panel1);
			this.Name = "Kopfzeile2Control";
			this.Size = new System.Drawing.Size(520, 648);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Anmeldung, Bindung

		/// <summary> Makes AuftragControl the screen of the mask; AuftragControl calls it when it creates the mask </summary>
		internal void Anmelden(AuftragControl AuftragControl)
		{
			// Once this is set, OnParentChanged leaves it unchanged, so a registered screen wins
			// over where the mask is placed.
			_AuftragControl = AuftragControl;
		}

		/// <summary> Without Anmelden, the mask belongs to the AuftragControl it is placed in </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if(_AuftragControl != null)
				return;
			// Walks up the parents and takes the nearest AuftragControl; with none above, the
			// field stays null and BindToData returns false.
			for(Control c = Parent; c != null; c = c.Parent)
				if(c is AuftragControl)
				{
					_AuftragControl = (AuftragControl)c;
					return;
				}
		}

		/// <summary>
		/// Binds the fields to the header of AuftragControl and shows it. The discount is shown
		/// as its amount or percentage, without sign (ComboBoxAuftragsrabattInProzent tells which);
		/// EndCurrentEdit writes it back. False if there is no header.
		/// </summary>
		public override bool BindToData()
		{
			// On false, the controls keep any earlier bindings.
			if(_AuftragControl == null || _AuftragControl._AktuelleKopfzeile == null || _AuftragControl._AktuelleKopfzeile.Empty)
				return false;

			Kopfzeile kz = _AuftragControl._AktuelleKopfzeile;
			KopfzeileItem kopfzeile = (KopfzeileItem)kz;

			// The lists are filled before the SelectedItem bindings at the end, so the header's
			// value is already among the items when the binding selects it.
			KonstantenEintragen(ComboBoxZahlungsbedingung, KonstanteKennung.Zahlungsbedingung, kopfzeile.Zahlungsbedingung);
			KonstantenEintragen(ComboBoxUSTBefreiungstext, KonstanteKennung.Umsatzsteuerbefreiungstext, kopfzeile.Umsatzsteuerbefreiungstext);
			// Without a current value, these lists hold only the company's constants.
			KonstantenEintragen(ComboBoxVersandart, KonstanteKennung.Versandart, null);
			KonstantenEintragen(ComboBoxLieferbedingung, KonstanteKennung.Liefervorschrift, null);

			// The offer date is the header's Auftragsdatum; DateTimeAngebotsdatum passes its
			// changes on to DateTimeAuftragsdatum, which is bound.
			DateTimeAngebotsdatum.Value = kopfzeile.Auftragsdatum;
			// Setting DateTimeAngebotsdatum first triggers its ValueChanged handler, which sets
			// DateTimeAuftragsdatum; the binding then sets it from the header again.
			Binden(DateTimeAuftragsdatum, "Value", kopfzeile, "Auftragsdatum");
			Binden(DateTimeLieferdatum, "Value", kopfzeile, "Lieferdatum");
			Binden(DateTimeValutadatum, "Value", kopfzeile, "Valutadatum");
			Binden(YesNoValutadatum, "Value", kopfzeile, "ValutadatumJN");
			Binden(YesNoAuftragsbestätigung, "Value", kopfzeile, "AB_Drucken");
			Binden(YesNoLieferschein, "Value", kopfzeile, "LS_Drucken");
			Binden(TextBoxKundenAnzahlAuftragsbestätigungen, "Value", kopfzeile, "Anzahl_Auftragsbest");
			Binden(TextBoxKundenAnzahlLieferscheine, "Value", kopfzeile, "Anzahl_Lieferscheine");
			Binden(TextBoxKundenAnzahlRechnungen, "Value", kopfzeile, "Anzahl_Rechnungen");
			Binden(TextBoxLieferscheinnummer, "Text", kopfzeile, "Lieferscheinnummer");
			Binden(ComboBoxZahlungsbedingung, "SelectedItem", kopfzeile, "Zahlungsbedingung");
			Binden(ComboBoxUSTBefreiungstext, "SelectedItem", kopfzeile, "Umsatzsteuerbefreiungstext");

			// Example: a stored -5 gives index 1 (Prozent) and the text 5; a stored 12.50 gives
			// index 0 (Betrag) and 12.50.
			ComboBoxAuftragsrabattInProzent.SelectedIndex = kopfzeile.Auftragsrabatt < 0 ? 1 : 0;
			TextBoxAuftragsrabatt.Value = Math.Abs(kopfzeile.Auftragsrabatt);
			// Remembered so that EndCurrentEdit writes the discount only to this header.
			_GebundeneKopfzeile = kz;

			UpdateView();
			return true;
		}

		/// <summary> Binds the property of the control to the member of the header, in place of an earlier binding of it </summary>
		private static void Binden(Control Steuerelement, string Eigenschaft, KopfzeileItem kopfzeile, string Spalte)
		{
			// Adding a second binding to the same property throws an ArgumentException, so any
			// existing one is taken off first.
			Binding Alt = Steuerelement.DataBindings[Eigenschaft];
			if(Alt != null)
			{
				// under Mono a removed binding still writes on Validating (see BindungenLöschen)
				Alt.DataSourceUpdateMode = DataSourceUpdateMode.Never;
				Steuerelement.DataBindings.Remove(Alt);
			}
			Steuerelement.DataBindings.Add(Eigenschaft, kopfzeile, Spalte);
		}

		/// <summary> Fills the list with the company's constants of the kind, and adds the header's own value if it is missing </summary>
		private void KonstantenEintragen(ComboBox Liste, KonstanteKennung Kennung, KonstanteItemView Aktuell)
		{
			// Cleared so that binding again does not add the constants twice.
			Liste.Items.Clear();
			foreach(KonstanteItemView kiv in _AuftragControl._FirmenDaten.Konstanten.Alle)
				if(kiv.Kennung == Kennung)
					Liste.Items.Add(kiv);
			// The missing value is added at the end, so a value that is no longer a company
			// constant still shows.
			if(Aktuell != null && !Liste.Items.Contains(Aktuell))
				Liste.Items.Add(Aktuell);
		}

		/// <summary> Shows the customer, the values and the VAT ID warning of the header </summary>
		public override void UpdateView()
		{
			if(_AuftragControl == null || _AuftragControl._AktuelleKopfzeile == null || _AuftragControl._AktuelleKopfzeile.Empty)
				return;

			Kopfzeile kz = _AuftragControl._AktuelleKopfzeile;
			KopfzeileItem kopfzeile = (KopfzeileItem)kz;
			// The currency text is added after both amounts below.
			string Währung = new WährungsView(kopfzeile.Währung).Hauptwährung;

			// The Trim calls drop blanks left by empty name or place parts, so an empty Vorname
			// gives no leading blank.
			LabelKundeninfo.Text = ("Kunde " + kopfzeile.Kunde.Nummer + ": " + (kopfzeile.Vorname + " " + kopfzeile.Zuname).Trim() + ", " + (kopfzeile.PLZ + " " + kopfzeile.Ort).Trim()).Trim();
			LabelAuftragswertWährung.Text = MLReport.BetragString(kz.NettoAuftragswert(Berechnungsgrundlage.Bestellmenge)) + Währung;
			LabelUSTBetragWährung.Text = MLReport.BetragString(kz.USTBetrag(Berechnungsgrundlage.Bestellmenge)) + Währung;
			LabelWarnInvalidUID.Visible = !UIDGültig(kopfzeile.UID_Nr);
			ZahlungsbedingungAnzeigen();
		}

		/// <summary> An empty VAT ID is valid; any other must begin with two letters (the country) and have 4 to 14 characters without blanks </summary>
		private static bool UIDGültig(string UID)
		{
			if(UID == null)
				return true;
			string u = UID.Replace(" ", "");
			// Only blanks are removed, so a UID made only of blanks counts as empty and valid.
			if(u.Length == 0)
				return true;
			// The length test comes first, so u[1] exists when it is read. Example: "AT U12345678"
			// becomes "ATU12345678", which has 11 characters and starts with two letters, so it is
			// valid; "123" is invalid.
			return u.Length >= 4 && u.Length <= 14 && Char.IsLetter(u[0]) && Char.IsLetter(u[1]);
		}

		/// <summary> Shows the days of the chosen terms of payment </summary>
		private void ZahlungsbedingungAnzeigen()
		{
			// Null when nothing is chosen or the item is not a KonstanteItemView; the days text is
			// then emptied.
			KonstanteItemView kiv = ComboBoxZahlungsbedingung.SelectedItem as KonstanteItemView;
			if(kiv == null)
			{
				ZahlungsbedingungKunden.Text = "";
				return;
			}
			ZahlungsbedingungItemView zb = new ZahlungsbedingungItemView(kiv);
			// Tage1 is always shown, and Tage2 and Tage3 only when they are not zero. Example: 10,
			// 30, 0 gives "Zahlungsziel 10 / 30 Tage".
			string Tage = zb.Tage1.ToString();
			if(zb.Tage2 != 0)
				Tage += " / " + zb.Tage2;
			if(zb.Tage3 != 0)
				Tage += " / " + zb.Tage3;
			ZahlungsbedingungKunden.Text = "Zahlungsziel " + Tage + " Tage";
		}

		/// <summary>
		/// Writes the fields into the header: the value of each binding, and the discount. An
		/// amount is stored positive, a percentage negative. A stored percentage switched to
		/// amount is left as it is, for the Save_Click of the kind to decide.
		/// </summary>
		public void EndCurrentEdit()
		{
			// Writes every binding of the whole control tree, including the controls a subclass
			// adds.
			BindungenSchreiben(this);

			// Reference comparison: if the screen has moved on to another header since BindToData,
			// that header's discount is not touched.
			if(_GebundeneKopfzeile == null || _AuftragControl == null || (object)_AuftragControl._AktuelleKopfzeile != (object)_GebundeneKopfzeile)
				return;
			double Rabatt;
			// With the current culture, Number style accepts group separators, for example
			// "1.234,50" under German settings; text that cannot be read leaves the discount
			// unchanged.
			if(!double.TryParse(TextBoxAuftragsrabatt.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out Rabatt))
				return;
			KopfzeileItem kopfzeile = (KopfzeileItem)_GebundeneKopfzeile;
			bool Prozent = ComboBoxAuftragsrabattInProzent.SelectedIndex == 1;
			if(!Prozent && kopfzeile.Auftragsrabatt < 0)
				return;
			// Example: Prozent with 5 stores -5; Betrag with 12.5 stores 12.5.
			Rabatt = Prozent ? -Math.Abs(Rabatt) : Math.Abs(Rabatt);
			if(kopfzeile.Auftragsrabatt != Rabatt)
				kopfzeile.Auftragsrabatt = Rabatt;
		}

		/// <summary>
		/// Recursive, so it reaches controls nested in panel1 and in subclasses.
		/// </summary>
		private static void BindungenSchreiben(Control Steuerelement)
		{
			foreach(Binding b in Steuerelement.DataBindings)
				b.WriteValue();
			foreach(Control c in Steuerelement.Controls)
				BindungenSchreiben(c);
		}

		/// <summary> Removes the bindings of every control of the mask, also of those a subclass adds </summary>
		public void ClearDataBindings()
		{
			BindungenLöschen(this);
			// Until the next BindToData, EndCurrentEdit then writes no discount.
			_GebundeneKopfzeile = null;
		}

		/// <summary> Under Mono a removed binding still answers Validating, so it is made to write nothing first </summary>
		private static void BindungenLöschen(Control Steuerelement)
		{
			// Changing a property of each binding during the loop is allowed; removing them is
			// left to Clear after the loop, because the collection cannot change while it is being
			// enumerated.
			foreach(Binding b in Steuerelement.DataBindings)
				b.DataSourceUpdateMode = DataSourceUpdateMode.Never;
			Steuerelement.DataBindings.Clear();
			foreach(Control c in Steuerelement.Controls)
				BindungenLöschen(c);
		}

		#endregion

		#region Drucken

		/// <summary> Adds the installed printers to ComboBoxDrucker; without a print system there are none </summary>
		private void DruckerEintragen()
		{
			// If InstalledPrinters throws, ComboBoxDrucker keeps the default entry and any names
			// added before the error.
			try
			{
				foreach(string Druckername in PrinterSettings.InstalledPrinters)
					ComboBoxDrucker.Items.Add(Druckername);
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Prints Copies copies of the report on the printer chosen in ComboBoxDrucker; the first
		/// entry is the printer set up for the report's Drucker. With Kopie, the first is printed as
		/// the original and the others as copies (MLReport.PrintToPrinter).
		/// </summary>
		public void Print(MLReport report, int Copies, bool Kopie)
		{
			// Zero or negative copies print nothing.
			if(Copies < 1)
				return;
			PrinterSettings Standard = report.PrinterSettings;
			// A clone, so setting PrinterName does not change the settings object the report
			// keeps.
			PrinterSettings ps = (PrinterSettings)Standard.Clone();
			if(ComboBoxDrucker.SelectedIndex > 0)
				ps.PrinterName = (string)ComboBoxDrucker.SelectedItem;
			try
			{
				// The finally block puts the stored settings back even when printing throws.
				report.PrintToPrinter(ps, Copies, Kopie);
			}
			finally
			{
				// The report's settings are those kept for its Drucker; they stay unchanged.
				report.PrinterSettings = Standard;
			}
		}

		#endregion

		#region Eventbehandlung

		/// <summary> Saves the header; the mask of each kind overrides it </summary>
		protected virtual void Save_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Goes through the virtual method so that the subclass's save runs.
		/// </summary>
		private void ButtonSpeichern_Click(object sender, EventArgs e)
		{
			Save_Click(sender, e);
		}

		private void DateTimeAngebotsdatum_ValueChanged(object sender, EventArgs e)
		{
			// Keeps the bound DateTimeAuftragsdatum in step with the offer date the user edits.
			DateTimeAuftragsdatum.Value = DateTimeAngebotsdatum.Value;
		}

		private void ComboBoxZahlungsbedingung_SelectedIndexChanged(object sender, EventArgs e)
		{
			ZahlungsbedingungAnzeigen();
		}

		#endregion
	}
}
