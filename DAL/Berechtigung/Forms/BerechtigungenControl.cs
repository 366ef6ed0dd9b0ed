/*
 * Assigns each user a role in each company. InitViewLists loads the users and companies and builds
 * one label and one combo box per company. It keeps _Firmen and _Rollen parallel by index, and
 * every handler relies on that. Clicking a user sets each box from the stored role. Saving writes
 * one entry per company for the typed name, with the first entry, "keine", passed as null.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Masterdaten;

namespace DAL.Berechtigung.Forms
{
	/// <summary>
	/// The permissions screen (Stammdaten.Konfiguration.Berechtigungen): each user's role in each
	/// company, or none; a change takes effect at the user's next start.
	/// </summary>
	public class BerechtigungenControl : ControlBaseFirmenDaten
	{
		/// <summary>
		/// This is the first entry of every box; index 0 is read as no role throughout.
		/// </summary>
		private const string KeineRolle = "keine";
		private static readonly DALItemListViewColumn[] Spalten = {
			new DALItemListViewColumn("Benutzer", 200, null, typeof(BenutzerItemView), "Benutzername") };

		private readonly TextBox TextBoxBenutzer = new TextBox();
		private readonly DALItemListView Liste = new DALItemListView(Spalten);
		private readonly Panel PanelFirmen = new Panel();
		/// <summary>
		/// Holds the companies in the same order as the boxes in _Rollen; it is replaced on each
		/// InitViewLists.
		/// </summary>
		private ArrayList _Firmen = new ArrayList();
		/// <summary> One role box per company of _Firmen </summary>
		private readonly ArrayList _Rollen = new ArrayList();

		public BerechtigungenControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Berechtigungen";
			Label l = new Label();
			l.Text = "Benutzer";
			l.Location = new System.Drawing.Point(8, 11);
			TextBoxBenutzer.Location = new System.Drawing.Point(160, 8);
			TextBoxBenutzer.Width = 200;
			PanelFirmen.Location = new System.Drawing.Point(0, 34);
			PanelFirmen.Size = new System.Drawing.Size(380, 300);
			Liste.Location = new System.Drawing.Point(390, 8);
			Liste.Size = new System.Drawing.Size(240, 400);
			Liste.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			Liste.Click += new EventHandler(Liste_Click);
			Controls.Add(l);
			Controls.Add(TextBoxBenutzer);
			Controls.Add(PanelFirmen);
			Controls.Add(Liste);

			AddMenuItem("Neu", new EventHandler(Neu_Click), Shortcut.F2);
			AddMenuItem("Speichern", new EventHandler(Speichern_Click), Shortcut.CtrlS);
		}

		/// <summary>
		/// Each access creates a new MasterDaten on the company database.
		/// </summary>
		private MasterDaten MasterDaten
		{
			get { return new MasterDaten(_FirmenDaten.Database); }
		}

		/// <summary> Reads the users and builds a role box per company </summary>
		public override void InitViewLists()
		{
			Liste.DALItemViewArrayList = MasterDaten.Benutzerliste();
			_Firmen = MasterDaten.Firmen();
			// The panel and _Rollen are both cleared before rebuilding, so their index matches the
			// new _Firmen.
			PanelFirmen.Controls.Clear();
			_Rollen.Clear();
			for(int i = 0; i < _Firmen.Count; i++)
			{
				Label l = new Label();
				l.Text = _Firmen[i].ToString();
				l.Width = 150;
				l.Location = new System.Drawing.Point(8, 3 + 26 * i);
				ComboBox c = new ComboBox();
				c.DropDownStyle = ComboBoxStyle.DropDownList;
				c.Location = new System.Drawing.Point(160, 0 + 26 * i);
				c.Width = 200;
				c.Items.Add(KeineRolle);
				// The roles follow "keine" in the enum's declared order, so the box holds
				// Benutzerrolle values themselves.
				foreach(Benutzerrolle r in Enum.GetValues(typeof(Benutzerrolle)))
					c.Items.Add(r);
				c.SelectedIndex = 0;
				PanelFirmen.Controls.Add(l);
				PanelFirmen.Controls.Add(c);
				_Rollen.Add(c);
			}
		}

		/// <summary> Shows the user's role in each company </summary>
		private void Liste_Click(object sender, EventArgs e)
		{
			BenutzerItemView b = Liste.SelectedDALItemView as BenutzerItemView;
			if(b == null)
				return;
			TextBoxBenutzer.Text = b.Benutzername;
			// These are the companies in which the user has a role. Contains depends on the
			// equality of FirmaItemView between the two lists.
			ArrayList MitRolle = MasterDaten.Firmen(b);
			for(int i = 0; i < _Firmen.Count; i++)
			{
				FirmaItemView f = (FirmaItemView)_Firmen[i];
				ComboBox c = (ComboBox)_Rollen[i];
				if(MitRolle.Contains(f))
					c.SelectedItem = MasterDaten.Benutzerrolle(f, b.Benutzername);
				else
					c.SelectedIndex = 0;
			}
		}

		private void Neu_Click(object sender, EventArgs e)
		{
			TextBoxBenutzer.Text = "";
			foreach(ComboBox c in _Rollen)
				c.SelectedIndex = 0;
			TextBoxBenutzer.Focus();
		}

		private void Speichern_Click(object sender, EventArgs e)
		{
			// Saving goes by the trimmed name, so a new user and an existing one take the same
			// path.
			string Benutzername = TextBoxBenutzer.Text.Trim();
			if(Benutzername.Length == 0)
			{
				MessageBox.Show("Bitte einen Benutzernamen eingeben.", HeaderText);
				return;
			}
			for(int i = 0; i < _Firmen.Count; i++)
			{
				ComboBox c = (ComboBox)_Rollen[i];
				// Every company is written, including those set to "keine", which pass null.
				MasterDaten.BerechtigungSpeichern(Benutzername, (FirmaItemView)_Firmen[i], c.SelectedIndex == 0 ? null : c.SelectedItem);
			}
			// The user list is reloaded so a newly named user appears.
			Liste.DALItemViewArrayList = MasterDaten.Benutzerliste();
		}
	}
}
