using System;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Konstante;
using DAL.Konstante.Forms;

namespace DAL.Textbaustein.Forms
{
	/// <summary>
	/// The text blocks screen (Stammdaten.Textbausteine): the texts an order takes as positions, with
	/// their unit, goods group, VAT key and revenue account; list, create, edit, delete.
	/// </summary>
	public class TextbausteinControl : ControlBaseFirmenDaten
	{
		/// <summary>
		/// The list has a single column; its null sort column passes no sorting to the list view.
		/// </summary>
		private static readonly DALItemListViewColumn[] Spalten = {
			new DALItemListViewColumn("Kennung", 200, null, typeof(TextbausteinItemView), "Kennung") };
		/// <summary>
		/// Konstantennamen and Konstantenarten run in parallel by index. Index i labels
		/// Konstanten[i] and chooses the kind loaded into it. Anzeigen and Speichern expect the
		/// order Mengeneinheit, Warengruppe, Umsatzsteuerschlüssel, Erlöskonto, so a new constant
		/// needs an entry in both arrays.
		/// </summary>
		private static readonly string[] Konstantennamen = { "Mengeneinheit", "Warengruppe", "Umsatzsteuerschlüssel", "Erlöskonto" };
		private static readonly KonstanteKennung[] Konstantenarten = { KonstanteKennung.StandardVerkaufsverpackungseinheit, KonstanteKennung.StandardWarengruppe,
			KonstanteKennung.Umsatzsteuerschlüssel, KonstanteKennung.Erlöskonto };

		private readonly TextBox TextBoxKennung = new TextBox();
		private readonly TextBox TextBoxText = new TextBox();
		/// <summary>
		/// The boxes themselves are created in the constructor; this array only holds one slot per
		/// name.
		/// </summary>
		private readonly ComboBoxKonstante[] Konstanten = new ComboBoxKonstante[Konstantennamen.Length];
		private readonly DALItemListView Liste = new DALItemListView(Spalten);
		/// <summary>
		/// The block last shown, and the one Löschen deletes.
		/// </summary>
		private Textbaustein _Textbaustein;
		/// <summary> The ID of the text block in the boxes, Guid.Empty if there is none </summary>
		private Guid _ID = Guid.Empty;

		/// <summary>
		/// Edits text blocks: a list of Kennungen on the right, and on the left boxes for the
		/// Kennung, the text and four constants. A click in the list loads a block into the boxes.
		/// Neu clears them and takes a fresh ID, Speichern checks the input and writes under _ID,
		/// and Löschen deletes the block last shown. _ID decides whether Speichern acts and
		/// _Textbaustein whether Löschen does, so both have to stay in step with what the boxes
		/// show.
		/// </summary>
		public TextbausteinControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Textbausteine";
			Label LabelKennung = new Label();
			LabelKennung.Text = "Kennung";
			LabelKennung.Location = new System.Drawing.Point(8, 11);
			TextBoxKennung.Location = new System.Drawing.Point(140, 8);
			TextBoxKennung.Width = 200;
			Label LabelText = new Label();
			LabelText.Text = "Text";
			LabelText.Location = new System.Drawing.Point(8, 37);
			TextBoxText.Location = new System.Drawing.Point(140, 34);
			TextBoxText.Size = new System.Drawing.Size(300, 100);
			TextBoxText.Multiline = true;
			Controls.Add(LabelKennung);
			Controls.Add(TextBoxKennung);
			Controls.Add(LabelText);
			Controls.Add(TextBoxText);
			for(int i = 0; i < Konstantennamen.Length; i++)
			{
				Label l = new Label();
				l.Text = Konstantennamen[i];
				l.Width = 130;
				// The rows start below the text box and sit 26 pixels apart. For example, i = 2
				// puts the label at 199 and the box at 196.
				l.Location = new System.Drawing.Point(8, 147 + 26 * i);
				Konstanten[i] = new ComboBoxKonstante();
				Konstanten[i].DropDownStyle = ComboBoxStyle.DropDownList;
				Konstanten[i].Location = new System.Drawing.Point(140, 144 + 26 * i);
				Konstanten[i].Width = 200;
				Controls.Add(l);
				Controls.Add(Konstanten[i]);
			}
			Liste.Location = new System.Drawing.Point(460, 8);
			Liste.Size = new System.Drawing.Size(400, 400);
			Liste.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			Liste.Click += new EventHandler(Liste_Click);
			Controls.Add(Liste);

			AddMenuItem("Neu", new EventHandler(Neu_Click), Shortcut.F2);
			AddMenuItem("Speichern", new EventHandler(Speichern_Click), Shortcut.CtrlS);
			AddMenuItem("Löschen", new EventHandler(Löschen_Click), Shortcut.F7);
		}

