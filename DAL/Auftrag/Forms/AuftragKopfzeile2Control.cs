/*
 * Order-header second page built on Kopfzeile2Control. UpdateView and the discount-mode handler
 * set which fields are visible, reading the current header from _AuftragControl. Save_Click reads
 * the discount entry back into that header, with the mode stored in the sign, and sets the initial
 * status and invoice flag. It then prints at most one document when immediate printing is chosen,
 * writes existing headers back and returns to Maske1. Company data such as status constants,
 * configurations and the database connection also comes from _AuftragControl.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Teslab.AuswahlControl;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Common.Reports;
using DAL.Konfiguration; 
using DAL.Konstante;
using DAL.Stammdaten;
using DAL.Auftrag;
using DAL.Auftrag.Reports;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// Adds only LabelNoAbsolutRabatt and the discount-mode handler to the inherited controls; all
	/// other fields come from the base class.
	/// </summary>
	public class AuftragKopfzeile2Control : Kopfzeile2Control
	{

		#region constructor/destructor

		/// <summary>
		/// The base constructor runs first; InitializeComponent then adds LabelNoAbsolutRabatt to
		/// the inherited panel1 and subscribes the discount-mode handler.
		/// </summary>
		public AuftragKopfzeile2Control() : base()
		{
			//
			// This call is required by the Windows Form Designer.
			//
			InitializeComponent();
		}

		#endregion constructor/destructor

	/// <summary>
	/// Takes the place of TextBoxAuftragsrabatt when an absolute discount is selected for a header
	/// whose positions have different VAT rates.
	/// </summary>
	private System.Windows.Forms.Label LabelNoAbsolutRabatt; 
		public override void UpdateView()
		{

			// The base refresh runs first, so the visibility settings below are applied after it.
			base.UpdateView();

			// The direct cast throws if the current header is not a KopfzeileItem; its currency is
			// needed for the comparison that follows.
			KopfzeileItem kopfzeile = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;
			// A collective invoice is offered when no collective-invoice currency is set or it
			// equals this order's currency.
			bool bSammelrechnung_Währung = (_AuftragControl._AktuelleSammelrechnungWährungID == Guid.Empty) || (_AuftragControl._AktuelleSammelrechnungWährungID == kopfzeile.Währung.ID);

			// Index 0 (amount) is not allowed with mixed VAT rates. This must match the handler
			// below.
			if(_AuftragControl._AktuelleKopfzeile.VerschiedeneUSTSätze() && ComboBoxAuftragsrabattInProzent.SelectedIndex == 0)
			{
				TextBoxAuftragsrabatt.Visible = false;
				LabelNoAbsolutRabatt.Visible = true;
				
			}
			else 
			{
				TextBoxAuftragsrabatt.Visible = true;
				LabelNoAbsolutRabatt.Visible = false;
			}
			

			// When the currencies differ, the invoice-type choice is hidden and the
			// no-collective-invoice label is shown instead.
			LabelKeineSammelrechnung.Visible = ! bSammelrechnung_Währung;
			ComboBoxRechnungsart.Visible = bSammelrechnung_Währung;

            // VAT exemption fields need zero VAT but a nonzero net value, so an empty order shows
            // none.
            bool bUSTbefreit = _AuftragControl._AktuelleKopfzeile.USTBetrag(Berechnungsgrundlage.Bestellmenge) == 0 && _AuftragControl._AktuelleKopfzeile.NettoAuftragswert(Berechnungsgrundlage.Bestellmenge) != 0;
            // Label and combo box are switched together by the same flag.
            LabelUSTBefreiungstext.Visible = bUSTbefreit;
            ComboBoxUSTBefreiungstext.Visible = bUSTbefreit;

		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.LabelNoAbsolutRabatt = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // LabelAuftragsbestätigung
            // 
            this.LabelAuftragsbestätigung.Name = "LabelAuftragsbestätigung";
            // 
            // LabelAuftragswert
            // 
            this.LabelAuftragswert.Name = "LabelAuftragswert";
            // 
            // LabelLieferschein
            // 
            this.LabelLieferschein.Name = "LabelLieferschein";
            // 
            // ZahlungsbedingungKunden
            // 
            this.ZahlungsbedingungKunden.Name = "ZahlungsbedingungKunden";
            // 
            // LabelKundenLieferbedingung
            // 
            this.LabelKundenLieferbedingung.Name = "LabelKundenLieferbedingung";
            // 
            // LabelKundenZahlungsbedingung
            // 
            this.LabelKundenZahlungsbedingung.Name = "LabelKundenZahlungsbedingung";
            // 
            // LabelKundenVersandart
            // 
            this.LabelKundenVersandart.Name = "LabelKundenVersandart";
            // 
            // LabelAuftragsbestätigungMitPreis
            // 
            this.LabelAuftragsbestätigungMitPreis.Name = "LabelAuftragsbestätigungMitPreis";
            // 
            // LabelLieferscheinMitPreis
            // 
            this.LabelLieferscheinMitPreis.Name = "LabelLieferscheinMitPreis";
            // 
            // YesNoAuftragsbestätigung
            // 
            this.YesNoAuftragsbestätigung.Name = "YesNoAuftragsbestätigung";
            // 
            // YesNoLieferschein
            // 
            this.YesNoLieferschein.Name = "YesNoLieferschein";
            // 
            // YesNoAuftragsbestätigungMitPreis
            // 
            this.YesNoAuftragsbestätigungMitPreis.Name = "YesNoAuftragsbestätigungMitPreis";
            // 
            // YesNoLieferscheinMitPreis
            // 
            this.YesNoLieferscheinMitPreis.Name = "YesNoLieferscheinMitPreis";
            // 
            // LabelAuftragsrabatt
            // 
            this.LabelAuftragsrabatt.Name = "LabelAuftragsrabatt";
            // 
            // LabelLieferscheinnummer
            // 
            this.LabelLieferscheinnummer.Name = "LabelLieferscheinnummer";
            // 
            // LabelAuftragsdatum
            // 
            this.LabelAuftragsdatum.Name = "LabelAuftragsdatum";
            // 
            // LabelLieferdatum
            // 
            this.LabelLieferdatum.Name = "LabelLieferdatum";
            // 
            // LabelValutadatum
            // 
            this.LabelValutadatum.Name = "LabelValutadatum";
            // 
            // TextBoxKundenAnzahlAuftragsbestätigungen
            // 
            this.TextBoxKundenAnzahlAuftragsbestätigungen.Name = "TextBoxKundenAnzahlAuftragsbestätigungen";
            // 
            // LabelKundenRechnungsart
            // 
            this.LabelKundenRechnungsart.Name = "LabelKundenRechnungsart";
            // 
            // LabelAnzahlAusdrucke
            // 
            this.LabelAnzahlAusdrucke.Name = "LabelAnzahlAusdrucke";
            // 
            // TextBoxKundenAnzahlRechnungen
            // 
            this.TextBoxKundenAnzahlRechnungen.Name = "TextBoxKundenAnzahlRechnungen";
            // 
            // TextBoxKundenAnzahlLieferscheine
            // 
            this.TextBoxKundenAnzahlLieferscheine.Name = "TextBoxKundenAnzahlLieferscheine";
            // 
            // YesNoSofortdruck
            // 
            this.YesNoSofortdruck.Name = "YesNoSofortdruck";
            // 
            // LabelSofortdruck
            // 
            this.LabelSofortdruck.Name = "LabelSofortdruck";
            // 
            // DateTimeLieferdatum
            // 
            this.DateTimeLieferdatum.Name = "DateTimeLieferdatum";
            // 
            // DateTimeValutadatum
            // 
            this.DateTimeValutadatum.Name = "DateTimeValutadatum";
            // 
            // DateTimeAuftragsdatum
            // 
            this.DateTimeAuftragsdatum.Name = "DateTimeAuftragsdatum";
            // 
            // TextBoxAuftragsrabatt
            // 
            this.TextBoxAuftragsrabatt.Name = "TextBoxAuftragsrabatt";
            // 
            // TextBoxLieferscheinnummer
            // 
            this.TextBoxLieferscheinnummer.Name = "TextBoxLieferscheinnummer";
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
            this.ComboBoxVersandart.Name = "ComboBoxVersandart";
            // 
            // ComboBoxLieferbedingung
            // 
            this.ComboBoxLieferbedingung.Name = "ComboBoxLieferbedingung";
            // 
            // ComboBoxZahlungsbedingung
            // 
            this.ComboBoxZahlungsbedingung.Name = "ComboBoxZahlungsbedingung";
            // 
            // ComboBoxRechnungsart
            // 
            this.ComboBoxRechnungsart.Name = "ComboBoxRechnungsart";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.LabelNoAbsolutRabatt);
            this.panel1.Name = "panel1";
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
            this.panel1.Controls.SetChildIndex(this.ComboBoxDrucker, 0);
            this.panel1.Controls.SetChildIndex(this.ComboBoxAuftragsrabattInProzent, 0);
            this.panel1.Controls.SetChildIndex(this.LabelNoAbsolutRabatt, 0);
            // 
            // LabelKeineSammelrechnung
            // 
            this.LabelKeineSammelrechnung.Name = "LabelKeineSammelrechnung";
            // 
            // YesNoValutadatum
            // 
            this.YesNoValutadatum.Name = "YesNoValutadatum";
            // 
            // LabelAngebotsdatum
            // 
            this.LabelAngebotsdatum.Name = "LabelAngebotsdatum";
            this.LabelAngebotsdatum.Visible = false;
            // 
            // DateTimeAngebotsdatum
            // 
            this.DateTimeAngebotsdatum.Name = "DateTimeAngebotsdatum";
            this.DateTimeAngebotsdatum.Visible = false;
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
            this.ComboBoxAuftragsrabattInProzent.Name = "ComboBoxAuftragsrabattInProzent";
            this.ComboBoxAuftragsrabattInProzent.Size = new System.Drawing.Size(88, 21);
            this.ComboBoxAuftragsrabattInProzent.SelectedIndexChanged += new System.EventHandler(this.ComboBoxAuftragsrabattInProzent_SelectedIndexChanged);

            this.LabelNoAbsolutRabatt.Location = new System.Drawing.Point(160, 152);
			this.LabelNoAbsolutRabatt.Name = "LabelNoAbsolutRabatt";
			this.LabelNoAbsolutRabatt.Size = new System.Drawing.Size(232, 32);
			this.LabelNoAbsolutRabatt.TabIndex = 110;
			this.LabelNoAbsolutRabatt.Text = "Positionen mit unterschiedlichen UST Sätzen (Auftragsrabatt nur in % angegeben " +
				"werden)";
			// 
			// AuftragKopfzeile2Control
			// 
            this.Name = "AuftragKopfzeile2Control";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		protected override void Save_Click(object sender, EventArgs e)
		{
			this.EndCurrentEdit();
			this.ClearDataBindings();

			AuftragKopfzeile akopfzeile = _AuftragControl._AktuelleKopfzeile as AuftragKopfzeile;
			if(akopfzeile == null) return; // Dieser Fall sollte nicht eintreten können

			// Empty or non-numeric text gives 0.
			double d_rabatt = TextBoxAuftragsrabatt.Value;
			// Index 1 is the percentage mode; any other index, including -1 when nothing is
			// selected, is treated as the amount mode.
			bool bfaktor = ComboBoxAuftragsrabattInProzent.SelectedIndex == 1;
			// Sign encodes the mode: index 1 stores a negative value, index 0 a positive amount.
			// For example, "5" with index 1 becomes -5, with index 0 it becomes 5.
			d_rabatt = bfaktor ? -Math.Abs(d_rabatt) : Math.Abs(d_rabatt);

			KopfzeileItem kopfzeile = akopfzeile;
			
			// A stored negative (index-1) discount switched to index 0 becomes 0, not the typed
			// amount.
			if(bfaktor == false && kopfzeile.Auftragsrabatt < 0) d_rabatt = 0;

			// The property is assigned only when the value differs, so an unchanged discount
			// leaves it untouched.
			if(kopfzeile.Auftragsrabatt != d_rabatt)
				kopfzeile.Auftragsrabatt = d_rabatt;


			// Used twice below: as the starting status for new headers and as the test for the
			// invoice-print flag.
			KonstanteItemView aufstatus_angelegt = _AuftragControl._FirmenDaten.Programmsteuerkonstanten.Auftrag_erfasst;

			// New headers start at Auftrag_erfasst; existing headers keep their status.
			if(akopfzeile.ItemState == DALItemState.NewItem)
				kopfzeile.Status = aufstatus_angelegt;				

			// Set for every header still at Auftrag_erfasst, new or existing; this method never
			// clears it.
			if(kopfzeile.Status == aufstatus_angelegt)
				kopfzeile.RE_Drucken = true;
			
			
			try
			{
				// Returning inside try still runs finally, so the header is updated and the mask
				// switched even without printing.
				if(!YesNoSofortdruck.Value) return;

				Programmsteuerkonstanten psk = _AuftragControl._FirmenDaten.Programmsteuerkonstanten;
				#region Ausdrucke

				// At most one document is printed per save, because each branch returns. Each
				// prints only while the status is below that document's "printed" stage.
				if( YesNoAuftragsbestätigung.Value && kopfzeile.Status.Nummer < psk.Auftragsbestätigung_gedruckt.Nummer )
				{
					// The confirmation is created first, and the returned ID is what Beleg loads
					// and ABRELI turns into a report.
					Guid gAuftragsbest_ID = akopfzeile.AuftragsbestätigungErstellen(YesNoAuftragsbestätigungMitPreis.Value);				
					DataSet ABData = AuftragKopfzeile.Beleg(_AuftragControl._FirmenDaten.Database.ServerConnection, _AuftragControl._FirmenDaten.Tabellennamen, gAuftragsbest_ID, Belegart.Auftragsbestätigung);
					MLReport ABReport = Reports.ABRELI.Create(_AuftragControl._FirmenDaten, ABData, Belegart.Auftragsbestätigung, DAL.Common.Reports.Drucker.Auftragsbestätigung, _AuftragControl._FirmenDaten.Projektschalter(ProjektschalterID.Auftragsbearbeitung_erweitert), YesNoFirmenLogo.Value);
					// The number of copies comes from the header's Anzahl_Auftragsbest.
					Print(ABReport, ((KopfzeileItem)_AuftragControl._AktuelleKopfzeile).Anzahl_Auftragsbest, true);
					return;
				}

				if( YesNoLieferschein.Value && kopfzeile.Status.Nummer < psk.Lieferschein_gedruckt.Nummer )
				{
					// The delivery note follows the same create, load and report steps as the
					// confirmation, with its own document type and printer.
					Guid gLieferscheinID = akopfzeile.LieferscheinErstellen(YesNoLieferscheinMitPreis.Value);
					DataSet LSData = AuftragKopfzeile.Beleg(_AuftragControl._FirmenDaten.Database.ServerConnection, _AuftragControl._FirmenDaten.Tabellennamen, gLieferscheinID, Belegart.Lieferschein);
					MLReport LSReport = Reports.ABRELI.Create(_AuftragControl._FirmenDaten, LSData, Belegart.Lieferschein, DAL.Common.Reports.Drucker.Lieferschein, _AuftragControl._FirmenDaten.Projektschalter(ProjektschalterID.Auftragsbearbeitung_erweitert), YesNoFirmenLogo.Value);
					
					// The delivery-note configuration depends on the header's Auftragsart and
					// decides whether the last copy is relabelled.
					BelegKonfigurationItemView Lieferscheinkonfiguration = _AuftragControl._FirmenDaten.Konfigurationen.Lieferschein(((KopfzeileItem)_AuftragControl._AktuelleKopfzeile).Auftragsart);
					int iAnzahlLieferscheine = ((KopfzeileItem)_AuftragControl._AktuelleKopfzeile).Anzahl_Lieferscheine;
					
					// With more than one copy and BelegkopieMit set, the last copy gets the
					// changed heading. For example, 3 copies print 2 normal and 1 relabelled.
					if(!Lieferscheinkonfiguration[BelegKonfigId.Auftragsbearbeitung_Faktura_FIBU_Lieferscheinkonfiguration_BelegkopieMit] || iAnzahlLieferscheine == 1)
						Print(LSReport, iAnzahlLieferscheine, true);
					else
					{
						Print(LSReport, iAnzahlLieferscheine - 1, true);
						// Replace is case-sensitive, so only an upper-case heading changes; the
						// same report object is printed again for the one extra copy.
						LSReport.Überschrift = LSReport.Überschrift.Replace("LIEFERSCHEIN", "GEGENSCHEIN");
						Print(LSReport, 1, true);
					}
					return;
				}

				// No invoice is printed for Auftragsart number 5.
				if( kopfzeile.Status.Nummer < psk.Rechnung_gedruckt.Nummer && kopfzeile.Auftragsart.Nummer != 5 )
				{
					// The single invoice is created with today's date.
					Guid gRechnungsID = akopfzeile.EinzelRechnungErstellen(System.DateTime.Today);
					DataSet RENData = AuftragKopfzeile.Beleg(_AuftragControl._FirmenDaten.Database.ServerConnection, _AuftragControl._FirmenDaten.Tabellennamen, gRechnungsID, Belegart.Rechnung);
					MLReport RENReport = Reports.ABRELI.Create(_AuftragControl._FirmenDaten, RENData, Belegart.Rechnung, DAL.Common.Reports.Drucker.Rechnung, _AuftragControl._FirmenDaten.Projektschalter(ProjektschalterID.Auftragsbearbeitung_erweitert), YesNoFirmenLogo.Value);
					
					BelegKonfigurationItemView Rechnungkonfiguration = _AuftragControl._FirmenDaten.Konfigurationen.Rechnung(((KopfzeileItem)_AuftragControl._AktuelleKopfzeile).Auftragsart);
					
					// Unlike the other two documents, the third Print argument comes from the
					// invoice configuration flag, not a fixed true.
					Print(RENReport, ((KopfzeileItem)_AuftragControl._AktuelleKopfzeile).Anzahl_Rechnungen, Rechnungkonfiguration[BelegKonfigId.Auftragsbearbeitung_Faktura_FIBU_RechnungMitEUBeschreibung]);
					return;
				}

				#endregion
				
			}
			catch (Exception ex) {MessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);}
			finally 
			{
				// New headers are not written here.
				if( akopfzeile.ItemState != DALItemState.NewItem )													
					_AuftragControl._AktuelleKopfzeile.Update();

				// Reached on every path through the try, including after the warning box, unless
				// the preceding Update throws.
				_AuftragControl.SwitchTo(AuftragMaske.Maske1);
			}
		}

		/// <summary>
		/// Repeats the discount rule from UpdateView so the text box and label swap as soon as the
		/// mode changes, not only on the next refresh.
		/// </summary>
		private void ComboBoxAuftragsrabattInProzent_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The handler can fire before a header is loaded.
			if(null == _AuftragControl || _AuftragControl._AktuelleKopfzeile == null || _AuftragControl._AktuelleKopfzeile.Empty) return;

			if(_AuftragControl._AktuelleKopfzeile.VerschiedeneUSTSätze() && ComboBoxAuftragsrabattInProzent.SelectedIndex == 0)
			{
				TextBoxAuftragsrabatt.Visible = false;
				LabelNoAbsolutRabatt.Visible = true;
				
			}
			else 
			{
				TextBoxAuftragsrabatt.Visible = true;
				LabelNoAbsolutRabatt.Visible = false;
			}
		}
	}
}
