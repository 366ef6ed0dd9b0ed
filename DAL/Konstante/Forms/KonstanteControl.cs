/*
 * Edits the constants of one kind. The Art drop-down picks a KonstanteKennung and fills the list.
 * A click on a row loads it into the boxes, Neu clears them for a new one, Speichern checks and
 * writes, and Löschen asks and deletes. _ID carries the state between these steps: Guid.Empty
 * means nothing to save, a row's ID means edit that constant, and a fresh Guid from Neu means a
 * new one. After a save or delete the list is read again.
 */
using System;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Konstante.Forms
{
	/// <summary>
	/// The constants screen (Stammdaten.Konfiguration.Konstanten): the constants of the kind chosen,
	/// with number, name and value; list, create, edit, delete.
	/// </summary>
	public class KonstanteControl : ControlBaseFirmenDaten
	{
		/// <summary>
		/// No sort key is given for these columns.
		/// </summary>
		private static readonly DALItemListViewColumn[] Spalten = {
			new DALItemListViewColumn("Nummer", 60, null, HorizontalAlignment.Right, typeof(KonstanteItemView), "Nummer"),
			new DALItemListViewColumn("Bezeichnung", 180, null, typeof(KonstanteItemView), "Bezeichnung"),
			new DALItemListViewColumn("Wert", 200, null, typeof(KonstanteItemView), "Wert") };

		private readonly ComboBox ComboBoxKennung = new ComboBox();
		private readonly TextBox TextBoxNummer = new TextBox();
		private readonly TextBox TextBoxBezeichnung = new TextBox();
		private readonly TextBox TextBoxWert = new TextBox();
		/// <summary>
		/// Placed right of the boxes and anchored on all sides, so it grows with the screen.
		/// </summary>
		private readonly DALItemListView Liste = new DALItemListView(Spalten);
		/// <summary> The ID of the constant in the boxes, Guid.Empty if there is none </summary>
		private Guid _ID = Guid.Empty;

		public KonstanteControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Konstanten";
			string[] Namen = { "Art", "Nummer", "Bezeichnung", "Wert" };
			Control[] Felder = { ComboBoxKennung, TextBoxNummer, TextBoxBezeichnung, TextBoxWert };
			for(int i = 0; i < Namen.Length; i++)
			{
				Label l = new Label();
				l.Text = Namen[i];
				l.Location = new System.Drawing.Point(8, 11 + 26 * i);
				Felder[i].Location = new System.Drawing.Point(110, 8 + 26 * i);
				Felder[i].Width = 280;
				Controls.Add(l);
				Controls.Add(Felder[i]);
			}
			TextBoxWert.Multiline = true;
			TextBoxWert.Height = 80;
			ComboBoxKennung.DropDownStyle = ComboBoxStyle.DropDownList;
			// One entry per enum value, in enum order.
			foreach(KonstanteKennung k in Enum.GetValues(typeof(KonstanteKennung)))
				ComboBoxKennung.Items.Add(k);
			ComboBoxKennung.SelectedIndexChanged += new EventHandler(ComboBoxKennung_SelectedIndexChanged);
			Liste.Location = new System.Drawing.Point(410, 8);
			Liste.Size = new System.Drawing.Size(460, 400);
			Liste.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			Liste.Click += new EventHandler(Liste_Click);
			Controls.Add(Liste);

			AddMenuItem("Neu", new EventHandler(Neu_Click), Shortcut.F2);
			AddMenuItem("Speichern", new EventHandler(Speichern_Click), Shortcut.CtrlS);
			AddMenuItem("Löschen", new EventHandler(Löschen_Click), Shortcut.F7);
		}

		public override void InitViewLists()
		{
			// On the first call this selects the first kind. Its change handler then runs and
			// calls this method again, so the list is read twice on that first call.
			if(ComboBoxKennung.SelectedIndex < 0)
				ComboBoxKennung.SelectedIndex = 0;
			Liste.DALItemViewList = new KonstanteViewList(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, (KonstanteKennung)ComboBoxKennung.SelectedItem);
		}

		private void ComboBoxKennung_SelectedIndexChanged(object sender, EventArgs e)
		{
			Anzeigen(KonstanteItemView.Leer);
			// Changing the kind drops any edit, so Speichern does nothing until a row is clicked
			// or Neu is used.
			_ID = Guid.Empty;
			InitViewLists();
		}

		private void Anzeigen(KonstanteItemView kiv)
		{
			// Leer shows an empty number box instead of its own number; name and value are shown
			// as they are.
			TextBoxNummer.Text = kiv == KonstanteItemView.Leer ? "" : kiv.Nummer.ToString();
			TextBoxBezeichnung.Text = kiv.Bezeichnung;
			TextBoxWert.Text = kiv.Wert;
		}

		private void Liste_Click(object sender, EventArgs e)
		{
			KonstanteItemView kiv = Liste.SelectedDALItemView as KonstanteItemView;
			if(kiv == null)
				return;
			// From now on Speichern writes to this constant.
			_ID = kiv.ID;
			Anzeigen(kiv);
		}

		/// <summary> Empty boxes for a new constant of the kind, written on Speichern </summary>
		private void Neu_Click(object sender, EventArgs e)
		{
			Anzeigen(KonstanteItemView.Leer);
			// A new ID marks the boxes as a constant not yet stored, and Speichern writes it under
			// this ID.
			_ID = Guid.NewGuid();
			TextBoxNummer.Focus();
		}

		private void Speichern_Click(object sender, EventArgs e)
		{
			// No row loaded and no Neu, so there is nothing to save.
			if(_ID == Guid.Empty)
				return;
			KonstanteKennung Kennung = (KonstanteKennung)ComboBoxKennung.SelectedItem;
			int Nummer;
			// " 12 " passes as 12; "12a" shows the message and stops the save.
			if(!int.TryParse(TextBoxNummer.Text.Trim(), out Nummer))
			{
				MessageBox.Show("Bitte eine ganze Zahl als Nummer eingeben.", HeaderText);
				return;
			}
			if(TextBoxBezeichnung.Text.Trim().Length == 0)
			{
				MessageBox.Show("Bitte eine Bezeichnung eingeben.", HeaderText);
				return;
			}
			Konstante k = new Konstante(_FirmenDaten);
			// Passes the own ID along with kind and number; when the number is reported as taken,
			// nothing is saved.
			if(k.NummerVergeben(_ID, Kennung, Nummer))
			{
				MessageBox.Show("Die Nummer " + Nummer + " ist für " + Kennung + " schon vergeben.", HeaderText);
				return;
			}
			// The name is stored trimmed; the value is stored exactly as typed, line breaks
			// included.
			k.Speichern(_ID, Kennung, Nummer, TextBoxBezeichnung.Text.Trim(), TextBoxWert.Text);
			// The list is reread while _ID stays, so a second Speichern writes the same constant
			// again.
			InitViewLists();
		}

		private void Löschen_Click(object sender, EventArgs e)
		{
			// Deletes the row selected in the list, which need not be the constant shown in the
			// boxes.
			KonstanteItemView kiv = Liste.SelectedDALItemView as KonstanteItemView;
			if(kiv == null)
				return;
			if(MessageBox.Show("Konstante " + kiv.Bezeichnung + " löschen?", HeaderText, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			new Konstante(_FirmenDaten).Löschen(kiv.ID);
			// Clearing _ID and the boxes keeps Speichern from writing the deleted constant back.
			_ID = Guid.Empty;
			Anzeigen(KonstanteItemView.Leer);
			InitViewLists();
		}
	}
}
