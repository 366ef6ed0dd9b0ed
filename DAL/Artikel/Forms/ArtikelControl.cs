/*
 * Runs the article screen. It builds a grid of label and box rows, a combo box per article
 * constant, a supplier price entry and the list of purchase prices, with the article list on the
 * right. _Artikel is the article on screen and is shared by every handler. Clicking the list
 * reloads an article and Anzeigen copies it into the controls, while Neu starts a blank one.
 * Einkaufspreis changes only the article in memory. Speichern checks every box first, then writes
 * the values into the row, saves, and reloads from the database. InitViewLists must run before the
 * combo boxes have anything to offer.
 */
using System;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Konstante;
using DAL.Konstante.Forms;
using DAL.Kontakt;

namespace DAL.Artikel.Forms
{
	/// <summary>
	/// The articles screen (Stammdaten.Artikel): the main fields of an article, its constants and
	/// its purchase prices per supplier; list, create, edit, delete.
	/// </summary>
	public class ArtikelControl : ControlBaseFirmenDaten
	{
		/// <summary>
		/// Index 0 must stay Artikelnummer: Anzeigen and Speichern convert Boxen[0] separately, and
		/// Speichern writes the other fields starting at index 1.
		/// </summary>
		private static readonly string[] Felder = { "Artikelnummer", "Bezeichnung", "MatchCode", "Teilenummer", "Lagerplatz" };
		private static readonly string[] Preise = { "Verkaufspreis", "Einkaufspreis" };
		/// <summary>
		/// Kept parallel to Konstantenarten: entry i names the row column of combo i, and
		/// Konstantenarten[i] says which constants fill it. Both arrays must keep the same length
		/// and order.
		/// </summary>
		private static readonly string[] Konstantennamen = { "Lager", "Warengruppe", "Preiscode", "Umsatzsteuerschlüssel", "Erlöskonto",
			"Wareneinkaufskonto", "Währung", "VerrechnungsmengeEinheit", "VerpackungsmengeEinheit" };
		private static readonly KonstanteKennung[] Konstantenarten = { KonstanteKennung.Hauptlager, KonstanteKennung.StandardWarengruppe,
			KonstanteKennung.Preiscode1, KonstanteKennung.Umsatzsteuerschlüssel, KonstanteKennung.Erlöskonto, KonstanteKennung.Wareneinkaufskonto,
			KonstanteKennung.Waehrung, KonstanteKennung.StandardVerkaufsverpackungseinheit, KonstanteKennung.StandardVerkaufsverpackungseinheit };

		/// <summary>
		/// Boxen[i] belongs to Felder[i] and Preisboxen[i] to Preise[i]; the handlers match them by
		/// index.
		/// </summary>
		private readonly TextBox[] Boxen = new TextBox[Felder.Length];
		private readonly TextBox[] Preisboxen = new TextBox[Preise.Length];
		private readonly TextBox TextBoxMindestbestellmenge;
		/// <summary> The weighted cost price the stock movements set; shown only </summary>
		private readonly TextBox TextBoxEinstandspreis;
		private readonly ComboBoxKonstante[] Konstanten = new ComboBoxKonstante[Konstantennamen.Length];
		private readonly ArtikelListView Liste = new ArtikelListView();
		/// <summary> The purchase prices of the article: supplier, price, factor </summary>
		private readonly ListView ListeEinkaufspreise = new ListView();
		private readonly ComboBox ComboBoxLieferant = new ComboBox();
		private readonly TextBox TextBoxLieferantenpreis = new TextBox();
		private Artikel _Artikel;

		public ArtikelControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Artikel";
			// Zeile counts grid rows: a control sits at y = 8 + 26 * Zeile and its label 3 pixels
			// lower. Row 3 therefore puts a box at y 86 and its label at y 89.
			int Zeile = 0;
			for(int i = 0; i < Felder.Length; i++)
				Boxen[i] = Feld(Felder[i], Zeile++);
			for(int i = 0; i < Preise.Length; i++)
				Preisboxen[i] = Feld(Preise[i], Zeile++);
			TextBoxMindestbestellmenge = Feld("Mindestbestellmenge", Zeile++);
			TextBoxEinstandspreis = Feld("Einstandspreis", Zeile++);
			TextBoxEinstandspreis.ReadOnly = true;
			// The nine fixed rows 0–8 come first, so the constant combo boxes take rows 9–17, the
			// supplier row is 18 and the price row is 19.
			for(int i = 0; i < Konstantennamen.Length; i++)
			{
				Beschriftung(Konstantennamen[i], Zeile);
				Konstanten[i] = new ComboBoxKonstante();
				Konstanten[i].DropDownStyle = ComboBoxStyle.DropDownList;
				Konstanten[i].Location = new System.Drawing.Point(160, 8 + 26 * Zeile++);
				Konstanten[i].Width = 200;
				Controls.Add(Konstanten[i]);
			}

