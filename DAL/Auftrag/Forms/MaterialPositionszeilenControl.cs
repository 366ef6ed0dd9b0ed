/*
 * Provides the order screen for editing material lines, on top of the shared line control, with
 * extra fields for cost price, net price, sub-project, the Regieleistung yes/no choice and
 * supplier. The constructor builds these controls, turns on the date in the line list, adds a menu
 * entry that toggles merged display, and links the date picker to the line date. BindToData binds
 * the extra fields to the selected line and then hands off to the base class. UpdateView reloads
 * the list from the current header and enables the fields. Both methods do nothing unless the
 * owning order control is showing this screen. Leaving cancels the edit, clears the bindings,
 * updates the header and switches screens.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DAL.Common;
using DAL.Common.Forms;
using DAL.Stammdaten;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// Zusammenfassung für MaterialPositionszeilenControl.
	/// </summary>
	public class MaterialPositionszeilenControl: PositionszeilenControl
	{
		/// <summary>
		/// The two price boxes reject negative numbers and show two decimals. They are bound
		/// through their Value property, not through Text.
		/// </summary>
		protected DAL.Common.Forms.PreisTextBox TextBoxEinstandspreis;
		protected DAL.Common.Forms.PreisTextBox TextBoxNettopreis;
		protected System.Windows.Forms.Label LabelEinstandspreis;
		protected System.Windows.Forms.Label LabelNettopreis;
		protected System.Windows.Forms.Label LabelTeilprojekt;
		private System.Windows.Forms.TextBox TextBoxTeilprojekt;
		protected System.Windows.Forms.Label LabeRegieleistung;
		private Teslab.YesNoControl.YesNoControl YesNoRegieleistung;
		protected System.Windows.Forms.Label LabelVerkaufspreis;
        protected System.Windows.Forms.Label LabelLieferant;
        private DAL.Kontakt.Forms.TextBoxKontakt TextBoxLieferant;
		
        /// <summary>
        /// Starts false, so the list first shows individual lines. Only Collapse_Click changes it,
        /// and only UpdateView reads it.
        /// </summary>
        private bool PositionenZusammenfassen = false;

		public MaterialPositionszeilenControl() : base()
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();
            PositionszeileListView.ViewDatum = true;

			// Shift+F4 triggers the same toggle as the menu entry.
			AddMenuItem("Positionen zusammenfassen", new EventHandler(Collapse_Click), Shortcut.ShiftF4);

            DateTimeDatum.ValueChanged += new EventHandler(DateTimeDatum_ValueChanged);
		}

		private void Collapse_Click(Object sender, EventArgs e)
		{
			// The same menu entry switches between merged and individual lines, then redraws the
			// list.
			PositionenZusammenfassen = !PositionenZusammenfassen;
			UpdateView();
		}

		public override void InitViewLists()
		{
			base.InitViewLists();
			// Kontakteview weiterleiten
			TextBoxLieferant.KontaktViewList = _AuftragControl._FirmenDaten.LieferantenViewList;
			// With no supplier chosen, the field falls back to "no address", and new contact
			// numbers cannot be typed in.
			TextBoxLieferant.DefaultValue = DAL.Kontakt.KontaktItemView.KeineAdresse;
			TextBoxLieferant.AllowNewKontaktnummer = false;
		}

		public override Boolean BindToData()
		{
			// Binding happens only while this screen is the active one. Without a selected line,
			// the sub-project box is cleared by hand because it has no binding to reset it.
			if((_AuftragControl == null) || (_AuftragControl.CurrentMaskeControl != this)) return false;

			if(_AktuellePositionszeile == null)
			{
				TextBoxTeilprojekt.Text = "";
				return false;
			}
			else
			{
				// A control property can hold only one binding, so these calls expect any earlier
				// bindings to have been removed already, for example by ClearDataBindings.
				TextBoxEinstandspreis.DataBindings.Add("Value", _AktuellePositionszeile, "Einstandspreis");
				TextBoxNettopreis.DataBindings.Add("Value", _AktuellePositionszeile, "Nettopreis");

				TextBoxTeilprojekt.DataBindings.Add("Text", _AktuellePositionszeile, "Teilprojekt");
				YesNoRegieleistung.DataBindings.Add("Value", _AktuellePositionszeile, "Regieleistung");
				// The supplier is bound through the KontaktView property, so the line's Lieferant
				// value travels as a contact object and not as the typed number text.
				TextBoxLieferant.DataBindings.Add("KontaktView", _AktuellePositionszeile, "Lieferant");

				// The material-specific fields are bound first, then the base class binds the
				// shared fields and supplies the result.
				return base.BindToData();
			}
		}
			
			
		public override void UpdateView()
		{
			// Refreshing is skipped unless this screen is the one showing.
			if((_AuftragControl == null) || (_AuftragControl.CurrentMaskeControl != this)) return;
			
			this.SuspendLayout();

			if(PositionenZusammenfassen)
				PositionszeileListView.PositionszeileList = _AuftragControl._AktuelleKopfzeile.CompressedPositionszeileItemViewList(true);
			else
				PositionszeileListView.PositionszeileList = _AuftragControl._AktuelleKopfzeile.PositionszeileItemViewList(true);
			
			
			// Kundeninformation holen			
			LabelKundeninfo.Text = _AuftragControl._AktuelleKopfzeile.Kunde.ToString();
			// The second currency label copies the first, so both show the currency name of the
			// current header.
			LabelWährung.Text = _AuftragControl._AktuelleKopfzeile.Währung.Bezeichnung;
			LabelWährung1.Text = LabelWährung.Text;
			
			// The panel itself is always enabled, so the per-control loop below decides what can
			// be edited.
			PanelPositionsdaten.Enabled = true;
			
			// Every panel control except the description box is enabled only when a line is
			// selected. The description box keeps the state the base class gives it.
			foreach(Control c in PanelPositionsdaten.Controls) if(c != TextBoxBezeichnung) c.Enabled = _AktuellePositionszeile != null;
		
			if(_AktuellePositionszeile == null)
			{
				// With no line selected there is no binding to reset the supplier box, so it is
				// set to the default value that InitViewLists assigned.
				WerteAnzeigen();
				TextBoxLieferant.KontaktView = TextBoxLieferant.DefaultValue;
			}

			this.ResumeLayout();
		}

		/// <summary>
		/// Adds nothing of its own and forwards straight to the base save.
		/// </summary>
		protected override void Save_Click(Object sender, EventArgs e)
		{
			base.Save_Click(sender, e);
		}

		/// <summary>
		/// Leaving discards unsaved changes. The current edit is cancelled before the bindings are
		/// cleared, so pending field values are not written back. The header is then updated before
		/// switching to the main screen.
		/// </summary>
		protected override void Exit_Click(Object sender, EventArgs e)
		{
			// Änderungen im lokalen Auftrag löschen
			CancelCurrentEdit();
			ClearDataBindings();
			// The header is updated after the bindings are gone, so it reflects the cancelled
			// state before the main screen is shown.
			_AuftragControl._AktuelleKopfzeile.Update();

			// Hauptmaske zeigen
			_AuftragControl.SwitchTo(AuftragMaske.Maske3);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            			TextBoxEinstandspreis = new DAL.Common.Forms.PreisTextBox();
			TextBoxNettopreis = new DAL.Common.Forms.PreisTextBox();
			LabelEinstandspreis = new System.Windows.Forms.Label();
			LabelNettopreis = new System.Windows.Forms.Label();
			LabelTeilprojekt = new System.Windows.Forms.Label();
			TextBoxTeilprojekt = new System.Windows.Forms.TextBox();
			LabeRegieleistung = new System.Windows.Forms.Label();
			YesNoRegieleistung = new Teslab.YesNoControl.YesNoControl();
			LabelVerkaufspreis = new System.Windows.Forms.Label();
			LabelLieferant = new System.Windows.Forms.Label();
			TextBoxLieferant = new DAL.Kontakt.Forms.TextBoxKontakt();
			PanelPositionsdaten.SuspendLayout();
			// 
			// LabelGelieferteMenge1
			// 
			LabelGelieferteMenge1.Location = new System.Drawing.Point(400, 176);
			LabelGelieferteMenge1.Name = "LabelGelieferteMenge1";
			LabelGelieferteMenge1.Visible = false;
			// 
			// LabelGelieferteMenge
			// 
			LabelGelieferteMenge.Location = new System.Drawing.Point(400, 176);
			LabelGelieferteMenge.Name = "LabelGelieferteMenge";
			LabelGelieferteMenge.Visible = false;
			// 
			// LabelNichtRabattfähig
			// 
			LabelNichtRabattfähig.Location = new System.Drawing.Point(400, 176);
			LabelNichtRabattfähig.Name = "LabelNichtRabattfähig";
			LabelNichtRabattfähig.Size = new System.Drawing.Size(200, 21);
			// 
			// LabelKundeninfo
			// 
			LabelKundeninfo.Name = "LabelKundeninfo";
			// 
			// LabelTextbaustein
			// 
			LabelTextbaustein.Location = new System.Drawing.Point(536, 8);
			LabelTextbaustein.Name = "LabelTextbaustein";
			LabelTextbaustein.Visible = false;
			// 
			// LabelPosition
			// 
			LabelPosition.Location = new System.Drawing.Point(544, 8);
			LabelPosition.Name = "LabelPosition";
			LabelPosition.Visible = false;
			// 
			// LabelArtikelnummer
			// 
			LabelArtikelnummer.Location = new System.Drawing.Point(8, 72);
			LabelArtikelnummer.Name = "LabelArtikelnummer";
			// 
			// LabelBestellmenge
			// 
			LabelBestellmenge.Location = new System.Drawing.Point(8, 0);
			LabelBestellmenge.Name = "LabelBestellmenge";
			LabelBestellmenge.Text = "Liefermenge";
			// 
			// LabelKonditionenrabatt
			// 
			LabelKonditionenrabatt.Location = new System.Drawing.Point(408, 176);
			LabelKonditionenrabatt.Name = "LabelKonditionenrabatt";
			LabelKonditionenrabatt.Visible = false;
			// 
			// LabelPreisPro1
			// 
			LabelPreisPro1.Location = new System.Drawing.Point(408, 176);
			LabelPreisPro1.Name = "LabelPreisPro1";
			LabelPreisPro1.Text = "Verkaufspreis";
			LabelPreisPro1.Visible = false;
			// 
			// LabelSonderrabatt
			// 
			LabelSonderrabatt.Location = new System.Drawing.Point(8, 24);
			LabelSonderrabatt.Name = "LabelSonderrabatt";
			LabelSonderrabatt.Text = "Rabatt";
			// 
			// LabelArtikelMatchcode
			// 
			LabelArtikelMatchcode.Location = new System.Drawing.Point(408, 72);
			LabelArtikelMatchcode.Name = "LabelArtikelMatchcode";
			// 
			// LabelLiefermenge
			// 
			LabelLiefermenge.Location = new System.Drawing.Point(384, 176);
			LabelLiefermenge.Name = "LabelLiefermenge";
			LabelLiefermenge.Visible = false;
			// 
			// LabelVertreternummer
			// 
			LabelVertreternummer.Location = new System.Drawing.Point(400, 176);
			LabelVertreternummer.Name = "LabelVertreternummer";
			LabelVertreternummer.Visible = false;
			// 
			// LabelProvision
			// 
			LabelProvision.Location = new System.Drawing.Point(432, 176);
			LabelProvision.Name = "LabelProvision";
			LabelProvision.Visible = false;
			// 
			// LabelBezeichnung
			// 
			LabelBezeichnung.Location = new System.Drawing.Point(8, 96);
			LabelBezeichnung.Name = "LabelBezeichnung";
			// 
			// LabelMengeneinheit
			// 
			LabelMengeneinheit.Location = new System.Drawing.Point(400, 176);
			LabelMengeneinheit.Name = "LabelMengeneinheit";
			LabelMengeneinheit.Visible = false;
			// 
			// TextBoxPositionsnummer
			// 
			TextBoxPositionsnummer.Location = new System.Drawing.Point(520, 8);
			TextBoxPositionsnummer.Name = "TextBoxPositionsnummer";
			TextBoxPositionsnummer.Visible = false;
			// 
			// TextBoxArtikelnummer
			// 
			TextBoxArtikelnummer.Location = new System.Drawing.Point(136, 72);
			TextBoxArtikelnummer.Name = "TextBoxArtikelnummer";
			// 
			// TextBoxArtikelMatchcode
			// 
			TextBoxArtikelMatchcode.Location = new System.Drawing.Point(528, 72);
			TextBoxArtikelMatchcode.Name = "TextBoxArtikelMatchcode";
			// 
			// TextBoxBestellmenge
			// 
			TextBoxBestellmenge.Location = new System.Drawing.Point(136, 0);
			TextBoxBestellmenge.Name = "TextBoxBestellmenge";
			// 
			// TextBoxLiefermenge
			// 
			TextBoxLiefermenge.Location = new System.Drawing.Point(392, 176);
			TextBoxLiefermenge.Name = "TextBoxLiefermenge";
			TextBoxLiefermenge.Visible = false;
			// 
			// TextBoxPreisPro1
			// 
			TextBoxPreisPro1.Location = new System.Drawing.Point(528, 0);
			TextBoxPreisPro1.Name = "TextBoxPreisPro1";
			// 
			// TextBoxKonditionenrabatt
			// 
			TextBoxKonditionenrabatt.Location = new System.Drawing.Point(384, 176);
			TextBoxKonditionenrabatt.Name = "TextBoxKonditionenrabatt";
			TextBoxKonditionenrabatt.Visible = false;
			// 
			// TextBoxSonderrabatt
			// 
			TextBoxSonderrabatt.Location = new System.Drawing.Point(136, 24);
			TextBoxSonderrabatt.Name = "TextBoxSonderrabatt";
			// 
			// TextBoxVertreter
			// 
			TextBoxVertreter.Location = new System.Drawing.Point(392, 176);
			TextBoxVertreter.Name = "TextBoxVertreter";
			TextBoxVertreter.Visible = false;
			// 
			// TextBoxProvision
			// 
			TextBoxProvision.Location = new System.Drawing.Point(400, 176);
			TextBoxProvision.Name = "TextBoxProvision";
			TextBoxProvision.Visible = false;
			// 
			// ComboBoxMengeneinheit
			// 
			ComboBoxMengeneinheit.Location = new System.Drawing.Point(392, 176);
			ComboBoxMengeneinheit.Name = "ComboBoxMengeneinheit";
			ComboBoxMengeneinheit.Visible = false;
			// 
			// TextBoxBezeichnung
			// 
			TextBoxBezeichnung.Location = new System.Drawing.Point(136, 96);
			TextBoxBezeichnung.Name = "TextBoxBezeichnung";
			TextBoxBezeichnung.Size = new System.Drawing.Size(576, 56);
			// 
			// LabelPositionswert1
			// 
			LabelPositionswert1.Location = new System.Drawing.Point(408, 72);
			LabelPositionswert1.Name = "LabelPositionswert1";
			// 
			// LabelPositionswert
			// 
			LabelPositionswert.Location = new System.Drawing.Point(600, 72);
			LabelPositionswert.Name = "LabelPositionswert";
			// 
			// Panel
			// 
			Panel.Name = "Panel";
			Panel.Size = new System.Drawing.Size(728, 320);
			// 
			// PositionszeileListView
			// 
			this.PositionszeileListView.Location = new System.Drawing.Point(0, 320);
			this.PositionszeileListView.Name = "PositionszeileListView";
			this.PositionszeileListView.Size = new System.Drawing.Size(728, 336);
			// 
			// PanelPositionsdaten
			// 
			PanelPositionsdaten.Controls.Add(TextBoxLieferant);
			PanelPositionsdaten.Controls.Add(YesNoRegieleistung);
			PanelPositionsdaten.Controls.Add(LabeRegieleistung);
			PanelPositionsdaten.Controls.Add(LabelTeilprojekt);
			PanelPositionsdaten.Controls.Add(LabelNettopreis);
			PanelPositionsdaten.Controls.Add(LabelEinstandspreis);
			PanelPositionsdaten.Controls.Add(TextBoxNettopreis);
			PanelPositionsdaten.Controls.Add(TextBoxEinstandspreis);
			PanelPositionsdaten.Controls.Add(TextBoxTeilprojekt);
			PanelPositionsdaten.Controls.Add(LabelVerkaufspreis);
			PanelPositionsdaten.Controls.Add(LabelLieferant);
			PanelPositionsdaten.Location = new System.Drawing.Point(0, 96);
			PanelPositionsdaten.Name = "PanelPositionsdaten";
			PanelPositionsdaten.Size = new System.Drawing.Size(728, 224);
			PanelPositionsdaten.Controls.SetChildIndex(TextBoxBemerkung, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelLieferant, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelVerkaufspreis, 0);
			PanelPositionsdaten.Controls.SetChildIndex(TextBoxTeilprojekt, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelStücklängen, 0);
			PanelPositionsdaten.Controls.SetChildIndex(TextBoxStücklänge, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelStücklängen1, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelNichtRabattfähig, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelIndividualtext, 0);
			PanelPositionsdaten.Controls.SetChildIndex(TextBoxIndividualtext, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelWährung1, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelWährung, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelSonderrabatt, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelMengeneinheit, 0);
			PanelPositionsdaten.Controls.SetChildIndex(TextBoxBezeichnung, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelLiefermenge, 0);
			PanelPositionsdaten.Controls.SetChildIndex(TextBoxVertreter, 0);
			PanelPositionsdaten.Controls.SetChildIndex(TextBoxSonderrabatt, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelKonditionenrabatt, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelPreisPro1, 0);
			PanelPositionsdaten.Controls.SetChildIndex(TextBoxKonditionenrabatt, 0);
			PanelPositionsdaten.Controls.SetChildIndex(ComboBoxMengeneinheit, 0);
			PanelPositionsdaten.Controls.SetChildIndex(TextBoxPreisPro1, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelBestellmenge, 0);
			PanelPositionsdaten.Controls.SetChildIndex(TextBoxProvision, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelBezeichnung, 0);
			PanelPositionsdaten.Controls.SetChildIndex(TextBoxLiefermenge, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelProvision, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelPositionswert1, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelPositionswert, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelVertreternummer, 0);
			PanelPositionsdaten.Controls.SetChildIndex(TextBoxBestellmenge, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelGelieferteMenge1, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelGelieferteMenge, 0);
			PanelPositionsdaten.Controls.SetChildIndex(TextBoxEinstandspreis, 0);
			PanelPositionsdaten.Controls.SetChildIndex(TextBoxNettopreis, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelEinstandspreis, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelNettopreis, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelBemerkung, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabelTeilprojekt, 0);
			PanelPositionsdaten.Controls.SetChildIndex(LabeRegieleistung, 0);
			PanelPositionsdaten.Controls.SetChildIndex(YesNoRegieleistung, 0);
			PanelPositionsdaten.Controls.SetChildIndex(TextBoxLieferant, 0);
			// 
			// LabelWährung
			// 
			LabelWährung.Location = new System.Drawing.Point(424, 176);
			LabelWährung.Name = "LabelWährung";
			LabelWährung.Visible = false;
			// 
			// LabelWährung1
			// 
			LabelWährung1.Location = new System.Drawing.Point(432, 176);
			LabelWährung1.Name = "LabelWährung1";
			LabelWährung1.Visible = false;
			// 
			// LabelIndividualtext
			// 
			LabelIndividualtext.Location = new System.Drawing.Point(400, 176);
			LabelIndividualtext.Name = "LabelIndividualtext";
			// 
			// TextBoxIndividualtext
			// 
			TextBoxIndividualtext.Location = new System.Drawing.Point(392, 176);
			TextBoxIndividualtext.Name = "TextBoxIndividualtext";
			TextBoxIndividualtext.Size = new System.Drawing.Size(152, 24);
			// 
			// ComboBoxZusatztext
			// 
			ComboBoxZusatztext.Location = new System.Drawing.Point(520, 8);
			ComboBoxZusatztext.Name = "ComboBoxZusatztext";
			ComboBoxZusatztext.Size = new System.Drawing.Size(168, 21);
			ComboBoxZusatztext.Visible = false;
			// 
			// TextBoxStücklänge
			// 
			TextBoxStücklänge.Location = new System.Drawing.Point(392, 176);
			TextBoxStücklänge.Name = "TextBoxStücklänge";
			TextBoxStücklänge.Visible = false;
			// 
			// LabelStücklängen1
			// 
			LabelStücklängen1.Location = new System.Drawing.Point(400, 176);
			LabelStücklängen1.Name = "LabelStücklängen1";
			LabelStücklängen1.Visible = false;
			// 
			// LabelStücklängen
			// 
			LabelStücklängen.Location = new System.Drawing.Point(392, 176);
			LabelStücklängen.Name = "LabelStücklängen";
			LabelStücklängen.Size = new System.Drawing.Size(200, 21);
			LabelStücklängen.Visible = false;
			// 
			// LabelDatum
			// 
			LabelDatum.Name = "LabelDatum";
			LabelDatum.Visible = true;
			// 
			// DateTimeDatum
			// 
			DateTimeDatum.Name = "DateTimeDatum";
			DateTimeDatum.Visible = true;
			// 
			// TextBoxBemerkung
			// 
			TextBoxBemerkung.Location = new System.Drawing.Point(136, 200);
			TextBoxBemerkung.Name = "TextBoxBemerkung";
			// 
			// LabelBemerkung
			// 
			LabelBemerkung.Location = new System.Drawing.Point(8, 200);
			LabelBemerkung.Name = "LabelBemerkung";
			// 
			// TextBoxEinstandspreis
			// 
			this.TextBoxEinstandspreis.AllowNegativeNumbers = false;
			this.TextBoxEinstandspreis.Decimal = ((System.Byte)(2));
			this.TextBoxEinstandspreis.Location = new System.Drawing.Point(528, 24);
			this.TextBoxEinstandspreis.Name = "TextBoxEinstandspreis";
			this.TextBoxEinstandspreis.Size = new System.Drawing.Size(184, 20);
			this.TextBoxEinstandspreis.TabIndex = 74;
			this.TextBoxEinstandspreis.Text = "0,00";
			this.TextBoxEinstandspreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxEinstandspreis.Value = 0;
			// 
			// TextBoxNettopreis
			// 
			this.TextBoxNettopreis.AllowNegativeNumbers = false;
			this.TextBoxNettopreis.Decimal = ((System.Byte)(2));
			this.TextBoxNettopreis.Location = new System.Drawing.Point(528, 48);
			this.TextBoxNettopreis.Name = "TextBoxNettopreis";
			this.TextBoxNettopreis.Size = new System.Drawing.Size(184, 20);
			this.TextBoxNettopreis.TabIndex = 76;
			this.TextBoxNettopreis.Text = "0,00";
			this.TextBoxNettopreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxNettopreis.Value = 0;
			// 
			// LabelEinstandspreis
			// 
			this.LabelEinstandspreis.Location = new System.Drawing.Point(408, 24);
			this.LabelEinstandspreis.Name = "LabelEinstandspreis";
			this.LabelEinstandspreis.Size = new System.Drawing.Size(112, 21);
			this.LabelEinstandspreis.TabIndex = 143;
			this.LabelEinstandspreis.Text = "Einstandspreis";
			// 
			// LabelNettopreis
			// 
			this.LabelNettopreis.Location = new System.Drawing.Point(408, 48);
			this.LabelNettopreis.Name = "LabelNettopreis";
			this.LabelNettopreis.Size = new System.Drawing.Size(112, 21);
			this.LabelNettopreis.TabIndex = 144;
			this.LabelNettopreis.Text = "Nettopreis";
			// 
			// LabelTeilprojekt
			// 
			this.LabelTeilprojekt.Location = new System.Drawing.Point(8, 152);
			this.LabelTeilprojekt.Name = "LabelTeilprojekt";
			this.LabelTeilprojekt.Size = new System.Drawing.Size(112, 21);
			this.LabelTeilprojekt.TabIndex = 148;
			this.LabelTeilprojekt.Text = "Teilprojekt";
			// 
			// TextBoxTeilprojekt
			// 
			this.TextBoxTeilprojekt.Location = new System.Drawing.Point(136, 152);
			this.TextBoxTeilprojekt.MaxLength = 50;
			this.TextBoxTeilprojekt.Name = "TextBoxTeilprojekt";
			this.TextBoxTeilprojekt.Size = new System.Drawing.Size(576, 20);
			this.TextBoxTeilprojekt.TabIndex = 140;
			this.TextBoxTeilprojekt.Text = "";
			// 
			// LabeRegieleistung
			// 
			this.LabeRegieleistung.Location = new System.Drawing.Point(8, 176);
			this.LabeRegieleistung.Name = "LabeRegieleistung";
			this.LabeRegieleistung.Size = new System.Drawing.Size(112, 21);
			this.LabeRegieleistung.TabIndex = 149;
			this.LabeRegieleistung.Text = "Regieleistung";
			// 
			// YesNoRegieleistung
			// 
			this.YesNoRegieleistung.Auswahl1 = "&Ja";
			this.YesNoRegieleistung.Auswahl2 = "&Nein";
			this.YesNoRegieleistung.Location = new System.Drawing.Point(136, 176);
			this.YesNoRegieleistung.Name = "YesNoRegieleistung";
			this.YesNoRegieleistung.Size = new System.Drawing.Size(224, 24);
			this.YesNoRegieleistung.TabIndex = 150;
			this.YesNoRegieleistung.Value = true;
			// 
			// LabelVerkaufspreis
			// 
			this.LabelVerkaufspreis.Location = new System.Drawing.Point(408, 0);
			this.LabelVerkaufspreis.Name = "LabelVerkaufspreis";
			this.LabelVerkaufspreis.Size = new System.Drawing.Size(112, 21);
			this.LabelVerkaufspreis.TabIndex = 143;
			this.LabelVerkaufspreis.Text = "Verkaufspreis";
			// 
			// LabelLieferant
			// 
			this.LabelLieferant.Location = new System.Drawing.Point(8, 48);
			this.LabelLieferant.Name = "LabelLieferant";
			this.LabelLieferant.Size = new System.Drawing.Size(112, 21);
			this.LabelLieferant.TabIndex = 148;
			this.LabelLieferant.Text = "Lieferant";
			// 
			// TextBoxLieferant
			// 
			this.TextBoxLieferant.DefaultValue = null;
			this.TextBoxLieferant.KontaktView = null;
			this.TextBoxLieferant.Location = new System.Drawing.Point(136, 48);
			this.TextBoxLieferant.MaxLength = 6;
			this.TextBoxLieferant.Name = "TextBoxLieferant";
			this.TextBoxLieferant.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Nummer;
			this.TextBoxLieferant.Size = new System.Drawing.Size(184, 20);
			this.TextBoxLieferant.TabIndex = 75;
			this.TextBoxLieferant.Text = "";
			this.TextBoxLieferant.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// MaterialPositionszeilenControl
			// 
			this.Name = "MaterialPositionszeilenControl";
			PanelPositionsdaten.ResumeLayout(false);
		}
		#endregion

		protected override Boolean ProcessDialogKey( Keys keyData)
		{
			// Shift+T is swallowed only while the article number box has focus; returning true
			// marks the key as handled, so the base class never sees it. Every other key goes to
			// the base.
			if((keyData == (Keys.T | Keys.Shift)) && (this.ActiveControl == TextBoxArtikelnummer))
		 		return true;
			return base.ProcessDialogKey(keyData);
		}

		private void DateTimeDatum_ValueChanged(Object sender, EventArgs e)
		{
			// The line date follows the date picker on every change.
			Positionszeilendatum = DateTimeDatum.Value;
		}

    }
}
