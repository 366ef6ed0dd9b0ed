/*
 * Edits the piece-and-length records of one article. The article box fills _ArtikelID, which
 * filters the list and is the article a new record is created for. A click in the list reloads the
 * chosen record from the database into _Stücklängen and its boxes. Neu, Speichern and Löschen all
 * act on that one record, so Anzeigen is the single place that switches it. Every change to the
 * database is followed by InitViewLists, which rebuilds the list.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Lagerbuchhaltung.DBAL;

namespace DAL.Lagerbuchhaltung.Forms
{
	/// <summary>
	/// The cut lengths screen (Stücklängen.Bearbeitung): the records of pieces and lengths of an
	/// article, which an order position takes by their number; list, create, edit, delete. The
	/// article is chosen by its number; the list shows its records, or all while none is chosen.
	/// </summary>
	public class StücklängenControl : ControlBaseFirmenDaten
	{
		/// <summary>
		/// Unlike the stock movement list, each column sorts by its own key.
		/// </summary>
		private static readonly DALItemListViewColumn[] Spalten = {
			new DALItemListViewColumn("Artikelnummer", 90, StücklängenViewListSortColumns.Artikelnummer, typeof(StücklängenItemView), "Artikelnummer"),
			new DALItemListViewColumn("Nummer", 60, StücklängenViewListSortColumns.Nummer, HorizontalAlignment.Right, typeof(StücklängenItemView), "Nummer"),
			new DALItemListViewColumn("Bezeichnung", 150, StücklängenViewListSortColumns.Bezeichnung, typeof(StücklängenItemView), "Bezeichnung"),
			new DALItemListViewColumn("Gesamtmenge", 90, StücklängenViewListSortColumns.Gesamtmenge, HorizontalAlignment.Right, typeof(StücklängenItemView), "GesamtMenge"),
			new DALItemListViewColumn("Gewicht", 70, StücklängenViewListSortColumns.Gewicht, HorizontalAlignment.Right, typeof(StücklängenItemView), "Gewicht") };

		private readonly KonditionenControlBase.ArtikelnummerBox TextBoxArtikel = new KonditionenControlBase.ArtikelnummerBox();
		private readonly Label LabelArtikel = new Label();
		private readonly Label LabelNummer = new Label();
		private readonly TextBox TextBoxBezeichnung = new TextBox();
		/// <summary>
		/// One piece box and one length box per pair, with index i holding pair i + 1 of
		/// StücklängenItem.
		/// </summary>
		private readonly TextBox[] TextBoxStück = new TextBox[StücklängenItem.Paare];
		private readonly TextBox[] TextBoxMenge = new TextBox[StücklängenItem.Paare];
		private readonly TextBox TextBoxGewicht = new TextBox();
		private readonly DALItemListView Liste = new DALItemListView(Spalten);
		/// <summary>
		/// Guid.Empty means no article is chosen; InitViewLists then passes it on unfiltered, and
		/// Neu refuses to start a record.
		/// </summary>
		private Guid _ArtikelID = Guid.Empty;
		/// <summary> The record in the boxes, null if there is none </summary>
		private Stücklängen _Stücklängen = null;

		public StücklängenControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Stücklängen";
			Feld("Artikelnummer", TextBoxArtikel, 8, 120);
			TextBoxArtikel.Eingabe += new EventHandler(TextBoxArtikel_Eingabe);
			LabelArtikel.Location = new System.Drawing.Point(240, 11);
			LabelArtikel.Width = 300;
			Controls.Add(LabelArtikel);
			Feld("Nummer", LabelNummer, 34, 120);
			Feld("Bezeichnung", TextBoxBezeichnung, 60, 240);
			Label LabelStück = new Label();
			LabelStück.Text = "Stück";
			LabelStück.Location = new System.Drawing.Point(110, 89);
			LabelStück.Width = 60;
			Label LabelMenge = new Label();
			LabelMenge.Text = "Länge";
			LabelMenge.Location = new System.Drawing.Point(180, 89);
			LabelMenge.Width = 80;
			Controls.Add(LabelStück);
			Controls.Add(LabelMenge);
			// Each row sits 24 pixels below the previous one, with its number label 3 pixels lower
			// than the boxes so the text lines up.
			for(int i = 0; i < StücklängenItem.Paare; i++)
			{
				Label l = new Label();
				l.Text = (i + 1).ToString();
				l.Location = new System.Drawing.Point(8, 113 + 24 * i);
				l.Width = 90;
				TextBoxStück[i] = new TextBox();
				TextBoxStück[i].Location = new System.Drawing.Point(110, 110 + 24 * i);
				TextBoxStück[i].Width = 60;
				TextBoxMenge[i] = new TextBox();
				TextBoxMenge[i].Location = new System.Drawing.Point(180, 110 + 24 * i);
				TextBoxMenge[i].Width = 80;
				Controls.Add(l);
				Controls.Add(TextBoxStück[i]);
				Controls.Add(TextBoxMenge[i]);
			}
			// The weight field goes just under the last pair row, wherever Paare ends the grid.
			Feld("Gewicht", TextBoxGewicht, 114 + 24 * StücklängenItem.Paare, 80);

			Liste.Location = new System.Drawing.Point(370, 40);
			Liste.Size = new System.Drawing.Size(640, 460);
			Liste.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			Liste.Click += new EventHandler(Liste_Click);
			Controls.Add(Liste);

			AddMenuItem("Neu", new EventHandler(Neu_Click), Shortcut.F2);
			AddMenuItem("Speichern", new EventHandler(Speichern_Click), Shortcut.CtrlS);
			AddMenuItem("Löschen", new EventHandler(Löschen_Click), Shortcut.F7);
		}

		/// <summary>
		/// Puts a caption at x 8, 3 pixels below the box, and the box at x 110 with the given
		/// width, then adds both to the control.
		/// </summary>
		private void Feld(string Text, Control Box, int y, int Breite)
		{
			Label l = new Label();
			l.Text = Text;
			l.Location = new System.Drawing.Point(8, y + 3);
			Box.Location = new System.Drawing.Point(110, y);
			Box.Width = Breite;
			Controls.Add(l);
			Controls.Add(Box);
		}

		public override void InitViewLists()
		{
			// The adapter is given the current _ArtikelID, so this must run after every change of
			// the article or of the stored records to keep the list in step.
			DALItemViewList l = new DALItemViewList(new DALItemViewReader(new StücklängenViewDataAdapter(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, _ArtikelID, false)), typeof(StücklängenItemView));
			l.SortColumn = StücklängenViewListSortColumns.Artikelnummer;
			Liste.DALItemViewList = l;
		}

		/// <summary> Looks the article up by its number and lists its records </summary>
		private void TextBoxArtikel_Eingabe(object sender, EventArgs e)
		{
			DAL.Artikel.Artikel a = new DAL.Artikel.Artikel(_FirmenDaten);
			a.Refresh(TextBoxArtikel.Text);
			// An unknown number clears the article ID and its name, so the list falls back to the
			// unfiltered state.
			_ArtikelID = a.Empty ? Guid.Empty : ((DAL.Artikel.ArtikelItem)a).ID;
			LabelArtikel.Text = a.Empty ? "" : ((DAL.Artikel.ArtikelItem)a).Bezeichnung;
			if(a.Empty)
				MessageBox.Show("Der Artikel " + TextBoxArtikel.Text + " ist nicht bekannt.", HeaderText);
			// The shown record is dropped before the list is rebuilt, so Speichern and Löschen do
			// nothing until a record is chosen again or started with Neu.
			Anzeigen(null);
			InitViewLists();
		}

		/// <summary> Shows the record in the boxes; null empties them. Pairs without pieces and length stay empty. </summary>
		private void Anzeigen(Stücklängen sl)
		{
			_Stücklängen = sl;
			StücklängenItem si = sl == null || sl.Empty ? null : (StücklängenItem)sl;
			LabelNummer.Text = si == null ? "" : si.Nummer.ToString();
			TextBoxBezeichnung.Text = si == null ? "" : si.Bezeichnung;
			for(int i = 0; i < StücklängenItem.Paare; i++)
			{
				// A pair whose pieces and length are both 0 is shown as two empty boxes. Zahl
				// reads empty boxes back as 0, so such a pair is saved unchanged.
				bool Leer = si == null || (si.Stück(i + 1) == 0 && si.Menge(i + 1) == 0);
				TextBoxStück[i].Text = Leer ? "" : si.Stück(i + 1).ToString();
				TextBoxMenge[i].Text = Leer ? "" : si.Menge(i + 1).ToString();
			}
			TextBoxGewicht.Text = si == null ? "" : si.Gewicht.ToString();
		}

		/// <summary> Shows the chosen record with its article </summary>
		private void Liste_Click(object sender, EventArgs e)
		{
			StücklängenItemView v = Liste.SelectedDALItemView as StücklängenItemView;
			if(v == null)
				return;
			Stücklängen sl = new Stücklängen(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen);
			// The record is read afresh by the view's ID rather than built from the list row, so
			// the boxes show what is stored now.
			sl.Refresh(v.ID);
			if(sl.Empty)
				return;
			// The article is taken from the record, so a following Neu creates a record for the
			// same article.
			_ArtikelID = ((StücklängenItem)sl).ArtikelID;
			TextBoxArtikel.Text = v.Artikelnummer;
			LabelArtikel.Text = v.Artikelbezeichnung;
			Anzeigen(sl);
		}

		/// <summary> Empty boxes for a new record of the chosen article, written on Speichern </summary>
		private void Neu_Click(object sender, EventArgs e)
		{
			if(_ArtikelID == Guid.Empty)
			{
				MessageBox.Show("Bitte zuerst den Artikel wählen.", HeaderText);
				return;
			}
			Stücklängen sl = new Stücklängen(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen);
			// The new record exists only in memory; Speichern writes it.
			sl.New(_ArtikelID);
			Anzeigen(sl);
			TextBoxBezeichnung.Focus();
		}

		/// <summary> The number in the box, 0 if it is empty; false if it is not a number </summary>
		private static bool Zahl(TextBox Box, NumberStyles Art, out double Wert)
		{
			Wert = 0;
			// Blank or whitespace-only text counts as 0 and is accepted. Otherwise the text is
			// parsed in the current culture, so with a German culture "2,5" gives 2.5. Under
			// NumberStyles.Integer the same text fails and the method returns false.
			return Box.Text.Trim() == "" || double.TryParse(Box.Text.Trim(), Art, CultureInfo.CurrentCulture, out Wert);
		}

		private void Speichern_Click(object sender, EventArgs e)
		{
			// Saving needs a record loaded by a list click or started with Neu.
			if(_Stücklängen == null || _Stücklängen.Empty)
				return;
			double[] Stück = new double[StücklängenItem.Paare];
			double[] Menge = new double[StücklängenItem.Paare];
			// Every box is checked before anything is written, so one bad entry leaves the record
			// untouched and names the first faulty row.
			for(int i = 0; i < StücklängenItem.Paare; i++)
			{
				if(!Zahl(TextBoxStück[i], NumberStyles.Integer, out Stück[i]))
				{
					MessageBox.Show("Stück in Zeile " + (i + 1) + " ist keine ganze Zahl.", HeaderText);
					return;
				}
				if(!Zahl(TextBoxMenge[i], NumberStyles.Float, out Menge[i]))
				{
					MessageBox.Show("Länge in Zeile " + (i + 1) + " ist keine Zahl.", HeaderText);
					return;
				}
			}
			double Gewicht;
			if(!Zahl(TextBoxGewicht, NumberStyles.Float, out Gewicht))
			{
				MessageBox.Show("Gewicht ist keine Zahl.", HeaderText);
				return;
			}
			StücklängenItem si = (StücklängenItem)_Stücklängen;
			si.Bezeichnung = TextBoxBezeichnung.Text.Trim();
			for(int i = 0; i < StücklängenItem.Paare; i++)
				si.Setzen(i + 1, (int)Stück[i], Menge[i]);
			si.Gewicht = Gewicht;
			// The list is rebuilt after the write, and then the record is redisplayed, so the
			// boxes show the values as saved, for example the trimmed Bezeichnung.
			_Stücklängen.Update();
			InitViewLists();
			Anzeigen(_Stücklängen);
		}

		private void Löschen_Click(object sender, EventArgs e)
		{
			// Nothing happens without a record, and a record still in the Insert state is skipped
			// as well.
			if(_Stücklängen == null || _Stücklängen.Empty || _Stücklängen.ItemState == DALItemState.Insert)
				return;
			StücklängenItem si = (StücklängenItem)_Stücklängen;
			if(MessageBox.Show("Stücklängen " + si.Nummer + " " + si.Bezeichnung + " löschen?", HeaderText, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			// The deleted record is dropped from the boxes before the list is reloaded without it.
			_Stücklängen.Delete();
			Anzeigen(null);
			InitViewLists();
		}
	}
}