			Beschriftung("Lieferant", Zeile);
			ComboBoxLieferant.DropDownStyle = ComboBoxStyle.DropDownList;
			ComboBoxLieferant.Location = new System.Drawing.Point(160, 8 + 26 * Zeile++);
			ComboBoxLieferant.Width = 200;
			Controls.Add(ComboBoxLieferant);
			Beschriftung("EK-Preis", Zeile);
			TextBoxLieferantenpreis.Location = new System.Drawing.Point(160, 8 + 26 * Zeile++);
			TextBoxLieferantenpreis.Width = 100;
			Controls.Add(TextBoxLieferantenpreis);
			ListeEinkaufspreise.View = View.Details;
			ListeEinkaufspreise.FullRowSelect = true;
			ListeEinkaufspreise.Columns.Add("Lieferant", 160, HorizontalAlignment.Left);
			ListeEinkaufspreise.Columns.Add("EK-Preis", 80, HorizontalAlignment.Right);
			ListeEinkaufspreise.Columns.Add("Faktor", 60, HorizontalAlignment.Right);
			// The price list starts at row 20, y 528. It is the last item in the column, so Zeile
			// is not increased.
			ListeEinkaufspreise.Location = new System.Drawing.Point(8, 8 + 26 * Zeile);
			ListeEinkaufspreise.Size = new System.Drawing.Size(352, 110);
			Controls.Add(ListeEinkaufspreise);

			Liste.Location = new System.Drawing.Point(380, 8);
			Liste.Size = new System.Drawing.Size(640, 500);
			Liste.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// An article is loaded on the list's Click event.
			Liste.Click += new EventHandler(Liste_Click);
			Controls.Add(Liste);

			AddMenuItem("Neu", new EventHandler(Neu_Click), Shortcut.F2);
			AddMenuItem("Speichern", new EventHandler(Speichern_Click), Shortcut.CtrlS);
			AddMenuItem("Löschen", new EventHandler(Löschen_Click), Shortcut.F7);
			AddMenuItem("Einkaufspreis", new EventHandler(Einkaufspreis_Click), Shortcut.F5);
		}

		private void Beschriftung(string Text, int Zeile)
		{
			Label l = new Label();
			l.Text = Text;
			l.Width = 150;
			l.Location = new System.Drawing.Point(8, 11 + 26 * Zeile);
			Controls.Add(l);
		}

		/// <summary> A label and a box in this row of the grid </summary>
		private TextBox Feld(string Text, int Zeile)
		{
			Beschriftung(Text, Zeile);
			TextBox Box = new TextBox();
			Box.Location = new System.Drawing.Point(160, 8 + 26 * Zeile);
			Box.Width = 200;
			Controls.Add(Box);
			return Box;
		}

		public override void InitViewLists()
		{
			// Each call gives every combo box a new KonstanteViewList read from the server. The
			// supplier combo is cleared before it is refilled, so repeated calls do not add
			// duplicates.
			for(int i = 0; i < Konstantenarten.Length; i++)
				Konstanten[i].Konstanten = new KonstanteViewList(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, Konstantenarten[i]);
			ComboBoxLieferant.Items.Clear();
			foreach(KontaktItemView Lieferant in _FirmenDaten.LieferantenViewList)
				ComboBoxLieferant.Items.Add(Lieferant);
			// A new ArtikelViewList rereads the articles, so numbers and names saved since the
			// last call appear.
			Liste.ArtikelViewList = new ArtikelViewList(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen);
		}