		public override void InitViewLists()
		{
			for(int i = 0; i < Konstantenarten.Length; i++)
				Konstanten[i].Konstanten = new KonstanteViewList(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, Konstantenarten[i]);
			Liste.DALItemViewList = new TextbausteinViewList(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen);
		}

		/// <summary> Shows the text block in the boxes; an empty one empties them </summary>
		private void Anzeigen(Textbaustein tb)
		{
			_Textbaustein = tb;
			// A null or empty block leaves ti null, so every box is cleared.
			TextbausteinItem ti = tb == null || tb.Empty ? null : (TextbausteinItem)tb;
			TextBoxKennung.Text = ti == null ? "" : ti.Kennung;
			TextBoxText.Text = ti == null ? "" : ti.Text;
			Wählen(Konstanten[0], ti == null ? null : ti.Mengeneinheit);
			Wählen(Konstanten[1], ti == null ? null : ti.Warengruppe);
			Wählen(Konstanten[2], ti == null ? null : ti.Umsatzsteuerschlüssel);
			Wählen(Konstanten[3], ti == null ? null : ti.Erlöskonto);
		}

		private static void Wählen(ComboBoxKonstante c, KonstanteItemView Konstante)
		{
			// Clearing first means a constant the box does not hold leaves it empty instead of
			// keeping the previous block's choice.
			c.SelectedIndex = -1;
			if(Konstante != null)
				c.SelectedItem = Konstante;
		}

		private void Liste_Click(object sender, EventArgs e)
		{
			if(Liste.SelectedDALItemView == null)
				return;
			Textbaustein tb = new Textbaustein(_FirmenDaten);
			tb.Refresh(Liste.SelectedDALItemView.ID);
			// An ID whose block is not found sets Guid.Empty, so Speichern then does nothing.
			_ID = tb.Empty ? Guid.Empty : Liste.SelectedDALItemView.ID;
			Anzeigen(tb);
		}

		/// <summary> Empty boxes for a new text block, written on Speichern </summary>
		private void Neu_Click(object sender, EventArgs e)
		{
			// This also clears _Textbaustein, so Löschen does nothing while a new block is being
			// entered.
			Anzeigen(null);
			// The fresh ID is the one Speichern writes the new block under.
			_ID = Guid.NewGuid();
			// The first entry of each box is preselected, so the four required constants start out
			// filled.
			for(int i = 0; i < Konstanten.Length; i++)
				if(Konstanten[i].Items.Count > 0)
					Konstanten[i].SelectedIndex = 0;
			TextBoxKennung.Focus();
		}

		private void Speichern_Click(object sender, EventArgs e)
		{
			// With nothing loaded and no Neu, there is no ID to write under, so nothing is saved.
			if(_ID == Guid.Empty)
				return;
			string Kennung = TextBoxKennung.Text.Trim();
			if(Kennung.Length == 0)
			{
				MessageBox.Show("Bitte eine Kennung eingeben.", HeaderText);
				return;
			}
			// All four constants are required. The message names the first one missing.
			for(int i = 0; i < Konstanten.Length; i++)
				if(Konstanten[i].SelectedKonstante == null)
				{
					MessageBox.Show("Bitte " + Konstantennamen[i] + " wählen.", HeaderText);
					return;
				}
			Textbaustein tb = new Textbaustein(_FirmenDaten);
			// The Kennung is checked before anything is written; if it is taken, the block is not
			// saved.
			if(tb.KennungVergeben(_ID, Kennung))
			{
				MessageBox.Show("Die Kennung " + Kennung + " ist schon vergeben.", HeaderText);
				return;
			}
			tb.Speichern(_ID, Kennung, TextBoxText.Text, Konstanten[0].SelectedKonstante, Konstanten[1].SelectedKonstante,
				Konstanten[2].SelectedKonstante, Konstanten[3].SelectedKonstante);
			// The list is read again so a new or changed Kennung shows up. _ID is kept, so a
			// further Speichern writes the same block again.
			InitViewLists();
			Anzeigen(tb);
		}

		private void Löschen_Click(object sender, EventArgs e)
		{
			// Only a loaded, non-empty block can be deleted.
			if(_Textbaustein == null || _Textbaustein.Empty)
				return;
			if(MessageBox.Show("Textbaustein " + ((TextbausteinItem)_Textbaustein).Kennung + " löschen?", HeaderText, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			_Textbaustein.Delete();
			// _ID is cleared so Speichern cannot write the deleted block again. The boxes are then
			// emptied and the list is read anew.
			_ID = Guid.Empty;
			Anzeigen(null);
			InitViewLists();
		}
	}
}
