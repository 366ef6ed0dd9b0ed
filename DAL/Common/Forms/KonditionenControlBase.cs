/*
 * A base screen for editing an article's tiered conditions in a table that the subclass names.
 * Enter in the number box sets _ArtikelID. ListeFüllen then reads that article's rows, newest
 * GültigAb first and then by AbMenge, keeping each DataRow in its item's Tag. Selecting a row
 * copies it into the boxes and sets _ID. Save inserts when _ID is empty and updates otherwise;
 * delete removes the row of _ID, and both reload the list. The value columns are matched by index
 * across Boxen, the list columns and the @W parameters.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using DAL.Common.DBAL;
using DAL.Firmendaten;
using DBAL.SQL.Client;

namespace DAL.Common.Forms
{
	/// <summary>
	/// The shared shape of the condition screens (sales and purchase conditions, commissions):
	/// an article chosen by its number, the list of its tiers (GültigAb, AbMenge, values),
	/// boxes for the fields; new, save and delete a tier.
	/// </summary>
	public class KonditionenControlBase : ControlBaseFirmenDaten
	{
		/// <summary>
		/// The table name is placed in the SQL text as given, and ReplaceTablenames resolves it
		/// before each statement.
		/// </summary>
		private readonly string _Tabelle;
		/// <summary>
		/// These names go straight into the SQL and serve as labels. They must be columns of the
		/// table, and they are read with a double cast.
		/// </summary>
		private readonly string[] _Wertspalten;
		private readonly ArtikelnummerBox TextBoxArtikel = new ArtikelnummerBox();
		private readonly Label LabelArtikel = new Label();
		private readonly ListView Liste = new ListView();
		private readonly TextBox TextBoxGültigAb = new TextBox();
		private readonly TextBox TextBoxAbMenge = new TextBox();
		/// <summary>
		/// Each box here belongs to the value column at the same index.
		/// </summary>
		private readonly TextBox[] Boxen;
		/// <summary>
		/// Guid.Empty means no article is chosen; every action checks this first.
		/// </summary>
		private Guid _ArtikelID = Guid.Empty;
		/// <summary>
		/// Guid.Empty marks a new tier that will be inserted. Selecting a row sets it, and
		/// Anzeigen(null) clears it.
		/// </summary>
		private Guid _ID = Guid.Empty;

		/// <summary> Tabelle as $NAME$; Wertspalten the value columns after AbMenge </summary>
		public KonditionenControlBase(FirmenDaten fd, string Überschrift, string Tabelle, string[] Wertspalten) : base(fd)
		{
			HeaderText = Überschrift;
			_Tabelle = Tabelle;
			_Wertspalten = Wertspalten;
			Boxen = new TextBox[Wertspalten.Length];

			Label l = new Label();
			l.Text = "Artikelnummer";
			l.Location = new System.Drawing.Point(8, 11);
			TextBoxArtikel.Location = new System.Drawing.Point(110, 8);
			TextBoxArtikel.Width = 120;
			TextBoxArtikel.Eingabe += new EventHandler(TextBoxArtikel_Eingabe);
			LabelArtikel.Location = new System.Drawing.Point(240, 11);
			LabelArtikel.Width = 300;
			Controls.Add(l);
			Controls.Add(TextBoxArtikel);
			Controls.Add(LabelArtikel);

			// Gültig ab and Ab Menge use rows 0 and 1, and the value boxes start at row 2. The
			// third value column lands on row 4, at y = 40 + 104 = 144.
			Feld("Gültig ab", TextBoxGültigAb, 0);
			Feld("Ab Menge", TextBoxAbMenge, 1);
			for(int i = 0; i < Wertspalten.Length; i++)
			{
				Boxen[i] = new TextBox();
				Feld(Wertspalten[i], Boxen[i], i + 2);
			}

			Liste.View = View.Details;
			Liste.FullRowSelect = true;
			Liste.MultiSelect = false;
			Liste.HideSelection = false;
			Liste.Columns.Add("Gültig ab", 90, HorizontalAlignment.Left);
			Liste.Columns.Add("Ab Menge", 80, HorizontalAlignment.Right);
			for(int i = 0; i < Wertspalten.Length; i++)
				Liste.Columns.Add(Wertspalten[i], 90, HorizontalAlignment.Right);
			Liste.Location = new System.Drawing.Point(370, 40);
			Liste.Size = new System.Drawing.Size(640, 400);
			Liste.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			Liste.SelectedIndexChanged += new EventHandler(Liste_SelectedIndexChanged);
			Controls.Add(Liste);

			AddMenuItem("Neu", new EventHandler(Neu_Click), Shortcut.F2);
			AddMenuItem("Speichern", new EventHandler(Speichern_Click), Shortcut.CtrlS);
			AddMenuItem("Löschen", new EventHandler(Löschen_Click), Shortcut.F7);
		}

		private void Feld(string Text, TextBox Box, int Zeile)
		{
			Label l = new Label();
			l.Text = Text;
			l.Location = new System.Drawing.Point(8, 43 + 26 * Zeile);
			Box.Location = new System.Drawing.Point(110, 40 + 26 * Zeile);
			Box.Width = 120;
			Controls.Add(l);
			Controls.Add(Box);
		}

		public override void InitViewLists()
		{
			ListeFüllen();
		}

		/// <summary> Looks the article up by its number </summary>
		private void TextBoxArtikel_Eingabe(object sender, EventArgs e)
		{
			DAL.Artikel.Artikel a = new DAL.Artikel.Artikel(_FirmenDaten);
			a.Refresh(TextBoxArtikel.Text);
			// An unknown number resets the ID and the label, so the list below ends up empty.
			_ArtikelID = a.Empty ? Guid.Empty : ((DAL.Artikel.ArtikelItem)a).ID;
			LabelArtikel.Text = a.Empty ? "" : ((DAL.Artikel.ArtikelItem)a).Bezeichnung;
			if(a.Empty)
				MessageBox.Show("Der Artikel " + TextBoxArtikel.Text + " ist nicht bekannt.", HeaderText);
			// The boxes and _ID are cleared, so a save after changing the article cannot overwrite
			// a tier of the previous one.
			Anzeigen(null);
			ListeFüllen();
		}

		/// <summary> Lists the chosen article's tiers </summary>
		private void ListeFüllen()
		{
			Liste.Items.Clear();
			if(_ArtikelID == Guid.Empty)
				return;
			DataAdapterBase da = new DataAdapterBase(_FirmenDaten.Database.ServerConnection);
			// The article is passed as a parameter, while only the configured table and column
			// names are joined into the text.
			da.SelectCommand.CommandText = _FirmenDaten.Tabellennamen.ReplaceTablenames("SELECT * FROM " + _Tabelle + " WHERE ArtikelID = @ID ORDER BY GültigAb DESC, AbMenge");
			da.SelectCommand.Parameters.Add(new SqlParameter("@ID", _ArtikelID));
			DataTable dt = da.Fill(new DataTable());
			foreach(DataRow dr in dt.Rows)
			{
				// The date uses the current culture's short form. Values use "0.00##", so 1.5
				// shows as 1.50 and 1.23456 as 1.2346.
				ListViewItem lvi = new ListViewItem(((DateTime)dr["GültigAb"]).ToString("d"));
				lvi.SubItems.Add(((double)dr["AbMenge"]).ToString());
				for(int i = 0; i < _Wertspalten.Length; i++)
					lvi.SubItems.Add(((double)dr[_Wertspalten[i]]).ToString("0.00##"));
				// The row kept in Tag is what a later selection copies into the boxes.
				lvi.Tag = dr;
				Liste.Items.Add(lvi);
			}
		}

		/// <summary> Shows the tier in the boxes; null empties them </summary>
		private void Anzeigen(DataRow dr)
		{
			_ID = dr == null ? Guid.Empty : (Guid)dr["ID"];
			TextBoxGültigAb.Text = dr == null ? "" : ((DateTime)dr["GültigAb"]).ToString("d");
			TextBoxAbMenge.Text = dr == null ? "" : ((double)dr["AbMenge"]).ToString();
			for(int i = 0; i < _Wertspalten.Length; i++)
				Boxen[i].Text = dr == null ? "" : ((double)dr[_Wertspalten[i]]).ToString();
		}

		private void Liste_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The event also fires when the selection is cleared, and an empty selection leaves
			// the boxes as they are.
			if(Liste.SelectedItems.Count == 0)
				return;
			Anzeigen((DataRow)Liste.SelectedItems[0].Tag);
		}

		private bool ArtikelGewählt()
		{
			if(_ArtikelID != Guid.Empty)
				return true;
			MessageBox.Show("Bitte zuerst den Artikel wählen.", HeaderText);
			return false;
		}

		/// <summary> A new tier: valid from today, the boxes empty </summary>
		private void Neu_Click(object sender, EventArgs e)
		{
			if(!ArtikelGewählt())
				return;
			// Clearing _ID first makes the next save insert. Clearing the selection then fires the
			// event with no item, which is ignored.
			Anzeigen(null);
			Liste.SelectedItems.Clear();
			TextBoxGültigAb.Text = DateTime.Today.ToString("d");
			TextBoxAbMenge.Text = "0";
			for(int i = 0; i < Boxen.Length; i++)
				Boxen[i].Text = "0";
		}

		private static bool Zahl(TextBox Box, out double Wert)
		{
			// NumberStyles.Float accepts a sign, the culture's decimal separator, an exponent and
			// surrounding spaces, but no thousands separator. In German, "1.234,5" is refused.
			return double.TryParse(Box.Text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out Wert);
		}

		private void Speichern_Click(object sender, EventArgs e)
		{
			if(!ArtikelGewählt())
				return;
			DateTime GültigAb;
			// The date is parsed in the current culture, in the same form the list and the Neu
			// button write.
			if(!DateTime.TryParse(TextBoxGültigAb.Text.Trim(), out GültigAb))
			{
				MessageBox.Show("Gültig ab ist kein Datum.", HeaderText);
				return;
			}
			double AbMenge;
			if(!Zahl(TextBoxAbMenge, out AbMenge))
			{
				MessageBox.Show("Ab Menge ist keine Zahl.", HeaderText);
				return;
			}
			double[] Werte = new double[Boxen.Length];
			// The check stops at the first box that is not a number and names its column.
			for(int i = 0; i < Boxen.Length; i++)
				if(!Zahl(Boxen[i], out Werte[i]))
				{
					MessageBox.Show(_Wertspalten[i] + " ist keine Zahl.", HeaderText);
					return;
				}

			string sql;
			if(_ID == Guid.Empty)
			{
				// The new ID is set before the statement runs, so saving the same boxes again
				// updates this row instead of inserting a second one.
				_ID = Guid.NewGuid();
				sql = "INSERT INTO " + _Tabelle + " (ID, ArtikelID, GültigAb, AbMenge";
				for(int i = 0; i < _Wertspalten.Length; i++)
					sql += ", " + _Wertspalten[i];
				// The value parameters @W0, @W1 and so on follow the column order built just
				// above.
				sql += ") VALUES (@ID, @ArtikelID, @GueltigAb, @AbMenge";
				for(int i = 0; i < _Wertspalten.Length; i++)
					sql += ", @W" + i;
				sql += ")";
			}
			else
			{
				// The update also writes ArtikelID, which is always the article currently chosen.
				sql = "UPDATE " + _Tabelle + " SET ArtikelID = @ArtikelID, GültigAb = @GueltigAb, AbMenge = @AbMenge";
				for(int i = 0; i < _Wertspalten.Length; i++)
					sql += ", " + _Wertspalten[i] + " = @W" + i;
				sql += " WHERE ID = @ID";
			}
			SqlCommand cmd = new SqlCommand(_FirmenDaten.Tabellennamen.ReplaceTablenames(sql), _FirmenDaten.Database.ServerConnection);
			cmd.Parameters.Add(new SqlParameter("@ID", _ID));
			cmd.Parameters.Add(new SqlParameter("@ArtikelID", _ArtikelID));
			cmd.Parameters.Add(new SqlParameter("@GueltigAb", GültigAb));
			cmd.Parameters.Add(new SqlParameter("@AbMenge", AbMenge));
			for(int i = 0; i < Werte.Length; i++)
				cmd.Parameters.Add(new SqlParameter("@W" + i, Werte[i]));
			cmd.ExecuteNonQuery();
			// The reload clears the selection but keeps _ID, so further saves still update the
			// same tier.
			ListeFüllen();
		}

		private void Löschen_Click(object sender, EventArgs e)
		{
			// Nothing happens when no tier is selected or the boxes hold an unsaved new one.
			if(!ArtikelGewählt() || _ID == Guid.Empty)
				return;
			if(MessageBox.Show("Staffel löschen?", HeaderText, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			SqlCommand cmd = new SqlCommand(_FirmenDaten.Tabellennamen.ReplaceTablenames("DELETE FROM " + _Tabelle + " WHERE ID = @ID"), _FirmenDaten.Database.ServerConnection);
			cmd.Parameters.Add(new SqlParameter("@ID", _ID));
			cmd.ExecuteNonQuery();
			// After deleting, the boxes and _ID are cleared, so the next save inserts.
			Anzeigen(null);
			ListeFüllen();
		}

		/// <summary> A box that reports Enter </summary>
		internal class ArtikelnummerBox : TextBox
		{
			public event EventHandler Eingabe;

			/// <summary>
			/// Enter is consumed and reported only when a handler is attached; any other key, or
			/// Enter without a listener, gets normal dialog handling.
			/// </summary>
			protected override bool ProcessDialogKey(Keys keyData)
			{
				if(keyData == Keys.Enter && Eingabe != null)
				{
					Eingabe(this, EventArgs.Empty);
					return true;
				}
				return base.ProcessDialogKey(keyData);
			}
		}
	}
}