		/// <summary> Shows the article in the boxes; null empties them </summary>
		private void Anzeigen(Artikel a)
		{
			// _Artikel is set even for an empty article. ai is null for a null or empty article,
			// and then every box is cleared.
			_Artikel = a;
			ArtikelItem ai = a == null || a.Empty ? null : (ArtikelItem)a;
			for(int i = 0; i < Felder.Length; i++)
				Boxen[i].Text = ai == null ? "" : (string)ai[Felder[i]];
			if(ai != null)
				Boxen[0].Text = ArtikelnummerConverter.ToView(ai.Artikelnummer);
			for(int i = 0; i < Preise.Length; i++)
				Preisboxen[i].Text = ai == null ? "" : ((double)ai[Preise[i]]).ToString("0.00");
			TextBoxMindestbestellmenge.Text = ai == null ? "" : ai.Mindestbestellmenge.ToString();
			TextBoxEinstandspreis.Text = ai == null ? "" : ai.Einstandspreis.ToString("0.00");
			for(int i = 0; i < Konstanten.Length; i++)
			{
				// Every combo is cleared first, so with no article it shows nothing instead of the
				// previous article's choice.
				Konstanten[i].SelectedIndex = -1;
				if(ai != null)
					Konstanten[i].SelectedItem = ai[Konstantennamen[i]];
			}
			// This reads _Artikel, so _Artikel must be set before it runs, as above.
			EinkaufspreiseAnzeigen();
		}

		private void EinkaufspreiseAnzeigen()
		{
			ListeEinkaufspreise.Items.Clear();
			if(_Artikel == null || _Artikel.Empty)
				return;
			foreach(EinkaufspreisItem ep in _Artikel.Einkaufspreise)
			{
				ListViewItem lvi = new ListViewItem(ep.Lieferant.ToString());
				lvi.SubItems.Add(ep.Einkaufspreis.ToString("0.00"));
				lvi.SubItems.Add(ep.Einkaufsfaktor.ToString("0.00"));
				ListeEinkaufspreise.Items.Add(lvi);
			}
		}

		private void Liste_Click(object sender, EventArgs e)
		{
			if(Liste.SelectedDALItemView == null)
				return;
			// A fresh Artikel is read by ID every time, so unsaved edits in the boxes are dropped.
			Artikel a = new Artikel(_FirmenDaten);
			a.Refresh(Liste.SelectedDALItemView.ID);
			Anzeigen(a);
		}

		/// <summary> Empty boxes for a new article, written on Speichern </summary>
		private void Neu_Click(object sender, EventArgs e)
		{
			Artikel a = new Artikel(_FirmenDaten);
			// Anzeigen resets every combo to no selection, so the first entry of each non-empty
			// list is selected again afterwards.
			a.New();
			Anzeigen(a);
			for(int i = 0; i < Konstanten.Length; i++)
				if(Konstanten[i].Items.Count > 0)
					Konstanten[i].SelectedIndex = 0;
			Boxen[0].Focus();
		}

		/// <summary> The article number as stored </summary>
		private static string Artikelnummer(string Eingabe)
		{
			return ArtikelnummerConverter.FromView(Eingabe);
		}

		/// <summary> The number in the box; a message and false if it is none </summary>
		private bool Zahl(TextBox Box, string Name, out double Wert)
		{
			// A blank box counts as 0 and is valid, so an empty EK-Preis stores a price of 0.
			// Other text is parsed in the current culture.
			if(Box.Text.Trim() == "")
			{
				Wert = 0;
				return true;
			}
			if(double.TryParse(Box.Text, out Wert))
				return true;
			MessageBox.Show(Name + " ist keine Zahl.", HeaderText);
			return false;
		}

		/// <summary> Sets the purchase price of the chosen supplier in the article; written with it on Speichern </summary>
		private void Einkaufspreis_Click(object sender, EventArgs e)
		{
			if(_Artikel == null || _Artikel.Empty)
				return;
			KontaktItemView Lieferant = ComboBoxLieferant.SelectedItem as KontaktItemView;
			if(Lieferant == null)
			{
				MessageBox.Show("Bitte zuerst den Lieferanten wählen.", HeaderText);
				return;
			}
			double Preis;
			if(!Zahl(TextBoxLieferantenpreis, "EK-Preis", out Preis))
				return;
			// The Contains check stops an item that is already in the collection from being added
			// twice. Nothing reaches the database until Speichern.
			EinkaufspreisItem ep = _Artikel.Einkaufspreis(Lieferant);
			ep.Einkaufspreis = Preis;
			ep["Datum"] = DateTime.Now;
			if(!_Artikel.Einkaufspreise.Contains(ep))
				_Artikel.Einkaufspreise.Add(ep);
			EinkaufspreiseAnzeigen();
		}

