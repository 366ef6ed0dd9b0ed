using System;
using System.Windows.Forms;
using DAL.Artikel;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Konstante;
using DAL.Konstante.Forms;
using DAL.Kontakt;
using DAL.Lagerbuchhaltung.DBAL;

namespace DAL.Lagerbuchhaltung.Forms
{
	/// <summary>
	/// The stock movements screen (Lagerbuchhaltung.Erfassen): for the article whose number is
	/// typed in, a movement of the kind chosen with its date, quantity and the fields of its kind;
	/// below, the article's movements, and its stock and cost price.
	/// </summary>
	public class LagerbewegungsControl : ControlBaseFirmenDaten
	{
		private readonly KonditionenControlBase.ArtikelnummerBox TextBoxArtikel = new KonditionenControlBase.ArtikelnummerBox();
		private readonly Label LabelArtikel = new Label();
		private readonly ComboBoxKonstante ComboBoxSatzart = new ComboBoxKonstante();
		private readonly TextBox TextBoxDatum;
		private readonly TextBox TextBoxMenge;
		private readonly ComboBox ComboBoxLieferant = new ComboBox();
		private readonly TextBox TextBoxEinkaufspreis;
		private readonly TextBox TextBoxEinkaufsfaktor;
		private readonly TextBox TextBoxNachschlag;
		private readonly TextBox TextBoxZuschlag;
		private readonly TextBox TextBoxAuftragsnummer;
		private readonly TextBox TextBoxVK_Preis;
		private readonly TextBox TextBoxKonditionenrabatt;
		private readonly TextBox TextBoxSonderrabatt;
		private readonly TextBox TextBoxKundenauftrag;
		private readonly Label LabelBestand = new Label();
		private readonly Label LabelEinstandspreis = new Label();
		private readonly LagerbewegungItemListView Liste = new LagerbewegungItemListView();
		private Artikel.Artikel _Artikel = null;
		/// <summary> The movement in the boxes, written on Speichern; null while no article is chosen </summary>
		private Lagerbewegung _Lagerbewegung = null;

		public LagerbewegungsControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Lagerbewegungen";
			Beschriftung("Artikelnummer", 8, 0);
			Platzieren(TextBoxArtikel, 130, 0);
			TextBoxArtikel.Eingabe += new EventHandler(TextBoxArtikel_Eingabe);
			LabelArtikel.Location = new System.Drawing.Point(290, 11);
			LabelArtikel.Width = 400;
			Controls.Add(LabelArtikel);

			Beschriftung("Satzart", 8, 1);
			ComboBoxSatzart.DropDownStyle = ComboBoxStyle.DropDownList;
			ComboBoxSatzart.SelectedIndexChanged += new EventHandler(ComboBoxSatzart_SelectedIndexChanged);
			Platzieren(ComboBoxSatzart, 130, 1);
			TextBoxDatum = Feld("Datum", 8, 2);
			TextBoxMenge = Feld("Menge", 8, 3);
			Beschriftung("Lieferant", 8, 4);
			ComboBoxLieferant.DropDownStyle = ComboBoxStyle.DropDownList;
			ComboBoxLieferant.SelectedIndexChanged += new EventHandler(ComboBoxLieferant_SelectedIndexChanged);
			Platzieren(ComboBoxLieferant, 130, 4);
			TextBoxEinkaufspreis = Feld("Einkaufspreis", 8, 5);
			TextBoxEinkaufsfaktor = Feld("Einkaufsfaktor", 8, 6);
			TextBoxNachschlag = Feld("Nachschlag %", 8, 7);
			TextBoxZuschlag = Feld("Zuschlag", 8, 8);
			TextBoxAuftragsnummer = Feld("Auftragsnummer", 8, 9);

