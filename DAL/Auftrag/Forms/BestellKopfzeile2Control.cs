/*
 * Adapts the shared header form to purchase orders. The designer code relabels the value, date and
 * print-count fields and hides the confirmation, delivery-note and invoice-type controls. Saving
 * ends pending edits and resets an advanced status to Bestellung_erfasst. When immediate print is
 * chosen and the order was not yet printed, it creates the order document, loads it as a dataset,
 * builds an ABRELI report and prints it. The header is then updated and the form switches back to
 * Maske1.
 */
namespace DAL.Auftrag.Forms
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    using Teslab.AuswahlControl;
    using Stammdaten=DAL.Stammdaten;
    using Konstante=DAL.Konstante;

    using DAL.Common;
    using DAL.Common.Forms;

    using DAL.Kontakt;
    using DAL.Firmendaten;

    using DAL.Auftrag;
    using DAL.Auftrag.Reports;
    
    using DAL.Konfiguration;

    public class BestellKopfzeile2Control : DAL.Auftrag.Forms.Kopfzeile2Control
    {
        public BestellKopfzeile2Control()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Only adjusts positions, captions and visibility of controls inherited from
        /// Kopfzeile2Control.
        /// </summary>
        private void InitializeComponent() {
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // LabelAuftragsbestätigung
            // 
            this.LabelAuftragsbestätigung.Location = new System.Drawing.Point(144, 448);
            this.LabelAuftragsbestätigung.Name = "LabelAuftragsbestätigung";
            this.LabelAuftragsbestätigung.Visible = false;
            // 
            // LabelAuftragswert
            // 
            this.LabelAuftragswert.Name = "LabelAuftragswert";
            this.LabelAuftragswert.Text = "Bestellwert (Netto)";
            // 
            // LabelLieferschein
            // 
            this.LabelLieferschein.Location = new System.Drawing.Point(144, 448);
            this.LabelLieferschein.Name = "LabelLieferschein";
            this.LabelLieferschein.Visible = false;
            // 
            // ZahlungsbedingungKunden
            // 
            this.ZahlungsbedingungKunden.Location = new System.Drawing.Point(160, 200);
            this.ZahlungsbedingungKunden.Name = "ZahlungsbedingungKunden";
            // 
            // LabelKundenLieferbedingung
            // 
            this.LabelKundenLieferbedingung.Location = new System.Drawing.Point(8, 272);
            this.LabelKundenLieferbedingung.Name = "LabelKundenLieferbedingung";
            // 
            // LabelKundenZahlungsbedingung
            // 
            this.LabelKundenZahlungsbedingung.Location = new System.Drawing.Point(8, 176);
            this.LabelKundenZahlungsbedingung.Name = "LabelKundenZahlungsbedingung";
            // 
            // LabelKundenVersandart
            // 
            this.LabelKundenVersandart.Location = new System.Drawing.Point(8, 296);
            this.LabelKundenVersandart.Name = "LabelKundenVersandart";
            // 
            // LabelAuftragsbestätigungMitPreis
            // 
            this.LabelAuftragsbestätigungMitPreis.Location = new System.Drawing.Point(144, 448);
            this.LabelAuftragsbestätigungMitPreis.Name = "LabelAuftragsbestätigungMitPreis";
            this.LabelAuftragsbestätigungMitPreis.Visible = false;
            // 
            // LabelLieferscheinMitPreis
            // 
            this.LabelLieferscheinMitPreis.Location = new System.Drawing.Point(184, 448);
            this.LabelLieferscheinMitPreis.Name = "LabelLieferscheinMitPreis";
            this.LabelLieferscheinMitPreis.Visible = false;
            // 
            // YesNoAuftragsbestätigung
            // 
            this.YesNoAuftragsbestätigung.Location = new System.Drawing.Point(168, 440);
            this.YesNoAuftragsbestätigung.Name = "YesNoAuftragsbestätigung";
            this.YesNoAuftragsbestätigung.Visible = false;
            // 
            // YesNoLieferschein
            // 
            this.YesNoLieferschein.Location = new System.Drawing.Point(160, 448);
            this.YesNoLieferschein.Name = "YesNoLieferschein";
            this.YesNoLieferschein.Visible = false;
            // 
            // YesNoAuftragsbestätigungMitPreis
            // 
            this.YesNoAuftragsbestätigungMitPreis.Location = new System.Drawing.Point(160, 440);
            this.YesNoAuftragsbestätigungMitPreis.Name = "YesNoAuftragsbestätigungMitPreis";
            this.YesNoAuftragsbestätigungMitPreis.Visible = false;
            // 
            // YesNoLieferscheinMitPreis
            // 
            this.YesNoLieferscheinMitPreis.Location = new System.Drawing.Point(144, 440);
            this.YesNoLieferscheinMitPreis.Name = "YesNoLieferscheinMitPreis";
            this.YesNoLieferscheinMitPreis.Visible = false;
            // 
            // LabelAuftragsrabatt
            // 
            this.LabelAuftragsrabatt.Location = new System.Drawing.Point(8, 96);
            this.LabelAuftragsrabatt.Name = "LabelAuftragsrabatt";
            // 
            // LabelLieferscheinnummer
            // 
            this.LabelLieferscheinnummer.Location = new System.Drawing.Point(152, 448);
            this.LabelLieferscheinnummer.Name = "LabelLieferscheinnummer";
            this.LabelLieferscheinnummer.Visible = false;
            // 
            // LabelAuftragsdatum
            // 
            this.LabelAuftragsdatum.Location = new System.Drawing.Point(8, 128);
            this.LabelAuftragsdatum.Name = "LabelAuftragsdatum";
            this.LabelAuftragsdatum.Text = "Bestelldatum";
            // 
            // LabelLieferdatum
            // 
            this.LabelLieferdatum.Location = new System.Drawing.Point(8, 152);
            this.LabelLieferdatum.Name = "LabelLieferdatum";
            // 
            // LabelValutadatum
            // 
            this.LabelValutadatum.Location = new System.Drawing.Point(8, 224);
            this.LabelValutadatum.Name = "LabelValutadatum";
            // 
            // TextBoxKundenAnzahlAuftragsbestätigungen
            // 
            this.TextBoxKundenAnzahlAuftragsbestätigungen.Location = new System.Drawing.Point(224, 448);
            this.TextBoxKundenAnzahlAuftragsbestätigungen.Name = "TextBoxKundenAnzahlAuftragsbestätigungen";
            this.TextBoxKundenAnzahlAuftragsbestätigungen.Visible = false;
            // 
            // LabelKundenRechnungsart
            // 
            this.LabelKundenRechnungsart.Location = new System.Drawing.Point(16, 440);
            this.LabelKundenRechnungsart.Name = "LabelKundenRechnungsart";
            this.LabelKundenRechnungsart.Visible = false;
            // 
            // LabelAnzahlAusdrucke
            // 
            this.LabelAnzahlAusdrucke.Location = new System.Drawing.Point(8, 320);
            this.LabelAnzahlAusdrucke.Name = "LabelAnzahlAusdrucke";
            this.LabelAnzahlAusdrucke.Text = "Anzahl Ausdrucke";
            // 
            // TextBoxKundenAnzahlRechnungen
            // 
            this.TextBoxKundenAnzahlRechnungen.Location = new System.Drawing.Point(160, 320);
            this.TextBoxKundenAnzahlRechnungen.Name = "TextBoxKundenAnzahlRechnungen";
            // 
            // TextBoxKundenAnzahlLieferscheine
            // 
            this.TextBoxKundenAnzahlLieferscheine.Location = new System.Drawing.Point(200, 456);
            this.TextBoxKundenAnzahlLieferscheine.Name = "TextBoxKundenAnzahlLieferscheine";
            this.TextBoxKundenAnzahlLieferscheine.Visible = false;
            // 
            // YesNoSofortdruck
            // 
            this.YesNoSofortdruck.Location = new System.Drawing.Point(160, 360);
            this.YesNoSofortdruck.Name = "YesNoSofortdruck";
            this.YesNoSofortdruck.Size = new System.Drawing.Size(240, 24);
            // 
            // LabelSofortdruck
            // 
            this.LabelSofortdruck.Location = new System.Drawing.Point(8, 360);
            this.LabelSofortdruck.Name = "LabelSofortdruck";
            // 
            // DateTimeLieferdatum
            // 
            this.DateTimeLieferdatum.Location = new System.Drawing.Point(160, 152);
            this.DateTimeLieferdatum.Name = "DateTimeLieferdatum";
            this.DateTimeLieferdatum.Value = new System.DateTime(2003, 1, 22, 15, 21, 17, 838);
            // 
            // DateTimeValutadatum
            // 
            this.DateTimeValutadatum.Location = new System.Drawing.Point(160, 248);
            this.DateTimeValutadatum.Name = "DateTimeValutadatum";
            this.DateTimeValutadatum.Value = new System.DateTime(2003, 1, 22, 15, 21, 17, 878);
            // 
            // DateTimeAuftragsdatum
            // 
            this.DateTimeAuftragsdatum.Location = new System.Drawing.Point(160, 128);
            this.DateTimeAuftragsdatum.Name = "DateTimeAuftragsdatum";
            this.DateTimeAuftragsdatum.Value = new System.DateTime(2003, 1, 22, 15, 21, 17, 888);
            // 
            // TextBoxAuftragsrabatt
            // 
            this.TextBoxAuftragsrabatt.Location = new System.Drawing.Point(160, 96);
            this.TextBoxAuftragsrabatt.Name = "TextBoxAuftragsrabatt";
            // 
            // TextBoxLieferscheinnummer
            // 
            this.TextBoxLieferscheinnummer.Location = new System.Drawing.Point(104, 448);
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
            this.ComboBoxVersandart.Location = new System.Drawing.Point(160, 296);
            this.ComboBoxVersandart.Name = "ComboBoxVersandart";
            // 
            // ComboBoxLieferbedingung
            // 
            this.ComboBoxLieferbedingung.Location = new System.Drawing.Point(160, 272);
            this.ComboBoxLieferbedingung.Name = "ComboBoxLieferbedingung";
            // 
            // ComboBoxZahlungsbedingung
            // 
            this.ComboBoxZahlungsbedingung.Location = new System.Drawing.Point(160, 176);
            this.ComboBoxZahlungsbedingung.Name = "ComboBoxZahlungsbedingung";
            // 
            // ComboBoxRechnungsart
            // 
            this.ComboBoxRechnungsart.ItemHeight = 13;
            this.ComboBoxRechnungsart.Location = new System.Drawing.Point(168, 440);
            this.ComboBoxRechnungsart.Name = "ComboBoxRechnungsart";
            this.ComboBoxRechnungsart.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(616, 488);
            // 
            // LabelKeineSammelrechnung
            // 
            this.LabelKeineSammelrechnung.Location = new System.Drawing.Point(128, 440);
            this.LabelKeineSammelrechnung.Name = "LabelKeineSammelrechnung";
            // 
            // YesNoValutadatum
            // 
            this.YesNoValutadatum.Location = new System.Drawing.Point(160, 224);
            this.YesNoValutadatum.Name = "YesNoValutadatum";
            this.YesNoValutadatum.Size = new System.Drawing.Size(240, 24);
            // 
            // LabelAngebotsdatum
            // 
            this.LabelAngebotsdatum.Location = new System.Drawing.Point(128, 432);
            this.LabelAngebotsdatum.Name = "LabelAngebotsdatum";
            this.LabelAngebotsdatum.Visible = false;
            // 
            // DateTimeAngebotsdatum
            // 
            this.DateTimeAngebotsdatum.Location = new System.Drawing.Point(104, 440);
            this.DateTimeAngebotsdatum.Name = "DateTimeAngebotsdatum";
            this.DateTimeAngebotsdatum.Value = new System.DateTime(2003, 1, 22, 15, 21, 17, 969);
            this.DateTimeAngebotsdatum.Visible = false;
            // 
            // ComboBoxUSTBefreiungstext
            // 
            this.ComboBoxUSTBefreiungstext.Location = new System.Drawing.Point(160, 440);
            this.ComboBoxUSTBefreiungstext.Name = "ComboBoxUSTBefreiungstext";
            this.ComboBoxUSTBefreiungstext.Size = new System.Drawing.Size(240, 21);
            // 
            // LabelUSTBefreiungstext
            // 
            this.LabelUSTBefreiungstext.Location = new System.Drawing.Point(8, 440);
            this.LabelUSTBefreiungstext.Name = "LabelUSTBefreiungstext";
            // 
            // LabelWarnInvalidUID
            // 
            this.LabelWarnInvalidUID.Location = new System.Drawing.Point(128, 440);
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
            this.ComboBoxAuftragsrabattInProzent.Location = new System.Drawing.Point(352, 440);
            this.ComboBoxAuftragsrabattInProzent.Name = "ComboBoxAuftragsrabattInProzent";
            this.ComboBoxAuftragsrabattInProzent.Size = new System.Drawing.Size(88, 21);
            this.ComboBoxAuftragsrabattInProzent.Visible = false;
            // 
            // BestellKopfzeile2Control
            // 
            this.Name = "BestellKopfzeile2Control";
            this.Size = new System.Drawing.Size(616, 488);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Saves the order header. It prints one copy at once only when immediate print is chosen
        /// and the status is still below Bestellung_gedruckt.
        /// </summary>
        protected override void Save_Click(object sender, System.EventArgs e)
        {
            // Edits are ended before the bindings are cleared, so pending input reaches the header
            // first.
            this.EndCurrentEdit();
            this.ClearDataBindings();
            
            BestellKopfzeile akz = _AuftragControl._AktuelleKopfzeile as BestellKopfzeile;
            // Leaving here skips the update and the mask switch in finally, since the try has not
            // started yet.
            if (akz == null) return;

            try
            {
                Konstante.KonstanteItemView erfasst = _AuftragControl._FirmenDaten.Programmsteuerkonstanten.Bestellung_erfasst;
                // Statuses compare by Nummer. A status beyond Bestellung_erfasst is set back to
                // it, except on headers in ChildInserted state.
                if ( (akz.Status.Nummer > erfasst.Nummer) && (akz.ItemState != DALItemState.ChildInserted) )
                {
                    akz.Status = erfasst;
                }
                
                // Returning here still runs the finally block, so the header is updated and the
                // view switches even without printing.
                if (this.YesNoSofortdruck.Value == false) return;

                Konstante.KonstanteItemView kiv = _AuftragControl._FirmenDaten.Programmsteuerkonstanten.Bestellung_gedruckt;
                if (akz.Status.Nummer < kiv.Nummer)
                {
                    //Bestellung erstellen
                    Guid newid = akz.BestellungErstellen();

                    // The id from BestellungErstellen selects the new order document;
                    // Belegart.Bestellung picks its kind.
                    System.Data.DataSet ds = DAL.Auftrag.Kopfzeile.Beleg(_AuftragControl._FirmenDaten.Database.ServerConnection, _AuftragControl._FirmenDaten.Tabellennamen, newid,Belegart.Bestellung);
                    // Laser layout; whether prices are listed follows the ListePreisangaben
                    // project switch, and the logo follows YesNoFirmenLogo.
                    DAL.Common.Reports.MLReport mlr =
                        DAL.Auftrag.Reports.ABRELI.Create(
                        _AuftragControl._FirmenDaten,
                        ds,
                        Belegart.Bestellung,
                        Common.Reports.Drucker.Laser,
                        _AuftragControl._FirmenDaten.Projektschalter(Konstante.ProjektschalterID.ListePreisangaben),
                        YesNoFirmenLogo.Value
                        );
                    Print(mlr,1,true);
                }
            }
            catch (Exception ex)
            {
                // The exception type is shown as the title.
                System.Windows.Forms.MessageBox.Show(
                    ex.Message,
                    ex.GetType().ToString(),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                    );
            }
            finally
            {
                // This also runs after an error was shown above. ChildInserted headers are not
                // updated here.
                if (akz.ItemState != DALItemState.ChildInserted)
                    akz.Update();
                // Runs on every path past the null check, so the form always leaves this mask
                // after saving.
                _AuftragControl.SwitchTo(AuftragMaske.Maske1);
            }
        }

    }
}