		private void Speichern_Click(object sender, EventArgs e)
		{
			if(_Artikel == null || _Artikel.Empty)
				return;
			// Every check runs before any value is written, so an input that fails leaves the row
			// exactly as it was.
			ArtikelItem ai = (ArtikelItem)_Artikel;
			string Nummer = Artikelnummer(Boxen[0].Text);
			if(Nummer.Length == 0 || Boxen[1].Text.Trim().Length == 0)
			{
				MessageBox.Show("Bitte Artikelnummer und Bezeichnung eingeben.", HeaderText);
				return;
			}
			// The check uses the stored form of the number, while the message shows the text as it
			// was typed.
			if(_Artikel.ArtikelnummerVergeben(ai.ID, Nummer))
			{
				MessageBox.Show("Die Artikelnummer " + Boxen[0].Text.Trim() + " ist schon vergeben.", HeaderText);
				return;
			}
			double[] Werte = new double[Preise.Length];
			for(int i = 0; i < Preise.Length; i++)
				if(!Zahl(Preisboxen[i], Preise[i], out Werte[i]))
					return;
			int Mindestbestellmenge = 0;
			// The minimum order quantity must be a whole number; a blank box gives 0.
			if(TextBoxMindestbestellmenge.Text.Trim() != "" && !int.TryParse(TextBoxMindestbestellmenge.Text.Trim(), out Mindestbestellmenge))
			{
				MessageBox.Show("Mindestbestellmenge ist keine ganze Zahl.", HeaderText);
				return;
			}
			for(int i = 0; i < Konstanten.Length; i++)
				if(Konstanten[i].SelectedKonstante == null)
				{
					MessageBox.Show("Bitte " + Konstantennamen[i] + " wählen.", HeaderText);
					return;
				}
			// The number is written in its stored form; the loop below starts at 1 because box 0
			// was handled here.
			ai["Artikelnummer"] = Nummer;
			for(int i = 1; i < Felder.Length; i++)
				ai[Felder[i]] = Boxen[i].Text;
			for(int i = 0; i < Preise.Length; i++)
				ai[Preise[i]] = Werte[i];
			ai["Mindestbestellmenge"] = Mindestbestellmenge;
			for(int i = 0; i < Konstanten.Length; i++)
				ai[Konstantennamen[i]] = Konstanten[i].SelectedKonstante;
			// purchase prices set before the article had its constants and name take them now
			foreach(EinkaufspreisItem ep in _Artikel.Einkaufspreise)
			{
				// An empty Guid in the raw row marks a purchase price without a currency or unit;
				// it takes the article's values.
				if((Guid)ep.Row["Währung"] == Guid.Empty)
					ep.Währung = ai.Währung;
				if((Guid)ep.Row["VerrechnungsmengeEinheit"] == Guid.Empty)
					ep.VerrechnungsmengeEinheit = ai.VerrechnungsmengeEinheit;
				if(ep.Lieferant_Bezeichnung == "")
					ep["Lieferant_Bezeichnung"] = ai.Bezeichnung;
			}
			// After Update the article is read again by ID and the lists are refreshed, so the
			// screen shows what was stored.
			_Artikel.Update();
			Artikel a = new Artikel(_FirmenDaten);
			a.Refresh(ai.ID);
			InitViewLists();
			Anzeigen(a);
		}

		private void Löschen_Click(object sender, EventArgs e)
		{
			if(_Artikel == null || _Artikel.Empty)
				return;
			// Only a Yes answer deletes the article.
			if(MessageBox.Show("Artikel " + Boxen[0].Text + " löschen?", HeaderText, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			try
			{
				_Artikel.Delete();
			}
			catch(Exception ex)
			{
				// If Delete fails, the reason is shown and the article stays on screen.
				MessageBox.Show("Der Artikel kann nicht gelöscht werden: " + ex.Message, HeaderText);
				return;
			}
			Anzeigen(null);
			InitViewLists();
		}
	}
}