			Beschriftung("Bestand", 320, 1);
			LabelBestand.Location = new System.Drawing.Point(442, 37);
			Controls.Add(LabelBestand);
			Beschriftung("Einstandspreis", 320, 2);
			LabelEinstandspreis.Location = new System.Drawing.Point(442, 63);
			Controls.Add(LabelEinstandspreis);
			TextBoxVK_Preis = Feld("VK-Preis", 320, 4);
			TextBoxKonditionenrabatt = Feld("Konditionenrabatt", 320, 5);
			TextBoxSonderrabatt = Feld("Sonderrabatt", 320, 6);
			TextBoxKundenauftrag = Feld("Kundenauftrag", 320, 7);

			Liste.Location = new System.Drawing.Point(8, 8 + 26 * 10);
			Liste.Size = new System.Drawing.Size(1000, 300);
			Liste.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			Controls.Add(Liste);

			AddMenuItem("Neu", new EventHandler(Neu_Click), Shortcut.F2);
			AddMenuItem("Speichern", new EventHandler(Speichern_Click), Shortcut.CtrlS);
		}

		private void Beschriftung(string Text, int x, int Zeile)
		{
			Label l = new Label();
			l.Text = Text;
			l.Width = 120;
			l.Location = new System.Drawing.Point(x, 11 + 26 * Zeile);
			Controls.Add(l);
		}

		private void Platzieren(Control c, int x, int Zeile)
		{
			c.Location = new System.Drawing.Point(x, 8 + 26 * Zeile);
			c.Width = 150;
			Controls.Add(c);
		}

		/// <summary> A label and a box in this row of the column at x </summary>
		private TextBox Feld(string Text, int x, int Zeile)
		{
			Beschriftung(Text, x, Zeile);
			TextBox Box = new TextBox();
			Platzieren(Box, x + 122, Zeile);
			return Box;
		}

		/// <summary> Reads the kinds and suppliers, and the chosen article again; a new movement of it </summary>
		public override void InitViewLists()
		{
			ComboBoxSatzart.Konstanten = new KonstanteViewList(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, KonstanteKennung.Zugangsgrund);
			ComboBoxLieferant.Items.Clear();
			foreach(KontaktItemView Lieferant in _FirmenDaten.LieferantenViewList)
				ComboBoxLieferant.Items.Add(Lieferant);
			if(_Artikel != null)
				_Artikel.Refresh(((ArtikelItem)_Artikel).ID);
			ArtikelAnzeigen();
			if(_Artikel != null)
				Neu_Click(this, EventArgs.Empty);
		}

		/// <summary> Looks the article up by its number and starts a new movement of it </summary>
		private void TextBoxArtikel_Eingabe(object sender, EventArgs e)
		{
			_Artikel = new Artikel.Artikel(_FirmenDaten);
			_Artikel.Refresh(TextBoxArtikel.Text);
			bool Unbekannt = _Artikel.Empty;
			if(Unbekannt)
				_Artikel = null;
			_Lagerbewegung = null;
			ArtikelAnzeigen();
			if(Unbekannt)
				MessageBox.Show("Der Artikel " + TextBoxArtikel.Text + " ist nicht bekannt.", HeaderText);
			else
				Neu_Click(this, EventArgs.Empty);
		}

		/// <summary> The article's name, stock, cost price and movements </summary>
		private void ArtikelAnzeigen()
		{
			LabelArtikel.Text = LabelBestand.Text = LabelEinstandspreis.Text = "";
			Liste.LagerbewegungViewList = null;
			if(_Artikel == null)
				return;
			ArtikelItem ai = (ArtikelItem)_Artikel;
			LabelArtikel.Text = ai.Bezeichnung;
			LabelBestand.Text = _Artikel.Bestand.ToString("N2");
			LabelEinstandspreis.Text = ai.Einstandspreis.ToString("N2");
			LagerbewegungViewList Lagerbewegungen = new LagerbewegungViewList(new LagerbewegungViewDataAdapter(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, ai.ID));
			Lagerbewegungen.SortColumn = LagerbewegungViewListSortColumns.Datum;
			Liste.LagerbewegungViewList = Lagerbewegungen;
		}

