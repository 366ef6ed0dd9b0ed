/*
 * Edits the positions of the header that the document editing screen holds as current: the list
 * below shows them, and the fields above are bound to the one chosen. A row click, Enter in the
 * list or a new position first writes what was typed into the previous position (EndCurrentEdit),
 * then PositionAnzeigen drops all bindings, switches _AktuellePositionszeile and its change event,
 * binds the fields again and rebuilds the list. While EndCurrentEdit writes, _Schreiben keeps the
 * position's change event from reading the fields back halfway through. Anmelden must come before
 * InitViewLists, or the choice lists stay empty; bindings are always cleared before the current
 * position changes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DAL.Artikel;
using DAL.Artikel.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Konstante;
using DAL.Lagerbuchhaltung;
using DAL.Stammdaten;
using DAL.Textbaustein;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The positions mask of the document editing screen (AuftragControl, Maske1): the positions
	/// of the current header as a list, and below the header the fields of the chosen position.
	/// A click on a row (or Enter) chooses the position. A new position is made from the article
	/// number, or the text block key, in TextBoxArtikelnummer (or the text block chosen in
	/// ComboBoxZusatztext); Shift+T in the article number box jumps to the text block choice.
	/// The header with its positions is written by Save_Click; Escape leaves the mask
	/// (Exit_Click). The subclasses show or hide the fields of their kind.
	/// </summary>
	public class PositionszeilenControl : ControlBase
	{
		/// <summary> The document editing screen the mask belongs to; set by Anmelden </summary>
		protected AuftragControl _AuftragControl = null;
		/// <summary> The position shown in the fields; null if none is chosen </summary>
		protected PositionszeileItem _AktuellePositionszeile = null;
		/// <summary>
		/// Taken once, when the control is made, so a mask left open past midnight still dates new
		/// positions with the day it was made unless the setter is used.
		/// </summary>
		private DateTime _Positionszeilendatum = DateTime.Today;
		/// <summary> True while EndCurrentEdit writes the fields into the position </summary>
		private bool _Schreiben = false;

		protected System.Windows.Forms.Panel Panel;
		/// <summary>
		/// UpdateView enables this panel only while a position is chosen; the article number box
		/// and the text block choice sit outside it, so a new position can be added with none
		/// chosen.
		/// </summary>
		protected System.Windows.Forms.Panel PanelPositionsdaten;
		protected PositionszeileListView PositionszeileListView;

		protected System.Windows.Forms.Label LabelKundeninfo;
		protected System.Windows.Forms.Label LabelTextbaustein;
		protected System.Windows.Forms.ComboBox ComboBoxZusatztext;
		protected System.Windows.Forms.Label LabelPosition;
		protected System.Windows.Forms.TextBox TextBoxPositionsnummer;
		protected System.Windows.Forms.Label LabelDatum;
		protected System.Windows.Forms.DateTimePicker DateTimeDatum;
		protected System.Windows.Forms.Label LabelArtikelnummer;
		protected System.Windows.Forms.TextBox TextBoxArtikelnummer;
		protected System.Windows.Forms.Label LabelArtikelMatchcode;
		protected System.Windows.Forms.TextBox TextBoxArtikelMatchcode;

		protected System.Windows.Forms.Label LabelBestellmenge;
		protected System.Windows.Forms.TextBox TextBoxBestellmenge;
		protected System.Windows.Forms.Label LabelMengeneinheit;
		protected System.Windows.Forms.ComboBox ComboBoxMengeneinheit;
		protected System.Windows.Forms.Label LabelLiefermenge;
		protected System.Windows.Forms.TextBox TextBoxLiefermenge;
		protected System.Windows.Forms.Label LabelPreisPro1;
		protected System.Windows.Forms.TextBox TextBoxPreisPro1;
		protected System.Windows.Forms.Label LabelWährung;
		protected System.Windows.Forms.Label LabelKonditionenrabatt;
		protected System.Windows.Forms.TextBox TextBoxKonditionenrabatt;
		protected System.Windows.Forms.Label LabelNichtRabattfähig;
		protected System.Windows.Forms.Label LabelSonderrabatt;
		protected System.Windows.Forms.TextBox TextBoxSonderrabatt;
		protected System.Windows.Forms.Label LabelGelieferteMenge1;
		protected System.Windows.Forms.Label LabelGelieferteMenge;
		protected System.Windows.Forms.Label LabelPositionswert1;
		protected System.Windows.Forms.Label LabelPositionswert;
		protected System.Windows.Forms.Label LabelWährung1;
		protected System.Windows.Forms.Label LabelBezeichnung;
		protected System.Windows.Forms.TextBox TextBoxBezeichnung;
		protected System.Windows.Forms.Label LabelVertreternummer;
		protected System.Windows.Forms.TextBox TextBoxVertreter;
		protected System.Windows.Forms.Label LabelProvision;
		protected System.Windows.Forms.TextBox TextBoxProvision;
		protected System.Windows.Forms.Label LabelStücklängen1;
		protected System.Windows.Forms.TextBox TextBoxStücklänge;
		protected System.Windows.Forms.Label LabelStücklängen;
		protected System.Windows.Forms.Label LabelIndividualtext;
		protected System.Windows.Forms.TextBox TextBoxIndividualtext;
		protected System.Windows.Forms.Label LabelBemerkung;
		protected System.Windows.Forms.TextBox TextBoxBemerkung;

		public PositionszeilenControl()
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();

			// Save_Click and Exit_Click are virtual, so a subclass can replace what these menu
			// items do.
			AddMenuItem("Neue Position", new EventHandler(NeuePosition_Click), Shortcut.F2);
			AddMenuItem("Speichern", new EventHandler(Save_Click), Shortcut.CtrlS);
			AddMenuItem("Position löschen", new EventHandler(PositionLöschen_Click), Shortcut.F7);
			AddMenuItem("Zurück", new EventHandler(Exit_Click), Shortcut.None);

			PositionszeileListView.Click += new EventHandler(PositionszeileListView_Click);
			PositionszeileListView.KeyDown += new KeyEventHandler(PositionszeileListView_KeyDown);
			TextBoxArtikelnummer.KeyDown += new KeyEventHandler(TextBoxArtikelnummer_KeyDown);
			// The shortcut of a context menu item is handled while its control has the focus, so
			// F10 in the article number box opens the search without the menu being opened.
			TextBoxArtikelnummer.ContextMenu = new ContextMenu(new MenuItem[] { new MenuItem("Suchen", new EventHandler(ArtikelSuchen_Click), Shortcut.F10) });
			TextBoxStücklänge.KeyDown += new KeyEventHandler(TextBoxStücklänge_KeyDown);
			// SelectionChangeCommitted is raised only by a choice of the user, not when
			// WerteAnzeigen sets SelectedIndex, so showing a position never writes its unit back
			// into it.
			ComboBoxMengeneinheit.SelectionChangeCommitted += new EventHandler(ComboBoxMengeneinheit_SelectionChangeCommitted);
		}

		/// <summary>
		/// Joins the mask to the document editing screen; AuftragControl calls it when it creates
		/// the mask, before InitViewLists.
		/// </summary>
		internal void Anmelden(AuftragControl AuftragControl)
		{
			// Everything that needs the company's data or the current header goes through this
			// reference; while it is null, InitViewLists, BindToData and UpdateView do nothing or
			// show nothing.
			_AuftragControl = AuftragControl;
		}

		/// <summary> The date new positions get; today unless set </summary>
		public DateTime Positionszeilendatum
		{
			get { return _Positionszeilendatum; }
			set { _Positionszeilendatum = value; }
		}

		/// <summary> The current header of the screen, or null </summary>
		private Kopfzeile AktuelleKopfzeile
		{
			// Read through on every use, so a header switched on the screen is seen here without
			// telling the mask.
			get { return _AuftragControl == null ? null : _AuftragControl._AktuelleKopfzeile; }
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.Panel = new System.Windows.Forms.Panel();
			this.PanelPositionsdaten = new System.Windows.Forms.Panel();
			this.PositionszeileListView = new DAL.Auftrag.Forms.PositionszeileListView();
			this.LabelKundeninfo = new System.Windows.Forms.Label();
			this.LabelTextbaustein = new System.Windows.Forms.Label();
			this.ComboBoxZusatztext = new System.Windows.Forms.ComboBox();
			this.LabelPosition = new System.Windows.Forms.Label();
			this.TextBoxPositionsnummer = new System.Windows.Forms.TextBox();
			this.LabelDatum = new System.Windows.Forms.Label();
			this.DateTimeDatum = new System.Windows.Forms.DateTimePicker();
			this.LabelArtikelnummer = new System.Windows.Forms.Label();
			this.TextBoxArtikelnummer = new System.Windows.Forms.TextBox();
			this.LabelArtikelMatchcode = new System.Windows.Forms.Label();
			this.TextBoxArtikelMatchcode = new System.Windows.Forms.TextBox();
			this.LabelBestellmenge = new System.Windows.Forms.Label();
			this.TextBoxBestellmenge = new System.Windows.Forms.TextBox();
			this.LabelMengeneinheit = new System.Windows.Forms.Label();
			this.ComboBoxMengeneinheit = new System.Windows.Forms.ComboBox();
			this.LabelLiefermenge = new System.Windows.Forms.Label();
			this.TextBoxLiefermenge = new System.Windows.Forms.TextBox();
			this.LabelPreisPro1 = new System.Windows.Forms.Label();
			this.TextBoxPreisPro1 = new System.Windows.Forms.TextBox();
			this.LabelWährung = new System.Windows.Forms.Label();
			this.LabelKonditionenrabatt = new System.Windows.Forms.Label();
			this.TextBoxKonditionenrabatt = new System.Windows.Forms.TextBox();
			this.LabelNichtRabattfähig = new System.Windows.Forms.Label();
			this.LabelSonderrabatt = new System.Windows.Forms.Label();
			this.TextBoxSonderrabatt = new System.Windows.Forms.TextBox();
			this.LabelGelieferteMenge1 = new System.Windows.Forms.Label();
			this.LabelGelieferteMenge = new System.Windows.Forms.Label();
			this.LabelPositionswert1 = new System.Windows.Forms.Label();
			this.LabelPositionswert = new System.Windows.Forms.Label();
			this.LabelWährung1 = new System.Windows.Forms.Label();
			this.LabelBezeichnung = new System.Windows.Forms.Label();
			this.TextBoxBezeichnung = new System.Windows.Forms.TextBox();
			this.LabelVertreternummer = new System.Windows.Forms.Label();
			this.TextBoxVertreter = new System.Windows.Forms.TextBox();
			this.LabelProvision = new System.Windows.Forms.Label();
			this.TextBoxProvision = new System.Windows.Forms.TextBox();
			this.LabelStücklängen1 = new System.Windows.Forms.Label();
			this.TextBoxStücklänge = new System.Windows.Forms.TextBox();
			this.LabelStücklängen = new System.Windows.Forms.Label();
			this.LabelIndividualtext = new System.Windows.Forms.Label();
			this.TextBoxIndividualtext = new System.Windows.Forms.TextBox();
			this.LabelBemerkung = new System.Windows.Forms.Label();
			this.TextBoxBemerkung = new System.Windows.Forms.TextBox();
			this.Panel.SuspendLayout();
			this.PanelPositionsdaten.SuspendLayout();
			this.SuspendLayout();
			// 
			// Panel
			// 
			this.Panel.Controls.Add(this.TextBoxArtikelMatchcode);
			this.Panel.Controls.Add(this.LabelArtikelMatchcode);
			this.Panel.Controls.Add(this.TextBoxArtikelnummer);
			this.Panel.Controls.Add(this.LabelArtikelnummer);
			this.Panel.Controls.Add(this.DateTimeDatum);
			this.Panel.Controls.Add(this.LabelDatum);
			this.Panel.Controls.Add(this.TextBoxPositionsnummer);
			this.Panel.Controls.Add(this.LabelPosition);
			this.Panel.Controls.Add(this.ComboBoxZusatztext);
			this.Panel.Controls.Add(this.LabelTextbaustein);
			this.Panel.Controls.Add(this.LabelKundeninfo);
			this.Panel.Controls.Add(this.PanelPositionsdaten);
			this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
			this.Panel.Location = new System.Drawing.Point(0, 0);
			this.Panel.Name = "Panel";
			this.Panel.Size = new System.Drawing.Size(728, 320);
			this.Panel.TabIndex = 0;
			// 
			// PanelPositionsdaten
			// 
			this.PanelPositionsdaten.Controls.Add(this.TextBoxBemerkung);
			this.PanelPositionsdaten.Controls.Add(this.LabelBemerkung);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxIndividualtext);
			this.PanelPositionsdaten.Controls.Add(this.LabelIndividualtext);
			this.PanelPositionsdaten.Controls.Add(this.LabelStücklängen);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxStücklänge);
			this.PanelPositionsdaten.Controls.Add(this.LabelStücklängen1);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxProvision);
			this.PanelPositionsdaten.Controls.Add(this.LabelProvision);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxVertreter);
			this.PanelPositionsdaten.Controls.Add(this.LabelVertreternummer);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxBezeichnung);
			this.PanelPositionsdaten.Controls.Add(this.LabelBezeichnung);
			this.PanelPositionsdaten.Controls.Add(this.LabelWährung1);
			this.PanelPositionsdaten.Controls.Add(this.LabelPositionswert);
			this.PanelPositionsdaten.Controls.Add(this.LabelPositionswert1);
			this.PanelPositionsdaten.Controls.Add(this.LabelGelieferteMenge);
			this.PanelPositionsdaten.Controls.Add(this.LabelGelieferteMenge1);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxSonderrabatt);
			this.PanelPositionsdaten.Controls.Add(this.LabelSonderrabatt);
			this.PanelPositionsdaten.Controls.Add(this.LabelNichtRabattfähig);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxKonditionenrabatt);
			this.PanelPositionsdaten.Controls.Add(this.LabelKonditionenrabatt);
			this.PanelPositionsdaten.Controls.Add(this.LabelWährung);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxPreisPro1);
			this.PanelPositionsdaten.Controls.Add(this.LabelPreisPro1);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxLiefermenge);
			this.PanelPositionsdaten.Controls.Add(this.LabelLiefermenge);
			this.PanelPositionsdaten.Controls.Add(this.ComboBoxMengeneinheit);
			this.PanelPositionsdaten.Controls.Add(this.LabelMengeneinheit);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxBestellmenge);
			this.PanelPositionsdaten.Controls.Add(this.LabelBestellmenge);
			this.PanelPositionsdaten.Location = new System.Drawing.Point(0, 96);
			this.PanelPositionsdaten.Name = "PanelPositionsdaten";
			this.PanelPositionsdaten.Size = new System.Drawing.Size(728, 224);
			this.PanelPositionsdaten.TabIndex = 6;
			// 
			// LabelKundeninfo
			// 
			this.LabelKundeninfo.Location = new System.Drawing.Point(8, 8);
			this.LabelKundeninfo.Name = "LabelKundeninfo";
			this.LabelKundeninfo.Size = new System.Drawing.Size(392, 21);
			this.LabelKundeninfo.TabIndex = 200;
			this.LabelKundeninfo.Text = "";
			// 
			// LabelTextbaustein
			// 
			this.LabelTextbaustein.Location = new System.Drawing.Point(408, 8);
			this.LabelTextbaustein.Name = "LabelTextbaustein";
			this.LabelTextbaustein.Size = new System.Drawing.Size(112, 21);
			this.LabelTextbaustein.TabIndex = 201;
			this.LabelTextbaustein.Text = "Textbaustein";
			// 
			// ComboBoxZusatztext
			// 
			this.ComboBoxZusatztext.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxZusatztext.Location = new System.Drawing.Point(528, 8);
			this.ComboBoxZusatztext.Name = "ComboBoxZusatztext";
			this.ComboBoxZusatztext.Size = new System.Drawing.Size(184, 21);
			this.ComboBoxZusatztext.TabIndex = 3;
			// 
			// LabelPosition
			// 
			this.LabelPosition.Location = new System.Drawing.Point(8, 40);
			this.LabelPosition.Name = "LabelPosition";
			this.LabelPosition.Size = new System.Drawing.Size(112, 21);
			this.LabelPosition.TabIndex = 202;
			this.LabelPosition.Text = "Position";
			// 
			// TextBoxPositionsnummer
			// 
			this.TextBoxPositionsnummer.Location = new System.Drawing.Point(136, 40);
			this.TextBoxPositionsnummer.Name = "TextBoxPositionsnummer";
			this.TextBoxPositionsnummer.ReadOnly = true;
			this.TextBoxPositionsnummer.Size = new System.Drawing.Size(64, 20);
			this.TextBoxPositionsnummer.TabIndex = 4;
			this.TextBoxPositionsnummer.Text = "";
			this.TextBoxPositionsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelDatum
			// 
			this.LabelDatum.Location = new System.Drawing.Point(408, 40);
			this.LabelDatum.Name = "LabelDatum";
			this.LabelDatum.Size = new System.Drawing.Size(112, 21);
			this.LabelDatum.TabIndex = 203;
			this.LabelDatum.Text = "Datum";
			this.LabelDatum.Visible = false;
			// 
			// DateTimeDatum
			// 
			this.DateTimeDatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.DateTimeDatum.Location = new System.Drawing.Point(528, 40);
			this.DateTimeDatum.Name = "DateTimeDatum";
			this.DateTimeDatum.Size = new System.Drawing.Size(184, 20);
			this.DateTimeDatum.TabIndex = 2;
			this.DateTimeDatum.Visible = false;
			// 
			// LabelArtikelnummer
			// 
			this.LabelArtikelnummer.Location = new System.Drawing.Point(8, 72);
			this.LabelArtikelnummer.Name = "LabelArtikelnummer";
			this.LabelArtikelnummer.Size = new System.Drawing.Size(112, 21);
			this.LabelArtikelnummer.TabIndex = 204;
			this.LabelArtikelnummer.Text = "Artikelnummer";
			// 
			// TextBoxArtikelnummer
			// 
			this.TextBoxArtikelnummer.Location = new System.Drawing.Point(136, 72);
			this.TextBoxArtikelnummer.MaxLength = 20;
			this.TextBoxArtikelnummer.Name = "TextBoxArtikelnummer";
			this.TextBoxArtikelnummer.Size = new System.Drawing.Size(184, 20);
			this.TextBoxArtikelnummer.TabIndex = 1;
			this.TextBoxArtikelnummer.Text = "";
			// 
			// LabelArtikelMatchcode
			// 
			this.LabelArtikelMatchcode.Location = new System.Drawing.Point(408, 72);
			this.LabelArtikelMatchcode.Name = "LabelArtikelMatchcode";
			this.LabelArtikelMatchcode.Size = new System.Drawing.Size(112, 21);
			this.LabelArtikelMatchcode.TabIndex = 205;
			this.LabelArtikelMatchcode.Text = "Matchcode";
			// 
			// TextBoxArtikelMatchcode
			// 
			this.TextBoxArtikelMatchcode.Location = new System.Drawing.Point(528, 72);
			this.TextBoxArtikelMatchcode.Name = "TextBoxArtikelMatchcode";
			this.TextBoxArtikelMatchcode.ReadOnly = true;
			this.TextBoxArtikelMatchcode.Size = new System.Drawing.Size(184, 20);
			this.TextBoxArtikelMatchcode.TabIndex = 5;
			this.TextBoxArtikelMatchcode.Text = "";
			// 
			// LabelBestellmenge
			// 
			this.LabelBestellmenge.Location = new System.Drawing.Point(8, 0);
			this.LabelBestellmenge.Name = "LabelBestellmenge";
			this.LabelBestellmenge.Size = new System.Drawing.Size(112, 21);
			this.LabelBestellmenge.TabIndex = 100;
			this.LabelBestellmenge.Text = "Bestellmenge";
			// 
			// TextBoxBestellmenge
			// 
			this.TextBoxBestellmenge.Location = new System.Drawing.Point(136, 0);
			this.TextBoxBestellmenge.Name = "TextBoxBestellmenge";
			this.TextBoxBestellmenge.Size = new System.Drawing.Size(104, 20);
			this.TextBoxBestellmenge.TabIndex = 10;
			this.TextBoxBestellmenge.Text = "";
			this.TextBoxBestellmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelMengeneinheit
			// 
			this.LabelMengeneinheit.Location = new System.Drawing.Point(408, 0);
			this.LabelMengeneinheit.Name = "LabelMengeneinheit";
			this.LabelMengeneinheit.Size = new System.Drawing.Size(112, 21);
			this.LabelMengeneinheit.TabIndex = 101;
			this.LabelMengeneinheit.Text = "Mengeneinheit";
			// 
			// ComboBoxMengeneinheit
			// 
			this.ComboBoxMengeneinheit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxMengeneinheit.Location = new System.Drawing.Point(528, 0);
			this.ComboBoxMengeneinheit.Name = "ComboBoxMengeneinheit";
			this.ComboBoxMengeneinheit.Size = new System.Drawing.Size(184, 21);
			this.ComboBoxMengeneinheit.TabIndex = 11;
			// 
			// LabelLiefermenge
			// 
			this.LabelLiefermenge.Location = new System.Drawing.Point(8, 24);
			this.LabelLiefermenge.Name = "LabelLiefermenge";
			this.LabelLiefermenge.Size = new System.Drawing.Size(112, 21);
			this.LabelLiefermenge.TabIndex = 102;
			this.LabelLiefermenge.Text = "Liefermenge";
			// 
			// TextBoxLiefermenge
			// 
			this.TextBoxLiefermenge.Location = new System.Drawing.Point(136, 24);
			this.TextBoxLiefermenge.Name = "TextBoxLiefermenge";
			this.TextBoxLiefermenge.Size = new System.Drawing.Size(104, 20);
			this.TextBoxLiefermenge.TabIndex = 12;
			this.TextBoxLiefermenge.Text = "";
			this.TextBoxLiefermenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelPreisPro1
			// 
			this.LabelPreisPro1.Location = new System.Drawing.Point(408, 24);
			this.LabelPreisPro1.Name = "LabelPreisPro1";
			this.LabelPreisPro1.Size = new System.Drawing.Size(112, 21);
			this.LabelPreisPro1.TabIndex = 103;
			this.LabelPreisPro1.Text = "Preis pro 1";
			// 
			// TextBoxPreisPro1
			// 
			this.TextBoxPreisPro1.Location = new System.Drawing.Point(528, 24);
			this.TextBoxPreisPro1.Name = "TextBoxPreisPro1";
			this.TextBoxPreisPro1.Size = new System.Drawing.Size(136, 20);
			this.TextBoxPreisPro1.TabIndex = 13;
			this.TextBoxPreisPro1.Text = "";
			this.TextBoxPreisPro1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelWährung
			// 
			this.LabelWährung.Location = new System.Drawing.Point(672, 24);
			this.LabelWährung.Name = "LabelWährung";
			this.LabelWährung.Size = new System.Drawing.Size(48, 21);
			this.LabelWährung.TabIndex = 104;
			this.LabelWährung.Text = "";
			// 
			// LabelKonditionenrabatt
			// 
			this.LabelKonditionenrabatt.Location = new System.Drawing.Point(8, 48);
			this.LabelKonditionenrabatt.Name = "LabelKonditionenrabatt";
			this.LabelKonditionenrabatt.Size = new System.Drawing.Size(112, 21);
			this.LabelKonditionenrabatt.TabIndex = 105;
			this.LabelKonditionenrabatt.Text = "Konditionenrabatt";
			// 
			// TextBoxKonditionenrabatt
			// 
			this.TextBoxKonditionenrabatt.Location = new System.Drawing.Point(136, 48);
			this.TextBoxKonditionenrabatt.Name = "TextBoxKonditionenrabatt";
			this.TextBoxKonditionenrabatt.Size = new System.Drawing.Size(104, 20);
			this.TextBoxKonditionenrabatt.TabIndex = 14;
			this.TextBoxKonditionenrabatt.Text = "";
			this.TextBoxKonditionenrabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelNichtRabattfähig
			// 
			this.LabelNichtRabattfähig.Location = new System.Drawing.Point(248, 48);
			this.LabelNichtRabattfähig.Name = "LabelNichtRabattfähig";
			this.LabelNichtRabattfähig.Size = new System.Drawing.Size(152, 21);
			this.LabelNichtRabattfähig.TabIndex = 106;
			this.LabelNichtRabattfähig.Text = "nicht rabattfähig";
			this.LabelNichtRabattfähig.Visible = false;
			// 
			// LabelSonderrabatt
			// 
			this.LabelSonderrabatt.Location = new System.Drawing.Point(408, 48);
			this.LabelSonderrabatt.Name = "LabelSonderrabatt";
			this.LabelSonderrabatt.Size = new System.Drawing.Size(112, 21);
			this.LabelSonderrabatt.TabIndex = 107;
			this.LabelSonderrabatt.Text = "Sonderrabatt";
			// 
			// TextBoxSonderrabatt
			// 
			this.TextBoxSonderrabatt.Location = new System.Drawing.Point(528, 48);
			this.TextBoxSonderrabatt.Name = "TextBoxSonderrabatt";
			this.TextBoxSonderrabatt.Size = new System.Drawing.Size(136, 20);
			this.TextBoxSonderrabatt.TabIndex = 15;
			this.TextBoxSonderrabatt.Text = "";
			this.TextBoxSonderrabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelGelieferteMenge1
			// 
			this.LabelGelieferteMenge1.Location = new System.Drawing.Point(8, 72);
			this.LabelGelieferteMenge1.Name = "LabelGelieferteMenge1";
			this.LabelGelieferteMenge1.Size = new System.Drawing.Size(112, 21);
			this.LabelGelieferteMenge1.TabIndex = 108;
			this.LabelGelieferteMenge1.Text = "Geliefert";
			// 
			// LabelGelieferteMenge
			// 
			this.LabelGelieferteMenge.Location = new System.Drawing.Point(136, 72);
			this.LabelGelieferteMenge.Name = "LabelGelieferteMenge";
			this.LabelGelieferteMenge.Size = new System.Drawing.Size(104, 21);
			this.LabelGelieferteMenge.TabIndex = 109;
			this.LabelGelieferteMenge.Text = "";
			// 
			// LabelPositionswert1
			// 
			this.LabelPositionswert1.Location = new System.Drawing.Point(408, 72);
			this.LabelPositionswert1.Name = "LabelPositionswert1";
			this.LabelPositionswert1.Size = new System.Drawing.Size(112, 21);
			this.LabelPositionswert1.TabIndex = 110;
			this.LabelPositionswert1.Text = "Positionswert";
			// 
			// LabelPositionswert
			// 
			this.LabelPositionswert.Location = new System.Drawing.Point(528, 72);
			this.LabelPositionswert.Name = "LabelPositionswert";
			this.LabelPositionswert.Size = new System.Drawing.Size(136, 21);
			this.LabelPositionswert.TabIndex = 111;
			this.LabelPositionswert.Text = "";
			// 
			// LabelWährung1
			// 
			this.LabelWährung1.Location = new System.Drawing.Point(672, 72);
			this.LabelWährung1.Name = "LabelWährung1";
			this.LabelWährung1.Size = new System.Drawing.Size(48, 21);
			this.LabelWährung1.TabIndex = 112;
			this.LabelWährung1.Text = "";
			// 
			// LabelBezeichnung
			// 
			this.LabelBezeichnung.Location = new System.Drawing.Point(8, 96);
			this.LabelBezeichnung.Name = "LabelBezeichnung";
			this.LabelBezeichnung.Size = new System.Drawing.Size(112, 21);
			this.LabelBezeichnung.TabIndex = 113;
			this.LabelBezeichnung.Text = "Text";
			// 
			// TextBoxBezeichnung
			// 
			this.TextBoxBezeichnung.Location = new System.Drawing.Point(136, 96);
			this.TextBoxBezeichnung.Multiline = true;
			this.TextBoxBezeichnung.Name = "TextBoxBezeichnung";
			this.TextBoxBezeichnung.Size = new System.Drawing.Size(576, 56);
			this.TextBoxBezeichnung.TabIndex = 16;
			this.TextBoxBezeichnung.Text = "";
			// 
			// LabelVertreternummer
			// 
			this.LabelVertreternummer.Location = new System.Drawing.Point(8, 152);
			this.LabelVertreternummer.Name = "LabelVertreternummer";
			this.LabelVertreternummer.Size = new System.Drawing.Size(112, 21);
			this.LabelVertreternummer.TabIndex = 114;
			this.LabelVertreternummer.Text = "Vertreter";
			// 
			// TextBoxVertreter
			// 
			this.TextBoxVertreter.Location = new System.Drawing.Point(136, 152);
			this.TextBoxVertreter.Name = "TextBoxVertreter";
			this.TextBoxVertreter.ReadOnly = true;
			this.TextBoxVertreter.Size = new System.Drawing.Size(184, 20);
			this.TextBoxVertreter.TabIndex = 17;
			this.TextBoxVertreter.Text = "";
			// 
			// LabelProvision
			// 
			this.LabelProvision.Location = new System.Drawing.Point(408, 152);
			this.LabelProvision.Name = "LabelProvision";
			this.LabelProvision.Size = new System.Drawing.Size(112, 21);
			this.LabelProvision.TabIndex = 115;
			this.LabelProvision.Text = "Provision";
			// 
			// TextBoxProvision
			// 
			this.TextBoxProvision.Location = new System.Drawing.Point(528, 152);
			this.TextBoxProvision.Name = "TextBoxProvision";
			this.TextBoxProvision.Size = new System.Drawing.Size(136, 20);
			this.TextBoxProvision.TabIndex = 18;
			this.TextBoxProvision.Text = "";
			this.TextBoxProvision.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelStücklängen1
			// 
			this.LabelStücklängen1.Location = new System.Drawing.Point(8, 176);
			this.LabelStücklängen1.Name = "LabelStücklängen1";
			this.LabelStücklängen1.Size = new System.Drawing.Size(112, 21);
			this.LabelStücklängen1.TabIndex = 116;
			this.LabelStücklängen1.Text = "Stücklängen";
			// 
			// TextBoxStücklänge
			// 
			this.TextBoxStücklänge.Location = new System.Drawing.Point(136, 176);
			this.TextBoxStücklänge.Name = "TextBoxStücklänge";
			this.TextBoxStücklänge.Size = new System.Drawing.Size(104, 20);
			this.TextBoxStücklänge.TabIndex = 19;
			this.TextBoxStücklänge.Text = "";
			// 
			// LabelStücklängen
			// 
			this.LabelStücklängen.Location = new System.Drawing.Point(248, 176);
			this.LabelStücklängen.Name = "LabelStücklängen";
			this.LabelStücklängen.Size = new System.Drawing.Size(152, 21);
			this.LabelStücklängen.TabIndex = 117;
			this.LabelStücklängen.Text = "";
			// 
			// LabelIndividualtext
			// 
			this.LabelIndividualtext.Location = new System.Drawing.Point(408, 176);
			this.LabelIndividualtext.Name = "LabelIndividualtext";
			this.LabelIndividualtext.Size = new System.Drawing.Size(112, 21);
			this.LabelIndividualtext.TabIndex = 118;
			this.LabelIndividualtext.Text = "Individualtext";
			this.LabelIndividualtext.Visible = false;
			// 
			// TextBoxIndividualtext
			// 
			this.TextBoxIndividualtext.Location = new System.Drawing.Point(528, 176);
			this.TextBoxIndividualtext.Name = "TextBoxIndividualtext";
			this.TextBoxIndividualtext.Size = new System.Drawing.Size(184, 20);
			this.TextBoxIndividualtext.TabIndex = 20;
			this.TextBoxIndividualtext.Text = "";
			this.TextBoxIndividualtext.Visible = false;
			// 
			// LabelBemerkung
			// 
			this.LabelBemerkung.Location = new System.Drawing.Point(8, 200);
			this.LabelBemerkung.Name = "LabelBemerkung";
			this.LabelBemerkung.Size = new System.Drawing.Size(112, 21);
			this.LabelBemerkung.TabIndex = 119;
			this.LabelBemerkung.Text = "Bemerkung";
			// 
			// TextBoxBemerkung
			// 
			this.TextBoxBemerkung.Location = new System.Drawing.Point(136, 200);
			this.TextBoxBemerkung.MaxLength = 255;
			this.TextBoxBemerkung.Name = "TextBoxBemerkung";
			this.TextBoxBemerkung.Size = new System.Drawing.Size(576, 20);
			this.TextBoxBemerkung.TabIndex = 21;
			this.TextBoxBemerkung.Text = "";
			// 
			// PositionszeileListView
			// 
			this.PositionszeileListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PositionszeileListView.Location = new System.Drawing.Point(0, 320);
			this.PositionszeileListView.Name = "PositionszeileListView";
			this.PositionszeileListView.Size = new System.Drawing.Size(728, 336);
			this.PositionszeileListView.TabIndex = 7;
			// 
			// PositionszeilenControl
			// 
			this.Controls.Add(this.PositionszeileListView);
			this.Controls.Add(this.Panel);
			this.Name = "PositionszeilenControl";
			this.Size = new System.Drawing.Size(728, 656);
			this.Panel.ResumeLayout(false);
			this.PanelPositionsdaten.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Listen, Binden, Anzeigen

		/// <summary> Fills the choice of units and of text blocks from the company's data </summary>
		public override void InitViewLists()
		{
			base.InitViewLists();
			// Without the screen or its company data, the unit and text block lists stay as they
			// were.
			if((_AuftragControl == null) || (_AuftragControl._FirmenDaten == null)) return;
			FirmenStammdaten fsd = _AuftragControl._FirmenDaten;

			ComboBoxMengeneinheit.Items.Clear();
			// The items are KonstanteItemView objects; WerteAnzeigen finds the position's unit
			// among them with IndexOf, so a unit not in this list shows no selection.
			foreach(KonstanteItemView kiv in new KonstanteViewList(fsd.Database.ServerConnection, fsd.Tabellennamen, KonstanteKennung.StandardVerkaufsverpackungseinheit))
				ComboBoxMengeneinheit.Items.Add(kiv);

			ComboBoxZusatztext.Items.Clear();
			// The empty first entry is a string, not a Textbausteinauswahl, so choosing it makes
			// NeuePosition_Click find no text block.
			ComboBoxZusatztext.Items.Add("");
			foreach(TextbausteinItemView tiv in new TextbausteinViewList(fsd.Database.ServerConnection, fsd.Tabellennamen))
				ComboBoxZusatztext.Items.Add(new Textbausteinauswahl(tiv));
		}

		/// <summary>
		/// Binds the fields of the mask to the current position and shows the values that are not
		/// bound. Returns false if no position is chosen.
		/// </summary>
		public override bool BindToData()
		{
			// With no position chosen the fields stay unbound and empty, and the caller learns it
			// from false.
			if((_AuftragControl == null) || (_AktuellePositionszeile == null)) return false;

			// Never: the position number is only shown, and BindungenGetippt skips such bindings.
			Binden(TextBoxPositionsnummer, "Text", "Positionsnummer", DataSourceUpdateMode.Never);
			// OnValidation writes the field when it is left, as well as when EndCurrentEdit writes
			// it explicitly.
			Binden(TextBoxBestellmenge, "Text", "Bestellmenge", DataSourceUpdateMode.OnValidation);
			Binden(TextBoxLiefermenge, "Text", "Liefermenge", DataSourceUpdateMode.OnValidation);
			Binden(TextBoxPreisPro1, "Text", "Preis", DataSourceUpdateMode.OnValidation);
			Binden(TextBoxKonditionenrabatt, "Text", "Konditionenrabatt", DataSourceUpdateMode.OnValidation);
			Binden(TextBoxSonderrabatt, "Text", "Sonderrabatt", DataSourceUpdateMode.OnValidation);
			Binden(TextBoxProvision, "Text", "Provision", DataSourceUpdateMode.OnValidation);
			Binden(TextBoxBezeichnung, "Text", "Text", DataSourceUpdateMode.OnValidation);
			Binden(TextBoxBemerkung, "Text", "Bemerkung", DataSourceUpdateMode.OnValidation);

			WerteAnzeigen();
			return true;
		}

		private void Binden(Control c, string Eigenschaft, string Member, DataSourceUpdateMode Modus)
		{
			// A control property can carry only one binding, and Add throws for a second one on
			// Text, so the old binding goes first.
			c.DataBindings.Clear();
			// Formatting is off, so the text is converted by the member's type alone; Schreiben
			// catches the ArgumentException it gives for a text the member can't take.
			c.DataBindings.Add(Eigenschaft, _AktuellePositionszeile, Member, false, Modus);
		}

		/// <summary> Shows the values of the current position that are not bound </summary>
		protected void WerteAnzeigen()
		{
			PositionszeileItem pzi = _AktuellePositionszeile;
			if(pzi == null)
			{
				// No position: every field is emptied by hand, since no binding is left to show
				// anything.
				TextBoxPositionsnummer.Text = TextBoxArtikelnummer.Text = TextBoxBestellmenge.Text = TextBoxLiefermenge.Text = TextBoxPreisPro1.Text = "";
				TextBoxKonditionenrabatt.Text = TextBoxSonderrabatt.Text = TextBoxProvision.Text = TextBoxBezeichnung.Text = TextBoxBemerkung.Text = "";
				TextBoxArtikelMatchcode.Text = "";
				TextBoxVertreter.Text = "";
				TextBoxStücklänge.Text = "";
				LabelStücklängen.Text = "";
				LabelGelieferteMenge.Text = "";
				LabelPositionswert.Text = "";
				LabelNichtRabattfähig.Visible = false;
				// -1 clears the unit choice without raising SelectionChangeCommitted.
				ComboBoxMengeneinheit.SelectedIndex = -1;
				return;
			}
			if(pzi.Typ == PositionszeilenTyp.Artikelposition)
			{
				TextBoxArtikelnummer.Text = pzi.Artikel.ArtikelnummerView;
				TextBoxArtikelMatchcode.Text = pzi.Artikel.MatchCode;
			}
			else
			{
				// A text block position shows its key in the article number box; any other
				// non-article position shows nothing there.
				TextBoxArtikelnummer.Text = pzi.Typ == PositionszeilenTyp.Textbausteinposition ? pzi.Textbaustein.Kennung : "";
				TextBoxArtikelMatchcode.Text = "";
			}
			TextBoxVertreter.Text = pzi.Vertreter1 == null ? "" : pzi.Vertreter1.ToString();
			TextBoxStücklänge.Text = StücklängenNummer(pzi);
			LabelStücklängen.Text = pzi.Stücklängen == null ? "" : pzi.Stücklängen.Bezeichnung;
			// N2 formats in the current culture with two decimals, so 1234.5 shows as 1,234.50 or
			// 1.234,50.
			LabelGelieferteMenge.Text = pzi.GelieferteMenge.ToString("N2");
			// The value shown is computed on the ordered quantity, not on the delivered one.
			LabelPositionswert.Text = pzi.Positionswert(Berechnungsgrundlage.Bestellmenge).ToString("N2");
			LabelNichtRabattfähig.Visible = !pzi.Rabattfähig;
			// IndexOf compares with Equals, so the position's unit must equal one of the items
			// InitViewLists loaded.
			ComboBoxMengeneinheit.SelectedIndex = ComboBoxMengeneinheit.Items.IndexOf(pzi.VerrechnungsmengeEinheit);
		}

		/// <summary> Shows the positions, the customer and the currency of the current header </summary>
		public override void UpdateView()
		{
			Kopfzeile k = AktuelleKopfzeile;
			if((k == null) || k.Empty)
			{
				// Null empties the list view as well, so no row of a former header stays
				// selectable.
				PositionszeileListView.PositionszeileList = null;
				LabelKundeninfo.Text = "";
				LabelWährung.Text = LabelWährung1.Text = "";
				PanelPositionsdaten.Enabled = false;
				return;
			}
			// The list is rebuilt from the header on every call; PositionAnzeigen calls this after
			// each switch of position, so added or removed positions show at once.
			PositionszeileListView.PositionszeileList = k.PositionszeileItemViewList(false);
			LabelKundeninfo.Text = k.Kunde == null ? "" : k.Kunde.ToString();
			LabelWährung.Text = LabelWährung1.Text = k.Währung == null ? "" : k.Währung.Bezeichnung;
			// The fields are editable only while a position is chosen; the list and the upper
			// fields stay usable.
			PanelPositionsdaten.Enabled = _AktuellePositionszeile != null;
			WerteAnzeigen();
		}

		/// <summary>
		/// Writes what is typed in the bound fields into the current position, the quantity first
		/// (it sets the price from the conditions) and the cut lengths typed (they set the quantity),
		/// then the other fields typed into, and shows the position's values again. A field whose
		/// text is no number is not written: it is named, and false returned.
		/// </summary>
		public bool EndCurrentEdit()
		{
			Binding Falsch = null;
			// Each write may raise the position's EventStateChanged; without this flag its handler
			// would read every field back and overwrite what was typed but not yet written.
			_Schreiben = true;
			try
			{
				// the fields not typed into take what the quantity sets (the delivered quantity, the price)
				ArrayList Getippt = new ArrayList();
				// Must run before any write: it compares each field with the position's present
				// values, and once the quantity is written the price would differ from its field
				// and look typed.
				BindungenGetippt(this, Getippt);
				// Example: quantity 10 typed, price field untouched at 5.00; writing 10 sets the
				// price from the conditions, say to 4.50, and the untouched price binding is not
				// written, so 4.50 stays and is shown; a price typed as 4.80 is in Getippt and
				// written after, so 4.80 wins.
				foreach(Binding b in TextBoxBestellmenge.DataBindings) Schreiben(b, ref Falsch);
				// Cut lengths come after the quantity, so their total replaces a typed quantity,
				// and before the other fields, so a typed price still overrides the one they keep.
				StücklängenÜbernehmen();
				foreach(Binding b in Getippt)
					if(b.Control != TextBoxBestellmenge) Schreiben(b, ref Falsch);
			}
			finally
			{
				// Reset in finally so a throwing write can't leave the change handler switched off
				// for good.
				_Schreiben = false;
			}
			// Reads every field back from the position, so a field whose text was no number shows
			// the position's value again.
			CancelCurrentEdit();
			WerteAnzeigen();
			if(Falsch == null) return true;
			// BindingField is the member name, such as Preis, not the field's label.
			MessageBox.Show(Falsch.BindingMemberInfo.BindingField + " ist keine Zahl.", _AuftragControl.HeaderText);
			Falsch.Control.Focus();
			return false;
		}

		/// <summary> Writes the field into the position; one whose text its member can't take is kept in Falsch </summary>
		private static void Schreiben(Binding b, ref Binding Falsch)
		{
			try
			{
				b.WriteValue();
			}
			catch(ArgumentException)
			{
				// Only the first failing field is kept; it is the one named and focused.
				if(Falsch == null) Falsch = b;
			}
		}

		/// <summary> Collects the written bindings whose field shows other than the position's value: those typed into </summary>
		private static void BindungenGetippt(Control Eltern, ArrayList Getippt)
		{
			foreach(Control c in Eltern.Controls)
			{
				foreach(Binding b in c.DataBindings)
				{
					// Bindings that never write, like the position number, can't have been typed
					// into.
					if(b.DataSourceUpdateMode == DataSourceUpdateMode.Never) continue;
					PropertyDescriptor p = TypeDescriptor.GetProperties(c)[b.PropertyName];
					object Feld = p.GetValue(c);
					// ReadValue replaces the field's text with the position's value; if that
					// equals what was there, nothing was typed.
					b.ReadValue();
					if(Object.Equals(Feld, p.GetValue(c))) continue;
					// The typed text is put back, since it has not been written yet and would
					// otherwise be lost.
					p.SetValue(c, Feld);
					Getippt.Add(b);
				}
				// The fields sit in Panel and PanelPositionsdaten, and subclasses may add nested
				// ones, so every level is searched.
				BindungenGetippt(c, Getippt);
			}
		}

		/// <summary> The number of the position's cut lengths, "" if it has none </summary>
		private static string StücklängenNummer(PositionszeileItem pzi)
		{
			// A missing and an empty cut length both show as an empty box, so
			// StücklängenÜbernehmen sees no change for either.
			return (pzi.Stücklängen == null) || (pzi.Stücklängen == StücklängenItemView.Empty) ? "" : pzi.Stücklängen.Nummer.ToString();
		}

		/// <summary>
		/// Gives the current position the cut lengths whose number is typed in TextBoxStücklänge,
		/// of its article and taken by no order position yet; their total becomes the quantity.
		/// An empty box takes them away.
		/// </summary>
		private void StücklängenÜbernehmen()
		{
			PositionszeileItem pzi = _AktuellePositionszeile;
			string Nummer = TextBoxStücklänge.Text.Trim();
			// An unchanged number returns at once, so the quantity isn't set again by cut lengths
			// already taken; e.g. a position with cut lengths 12 and "12" in the box stays as it
			// is.
			if((pzi == null) || (Nummer == StücklängenNummer(pzi))) return;
			if(Nummer.Length == 0)
			{
				// Empty is set rather than null, and StücklängenNummer shows both as "".
				pzi.Stücklängen = StücklängenItemView.Empty;
				return;
			}
			FirmenStammdaten fsd = _AuftragControl._FirmenDaten;
			// Only article positions are searched; a number for a text position falls through to
			// the message.
			if(pzi.Typ == PositionszeilenTyp.Artikelposition)
				foreach(StücklängenItemView v in new DALItemViewList(new DALItemViewReader(new Lagerbuchhaltung.DBAL.StücklängenViewDataAdapter(fsd.Database.ServerConnection, fsd.Tabellennamen, pzi.Artikel.ID, true)), typeof(StücklängenItemView)))
					if(v.Nummer.ToString() == Nummer)
					{
						// they set the quantity, the price stays
						double Preis = pzi.Preis;
						pzi.Stücklängen = v;
						pzi.Preis = Preis;
						return;
					}
			// Reached when no free cut lengths of the article carry the number, or the position is
			// no article position; the position is left as it was.
			MessageBox.Show("Der Artikel der Position hat keine freien Stücklängen mit der Nummer " + Nummer + ".", "Stücklängen", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary> Shows the current position's values again, dropping what was typed and not yet written </summary>
		public void CancelCurrentEdit()
		{
			// Works on every binding of the mask, the subclasses' fields included.
			BindungenLesen(this);
		}

		private static void BindungenLesen(Control Eltern)
		{
			foreach(Control c in Eltern.Controls)
			{
				foreach(Binding b in c.DataBindings)
					b.ReadValue();
				BindungenLesen(c);
			}
		}

		/// <summary> Removes the bindings of every field of the mask, the subclasses' as well </summary>
		public void ClearDataBindings()
		{
			BindungenLöschen(this);
		}

		/// <summary>
		/// Under Mono a removed binding still answers its field's Validating event, so it is made
		/// to write nothing before it goes; else leaving a field would write it into the previous position.
		/// </summary>
		private static void BindungenLöschen(Control Eltern)
		{
			foreach(Control c in Eltern.Controls)
			{
				foreach(Binding b in c.DataBindings)
					b.DataSourceUpdateMode = DataSourceUpdateMode.Never;
				// The collection is cleared after every binding in it has been set to write
				// nothing.
				c.DataBindings.Clear();
				BindungenLöschen(c);
			}
		}

		/// <summary> Makes the position, or none, the current one; its changes are shown as they happen </summary>
		private void PositionSetzen(PositionszeileItem pzi)
		{
			// A new delegate of the same method and target equals the one added, so -= removes it;
			// the old position's changes then no longer read back the fields.
			if(_AktuellePositionszeile != null) _AktuellePositionszeile.EventStateChanged -= new EventHandler(Positionszeile_EventStateChanged);
			_AktuellePositionszeile = pzi;
			if(pzi != null) pzi.EventStateChanged += new EventHandler(Positionszeile_EventStateChanged);
		}

		/// <summary>
		/// A field written into the position may change others (the quantity sets the price), so
		/// the fields show the position's values again.
		/// </summary>
		private void Positionszeile_EventStateChanged(object sender, EventArgs e)
		{
			// Events of positions no longer current, or raised while EndCurrentEdit writes, are
			// ignored.
			if(_Schreiben || (sender != _AktuellePositionszeile)) return;
			CancelCurrentEdit();
			WerteAnzeigen();
		}

		/// <summary> Shows the position, or none, in the fields and selects its row </summary>
		private void PositionAnzeigen(PositionszeileItem pzi)
		{
			// Bindings go first, so nothing left on the old position can be written by leaving a
			// field.
			ClearDataBindings();
			PositionSetzen(pzi);
			// BindToData binds to _AktuellePositionszeile, so PositionSetzen must have run before
			// it.
			BindToData();
			// UpdateView rebuilds the list rows and sets the panel's state for the new position.
			UpdateView();
			// Marking comes last because UpdateView recreates the rows and their selection;
			// Guid.Empty selects nothing.
			PositionszeileListView.Markieren(pzi == null ? Guid.Empty : pzi.ID);
		}

		/// <summary> The position of the current header with this ID, or null </summary>
		private PositionszeileItem Positionszeile(Guid ID)
		{
			Kopfzeile k = AktuelleKopfzeile;
			if(k == null) return null;
			// The list rows hold views; this finds the editable item of the header by the view's
			// ID.
			foreach(PositionszeileItem pzi in k.PositionszeileList)
				if(pzi.ID == ID) return pzi;
			return null;
		}

		/// <summary>
		/// A position chosen for another header is dropped when the mask is shown again.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// Compared by reference: after the header was switched or reloaded, the position found
			// by ID is another object or none.
			if(Visible && (_AktuellePositionszeile != null) && (Positionszeile(_AktuellePositionszeile.ID) != _AktuellePositionszeile))
			{
				ClearDataBindings();
				PositionSetzen(null);
			}
		}

		#endregion

		#region Befehle

		private void PositionszeileListView_Click(object sender, EventArgs e)
		{
			PositionszeileItemView v = PositionszeileListView.SelectedPositionszeileView;
			if(v == null) return;
			PositionszeileItem pzi = Positionszeile(v.ID);
			// Clicking the current position again does nothing, so what was typed for it isn't
			// reread and dropped.
			if((pzi == null) || (pzi == _AktuellePositionszeile)) return;
			// What was typed for the previous position stays with it.
			EndCurrentEdit();
			// The typed values of the previous position were written just before, so switching
			// keeps them.
			PositionAnzeigen(pzi);
		}

		private void PositionszeileListView_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode != Keys.Enter) return;
			// Enter in the list acts like a click on the selected row.
			PositionszeileListView_Click(sender, e);
			e.Handled = true;
		}

		/// <summary> Enter in the article number box adds the position </summary>
		private void TextBoxArtikelnummer_KeyDown(object sender, KeyEventArgs e)
		{
			// An empty box is ignored, so Enter doesn't fall into the text block branch of
			// NeuePosition_Click.
			if((e.KeyCode != Keys.Enter) || (TextBoxArtikelnummer.Text.Trim().Length == 0)) return;
			NeuePosition_Click(sender, e);
			e.Handled = true;
		}

		/// <summary>
		/// F10 in the article number box: the company's articles to choose from, at the first whose
		/// number or matchcode begins with what is typed; the chosen one becomes a new position.
		/// </summary>
		private void ArtikelSuchen_Click(object sender, EventArgs e)
		{
			if(_AuftragControl._FirmenDaten == null) return;
			FirmenStammdaten fsd = _AuftragControl._FirmenDaten;
			ArtikelSelectDialog asd = new ArtikelSelectDialog();
			asd.ArtikelViewList = new ArtikelViewList(fsd.Database.ServerConnection, fsd.Tabellennamen);
			string Text = TextBoxArtikelnummer.Text.Trim();
			for(int i = 0; i < asd.ArtikelViewList.Count; i++)
			{
				ArtikelItemView aiv = (ArtikelItemView)asd.ArtikelViewList[i];
				// The number must match from its start with the same case, the matchcode in any
				// case; e.g. "sch" preselects a matchcode "Schraube"; the first match in list
				// order wins.
				if(aiv.ArtikelnummerView.StartsWith(Text) || aiv.MatchCode.StartsWith(Text, StringComparison.CurrentCultureIgnoreCase))
				{
					asd.DALItemListView.SelectedItem = i;
					break;
				}
			}
			if((asd.ShowDialog() != DialogResult.OK) || (asd.SelectedArtikelView == null)) return;
			// The box takes the chosen article's shown number, which NeuePosition_Click matches
			// against ArtikelnummerView.
			TextBoxArtikelnummer.Text = asd.SelectedArtikelView.ArtikelnummerView;
			NeuePosition_Click(sender, e);
		}

		/// <summary> Enter in the cut lengths box gives the position the cut lengths of that number </summary>
		private void TextBoxStücklänge_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode != Keys.Enter) return;
			// Writes every typed field, not only the cut lengths.
			EndCurrentEdit();
			e.Handled = true;
		}

		private void ComboBoxMengeneinheit_SelectionChangeCommitted(object sender, EventArgs e)
		{
			KonstanteItemView kiv = ComboBoxMengeneinheit.SelectedItem as KonstanteItemView;
			// The unit is set at once, not through EndCurrentEdit; the change event it may raise
			// reads the fields back, dropping anything typed but not yet written.
			if((_AktuellePositionszeile != null) && (kiv != null)) _AktuellePositionszeile.VerrechnungsmengeEinheit = kiv;
		}

		/// <summary>
		/// Adds a position to the current header: for the article whose number, or else the text
		/// block whose key, is in TextBoxArtikelnummer; with the box empty, for the text block
		/// chosen in ComboBoxZusatztext. The position gets Positionszeilendatum and is shown.
		/// </summary>
		private void NeuePosition_Click(object sender, EventArgs e)
		{
			Kopfzeile k = AktuelleKopfzeile;
			// Without a loaded header no position can be added.
			if((k == null) || k.Empty || (_AuftragControl._FirmenDaten == null)) return;
			FirmenStammdaten fsd = _AuftragControl._FirmenDaten;
			string Nummer = TextBoxArtikelnummer.Text.Trim();
			PositionszeileItem pzi = null;

			if(Nummer.Length > 0)
			{
				// Articles are tried first: by stored number, by shown number or by matchcode in
				// any case, the first in list order winning; only if none matches is the text
				// taken as a text block key.
				foreach(ArtikelItemView aiv in new ArtikelViewList(fsd.Database.ServerConnection, fsd.Tabellennamen))
					if((aiv.Artikelnummer == Nummer) || (aiv.ArtikelnummerView == Nummer) || (String.Compare(aiv.MatchCode, Nummer, true) == 0))
					{
						DAL.Artikel.Artikel a = new DAL.Artikel.Artikel(fsd);
						a.Refresh(aiv.ID);
						pzi = k.NewPositionszeile(a);
						break;
					}
				if(pzi == null)
					pzi = NeueTextposition(k, fsd, TextbausteinSuchen(fsd, Nummer));
			}
			else
			{
				// The empty first entry is no Textbausteinauswahl and gives null here.
				Textbausteinauswahl t = ComboBoxZusatztext.SelectedItem as Textbausteinauswahl;
				if(t != null) pzi = NeueTextposition(k, fsd, t.Textbaustein);
			}

			if(pzi == null)
			{
				// The message tells apart an unknown number and nothing given at all.
				MessageBox.Show(Nummer.Length > 0 ? "Es gibt keinen Artikel und keinen Textbaustein \"" + Nummer + "\"." : "Bitte eine Artikelnummer oder einen Textbaustein angeben.",
					"Neue Position", MessageBoxButtons.OK, MessageBoxIcon.Information);
				TextBoxArtikelnummer.Focus();
				return;
			}
			pzi.Datum = Positionszeilendatum;
			// Resets the text block choice, so the next empty Enter won't add the same text block
			// again.
			ComboBoxZusatztext.SelectedIndex = -1;

			// Writes what was typed for the previous position before the new one takes the fields.
			EndCurrentEdit();
			PositionAnzeigen(pzi);
			// The quantity is usually the next entry, so it gets the focus with its text selected.
			TextBoxBestellmenge.Focus();
			TextBoxBestellmenge.SelectAll();
		}

		private static TextbausteinItemView TextbausteinSuchen(FirmenStammdaten fsd, string Kennung)
		{
			foreach(TextbausteinItemView tiv in new TextbausteinViewList(fsd.Database.ServerConnection, fsd.Tabellennamen))
				if(String.Compare(tiv.Kennung, Kennung, true) == 0) return tiv;
			return null;
		}

		private static PositionszeileItem NeueTextposition(Kopfzeile k, FirmenStammdaten fsd, TextbausteinItemView tiv)
		{
			// A missing text block passes null through, and NeuePosition_Click then shows its
			// message.
			if(tiv == null) return null;
			DAL.Textbaustein.Textbaustein tb = new DAL.Textbaustein.Textbaustein(fsd);
			tb.Refresh(tiv.ID);
			return k.NewPositionszeile(tb);
		}

		/// <summary> Removes the current position from the header; it is deleted when the header is saved </summary>
		private void PositionLöschen_Click(object sender, EventArgs e)
		{
			Kopfzeile k = AktuelleKopfzeile;
			if((k == null) || (_AktuellePositionszeile == null)) return;
			if(MessageBox.Show("Position " + _AktuellePositionszeile.Positionsnummer.ToString() + " löschen?", "Position löschen",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;

			PositionszeileItem pzi = _AktuellePositionszeile;
			// The bindings go and the position stops being current before it leaves the header, so
			// no field can write into a removed position.
			ClearDataBindings();
			PositionSetzen(null);
			k.PositionszeileList.Remove(pzi);
			// The row is only marked deleted here; the header's Update takes it out of the
			// database.
			pzi.Row.Delete();
			PositionAnzeigen(null);
		}

		/// <summary> Writes the fields into the current position, then the header with its positions </summary>
		protected virtual void Save_Click(object sender, EventArgs e)
		{
			Kopfzeile k = AktuelleKopfzeile;
			// If a field holds no number, nothing is saved and the field is focused for
			// correction.
			if((k == null) || !EndCurrentEdit()) return;
			k.Update();
			// Shows the same position again, bound afresh and with the list rebuilt from the saved
			// header.
			PositionAnzeigen(_AktuellePositionszeile);
		}

		/// <summary> Drops what was typed and not yet written, and goes back to the choice of header </summary>
		protected virtual void Exit_Click(object sender, EventArgs e)
		{
			// Typed text is dropped first, then the bindings, so leaving a field can't write it
			// afterwards.
			CancelCurrentEdit();
			ClearDataBindings();
			PositionSetzen(null);
			// Maske3 is the screen's header choice; without a screen the mask just stays.
			if(_AuftragControl != null) _AuftragControl.SwitchTo(AuftragMaske.Maske3);
		}

		/// <summary>
		/// Escape leaves the mask; Shift+T in the article number box (a text block key) moves to
		/// the choice of text blocks.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if(keyData == Keys.Escape)
			{
				Exit_Click(this, EventArgs.Empty);
				return true;
			}
			// Only while the text block choice is visible, since subclasses may hide it; returning
			// true consumes the key, so no "T" is typed into the box.
			if((keyData == (Keys.T | Keys.Shift)) && (ActiveControl == TextBoxArtikelnummer) && ComboBoxZusatztext.Visible)
			{
				ComboBoxZusatztext.Focus();
				ComboBoxZusatztext.DroppedDown = true;
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}

		#endregion

		/// <summary> A text block as ComboBoxZusatztext shows it </summary>
		private class Textbausteinauswahl
		{
			public readonly TextbausteinItemView Textbaustein;

			public Textbausteinauswahl(TextbausteinItemView Textbaustein)
			{
				this.Textbaustein = Textbaustein;
			}

			public override string ToString()
			{
				// The ComboBox shows an item by its ToString, so the list shows the keys of the
				// text blocks.
				return Textbaustein.Kennung;
			}
		}
	}
}
