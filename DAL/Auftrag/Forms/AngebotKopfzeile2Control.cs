/*
 * Adapts the order header mask for offers. InitializeComponent hides the base class's order,
 * delivery and invoice controls and renames the value and discount labels for an offer. It adds a
 * box for the number of copies, which BindToData binds to Anzahl_Angebote. Saving commits pending
 * edits and removes the bindings, then adjusts the header status. When immediate printing is on,
 * it also stores and prints the offer document. After a valid header it always saves and switches
 * back to the first mask.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using System.IO;

using DAL.Konstante;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Stammdaten;
using DAL.Auftrag;
using DAL.Common.Reports;

namespace DAL.Auftrag.Forms
{
  public class AngebotKopfzeile2Control : Kopfzeile2Control
  {
    
    #region Control Design

    private System.Windows.Forms.Label LabelAnzahlAngebote;
    /// <summary>
    /// The number of offer copies to print; it allows no decimals and no negative values.
    /// </summary>
    private Teslab.DoubleTextBox.DoubleTextBox TextBoxAnzahlAngebote;

    public AngebotKopfzeile2Control()
    {
      // initialize component
      InitializeComponent();
    }

    #region Windows Form Designer generated code
		/// <summary>
		/// Base controls the offer does not use are hidden and moved to y 312–344. The visible ones
		/// are placed in rows from y 96 down, at roughly 24-pixel steps.
		/// </summary>
		private void InitializeComponent()
		{
			this.LabelAnzahlAngebote = new System.Windows.Forms.Label();
			this.TextBoxAnzahlAngebote = new Teslab.DoubleTextBox.DoubleTextBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// LabelAuftragsbestätigung
			// 
			this.LabelAuftragsbestätigung.Location = new System.Drawing.Point(152, 320);
			this.LabelAuftragsbestätigung.Name = "LabelAuftragsbestätigung";
			this.LabelAuftragsbestätigung.Visible = false;
			// 
			// LabelAuftragswert
			// 
			this.LabelAuftragswert.Name = "LabelAuftragswert";
			this.LabelAuftragswert.Text = "Angebotswert";
			// 
			// LabelLieferschein
			// 
			this.LabelLieferschein.Location = new System.Drawing.Point(160, 320);
			this.LabelLieferschein.Name = "LabelLieferschein";
			this.LabelLieferschein.Visible = false;
			// 
			// ZahlungsbedingungKunden
			// 
			this.ZahlungsbedingungKunden.Location = new System.Drawing.Point(8, 168);
			this.ZahlungsbedingungKunden.Name = "ZahlungsbedingungKunden";
			// 
			// LabelKundenLieferbedingung
			// 
			this.LabelKundenLieferbedingung.Location = new System.Drawing.Point(8, 216);
			this.LabelKundenLieferbedingung.Name = "LabelKundenLieferbedingung";
			// 
			// LabelKundenZahlungsbedingung
			// 
			this.LabelKundenZahlungsbedingung.Location = new System.Drawing.Point(8, 144);
			this.LabelKundenZahlungsbedingung.Name = "LabelKundenZahlungsbedingung";
			// 
			// LabelKundenVersandart
			// 
			this.LabelKundenVersandart.Location = new System.Drawing.Point(8, 192);
			this.LabelKundenVersandart.Name = "LabelKundenVersandart";
			// 
			// LabelAuftragsbestätigungMitPreis
			// 
			this.LabelAuftragsbestätigungMitPreis.Location = new System.Drawing.Point(160, 320);
			this.LabelAuftragsbestätigungMitPreis.Name = "LabelAuftragsbestätigungMitPreis";
			this.LabelAuftragsbestätigungMitPreis.Visible = false;
			// 
			// LabelLieferscheinMitPreis
			// 
			this.LabelLieferscheinMitPreis.Location = new System.Drawing.Point(56, 344);
			this.LabelLieferscheinMitPreis.Name = "LabelLieferscheinMitPreis";
			this.LabelLieferscheinMitPreis.Visible = false;
			// 
			// YesNoAuftragsbestätigung
			// 
			this.YesNoAuftragsbestätigung.Location = new System.Drawing.Point(160, 320);
			this.YesNoAuftragsbestätigung.Name = "YesNoAuftragsbestätigung";
			this.YesNoAuftragsbestätigung.Visible = false;
			// 
			// YesNoLieferschein
			// 
			this.YesNoLieferschein.Location = new System.Drawing.Point(160, 320);
			this.YesNoLieferschein.Name = "YesNoLieferschein";
			this.YesNoLieferschein.Visible = false;
			// 
			// YesNoAuftragsbestätigungMitPreis
			// 
			this.YesNoAuftragsbestätigungMitPreis.Location = new System.Drawing.Point(160, 328);
			this.YesNoAuftragsbestätigungMitPreis.Name = "YesNoAuftragsbestätigungMitPreis";
			this.YesNoAuftragsbestätigungMitPreis.Visible = false;
			// 
			// YesNoLieferscheinMitPreis
			// 
			this.YesNoLieferscheinMitPreis.Location = new System.Drawing.Point(152, 320);
			this.YesNoLieferscheinMitPreis.Name = "YesNoLieferscheinMitPreis";
			this.YesNoLieferscheinMitPreis.Visible = false;
			// 
			// LabelAuftragsrabatt
			// 
			this.LabelAuftragsrabatt.Location = new System.Drawing.Point(8, 96);
			this.LabelAuftragsrabatt.Name = "LabelAuftragsrabatt";
			this.LabelAuftragsrabatt.Text = "Angebotsrabatt";
			// 
			// LabelLieferscheinnummer
			// 
			this.LabelLieferscheinnummer.Location = new System.Drawing.Point(56, 336);
			this.LabelLieferscheinnummer.Name = "LabelLieferscheinnummer";
			this.LabelLieferscheinnummer.Visible = false;
			// 
			// LabelAuftragsdatum
			// 
			this.LabelAuftragsdatum.Location = new System.Drawing.Point(8, 320);
			this.LabelAuftragsdatum.Name = "LabelAuftragsdatum";
			this.LabelAuftragsdatum.Visible = false;
			// 
			// LabelLieferdatum
			// 
			this.LabelLieferdatum.Location = new System.Drawing.Point(56, 344);
			this.LabelLieferdatum.Name = "LabelLieferdatum";
			this.LabelLieferdatum.Visible = false;
			// 
			// LabelValutadatum
			// 
			this.LabelValutadatum.Location = new System.Drawing.Point(48, 344);
			this.LabelValutadatum.Name = "LabelValutadatum";
			this.LabelValutadatum.Visible = false;
			// 
			// TextBoxKundenAnzahlAuftragsbestätigungen
			// 
			this.TextBoxKundenAnzahlAuftragsbestätigungen.Location = new System.Drawing.Point(160, 320);
			this.TextBoxKundenAnzahlAuftragsbestätigungen.Name = "TextBoxKundenAnzahlAuftragsbestätigungen";
			this.TextBoxKundenAnzahlAuftragsbestätigungen.Visible = false;
			// 
			// LabelKundenRechnungsart
			// 
			this.LabelKundenRechnungsart.Location = new System.Drawing.Point(48, 336);
			this.LabelKundenRechnungsart.Name = "LabelKundenRechnungsart";
			this.LabelKundenRechnungsart.Visible = false;
			// 
			// LabelAnzahlAusdrucke
			// 
			this.LabelAnzahlAusdrucke.Location = new System.Drawing.Point(48, 336);
			this.LabelAnzahlAusdrucke.Name = "LabelAnzahlAusdrucke";
			this.LabelAnzahlAusdrucke.Visible = false;
			// 
			// TextBoxKundenAnzahlRechnungen
			// 
			this.TextBoxKundenAnzahlRechnungen.Location = new System.Drawing.Point(240, 320);
			this.TextBoxKundenAnzahlRechnungen.Name = "TextBoxKundenAnzahlRechnungen";
			this.TextBoxKundenAnzahlRechnungen.Visible = false;
			// 
			// TextBoxKundenAnzahlLieferscheine
			// 
			this.TextBoxKundenAnzahlLieferscheine.Location = new System.Drawing.Point(200, 320);
			this.TextBoxKundenAnzahlLieferscheine.Name = "TextBoxKundenAnzahlLieferscheine";
			this.TextBoxKundenAnzahlLieferscheine.Visible = false;
			// 
			// YesNoSofortdruck
			// 
			this.YesNoSofortdruck.Location = new System.Drawing.Point(160, 280);
			this.YesNoSofortdruck.Name = "YesNoSofortdruck";
			// 
			// LabelSofortdruck
			// 
			this.LabelSofortdruck.Location = new System.Drawing.Point(8, 280);
			this.LabelSofortdruck.Name = "LabelSofortdruck";
			// 
			// DateTimeLieferdatum
			// 
			this.DateTimeLieferdatum.Location = new System.Drawing.Point(64, 336);
			this.DateTimeLieferdatum.Name = "DateTimeLieferdatum";
			this.DateTimeLieferdatum.Value = new System.DateTime(2002, 10, 10, 13, 40, 0, 475);
			this.DateTimeLieferdatum.Visible = false;
			// 
			// DateTimeValutadatum
			// 
			this.DateTimeValutadatum.Location = new System.Drawing.Point(64, 328);
			this.DateTimeValutadatum.Name = "DateTimeValutadatum";
			this.DateTimeValutadatum.Value = new System.DateTime(2002, 10, 10, 13, 40, 0, 605);
			this.DateTimeValutadatum.Visible = false;
			// 
			// DateTimeAuftragsdatum
			// 
			this.DateTimeAuftragsdatum.Location = new System.Drawing.Point(160, 328);
			this.DateTimeAuftragsdatum.Name = "DateTimeAuftragsdatum";
			this.DateTimeAuftragsdatum.Value = new System.DateTime(2002, 10, 10, 13, 40, 0, 615);
			this.DateTimeAuftragsdatum.Visible = false;
			// 
			// LabelAngebotsdatum
			// 
			this.LabelAngebotsdatum.Location = new System.Drawing.Point(8, 120);
			this.LabelAngebotsdatum.Name = "LabelAngebotsdatum";
			// 
			// DateTimeAngebotsdatum
			// 
			this.DateTimeAngebotsdatum.Location = new System.Drawing.Point(160, 120);
			this.DateTimeAngebotsdatum.Name = "DateTimeAngebotsdatum";
			this.DateTimeAngebotsdatum.Value = new System.DateTime(2003, 1, 10, 8, 23, 13, 687);
			// 
			// TextBoxAuftragsrabatt
			// 
			this.TextBoxAuftragsrabatt.Location = new System.Drawing.Point(160, 96);
			this.TextBoxAuftragsrabatt.Name = "TextBoxAuftragsrabatt";
			// 
			// TextBoxLieferscheinnummer
			// 
			this.TextBoxLieferscheinnummer.Location = new System.Drawing.Point(8, 320);
			this.TextBoxLieferscheinnummer.Name = "TextBoxLieferscheinnummer";
			this.TextBoxLieferscheinnummer.Visible = false;
			// 
			// LabelKundeninfo
			// 
			this.LabelKundeninfo.Name = "LabelKundeninfo";
			// 
			// LabelAuftragswertWährung
			// 
			this.LabelAuftragswertWährung.Name = "LabelAuftragswertWährung";
			// 
			// ComboBoxVersandart
			// 
			this.ComboBoxVersandart.Location = new System.Drawing.Point(160, 192);
			this.ComboBoxVersandart.Name = "ComboBoxVersandart";
			// 
			// ComboBoxLieferbedingung
			// 
			this.ComboBoxLieferbedingung.Location = new System.Drawing.Point(160, 216);
			this.ComboBoxLieferbedingung.Name = "ComboBoxLieferbedingung";
			// 
			// ComboBoxZahlungsbedingung
			// 
			this.ComboBoxZahlungsbedingung.Location = new System.Drawing.Point(160, 144);
			this.ComboBoxZahlungsbedingung.Name = "ComboBoxZahlungsbedingung";
			// 
			// ComboBoxRechnungsart
			// 
			this.ComboBoxRechnungsart.ItemHeight = 13;
			this.ComboBoxRechnungsart.Location = new System.Drawing.Point(48, 336);
			this.ComboBoxRechnungsart.Name = "ComboBoxRechnungsart";
			this.ComboBoxRechnungsart.Visible = false;
			// 
			// LabelAnzahlAngebote
			// 
			this.LabelAnzahlAngebote.Location = new System.Drawing.Point(8, 248);
			this.LabelAnzahlAngebote.Name = "LabelAnzahlAngebote";
			this.LabelAnzahlAngebote.TabIndex = 107;
			this.LabelAnzahlAngebote.Text = "Anzahl";
			// 
			// TextBoxAnzahlAngebote
			// 
			this.TextBoxAnzahlAngebote.AllowNegativeNumbers = false;
			this.TextBoxAnzahlAngebote.Decimal = 0;
			this.TextBoxAnzahlAngebote.Location = new System.Drawing.Point(160, 248);
			this.TextBoxAnzahlAngebote.Name = "TextBoxAnzahlAngebote";
			this.TextBoxAnzahlAngebote.Size = new System.Drawing.Size(24, 20);
			this.TextBoxAnzahlAngebote.TabIndex = 108;
			this.TextBoxAnzahlAngebote.Text = "0";
			this.TextBoxAnzahlAngebote.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxAnzahlAngebote.Value = 0;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.TextBoxAnzahlAngebote);
			this.panel1.Controls.Add(this.LabelAnzahlAngebote);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(520, 632);
			this.panel1.Controls.SetChildIndex(this.label1, 0);
			this.panel1.Controls.SetChildIndex(this.YesNoFirmenLogo, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxDrucker, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxAuftragsrabattInProzent, 0);
			this.panel1.Controls.SetChildIndex(this.LabelAnzahlAngebote, 0);
			this.panel1.Controls.SetChildIndex(this.TextBoxAnzahlAngebote, 0);
			this.panel1.Controls.SetChildIndex(this.LabelDrucker, 0);
			this.panel1.Controls.SetChildIndex(this.LabelUSTBetrag, 0);
			this.panel1.Controls.SetChildIndex(this.LabelUSTBetragWährung, 0);
			this.panel1.Controls.SetChildIndex(this.LabelUSTBefreiungstext, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxUSTBefreiungstext, 0);
			this.panel1.Controls.SetChildIndex(this.DateTimeAngebotsdatum, 0);
			this.panel1.Controls.SetChildIndex(this.LabelAngebotsdatum, 0);
			this.panel1.Controls.SetChildIndex(this.YesNoValutadatum, 0);
			this.panel1.Controls.SetChildIndex(this.LabelKeineSammelrechnung, 0);
			this.panel1.Controls.SetChildIndex(this.TextBoxAuftragsrabatt, 0);
			this.panel1.Controls.SetChildIndex(this.LabelAuftragsbestätigung, 0);
			this.panel1.Controls.SetChildIndex(this.TextBoxLieferscheinnummer, 0);
			this.panel1.Controls.SetChildIndex(this.LabelAuftragswertWährung, 0);
			this.panel1.Controls.SetChildIndex(this.DateTimeValutadatum, 0);
			this.panel1.Controls.SetChildIndex(this.LabelKundeninfo, 0);
			this.panel1.Controls.SetChildIndex(this.DateTimeLieferdatum, 0);
			this.panel1.Controls.SetChildIndex(this.YesNoSofortdruck, 0);
			this.panel1.Controls.SetChildIndex(this.LabelAnzahlAusdrucke, 0);
			this.panel1.Controls.SetChildIndex(this.LabelKundenRechnungsart, 0);
			this.panel1.Controls.SetChildIndex(this.TextBoxKundenAnzahlRechnungen, 0);
			this.panel1.Controls.SetChildIndex(this.LabelLieferscheinnummer, 0);
			this.panel1.Controls.SetChildIndex(this.LabelLieferscheinMitPreis, 0);
			this.panel1.Controls.SetChildIndex(this.YesNoAuftragsbestätigungMitPreis, 0);
			this.panel1.Controls.SetChildIndex(this.DateTimeAuftragsdatum, 0);
			this.panel1.Controls.SetChildIndex(this.LabelAuftragsbestätigungMitPreis, 0);
			this.panel1.Controls.SetChildIndex(this.YesNoLieferschein, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxRechnungsart, 0);
			this.panel1.Controls.SetChildIndex(this.LabelAuftragswert, 0);
			this.panel1.Controls.SetChildIndex(this.LabelKundenVersandart, 0);
			this.panel1.Controls.SetChildIndex(this.LabelLieferschein, 0);
			this.panel1.Controls.SetChildIndex(this.LabelLieferdatum, 0);
			this.panel1.Controls.SetChildIndex(this.TextBoxKundenAnzahlLieferscheine, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxZahlungsbedingung, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxVersandart, 0);
			this.panel1.Controls.SetChildIndex(this.LabelAuftragsrabatt, 0);
			this.panel1.Controls.SetChildIndex(this.LabelSofortdruck, 0);
			this.panel1.Controls.SetChildIndex(this.YesNoLieferscheinMitPreis, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxLieferbedingung, 0);
			this.panel1.Controls.SetChildIndex(this.ZahlungsbedingungKunden, 0);
			this.panel1.Controls.SetChildIndex(this.LabelAuftragsdatum, 0);
			this.panel1.Controls.SetChildIndex(this.LabelKundenZahlungsbedingung, 0);
			this.panel1.Controls.SetChildIndex(this.LabelKundenLieferbedingung, 0);
			this.panel1.Controls.SetChildIndex(this.LabelValutadatum, 0);
			this.panel1.Controls.SetChildIndex(this.TextBoxKundenAnzahlAuftragsbestätigungen, 0);
			this.panel1.Controls.SetChildIndex(this.LabelWarnInvalidUID, 0);
			this.panel1.Controls.SetChildIndex(this.YesNoAuftragsbestätigung, 0);
			// 
			// LabelKeineSammelrechnung
			// 
			this.LabelKeineSammelrechnung.Location = new System.Drawing.Point(8, 312);
			this.LabelKeineSammelrechnung.Name = "LabelKeineSammelrechnung";
			// 
			// YesNoValutadatum
			// 
			this.YesNoValutadatum.Location = new System.Drawing.Point(160, 336);
			this.YesNoValutadatum.Name = "YesNoValutadatum";
			this.YesNoValutadatum.Visible = false;
			// 
			// ComboBoxUSTBefreiungstext
			// 
			this.ComboBoxUSTBefreiungstext.Name = "ComboBoxUSTBefreiungstext";
			this.ComboBoxUSTBefreiungstext.Size = new System.Drawing.Size(240, 21);
			// 
			// LabelUSTBefreiungstext
			// 
			this.LabelUSTBefreiungstext.Name = "LabelUSTBefreiungstext";
			// 
			// LabelWarnInvalidUID
			// 
			this.LabelWarnInvalidUID.ForeColor = System.Drawing.SystemColors.Control;
			this.LabelWarnInvalidUID.Name = "LabelWarnInvalidUID";
			// 
			// LabelUSTBetragWährung
			// 
			this.LabelUSTBetragWährung.Name = "LabelUSTBetragWährung";
			// 
			// LabelUSTBetrag
			// 
			this.LabelUSTBetrag.Name = "LabelUSTBetrag";
			// 
			// ComboBoxDrucker
			// 
			this.ComboBoxDrucker.Name = "ComboBoxDrucker";
			this.ComboBoxDrucker.Size = new System.Drawing.Size(240, 21);
			// 
			// LabelDrucker
			// 
			this.LabelDrucker.Name = "LabelDrucker";
			// 
			// ComboBoxAuftragsrabattInProzent
			// 
			this.ComboBoxAuftragsrabattInProzent.Location = new System.Drawing.Point(424, 336);
			this.ComboBoxAuftragsrabattInProzent.Name = "ComboBoxAuftragsrabattInProzent";
			this.ComboBoxAuftragsrabattInProzent.Size = new System.Drawing.Size(88, 21);
			this.ComboBoxAuftragsrabattInProzent.Visible = false;
			// 
			// label1
			// 
			this.label1.Name = "label1";
			// 
			// YesNoFirmenLogo
			// 
			this.YesNoFirmenLogo.Name = "YesNoFirmenLogo";
			// 
			// AngebotKopfzeile2Control
			// 
			this.Name = "AngebotKopfzeile2Control";
			this.Size = new System.Drawing.Size(520, 632);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion



    public override bool BindToData()
    {
      // Binds only while this mask is the active one and a header is loaded.
      if (_AuftragControl.CurrentMaskeControl != this)
        return false;

      if (_AuftragControl._AktuelleKopfzeile.Empty)
        return false;

      KopfzeileItem kopfzeile = (KopfzeileItem) _AuftragControl._AktuelleKopfzeile;

      // This binding must exist before printing, because Save_Click reads the copy count from the
      // header.
      TextBoxAnzahlAngebote.DataBindings.Add("Value", kopfzeile, "Anzahl_Angebote");

      // The base class binds its own fields afterwards, and its result is returned.
      return base.BindToData();
    }

		
    #endregion
		
    #region Eventbehandlung

		
    #region Speicherung einer Kopfzeile

		
    protected override void Save_Click(object sender, System.EventArgs e)
    {
        // Pending edits must be committed before the bindings are removed, or the last typed value
        // is lost.
        EndCurrentEdit();
        ClearDataBindings();

        // If the header is not an AngebotKopfzeile, the method returns before the try block, so
        // nothing is saved and the mask stays as it is.
        AngebotKopfzeile item = _AuftragControl._AktuelleKopfzeile as AngebotKopfzeile;

        if (item == null)
            return;


        try
        {
            KopfzeileItem kopfzeile = (KopfzeileItem) item;
            Konstante.KonstanteItemView konstante = _AuftragControl._FirmenDaten.Programmsteuerkonstanten.Angebot_erfasst;
            // Only moves the status back to "offer captured" when it is already past that point; a
            // freshly created header keeps its status.
            if ((kopfzeile.Status.Nummer > konstante.Nummer) && (item.ItemState != DALItemState.FreshNew))
                kopfzeile.Status = konstante;

            // Without immediate printing the method ends here, but the finally block still saves
            // the header and switches masks.
            if (!YesNoSofortdruck.Value)
                return;

            Stammdaten.Programmsteuerkonstanten steuerkonstanten = _AuftragControl._FirmenDaten.Programmsteuerkonstanten;
            // An offer already at or past the printed status is not printed again.
            if (kopfzeile.Status.Nummer < steuerkonstanten.Angebot_gedruckt.Nummer)
            {
                // AngebotErstellen stores the offer document and returns its ID, which is used to
                // read it back as a DataSet for the report.
                Guid id = item.AngebotErstellen();

                DataSet ds = Kopfzeile.Beleg(_AuftragControl._FirmenDaten.Database.ServerConnection, _AuftragControl._FirmenDaten.Tabellennamen, id, Konfiguration.Belegart.Angebot);
                MLReport report = Reports.ABRELI.Create(_AuftragControl._FirmenDaten, ds, Konfiguration.Belegart.Angebot, Drucker.CopyToClipboard, _AuftragControl._FirmenDaten.Projektschalter(Konstante.ProjektschalterID.RechnungsadresseAufFormular), YesNoFirmenLogo.Value);

                // The copy count is read back from the current header, which was bound to the
                // quantity box in BindToData.
                Print(report, ((KopfzeileItem) _AuftragControl._AktuelleKopfzeile).Anzahl_Angebote, true);
                // This return still passes through the finally block.
                return;
            }
        }
        catch (Exception ex)
        {
            // The error is shown as a warning captioned with the exception type, and the finally
            // block still runs afterwards.
            MessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        finally
        {
            // A FreshNew item is never updated here; the finally block runs on every path after
            // the null check, including after an error message.
            if (item.ItemState != DALItemState.FreshNew)
                item.Update();

            _AuftragControl.SwitchTo(AuftragMaske.Maske1);
        }
    }
    #endregion

    #endregion
  }
}
