/*
 * Edits the print settings of one document kind and order type at a time. InitViewLists fills the
 * order types and shows the first pair. Any change of either drop-down reloads layout, blank lines
 * and one check box per BelegKonfigId through Anzeigen, and Speichern writes them all back for the
 * chosen pair. Schalter holds the check boxes keyed by their ID, so the same table drives both
 * showing and saving.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Konstante;

namespace DAL.Konfiguration.Forms
{
	/// <summary>
	/// The document print settings (Stammdaten.Konfiguration.Programmeinstellungen.Belegdruck): per kind
	/// of document and order type the switches, the blank lines between positions and the layout.
	/// </summary>
	public class Belegdruck : ControlBaseFirmenDaten
	{
		/// <summary>
		/// The drop-down lists these in this order, so ComboBoxBelegart.SelectedIndex indexes this
		/// array.
		/// </summary>
		private static readonly Belegart[] Belegarten = { Belegart.Auftragsbestätigung, Belegart.Lieferschein, Belegart.Rechnung,
			Belegart.Angebot, Belegart.Bestellung };
		/// <summary>
		/// First entry of the order type box; it is not a KonstanteItemView, so Auftragsart turns
		/// it into KonstanteItemView.Leer.
		/// </summary>
		private const string AlleAuftragsarten = "alle Auftragsarten";
		private readonly ComboBox ComboBoxBelegart = new ComboBox();
		private readonly ComboBox ComboBoxAuftragsart = new ComboBox();
		private readonly ComboBox ComboBoxLayout = new ComboBox();
		private readonly TextBox TextBoxLeerzeilen = new TextBox();
		/// <summary>
		/// Maps each BelegKonfigId to its CheckBox.
		/// </summary>
		private readonly Hashtable Schalter = new Hashtable();

		public Belegdruck(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Belegdruck";
			string[] Namen = { "Beleg", "Auftragsart", "Layout", "Leerzeilen zwischen Positionen" };
			Control[] Felder = { ComboBoxBelegart, ComboBoxAuftragsart, ComboBoxLayout, TextBoxLeerzeilen };
			for(int i = 0; i < Namen.Length; i++)
			{
				Label l = new Label();
				l.Text = Namen[i];
				l.Width = 200;
				l.Location = new System.Drawing.Point(8, 11 + 26 * i);
				// Rows are 26 pixels apart, so row 2 sits at y = 8 + 52 = 60; labels start 3
				// pixels lower to line up with the field text.
				Felder[i].Location = new System.Drawing.Point(210, 8 + 26 * i);
				Felder[i].Width = 200;
				Controls.Add(l);
				Controls.Add(Felder[i]);
			}
			foreach(Belegart b in Belegarten)
				ComboBoxBelegart.Items.Add(Belegnummern.Name(b));
			ComboBoxLayout.Items.AddRange(new object[] { "Standard", "Selsatro", "SELLERO", "Telrirex" });
			// The check boxes start below the four rows, the last of which is at y 86, and step 24
			// pixels, one per enum value, so a new BelegKonfigId gets its box with no other
			// change.
			int y = 112;
			foreach(BelegKonfigId Id in Enum.GetValues(typeof(BelegKonfigId)))
			{
				CheckBox c = new CheckBox();
				c.Text = Id.ToString();
				c.Location = new System.Drawing.Point(8, y);
				c.Width = 560;
				Controls.Add(c);
				Schalter[Id] = c;
				y += 24;
			}
			foreach(ComboBox c in new ComboBox[] { ComboBoxBelegart, ComboBoxAuftragsart, ComboBoxLayout })
				c.DropDownStyle = ComboBoxStyle.DropDownList;
			// Both handlers go to Anzeigen, which returns while either box has no selection, as
			// when InitViewLists clears the order types.
			ComboBoxBelegart.SelectedIndexChanged += new EventHandler(Anzeigen);
			ComboBoxAuftragsart.SelectedIndexChanged += new EventHandler(Anzeigen);
			AddMenuItem("Speichern", new EventHandler(Speichern_Click), Shortcut.CtrlS);
		}

		public override void InitViewLists()
		{
			// Reread on each call so new order types appear; index 0 then selects "alle
			// Auftragsarten".
			ComboBoxAuftragsart.Items.Clear();
			ComboBoxAuftragsart.Items.Add(AlleAuftragsarten);
			foreach(KonstanteItemView kiv in new KonstanteViewList(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, KonstanteKennung.Auftragsart))
				ComboBoxAuftragsart.Items.Add(kiv);
			ComboBoxAuftragsart.SelectedIndex = 0;
			if(ComboBoxBelegart.SelectedIndex < 0)
				ComboBoxBelegart.SelectedIndex = 0;
			// Called directly, because setting an index that is already selected raises no
			// SelectedIndexChanged.
			Anzeigen(this, EventArgs.Empty);
		}

		/// <summary> The chosen order type; Leer for every order type </summary>
		private KonstanteItemView Auftragsart
		{
			get { return ComboBoxAuftragsart.SelectedItem as KonstanteItemView ?? KonstanteItemView.Leer; }
		}

		/// <summary> Shows the settings of the chosen kind and order type </summary>
		private void Anzeigen(object sender, EventArgs e)
		{
			if(ComboBoxBelegart.SelectedIndex < 0 || ComboBoxAuftragsart.SelectedIndex < 0)
				return;
			BelegKonfigurationItemView b = _FirmenDaten.Konfigurationen.Belegkonfiguration(Belegarten[ComboBoxBelegart.SelectedIndex], Auftragsart);
			ComboBoxLayout.SelectedItem = b.Layout;
			TextBoxLeerzeilen.Text = b.LeerzeilenZwischenPositionen.ToString();
			// Each box takes the stored value of its own ID.
			foreach(DictionaryEntry d in Schalter)
				((CheckBox)d.Value).Checked = b[(BelegKonfigId)d.Key];
		}

		private void Speichern_Click(object sender, EventArgs e)
		{
			int Leerzeilen;
			// The text is trimmed, then parsed: " 3" passes, while "-1" or "drei" shows the
			// message and nothing is saved.
			if(!int.TryParse(TextBoxLeerzeilen.Text.Trim(), out Leerzeilen) || Leerzeilen < 0)
			{
				MessageBox.Show("Bitte die Leerzeilen als Zahl ab 0 eingeben.", HeaderText);
				return;
			}
			// Collects the switches as ID to bool, with the same keys as Schalter.
			Hashtable Werte = new Hashtable();
			foreach(DictionaryEntry d in Schalter)
				Werte[d.Key] = ((CheckBox)d.Value).Checked;
			_FirmenDaten.Konfigurationen.BelegkonfigurationSpeichern(Belegarten[ComboBoxBelegart.SelectedIndex], Auftragsart, Werte, Leerzeilen, (string)ComboBoxLayout.SelectedItem);
		}
	}
}