		/// <summary>
		/// Offers the fields of the kind chosen and empties the others, as LagerbewegungItem.Satzart
		/// does: supplier and purchase fields for a receipt, sales price and discounts for the other
		/// kinds, the customer order for outside work.
		/// </summary>
		private void ComboBoxSatzart_SelectedIndexChanged(object sender, EventArgs e)
		{
			KonstanteItemView Satzart = ComboBoxSatzart.SelectedKonstante;
			bool Zugang = Satzart == _FirmenDaten.Programmsteuerkonstanten.Warenzugang;
			ComboBoxLieferant.Enabled = Zugang;
			if(!Zugang)
				ComboBoxLieferant.SelectedIndex = -1;
			Freigeben(new TextBox[] { TextBoxEinkaufspreis, TextBoxEinkaufsfaktor, TextBoxNachschlag, TextBoxZuschlag, TextBoxAuftragsnummer }, Zugang);
			Freigeben(new TextBox[] { TextBoxVK_Preis, TextBoxKonditionenrabatt, TextBoxSonderrabatt }, !Zugang);
			Freigeben(new TextBox[] { TextBoxKundenauftrag }, Satzart == _FirmenDaten.Programmsteuerkonstanten.Fremdarbeiten);
		}

		private static void Freigeben(TextBox[] Boxen, bool Frei)
		{
			foreach(TextBox Box in Boxen)
			{
				Box.Enabled = Frei;
				if(!Frei)
					Box.Text = "";
			}
		}

		/// <summary> The supplier's purchase price of the article, if it has one, in the price boxes </summary>
		private void ComboBoxLieferant_SelectedIndexChanged(object sender, EventArgs e)
		{
			KontaktItemView Lieferant = ComboBoxLieferant.SelectedItem as KontaktItemView;
			if(Lieferant == null || _Lagerbewegung == null)
				return;
			Kontakt.Kontakt k = new Kontakt.Kontakt(_FirmenDaten);
			k.Refresh(Lieferant.ID);
			_Lagerbewegung.SetLieferant(k);
			_Lagerbewegung.Artikel = _Artikel;	// takes the supplier's price now
			LagerbewegungItem lb = _Lagerbewegung;
			TextBoxEinkaufspreis.Text = lb.Einkaufspreis.ToString();
			TextBoxEinkaufsfaktor.Text = lb.Einkaufsfaktor.ToString();
		}

		/// <summary> A new movement of the article: its defaults in the boxes, the quantity empty </summary>
		private void Neu_Click(object sender, EventArgs e)
		{
			if(_Artikel == null)
			{
				MessageBox.Show("Bitte zuerst den Artikel wählen.", HeaderText);
				return;
			}
			_Lagerbewegung = new Lagerbewegung(_FirmenDaten);
			_Lagerbewegung.New();
			_Lagerbewegung.Artikel = _Artikel;
			LagerbewegungItem lb = _Lagerbewegung;
			TextBoxDatum.Text = lb.Datum.ToShortDateString();
			TextBoxMenge.Text = "";
			ComboBoxLieferant.SelectedIndex = -1;
			TextBox[] Boxen = { TextBoxEinkaufspreis, TextBoxEinkaufsfaktor, TextBoxNachschlag, TextBoxZuschlag, TextBoxAuftragsnummer,
				TextBoxVK_Preis, TextBoxKonditionenrabatt, TextBoxSonderrabatt, TextBoxKundenauftrag };
			object[] Werte = { lb.Einkaufspreis, lb.Einkaufsfaktor, lb.Nachschlag, lb.Zuschlag, lb.Auftragsnummer,
				lb.VK_Preis, lb.Konditionenrabatt, lb.Sonderrabatt, lb.Kundenauftrag };
			for(int i = 0; i < Boxen.Length; i++)
				Boxen[i].Text = Werte[i].ToString();
			ComboBoxSatzart.SelectedKonstante = lb.Satzart;
			ComboBoxSatzart_SelectedIndexChanged(this, EventArgs.Empty);
			TextBoxMenge.Focus();
		}

