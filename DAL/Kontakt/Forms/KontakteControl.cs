/*
 * Edits one contact at a time. The number and matchcode boxes form a search that reports a chosen
 * contact, Anzeigen reads it into _AktuellerKontakt, and UpdateView copies it into the address
 * boxes, role check boxes, customer and supplier drop-downs and panes. Speichern works the other
 * way round and then reads everything again. InitViewLists gives the search and the drop-downs
 * their lists, so it must run before they are used; AktivitätSelected calls it when it has not run
 * yet.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Kontakt.Forms
{
	/// <summary>
	/// The contacts screen: finds a contact by number or matchcode, shows and edits its address
	/// and whether it is customer or supplier; the panes of a contact (invoice history, employee
	/// data) show _AktuellerKontakt.
	/// </summary>
	public class KontakteControl : ControlBaseFirmenDaten
	{
		/// <summary>
		/// Null before the first contact; UpdateView and the menu handlers treat null and Empty
		/// alike as no contact.
		/// </summary>
		public Kontakt _AktuellerKontakt = null;

		/// <summary> The embedded activity pane of the contact </summary>
		public DAL.Aktivität.Forms.AktivitätenPane AktivitätenControl;

		/// <summary> The address columns the screen edits, with their labels </summary>
		private static readonly string[] Spalten = new string[] {
			"Matchcode", "Matchcode", "Anrede", "Anrede", "Zuname", "Zuname", "Vorname", "Vorname",
			"Name2", "Name 2", "Name3", "Name 3", "Strasse", "Straße", "Land", "Land", "PLZ", "PLZ", "Ort", "Ort",
			"Postfach", "Postfach", "UID_Nr", "UID-Nr.", "Telefon", "Telefon", "Telefax", "Telefax",
			"Email", "E-Mail", "Internet", "Internet", "Gruppe", "Gruppe" };
		/// <summary>
		/// Spalten holds pairs of column name then label, so every loop over it steps by two;
		/// Felder maps each column name to the TextBox that FeldAnlegen created for it.
		/// </summary>
		private Hashtable Felder = new Hashtable();
		/// <summary>
		/// Created after InitializeComponent, since it needs both search boxes.
		/// </summary>
		private JoinedKontaktTextBoxes Suche;
		private KundeninfoControl Kundeninfo;
		/// <summary>
		/// Exists only while an employee is shown; UpdateView removes it and builds it again.
		/// </summary>
		private KontaktMitarbeiterzusatzdatenControl Mitarbeiterzusatzdaten = null;

		private System.Windows.Forms.Panel PanelKopf;
		private System.Windows.Forms.Label LabelNummer;
		private DAL.Kontakt.Forms.TextBoxKontakt TextBoxNummer;
		private System.Windows.Forms.Label LabelMatchcode;
		private DAL.Kontakt.Forms.TextBoxKontakt TextBoxMatchcode;
		private System.Windows.Forms.TabControl TabControlKontakt;
		private System.Windows.Forms.TabPage TabPageAdresse;
		private System.Windows.Forms.TabPage TabPageKundeninfo;
		private System.Windows.Forms.TabPage TabPageMitarbeiter;
		private System.Windows.Forms.CheckBox CheckBoxKunde;
		private System.Windows.Forms.CheckBox CheckBoxLieferant;
		private System.Windows.Forms.CheckBox CheckBoxMitarbeiter;
		private System.Windows.Forms.Label LabelVertreter;
		/// <summary> The customer's data: sales reps (Vertreter1, Vertreter2) and constants, on the page "Kunde / Lieferant" </summary>
		private readonly ComboBox[] Vertreter = { new ComboBox(), new ComboBox() };
		/// <summary>
		/// Währung, Branche, Kundengruppe and Verkaufsgebiet, in that order; InitViewLists,
		/// UpdateView and Speichern use the same indices.
		/// </summary>
		private readonly DAL.Konstante.Forms.ComboBoxKonstante[] Kundenkonstanten = { new DAL.Konstante.Forms.ComboBoxKonstante(),
			new DAL.Konstante.Forms.ComboBoxKonstante(), new DAL.Konstante.Forms.ComboBoxKonstante(), new DAL.Konstante.Forms.ComboBoxKonstante() };
		/// <summary> The supplier's goods-receipt account group, below the customer's data </summary>
		private readonly DAL.Konstante.Forms.ComboBoxKonstante Wareneingangskontogruppe = new DAL.Konstante.Forms.ComboBoxKonstante();

		public KontakteControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Kontakte";
			// Created before InitializeComponent, which docks it and adds it to the screen.
			AktivitätenControl = new DAL.Aktivität.Forms.AktivitätenPane();
			InitializeComponent();
			Suche = new JoinedKontaktTextBoxes(TextBoxNummer, TextBoxMatchcode);
			Suche.KontaktChanged += new EventHandler(Suche_KontaktChanged);
			Kundeninfo = new KundeninfoControl(this);
			Kundeninfo.Dock = DockStyle.Fill;
			TabPageKundeninfo.Controls.Add(Kundeninfo);
			TabPage TabPageKunde = new TabPage("Kunde / Lieferant");
			string[] Beschriftungen = { "Vertreter 1", "Vertreter 2", "Währung", "Branche", "Kundengruppe", "Verkaufsgebiet", "Wareneingang (Lieferant)" };
			for(int i = 0; i < Beschriftungen.Length; i++)
			{
				Label l = new Label();
				l.Text = Beschriftungen[i];
				l.Location = new System.Drawing.Point(8, 11 + 26 * i);
				// Row i picks its box: 0 and 1 are the sales reps, 2 to 5 are Kundenkonstanten[i -
				// 2], and 6 is the goods-receipt group; for example, i = 4 gives
				// Kundenkonstanten[2], Kundengruppe.
				ComboBox c = i < 2 ? Vertreter[i] : i < 6 ? Kundenkonstanten[i - 2] : Wareneingangskontogruppe;
				c.DropDownStyle = ComboBoxStyle.DropDownList;
				c.Location = new System.Drawing.Point(110, 8 + 26 * i);
				c.Width = 240;
				TabPageKunde.Controls.Add(l);
				TabPageKunde.Controls.Add(c);
			}
			// Inserted at index 1, between Adresse and Kundeninfo.
			TabControlKontakt.TabPages.Insert(1, TabPageKunde);
			AddMenuItem("Neu", new EventHandler(Neu_Click), Shortcut.F2);
			AddMenuItem("Speichern", new EventHandler(Speichern_Click), Shortcut.CtrlS);
			AddMenuItem("Löschen", new EventHandler(Löschen_Click), Shortcut.F7);
		}

		public override void InitViewLists()
		{
			// No data access while the designer hosts the control.
			if(DesignMode)
				return;
			Suche.KontaktViewList = _FirmenDaten.KontaktViewList;
			foreach(ComboBox c in Vertreter)
			{
				c.Items.Clear();
				// KeineAdresse comes first, so "no sales rep" can be chosen.
				c.Items.Add(KontaktItemView.KeineAdresse);
				foreach(KontaktItemView v in _FirmenDaten.VertreterViewList)
					c.Items.Add(v);
			}
			Kundenkonstanten[0].Konstanten = _FirmenDaten.Konstanten.Währung;
			Kundenkonstanten[1].Konstanten = _FirmenDaten.Konstanten.Branche;
			Kundenkonstanten[2].Konstanten = _FirmenDaten.Konstanten.Kundengruppe;
			Kundenkonstanten[3].Konstanten = _FirmenDaten.Konstanten.Verkaufsgebiet;
			// Read from the database on every call, unlike the other lists, which come from
			// FirmenDaten.
			Wareneingangskontogruppe.Konstanten = new DAL.Konstante.KonstanteViewList(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen,
				DAL.Konstante.KonstanteKennung.Wareneingangskontogruppe);
		}

		/// <summary> Called when an activity is chosen in the activities screen </summary>
		public void AktivitätSelected(object sender, EventArgs e)
		{
			DAL.Aktivität.Forms.AktivitätEventArgs Aktivität = e as DAL.Aktivität.Forms.AktivitätEventArgs;
			if(Aktivität == null)
				return;
			// A null list means InitViewLists has not run yet, and Anzeigen needs that list to
			// find the contact.
			if(Suche.KontaktViewList == null)
				InitViewLists();
			Anzeigen(Aktivität.KontaktID);
			AktivitätenControl.Anzeigen(Aktivität);
		}

		private void Suche_KontaktChanged(object sender, EventArgs e)
		{
			KontaktChangedEventArgs ex = (KontaktChangedEventArgs)e;
			// When no contact comes with the event, the screen keeps what it shows.
			if(ex.KontaktView != null)
				Anzeigen(ex.KontaktView.ID);
		}

		/// <summary> Reads the contact and shows it with its panes </summary>
		private void Anzeigen(Guid ID)
		{
			// A fresh Kontakt for each display, so nothing of the previous contact stays.
			_AktuellerKontakt = new Kontakt(_FirmenDaten);
			_AktuellerKontakt.Refresh(ID);
			// Looks the contact up by ID in the search list, so that list has to be current;
			// Speichern rereads it first.
			Suche.KontaktView = Suche.KontaktViewList[ID];
			UpdateView();
		}

		/// <summary> Shows the current contact's fields and refreshes its panes </summary>
		public override void UpdateView()
		{
			// Leer covers both a missing and an empty contact; every field then shows "" or no
			// selection.
			bool Leer = _AktuellerKontakt == null || _AktuellerKontakt.Empty;
			KontaktItem Item = Leer ? null : (KontaktItem)_AktuellerKontakt;
			for(int i = 0; i < Spalten.Length; i += 2)
				((TextBox)Felder[Spalten[i]]).Text = Leer ? "" : Convert.ToString(Item[Spalten[i]]);
			TextBoxNummer.Text = Leer ? "" : Convert.ToString(Item["Nummer"]);
			TextBoxMatchcode.Text = Leer ? "" : Convert.ToString(Item["Matchcode"]);
			// The role boxes show whether the matching extra data exist.
			CheckBoxKunde.Checked = !Leer && _AktuellerKontakt.Kundenzusatzdaten != null;
			CheckBoxLieferant.Checked = !Leer && _AktuellerKontakt.Lieferantenzusatzdaten != null;
			CheckBoxMitarbeiter.Checked = !Leer && _AktuellerKontakt.Mitarbeiterzusatzdaten != null;
			LabelVertreter.Text = Leer || _AktuellerKontakt.Kundenzusatzdaten == null ? "" :
				"Vertreter: " + _AktuellerKontakt.Kundenzusatzdaten.Vertreter1 + " / " + _AktuellerKontakt.Kundenzusatzdaten.Vertreter2;
			Kundenzusatzdaten kz = Leer ? null : _AktuellerKontakt.Kundenzusatzdaten;
			Wählen(Vertreter[0], kz == null ? null : kz.Vertreter1);
			Wählen(Vertreter[1], kz == null ? null : kz.Vertreter2);
			Wählen(Kundenkonstanten[0], kz == null ? null : kz.Währung);
			Wählen(Kundenkonstanten[1], kz == null ? null : kz.Branche);
			Wählen(Kundenkonstanten[2], kz == null ? null : kz.Kundengruppe);
			Wählen(Kundenkonstanten[3], kz == null ? null : kz.Verkaufsgebiet);
			Wählen(Wareneingangskontogruppe, Leer || _AktuellerKontakt.Lieferantenzusatzdaten == null ? null : _AktuellerKontakt.Lieferantenzusatzdaten.Wareneingangskontogruppe);
			// The previous contact's employee pane is always dropped, so a contact without
			// employee data shows an empty page.
			if(Mitarbeiterzusatzdaten != null)
			{
				TabPageMitarbeiter.Controls.Remove(Mitarbeiterzusatzdaten);
				Mitarbeiterzusatzdaten = null;
			}
			// An empty contact has no panes to refresh.
			if(Leer)
				return;
			if(_AktuellerKontakt.Mitarbeiterzusatzdaten != null)
			{
				Mitarbeiterzusatzdaten = new KontaktMitarbeiterzusatzdatenControl(this);
				Mitarbeiterzusatzdaten.Dock = DockStyle.Fill;
				TabPageMitarbeiter.Controls.Add(Mitarbeiterzusatzdaten);
				// Built anew for this contact, then bound to its data.
				Mitarbeiterzusatzdaten.BindToData();
			}
			Kundeninfo.UpdateView();
			Kundeninfo.Invalidate();
		}

		private void Neu_Click(object sender, EventArgs e)
		{
			_AktuellerKontakt = new Kontakt(_FirmenDaten);
			_AktuellerKontakt.New();
			// Clears the search boxes so they show no old contact while the new one is typed.
			Suche.KontaktView = null;
			UpdateView();
		}

		/// <summary> Writes the fields into the contact, saves it and reads the contact list again </summary>
		private void Speichern_Click(object sender, EventArgs e)
		{
			if(_AktuellerKontakt == null || _AktuellerKontakt.Empty)
				return;
			// Binding values are written first, so the employee data take what is in the pane's
			// direct child controls.
			if(Mitarbeiterzusatzdaten != null)
				foreach(Control c in Mitarbeiterzusatzdaten.Controls)
					foreach(Binding b in c.DataBindings)
						b.WriteValue();
			KontaktItem Item = (KontaktItem)_AktuellerKontakt;
			// Every address column is written as text, empty ones included.
			for(int i = 0; i < Spalten.Length; i += 2)
				Item[Spalten[i]] = ((TextBox)Felder[Spalten[i]]).Text;
			_AktuellerKontakt.Update();
			_AktuellerKontakt.ZusatzdatenAnlegen(CheckBoxKunde.Checked, CheckBoxLieferant.Checked, CheckBoxMitarbeiter.Checked);
			// The role data are checked only after ZusatzdatenAnlegen has run with the three check
			// boxes, so the saves below follow its result.
			if(_AktuellerKontakt.Kundenzusatzdaten != null)
				_AktuellerKontakt.KundenzusatzdatenSpeichern(Gewählt(Vertreter[0]), Gewählt(Vertreter[1]), Gewählt(Kundenkonstanten[0]),
					Gewählt(Kundenkonstanten[1]), Gewählt(Kundenkonstanten[2]), Gewählt(Kundenkonstanten[3]));
			// The supplier group is written only when one is chosen; an empty box writes nothing.
			if(_AktuellerKontakt.Lieferantenzusatzdaten != null && Wareneingangskontogruppe.SelectedKonstante != null)
				_AktuellerKontakt.LieferantenzusatzdatenSpeichern(Wareneingangskontogruppe.SelectedKonstante);
			// the lists again: a new employee is a sales rep to choose
			InitViewLists();
			Anzeigen(Item.ID);
		}

		private static void Wählen(ComboBox c, object Eintrag)
		{
			// Cleared first, because setting SelectedItem to null or to a value missing from the
			// list would otherwise keep the previous contact's choice.
			c.SelectedIndex = -1;
			if(Eintrag != null)
				c.SelectedItem = Eintrag;
		}

		private static KontaktItemView Gewählt(ComboBox c)
		{
			// No selection counts as KeineAdresse.
			return c.SelectedItem == null ? KontaktItemView.KeineAdresse : (KontaktItemView)c.SelectedItem;
		}

		private static DAL.Konstante.KonstanteItemView Gewählt(DAL.Konstante.Forms.ComboBoxKonstante c)
		{
			return c.SelectedKonstante == null ? DAL.Konstante.KonstanteItemView.Leer : c.SelectedKonstante;
		}

		private void Löschen_Click(object sender, EventArgs e)
		{
			if(_AktuellerKontakt == null || _AktuellerKontakt.Empty)
				return;
			// The question names the contact by the number in the box.
			if(MessageBox.Show("Kontakt " + TextBoxNummer.Text + " löschen?", "Kontakt löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			_AktuellerKontakt.Delete();
			// Rereads the list so the deleted contact no longer appears; the search and the view
			// are then cleared.
			Suche.KontaktViewList = _FirmenDaten.KontaktViewList;
			Suche.KontaktView = null;
			UpdateView();
		}

		/// <summary> A label and a box for an address column, placed in the address page </summary>
		private void FeldAnlegen(string Spalte, string Text, int Index)
		{
			System.Windows.Forms.Label Label = new System.Windows.Forms.Label();
			System.Windows.Forms.TextBox Box = new System.Windows.Forms.TextBox();
			// Nine rows per column, 340 pixels apart: index 9 (Ort) lands at x = 348, y = 8, and
			// index 16 (Gruppe) at x = 348, y = 8 + 7 * 26 = 190.
			int x = 8 + (Index / 9) * 340;
			int y = 8 + (Index % 9) * 26;
			Label.Location = new System.Drawing.Point(x, y + 3);
			Label.Name = "Label" + Spalte;
			Label.Size = new System.Drawing.Size(80, 20);
			Label.Text = Text;
			Box.Location = new System.Drawing.Point(x + 88, y);
			Box.Name = "TextBox" + Spalte;
			Box.Size = new System.Drawing.Size(232, 22);
			// Tab order follows the order of Spalten.
			Box.TabIndex = Index;
			TabPageAdresse.Controls.Add(Label);
			TabPageAdresse.Controls.Add(Box);
			// UpdateView and Speichern find the box here by its column name.
			Felder[Spalte] = Box;
		}

		#region Component Designer generated code
		/// <summary>
		/// Builds the header panel, the three tab pages and the docking; the address boxes come
		/// from Spalten through FeldAnlegen.
		/// </summary>
		private void InitializeComponent()
		{
			this.PanelKopf = new System.Windows.Forms.Panel();
			this.LabelNummer = new System.Windows.Forms.Label();
			this.TextBoxNummer = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.LabelMatchcode = new System.Windows.Forms.Label();
			this.TextBoxMatchcode = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.TabControlKontakt = new System.Windows.Forms.TabControl();
			this.TabPageAdresse = new System.Windows.Forms.TabPage();
			this.TabPageKundeninfo = new System.Windows.Forms.TabPage();
			this.TabPageMitarbeiter = new System.Windows.Forms.TabPage();
			this.CheckBoxKunde = new System.Windows.Forms.CheckBox();
			this.CheckBoxLieferant = new System.Windows.Forms.CheckBox();
			this.CheckBoxMitarbeiter = new System.Windows.Forms.CheckBox();
			this.LabelVertreter = new System.Windows.Forms.Label();
			this.PanelKopf.SuspendLayout();
			this.TabControlKontakt.SuspendLayout();
			this.SuspendLayout();
			// 
			// LabelNummer
			// 
			this.LabelNummer.Location = new System.Drawing.Point(8, 11);
			this.LabelNummer.Name = "LabelNummer";
			this.LabelNummer.Size = new System.Drawing.Size(60, 20);
			this.LabelNummer.Text = "Nummer";
			// 
			// TextBoxNummer
			// 
			this.TextBoxNummer.Location = new System.Drawing.Point(72, 8);
			this.TextBoxNummer.Name = "TextBoxNummer";
			this.TextBoxNummer.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Nummer;
			this.TextBoxNummer.Size = new System.Drawing.Size(80, 22);
			this.TextBoxNummer.TabIndex = 0;
			// 
			// LabelMatchcode
			// 
			this.LabelMatchcode.Location = new System.Drawing.Point(168, 11);
			this.LabelMatchcode.Name = "LabelMatchcode";
			this.LabelMatchcode.Size = new System.Drawing.Size(72, 20);
			this.LabelMatchcode.Text = "Matchcode";
			// 
			// TextBoxMatchcode
			// 
			this.TextBoxMatchcode.Location = new System.Drawing.Point(244, 8);
			this.TextBoxMatchcode.Name = "TextBoxMatchcode";
			this.TextBoxMatchcode.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Matchcode;
			this.TextBoxMatchcode.Size = new System.Drawing.Size(240, 22);
			this.TextBoxMatchcode.TabIndex = 1;
			// 
			// CheckBoxKunde
			// 
			this.CheckBoxKunde.Location = new System.Drawing.Point(500, 8);
			this.CheckBoxKunde.Name = "CheckBoxKunde";
			this.CheckBoxKunde.Size = new System.Drawing.Size(70, 22);
			this.CheckBoxKunde.TabIndex = 2;
			this.CheckBoxKunde.Text = "Kunde";
			// 
			// CheckBoxLieferant
			// 
			this.CheckBoxLieferant.Location = new System.Drawing.Point(576, 8);
			this.CheckBoxLieferant.Name = "CheckBoxLieferant";
			this.CheckBoxLieferant.Size = new System.Drawing.Size(80, 22);
			this.CheckBoxLieferant.TabIndex = 3;
			this.CheckBoxLieferant.Text = "Lieferant";
			// 
			// CheckBoxMitarbeiter
			// 
			this.CheckBoxMitarbeiter.Location = new System.Drawing.Point(662, 8);
			this.CheckBoxMitarbeiter.Name = "CheckBoxMitarbeiter";
			this.CheckBoxMitarbeiter.Size = new System.Drawing.Size(100, 22);
			this.CheckBoxMitarbeiter.TabIndex = 4;
			this.CheckBoxMitarbeiter.Text = "Mitarbeiter";
			// 
			// LabelVertreter
			// 
			this.LabelVertreter.Location = new System.Drawing.Point(8, 38);
			this.LabelVertreter.Name = "LabelVertreter";
			this.LabelVertreter.Size = new System.Drawing.Size(640, 20);
			this.LabelVertreter.Text = "";
			// 
			// PanelKopf
			// 
			this.PanelKopf.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.LabelNummer, this.TextBoxNummer, this.LabelMatchcode, this.TextBoxMatchcode,
				this.CheckBoxKunde, this.CheckBoxLieferant, this.CheckBoxMitarbeiter, this.LabelVertreter});
			this.PanelKopf.Dock = System.Windows.Forms.DockStyle.Top;
			this.PanelKopf.Name = "PanelKopf";
			this.PanelKopf.Size = new System.Drawing.Size(776, 62);
			// 
			// TabPageAdresse
			// 
			this.TabPageAdresse.Name = "TabPageAdresse";
			this.TabPageAdresse.Text = "Adresse";
			for(int i = 0; i < Spalten.Length; i += 2)
				FeldAnlegen(Spalten[i], Spalten[i + 1], i / 2);
			// 
			// TabPageKundeninfo
			// 
			this.TabPageKundeninfo.Name = "TabPageKundeninfo";
			this.TabPageKundeninfo.Text = "Kundeninfo";
			// 
			// TabPageMitarbeiter
			// 
			this.TabPageMitarbeiter.Name = "TabPageMitarbeiter";
			this.TabPageMitarbeiter.Text = "Mitarbeiter";
			// 
			// TabControlKontakt
			// 
			this.TabControlKontakt.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.TabPageAdresse, this.TabPageKundeninfo, this.TabPageMitarbeiter});
			this.TabControlKontakt.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TabControlKontakt.Name = "TabControlKontakt";
			// 
			// AktivitätenControl
			// 
			this.AktivitätenControl.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.AktivitätenControl.Name = "AktivitätenControl";
			// 
			// KontakteControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.TabControlKontakt, this.AktivitätenControl, this.PanelKopf});
			this.Name = "KontakteControl";
			this.Size = new System.Drawing.Size(776, 512);
			this.PanelKopf.ResumeLayout(false);
			this.TabControlKontakt.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
