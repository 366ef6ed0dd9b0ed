/*
 * A report selection control: the user sets ranges for order number, customer number, postal code
 * and date, picks sort options and ticks the wanted reports, and F8 or F9 then prints or previews
 * them. The constructor that takes FirmenDaten registers those keys with Print and PrintPreview.
 * InitViewLists then sets the default dates and attaches the search lists taken from _FirmenDaten.
 * Both handlers read the Reports property, which parses the current box texts and adds one report
 * object per ticked box, passing the same filter values to each.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Stammdaten;
using DAL.Kontakt;
using DAL.Kontakt.Forms;

namespace DAL.Auftrag.Forms
{
    #region Entwurfscode
  /// <summary>
  /// Zusammenfassung für AuftragslistenControl.
  /// </summary>
  public class AuftragsListenControl : ControlBaseFirmenDaten, ControlPrint
  {
    #region Private Felder

    /// <summary>
    /// Holds every input control and fills the whole control, since it is docked with Fill.
    /// </summary>
    private Teslab.AutoScalePanel.AutoScalePanel Panel;
    private Label LabelVonAuftragsnummer;
    private Label LabelVonKundennummer;
    private Label LabelVonPLZ;
    private Label LabelPLZSortiert;
    private Label LabelSortiertnach;
    private Label LabelVonDatum;
    private Label LabelBisAuftragsnummer;
    private Label LabelBisKundennummer;
    private Label LabelBisPLZ;
    private Label LabelBisDatum;
    private DateTimePicker DateTimePickerVonDatum;
    /// <summary>
    /// Its Value starts as true in the designer, so Reports takes the AuftragslisteGesamtPLZ branch
    /// unless the user switches it.
    /// </summary>
    private Teslab.YesNoControl.YesNoControl YesNoPLZSortiert;
    private Teslab.DoubleTextBox.DoubleTextBox TextBoxVonPLZ;
    private TextBoxKontakt TextBoxVonKundennummer;
    private TextBoxKontakt TextBoxBisKundennummer;
    private CheckBox CheckBoxAuftragslistegesamt;
    private CheckBox CheckBoxAuftragslisteMitTagessummen;
    private CheckBox CheckBoxAuftragslisteMitEinzelpositionen;
    private CheckBox CheckBoxAuftragsblätterEinzeln;
    private CheckBox CheckBoxPackliste;
    private CheckBox CheckBoxAuftragslisteNachArtikelnummer;
    private CheckBox CheckBoxAuftragslisteNachWarengruppen;
    private CheckBox CheckBoxAuftragslisteNachWGRPKundenArtikel;
    private CheckBox CheckBoxSpeditionsliste;
    /// <summary>
    /// Its boolean Value is passed unchanged as an argument to every report that Reports builds.
    /// </summary>
    private Teslab.AuswahlControl.AuswahlControl AuswahlControlSortierdatum;
    private DateTimePicker DateTimePickerBisDatum;
    private TextBoxKopfzeile TextBoxVonVerwaltungsnummer;
    private TextBoxKopfzeile TextBoxBisVerwaltungsnummer;
    private Teslab.DoubleTextBox.DoubleTextBox TextBoxBisPLZ;

    #endregion
    /// <summary>
    /// Passes null to the base as FirmenDaten, so only the controls and their designer defaults are
    /// set up.
    /// </summary>
    public AuftragsListenControl()
      : base(null)
    {
      InitializeComponent();
    }

    /// <summary>
    /// Only this constructor registers the F8/F9 menu entries and allows new numbers in the order
    /// number boxes. The parameterless one only builds the controls.
    /// </summary>
    public AuftragsListenControl(FirmenDaten fd)
      : base(fd)
    {
      InitializeComponent();
      TextBoxVonVerwaltungsnummer.AllowNewNumber = true;
      TextBoxBisVerwaltungsnummer.AllowNewNumber = true;
      AddMenuItem("Drucken", Print, Shortcut.F8);
      AddMenuItem("Vorschau", PrintPreview, Shortcut.F9);
    }

    #region Initialisieren
    /// <summary>
    /// Runs over the designer defaults: it replaces the dates and attaches the search lists, while
    /// the number bounds 0 and 999999 set in InitializeComponent stay.
    /// </summary>
    public override void InitViewLists()
    {
      // In the designer there are no FirmenDaten, so the view list calls below would fail.
      // That is why this method returns early there.
      if (DesignMode) return;
      TextBoxVonKundennummer.AllowNewKontaktnummer = true;
      TextBoxBisKundennummer.AllowNewKontaktnummer = true;
      DateTimePickerBisDatum.Value = DateTime.Today;
      // Sets the start date to the first day of the current month: on the 17th, Today.AddDays(-17
      // + 1) goes back 16 days to the 1st. Together with the end date of today, this gives
      // month-to-date as the default range.
      DateTimePickerVonDatum.Value = DateTime.Today.AddDays(-DateTime.Today.Day + 1);
      TextBoxVonKundennummer.KontaktViewList = _FirmenDaten.KundenViewList;
      TextBoxBisKundennummer.KontaktViewList = _FirmenDaten.KundenViewList;
      KontaktItemView KeineAdresse = KontaktItemView.KeineAdresse;
      // Each order number box gets the result of its own AuftragViewList call, both made with
      // KeineAdresse and false.
      TextBoxVonVerwaltungsnummer.KopfzeileViewList = _FirmenDaten.AuftragViewList(KeineAdresse, false);
      TextBoxBisVerwaltungsnummer.KopfzeileViewList = _FirmenDaten.AuftragViewList(KeineAdresse, false);
    }
    #endregion
    #region Vom Windows Form Designer generierter Code
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.Panel = new Teslab.AutoScalePanel.AutoScalePanel();
      this.AuswahlControlSortierdatum = new Teslab.AuswahlControl.AuswahlControl();
      this.CheckBoxAuftragslistegesamt = new System.Windows.Forms.CheckBox();
      this.TextBoxVonPLZ = new Teslab.DoubleTextBox.DoubleTextBox();
      this.YesNoPLZSortiert = new Teslab.YesNoControl.YesNoControl();
      this.DateTimePickerVonDatum = new System.Windows.Forms.DateTimePicker();
      this.LabelVonAuftragsnummer = new System.Windows.Forms.Label();
      this.LabelVonKundennummer = new System.Windows.Forms.Label();
      this.LabelVonPLZ = new System.Windows.Forms.Label();
      this.LabelPLZSortiert = new System.Windows.Forms.Label();
      this.LabelSortiertnach = new System.Windows.Forms.Label();
      this.LabelVonDatum = new System.Windows.Forms.Label();
      this.LabelBisAuftragsnummer = new System.Windows.Forms.Label();
      this.LabelBisKundennummer = new System.Windows.Forms.Label();
      this.LabelBisPLZ = new System.Windows.Forms.Label();
      this.LabelBisDatum = new System.Windows.Forms.Label();
      this.DateTimePickerBisDatum = new System.Windows.Forms.DateTimePicker();
      this.TextBoxBisPLZ = new Teslab.DoubleTextBox.DoubleTextBox();
      this.TextBoxVonKundennummer = new DAL.Kontakt.Forms.TextBoxKontakt();
      this.TextBoxBisKundennummer = new DAL.Kontakt.Forms.TextBoxKontakt();
      this.CheckBoxAuftragslisteMitTagessummen = new System.Windows.Forms.CheckBox();
      this.CheckBoxAuftragslisteMitEinzelpositionen = new System.Windows.Forms.CheckBox();
      this.CheckBoxAuftragsblätterEinzeln = new System.Windows.Forms.CheckBox();
      this.CheckBoxPackliste = new System.Windows.Forms.CheckBox();
      this.CheckBoxAuftragslisteNachArtikelnummer = new System.Windows.Forms.CheckBox();
      this.CheckBoxAuftragslisteNachWarengruppen = new System.Windows.Forms.CheckBox();
      this.CheckBoxAuftragslisteNachWGRPKundenArtikel = new System.Windows.Forms.CheckBox();
      this.CheckBoxSpeditionsliste = new System.Windows.Forms.CheckBox();
      this.TextBoxVonVerwaltungsnummer = new DAL.Common.Forms.TextBoxKopfzeile();
      this.TextBoxBisVerwaltungsnummer = new DAL.Common.Forms.TextBoxKopfzeile();
      this.Panel.SuspendLayout();
      this.SuspendLayout();
      // 
      // Panel
      // 
      this.Panel.Controls.Add(this.AuswahlControlSortierdatum);
      this.Panel.Controls.Add(this.CheckBoxAuftragslistegesamt);
      this.Panel.Controls.Add(this.TextBoxVonPLZ);
      this.Panel.Controls.Add(this.YesNoPLZSortiert);
      this.Panel.Controls.Add(this.DateTimePickerVonDatum);
      this.Panel.Controls.Add(this.LabelVonAuftragsnummer);
      this.Panel.Controls.Add(this.LabelVonKundennummer);
      this.Panel.Controls.Add(this.LabelVonPLZ);
      this.Panel.Controls.Add(this.LabelPLZSortiert);
      this.Panel.Controls.Add(this.LabelSortiertnach);
      this.Panel.Controls.Add(this.LabelVonDatum);
      this.Panel.Controls.Add(this.LabelBisAuftragsnummer);
      this.Panel.Controls.Add(this.LabelBisKundennummer);
      this.Panel.Controls.Add(this.LabelBisPLZ);
      this.Panel.Controls.Add(this.LabelBisDatum);
      this.Panel.Controls.Add(this.DateTimePickerBisDatum);
      this.Panel.Controls.Add(this.TextBoxBisPLZ);
      this.Panel.Controls.Add(this.TextBoxVonKundennummer);
      this.Panel.Controls.Add(this.TextBoxBisKundennummer);
      this.Panel.Controls.Add(this.CheckBoxAuftragslisteMitTagessummen);
      this.Panel.Controls.Add(this.CheckBoxAuftragslisteMitEinzelpositionen);
      this.Panel.Controls.Add(this.CheckBoxAuftragsblätterEinzeln);
      this.Panel.Controls.Add(this.CheckBoxPackliste);
      this.Panel.Controls.Add(this.CheckBoxAuftragslisteNachArtikelnummer);
      this.Panel.Controls.Add(this.CheckBoxAuftragslisteNachWarengruppen);
      this.Panel.Controls.Add(this.CheckBoxAuftragslisteNachWGRPKundenArtikel);
      this.Panel.Controls.Add(this.CheckBoxSpeditionsliste);
      this.Panel.Controls.Add(this.TextBoxVonVerwaltungsnummer);
      this.Panel.Controls.Add(this.TextBoxBisVerwaltungsnummer);
      this.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.Panel.Name = "Panel";
      this.Panel.Size = new System.Drawing.Size(616, 392);
      this.Panel.TabIndex = 0;
      // 
      // AuswahlControlSortierdatum
      // 
      this.AuswahlControlSortierdatum.Auswahl1 = "&Lieferdatum";
      this.AuswahlControlSortierdatum.Auswahl2 = "&Auftragsdatum";
      this.AuswahlControlSortierdatum.Location = new System.Drawing.Point(192, 112);
      this.AuswahlControlSortierdatum.Name = "AuswahlControlSortierdatum";
      this.AuswahlControlSortierdatum.Size = new System.Drawing.Size(376, 24);
      this.AuswahlControlSortierdatum.TabIndex = 7;
      this.AuswahlControlSortierdatum.Value = true;
      // 
      // CheckBoxAuftragslistegesamt
      // 
      this.CheckBoxAuftragslistegesamt.Checked = true;
      this.CheckBoxAuftragslistegesamt.CheckState = System.Windows.Forms.CheckState.Checked;
      this.CheckBoxAuftragslistegesamt.Location = new System.Drawing.Point(192, 176);
      this.CheckBoxAuftragslistegesamt.Name = "CheckBoxAuftragslistegesamt";
      this.CheckBoxAuftragslistegesamt.Size = new System.Drawing.Size(312, 24);
      this.CheckBoxAuftragslistegesamt.TabIndex = 10;
      this.CheckBoxAuftragslistegesamt.Text = "Auftragsliste gesamt";
      // 
      // TextBoxVonPLZ
      // 
      this.TextBoxVonPLZ.AllowNegativeNumbers = false;
      this.TextBoxVonPLZ.Decimal = 0;
      this.TextBoxVonPLZ.Location = new System.Drawing.Point(192, 64);
      this.TextBoxVonPLZ.Name = "TextBoxVonPLZ";
      this.TextBoxVonPLZ.TabIndex = 4;
      this.TextBoxVonPLZ.Text = "0";
      this.TextBoxVonPLZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TextBoxVonPLZ.Value = 0;
      // 
      // YesNoPLZSortiert
      // 
      this.YesNoPLZSortiert.Auswahl1 = "Ja";
      this.YesNoPLZSortiert.Auswahl2 = "Nein";
      this.YesNoPLZSortiert.Location = new System.Drawing.Point(192, 88);
      this.YesNoPLZSortiert.Name = "YesNoPLZSortiert";
      this.YesNoPLZSortiert.Size = new System.Drawing.Size(120, 24);
      this.YesNoPLZSortiert.TabIndex = 6;
      this.YesNoPLZSortiert.Value = true;
      // 
      // DateTimePickerVonDatum
      // 
      this.DateTimePickerVonDatum.Location = new System.Drawing.Point(192, 136);
      this.DateTimePickerVonDatum.Name = "DateTimePickerVonDatum";
      this.DateTimePickerVonDatum.Size = new System.Drawing.Size(184, 22);
      this.DateTimePickerVonDatum.TabIndex = 8;
      // 
      // LabelVonAuftragsnummer
      // 
      this.LabelVonAuftragsnummer.Location = new System.Drawing.Point(8, 16);
      this.LabelVonAuftragsnummer.Name = "LabelVonAuftragsnummer";
      this.LabelVonAuftragsnummer.Size = new System.Drawing.Size(168, 23);
      this.LabelVonAuftragsnummer.TabIndex = 0;
      this.LabelVonAuftragsnummer.Text = "Von Auftragsnummer";
      // 
      // LabelVonKundennummer
      // 
      this.LabelVonKundennummer.Location = new System.Drawing.Point(8, 40);
      this.LabelVonKundennummer.Name = "LabelVonKundennummer";
      this.LabelVonKundennummer.Size = new System.Drawing.Size(168, 23);
      this.LabelVonKundennummer.TabIndex = 0;
      this.LabelVonKundennummer.Text = "Von Kundenummer";
      // 
      // LabelVonPLZ
      // 
      this.LabelVonPLZ.Location = new System.Drawing.Point(8, 64);
      this.LabelVonPLZ.Name = "LabelVonPLZ";
      this.LabelVonPLZ.Size = new System.Drawing.Size(168, 23);
      this.LabelVonPLZ.TabIndex = 0;
      this.LabelVonPLZ.Text = "Von PLZ";
      // 
      // LabelPLZSortiert
      // 
      this.LabelPLZSortiert.Location = new System.Drawing.Point(8, 88);
      this.LabelPLZSortiert.Name = "LabelPLZSortiert";
      this.LabelPLZSortiert.Size = new System.Drawing.Size(168, 23);
      this.LabelPLZSortiert.TabIndex = 0;
      this.LabelPLZSortiert.Text = "PLZ sortiert";
      // 
      // LabelSortiertnach
      // 
      this.LabelSortiertnach.Location = new System.Drawing.Point(8, 112);
      this.LabelSortiertnach.Name = "LabelSortiertnach";
      this.LabelSortiertnach.Size = new System.Drawing.Size(168, 23);
      this.LabelSortiertnach.TabIndex = 0;
      this.LabelSortiertnach.Text = "Sortiert nach";
      // 
      // LabelVonDatum
      // 
      this.LabelVonDatum.Location = new System.Drawing.Point(8, 136);
      this.LabelVonDatum.Name = "LabelVonDatum";
      this.LabelVonDatum.Size = new System.Drawing.Size(168, 23);
      this.LabelVonDatum.TabIndex = 0;
      this.LabelVonDatum.Text = "Von Datum";
      // 
      // LabelBisAuftragsnummer
      // 
      this.LabelBisAuftragsnummer.Location = new System.Drawing.Point(376, 16);
      this.LabelBisAuftragsnummer.Name = "LabelBisAuftragsnummer";
      this.LabelBisAuftragsnummer.Size = new System.Drawing.Size(48, 23);
      this.LabelBisAuftragsnummer.TabIndex = 0;
      this.LabelBisAuftragsnummer.Text = "bis";
      // 
      // LabelBisKundennummer
      // 
      this.LabelBisKundennummer.Location = new System.Drawing.Point(376, 40);
      this.LabelBisKundennummer.Name = "LabelBisKundennummer";
      this.LabelBisKundennummer.Size = new System.Drawing.Size(48, 23);
      this.LabelBisKundennummer.TabIndex = 0;
      this.LabelBisKundennummer.Text = "bis";
      // 
      // LabelBisPLZ
      // 
      this.LabelBisPLZ.Location = new System.Drawing.Point(376, 64);
      this.LabelBisPLZ.Name = "LabelBisPLZ";
      this.LabelBisPLZ.Size = new System.Drawing.Size(48, 23);
      this.LabelBisPLZ.TabIndex = 0;
      this.LabelBisPLZ.Text = "bis";
      // 
      // LabelBisDatum
      // 
      this.LabelBisDatum.Location = new System.Drawing.Point(384, 136);
      this.LabelBisDatum.Name = "LabelBisDatum";
      this.LabelBisDatum.Size = new System.Drawing.Size(48, 23);
      this.LabelBisDatum.TabIndex = 0;
      this.LabelBisDatum.Text = "bis";
      // 
      // DateTimePickerBisDatum
      // 
      this.DateTimePickerBisDatum.Location = new System.Drawing.Point(432, 136);
      this.DateTimePickerBisDatum.Name = "DateTimePickerBisDatum";
      this.DateTimePickerBisDatum.Size = new System.Drawing.Size(184, 22);
      this.DateTimePickerBisDatum.TabIndex = 9;
      // 
      // TextBoxBisPLZ
      // 
      this.TextBoxBisPLZ.AllowNegativeNumbers = false;
      this.TextBoxBisPLZ.Decimal = 0;
      this.TextBoxBisPLZ.Location = new System.Drawing.Point(432, 64);
      this.TextBoxBisPLZ.Name = "TextBoxBisPLZ";
      this.TextBoxBisPLZ.TabIndex = 5;
      this.TextBoxBisPLZ.Text = "999999";
      this.TextBoxBisPLZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TextBoxBisPLZ.Value = 999999;
      // 
      // TextBoxVonKundennummer
      // 
      this.TextBoxVonKundennummer.DefaultValue = null;
      this.TextBoxVonKundennummer.KontaktView = null;
      this.TextBoxVonKundennummer.Location = new System.Drawing.Point(192, 40);
      this.TextBoxVonKundennummer.MaxLength = 6;
      this.TextBoxVonKundennummer.Name = "TextBoxVonKundennummer";
      this.TextBoxVonKundennummer.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Nummer;
      this.TextBoxVonKundennummer.TabIndex = 2;
      this.TextBoxVonKundennummer.Text = "0";
      this.TextBoxVonKundennummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // TextBoxBisKundennummer
      // 
      this.TextBoxBisKundennummer.DefaultValue = null;
      this.TextBoxBisKundennummer.KontaktView = null;
      this.TextBoxBisKundennummer.Location = new System.Drawing.Point(432, 40);
      this.TextBoxBisKundennummer.MaxLength = 6;
      this.TextBoxBisKundennummer.Name = "TextBoxBisKundennummer";
      this.TextBoxBisKundennummer.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Nummer;
      this.TextBoxBisKundennummer.TabIndex = 3;
      this.TextBoxBisKundennummer.Text = "999999";
      this.TextBoxBisKundennummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // CheckBoxAuftragslisteMitTagessummen
      // 
      this.CheckBoxAuftragslisteMitTagessummen.Location = new System.Drawing.Point(192, 200);
      this.CheckBoxAuftragslisteMitTagessummen.Name = "CheckBoxAuftragslisteMitTagessummen";
      this.CheckBoxAuftragslisteMitTagessummen.Size = new System.Drawing.Size(312, 24);
      this.CheckBoxAuftragslisteMitTagessummen.TabIndex = 11;
      this.CheckBoxAuftragslisteMitTagessummen.Text = "Auftragsliste mit Tagessummen";
      // 
      // CheckBoxAuftragslisteMitEinzelpositionen
      // 
      this.CheckBoxAuftragslisteMitEinzelpositionen.Location = new System.Drawing.Point(192, 224);
      this.CheckBoxAuftragslisteMitEinzelpositionen.Name = "CheckBoxAuftragslisteMitEinzelpositionen";
      this.CheckBoxAuftragslisteMitEinzelpositionen.Size = new System.Drawing.Size(312, 24);
      this.CheckBoxAuftragslisteMitEinzelpositionen.TabIndex = 12;
      this.CheckBoxAuftragslisteMitEinzelpositionen.Text = "Auftragsliste mit Einzelpositionen";
      // 
      // CheckBoxAuftragsblätterEinzeln
      // 
      this.CheckBoxAuftragsblätterEinzeln.Location = new System.Drawing.Point(192, 248);
      this.CheckBoxAuftragsblätterEinzeln.Name = "CheckBoxAuftragsblätterEinzeln";
      this.CheckBoxAuftragsblätterEinzeln.Size = new System.Drawing.Size(312, 24);
      this.CheckBoxAuftragsblätterEinzeln.TabIndex = 13;
      this.CheckBoxAuftragsblätterEinzeln.Text = "Auftragsblätter einzeln";
      // 
      // CheckBoxPackliste
      // 
      this.CheckBoxPackliste.Enabled = false;
      this.CheckBoxPackliste.Location = new System.Drawing.Point(192, 272);
      this.CheckBoxPackliste.Name = "CheckBoxPackliste";
      this.CheckBoxPackliste.Size = new System.Drawing.Size(312, 24);
      this.CheckBoxPackliste.TabIndex = 14;
      this.CheckBoxPackliste.Text = "Packliste";
      // 
      // CheckBoxAuftragslisteNachArtikelnummer
      // 
      this.CheckBoxAuftragslisteNachArtikelnummer.Enabled = false;
      this.CheckBoxAuftragslisteNachArtikelnummer.Location = new System.Drawing.Point(192, 296);
      this.CheckBoxAuftragslisteNachArtikelnummer.Name = "CheckBoxAuftragslisteNachArtikelnummer";
      this.CheckBoxAuftragslisteNachArtikelnummer.Size = new System.Drawing.Size(312, 24);
      this.CheckBoxAuftragslisteNachArtikelnummer.TabIndex = 15;
      this.CheckBoxAuftragslisteNachArtikelnummer.Text = "Auftragsliste nach Artikelnummern";
      // 
      // CheckBoxAuftragslisteNachWarengruppen
      // 
      this.CheckBoxAuftragslisteNachWarengruppen.Enabled = false;
      this.CheckBoxAuftragslisteNachWarengruppen.Location = new System.Drawing.Point(192, 320);
      this.CheckBoxAuftragslisteNachWarengruppen.Name = "CheckBoxAuftragslisteNachWarengruppen";
      this.CheckBoxAuftragslisteNachWarengruppen.Size = new System.Drawing.Size(312, 24);
      this.CheckBoxAuftragslisteNachWarengruppen.TabIndex = 16;
      this.CheckBoxAuftragslisteNachWarengruppen.Text = "Auftragsliste nach Warengruppen";
      // 
      // CheckBoxAuftragslisteNachWGRPKundenArtikel
      // 
      this.CheckBoxAuftragslisteNachWGRPKundenArtikel.Enabled = false;
      this.CheckBoxAuftragslisteNachWGRPKundenArtikel.Location = new System.Drawing.Point(192, 344);
      this.CheckBoxAuftragslisteNachWGRPKundenArtikel.Name = "CheckBoxAuftragslisteNachWGRPKundenArtikel";
      this.CheckBoxAuftragslisteNachWGRPKundenArtikel.Size = new System.Drawing.Size(312, 24);
      this.CheckBoxAuftragslisteNachWGRPKundenArtikel.TabIndex = 17;
      this.CheckBoxAuftragslisteNachWGRPKundenArtikel.Text = "Auftragsliste nach WGRP/Kunden/Artikel";
      // 
      // CheckBoxSpeditionsliste
      // 
      this.CheckBoxSpeditionsliste.Enabled = false;
      this.CheckBoxSpeditionsliste.Location = new System.Drawing.Point(192, 368);
      this.CheckBoxSpeditionsliste.Name = "CheckBoxSpeditionsliste";
      this.CheckBoxSpeditionsliste.Size = new System.Drawing.Size(312, 24);
      this.CheckBoxSpeditionsliste.TabIndex = 18;
      this.CheckBoxSpeditionsliste.Text = "Speditionsliste";
      // 
      // TextBoxVonVerwaltungsnummer
      // 
      this.TextBoxVonVerwaltungsnummer.KopfzeileItemView = null;
      this.TextBoxVonVerwaltungsnummer.Location = new System.Drawing.Point(192, 16);
      this.TextBoxVonVerwaltungsnummer.MaxLength = 6;
      this.TextBoxVonVerwaltungsnummer.Name = "TextBoxVonVerwaltungsnummer";
      this.TextBoxVonVerwaltungsnummer.TabIndex = 2;
      this.TextBoxVonVerwaltungsnummer.Text = "0";
      this.TextBoxVonVerwaltungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TextBoxVonVerwaltungsnummer.Verwaltungsnummer = 0;
      // 
      // TextBoxBisVerwaltungsnummer
      // 
      this.TextBoxBisVerwaltungsnummer.KopfzeileItemView = null;
      this.TextBoxBisVerwaltungsnummer.Location = new System.Drawing.Point(432, 16);
      this.TextBoxBisVerwaltungsnummer.MaxLength = 6;
      this.TextBoxBisVerwaltungsnummer.Name = "TextBoxBisVerwaltungsnummer";
      this.TextBoxBisVerwaltungsnummer.TabIndex = 3;
      this.TextBoxBisVerwaltungsnummer.Text = "999999";
      this.TextBoxBisVerwaltungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TextBoxBisVerwaltungsnummer.Verwaltungsnummer = 999999;
      // 
      // AuftragsListenControl
      // 
      this.Controls.Add(this.Panel);
      this.HeaderText = "Auftragslisten";
      this.Name = "AuftragsListenControl";
      this.Size = new System.Drawing.Size(616, 392);
      this.Panel.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
    #endregion
    

    #region private Methods

    /// <summary>
    /// Has the event handler shape so AddMenuItem can bind it to F8; sender and e are not read.
    /// </summary>
    public void Print(Object sender, System.EventArgs e)
    {
      // Prints one copy of each selected report. If nothing is checked, the list is empty and
      // nothing is printed.
      foreach (MLReport r in Reports) r.PrintToPrinter(1);
    }

    /// <summary>
    /// Previews each report in the order Reports added them; when the number check fails, the list
    /// is empty and nothing is shown.
    /// </summary>
    public void PrintPreview(Object sender, System.EventArgs e)
    {
      foreach (MLReport r in Reports) MLReportPreview.Show(r);
    }

    /// <summary>
    /// The reports are built anew on every read, so Print and PrintPreview each create fresh report
    /// objects from the current field values. The order of adding is the order of printing or
    /// previewing.
    /// </summary>
    private ArrayList Reports
    {
      get
      {
        // Stays empty and is returned as is when no report box is ticked.
        ArrayList eReports = new System.Collections.ArrayList();
        // None, with a message, if a range box holds no number.
        int VonAuftragsnummer, BisAuftragsnummer, VonKundennummer, BisKundennummer, VonPLZ, BisPLZ;
        // Parses the Text of each box, not its typed value property, and stops at the first
        // failure, so only one message appears. With the designer texts "0" and "999999", the
        // ranges run from 0 to 999999. A text such as "12a" fails and ends the build.
        if (!int.TryParse(TextBoxVonVerwaltungsnummer.Text, out VonAuftragsnummer) || !int.TryParse(TextBoxBisVerwaltungsnummer.Text, out BisAuftragsnummer)
          || !int.TryParse(TextBoxVonKundennummer.Text, out VonKundennummer) || !int.TryParse(TextBoxBisKundennummer.Text, out BisKundennummer)
          || !int.TryParse(TextBoxVonPLZ.Text, out VonPLZ) || !int.TryParse(TextBoxBisPLZ.Text, out BisPLZ))
        {
          // The control's HeaderText, "Auftragslisten", is used as the message box caption.
          MessageBox.Show("Bitte Auftragsnummern, Kundennummern und Postleitzahlen als Zahlen eingeben.", HeaderText);
          return eReports;
        }
        // The date range applies to the date chosen in AuswahlControlSortierdatum (delivery or
        // order date); the reports compare whole days.
        DateTime VonDatum = DateTimePickerVonDatum.Value;
        DateTime BisDatum = DateTimePickerBisDatum.Value;
        // When PLZ sorting is on, both the total and the daily-sum list use
        // AuftragslisteGesamtPLZ, and the last argument selects daily sums. When it is off, there
        // is a separate class for each.
        if (!YesNoPLZSortiert.Value)
        {
          // If both this box and the daily-sum box are ticked, two reports are added, the total
          // list first.
          if (CheckBoxAuftragslistegesamt.Checked) eReports.Add
            (new DAL.Auftrag.Reports.AuftragslisteGesamt
              (_FirmenDaten, VonAuftragsnummer, BisAuftragsnummer, VonKundennummer, BisKundennummer, VonPLZ, BisPLZ,
                VonDatum, BisDatum, AuswahlControlSortierdatum.Value));
          if (CheckBoxAuftragslisteMitTagessummen.Checked) eReports.Add
            (new DAL.Auftrag.Reports.AuftragslisteGesamtTagessummen
              (_FirmenDaten, VonAuftragsnummer, BisAuftragsnummer, VonKundennummer, BisKundennummer, VonPLZ, BisPLZ,
                VonDatum, BisDatum, AuswahlControlSortierdatum.Value));
        }
        else
        {
          if (CheckBoxAuftragslistegesamt.Checked) eReports.Add
            (new DAL.Auftrag.Reports.AuftragslisteGesamtPLZ
              (_FirmenDaten, VonAuftragsnummer, BisAuftragsnummer, VonKundennummer, BisKundennummer, VonPLZ, BisPLZ,
                VonDatum, BisDatum, AuswahlControlSortierdatum.Value, false));
          // If both boxes are ticked, AuftragslisteGesamtPLZ is built twice, once with false and
          // once with true.
          if (CheckBoxAuftragslisteMitTagessummen.Checked) eReports.Add
            (new DAL.Auftrag.Reports.AuftragslisteGesamtPLZ
              (_FirmenDaten, VonAuftragsnummer, BisAuftragsnummer, VonKundennummer, BisKundennummer, VonPLZ, BisPLZ,
                VonDatum, BisDatum, AuswahlControlSortierdatum.Value, true));
        }
        // Line items and single order sheets use the same report class, told apart only by the
        // last flag. Both are added whatever the PLZ sorting choice is.
        if (CheckBoxAuftragslisteMitEinzelpositionen.Checked) eReports.Add
          (new DAL.Auftrag.Reports.AuftragslisteEinzelposition
            (_FirmenDaten, VonAuftragsnummer, BisAuftragsnummer, VonKundennummer, BisKundennummer, VonPLZ, BisPLZ,
              VonDatum, BisDatum, AuswahlControlSortierdatum.Value, false, false));
        // The second-to-last argument is false in both calls. If both this box and the line-item
        // box are ticked, two reports are added, the line items first.
        if (CheckBoxAuftragsblätterEinzeln.Checked) eReports.Add
          (new DAL.Auftrag.Reports.AuftragslisteEinzelposition
            (_FirmenDaten, VonAuftragsnummer, BisAuftragsnummer, VonKundennummer, BisKundennummer, VonPLZ, BisPLZ,
              VonDatum, BisDatum, AuswahlControlSortierdatum.Value, false, true));
        // Holds at most four reports: up to two from the sort branch, then the line items, then
        // the single sheets.
        return eReports;
      }
    }
    #endregion
  }
}