		/// <summary> The number in the box, 0 if it is empty; a message and false if it is none </summary>
		private bool Zahl(TextBox Box, string Name, out double Wert)
		{
			Wert = 0;
			if(Box.Text.Trim() == "" || double.TryParse(Box.Text.Trim(), out Wert))
				return true;
			MessageBox.Show(Name + " ist keine Zahl.", HeaderText);
			return false;
		}

		/// <summary> The whole number in the box, 0 if it is empty; a message and false if it is none </summary>
		private bool GanzeZahl(TextBox Box, string Name, out int Wert)
		{
			Wert = 0;
			if(Box.Text.Trim() == "" || int.TryParse(Box.Text.Trim(), out Wert))
				return true;
			MessageBox.Show(Name + " ist keine ganze Zahl.", HeaderText);
			return false;
		}

		/// <summary> Writes the movement; shows the article's stock and cost price after it, and a new movement </summary>
		private void Speichern_Click(object sender, EventArgs e)
		{
			if(_Lagerbewegung == null)
			{
				MessageBox.Show("Bitte zuerst den Artikel wählen.", HeaderText);
				return;
			}
			KonstanteItemView Satzart = ComboBoxSatzart.SelectedKonstante;
			DateTime Datum;
			if(!DateTime.TryParse(TextBoxDatum.Text.Trim(), out Datum))
			{
				MessageBox.Show("Datum ist kein Datum.", HeaderText);
				return;
			}
			double Menge;
			if(!double.TryParse(TextBoxMenge.Text.Trim(), out Menge))
			{
				MessageBox.Show("Menge ist keine Zahl.", HeaderText);
				return;
			}
			if(Satzart == _FirmenDaten.Programmsteuerkonstanten.Warenzugang && (ComboBoxLieferant.SelectedItem == null || TextBoxEinkaufspreis.Text.Trim() == ""))
			{
				MessageBox.Show("Ein Warenzugang braucht Lieferant und Einkaufspreis.", HeaderText);
				return;
			}
			double Einkaufspreis, Einkaufsfaktor, Nachschlag, Zuschlag, VK_Preis, Konditionenrabatt, Sonderrabatt;
			int Auftragsnummer, Kundenauftrag;
			if(!Zahl(TextBoxEinkaufspreis, "Einkaufspreis", out Einkaufspreis) || !Zahl(TextBoxEinkaufsfaktor, "Einkaufsfaktor", out Einkaufsfaktor)
				|| !Zahl(TextBoxNachschlag, "Nachschlag", out Nachschlag) || !Zahl(TextBoxZuschlag, "Zuschlag", out Zuschlag)
				|| !GanzeZahl(TextBoxAuftragsnummer, "Auftragsnummer", out Auftragsnummer) || !Zahl(TextBoxVK_Preis, "VK-Preis", out VK_Preis)
				|| !Zahl(TextBoxKonditionenrabatt, "Konditionenrabatt", out Konditionenrabatt) || !Zahl(TextBoxSonderrabatt, "Sonderrabatt", out Sonderrabatt)
				|| !GanzeZahl(TextBoxKundenauftrag, "Kundenauftrag", out Kundenauftrag))
				return;

			LagerbewegungItem lb = _Lagerbewegung;
			lb.Satzart = Satzart;	// empties the fields that do not belong to it, as their boxes are
			lb.Datum = Datum;
			lb.Menge = Menge;
			lb.Einkaufspreis = Einkaufspreis;
			lb.Einkaufsfaktor = Einkaufsfaktor;
			lb.Nachschlag = Nachschlag;
			lb.Zuschlag = Zuschlag;
			lb.Auftragsnummer = Auftragsnummer;
			lb.VK_Preis = VK_Preis;
			lb.Konditionenrabatt = Konditionenrabatt;
			lb.Sonderrabatt = Sonderrabatt;
			lb.Kundenauftrag = Kundenauftrag;
			_Lagerbewegung.Update();

			_Artikel.Refresh(((ArtikelItem)_Artikel).ID);
			ArtikelAnzeigen();
			Neu_Click(this, EventArgs.Empty);
		}
	}
}
