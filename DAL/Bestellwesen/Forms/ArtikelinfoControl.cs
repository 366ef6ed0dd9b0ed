/*
 * For an article looked up by its number, shows its description, stock, open customer orders, open
 * purchase orders and purchase prices. Pressing Enter in the number box loads the article into
 * _Artikel, which becomes null when the number is unknown. Anzeigen always clears every label and
 * list, then refills them from _Artikel. InitViewLists reloads the same article by its ID, so the
 * screen follows changes made elsewhere.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DAL.Artikel;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Bestellwesen.Forms
{
	/// <summary>
	/// The article order information screen (Bestellwesen.Artikelinfo): for the article whose
	/// number is typed in, its stock, the customer orders and purchase orders still open with it,
	/// and its purchase prices per supplier.
	/// </summary>
	public class ArtikelinfoControl : ControlBaseFirmenDaten
	{
		/// <summary>
		/// This reuses the box of KonditionenControlBase, which raises Eingabe on Enter.
		/// </summary>
		private readonly KonditionenControlBase.ArtikelnummerBox TextBoxArtikel = new KonditionenControlBase.ArtikelnummerBox();
		private readonly Label LabelArtikel = new Label();
		private readonly Label LabelBestand = new Label();
		private readonly ListView ListeAufträge;
		private readonly ListView ListeBestellungen;
		private readonly ListView ListeEinkaufspreise;
		/// <summary>
		/// A null value means no article is shown, and Anzeigen then leaves everything empty.
		/// </summary>
		private Artikel.Artikel _Artikel = null;

		public ArtikelinfoControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Artikelinfo";
			Beschriftung("Artikelnummer", 8, 11);
			TextBoxArtikel.Location = new System.Drawing.Point(110, 8);
			TextBoxArtikel.Width = 120;
			TextBoxArtikel.Eingabe += new EventHandler(TextBoxArtikel_Eingabe);
			Controls.Add(TextBoxArtikel);
			LabelArtikel.Location = new System.Drawing.Point(240, 11);
			LabelArtikel.Width = 400;
			Controls.Add(LabelArtikel);
			Beschriftung("Bestand", 8, 37);
			LabelBestand.Location = new System.Drawing.Point(110, 37);
			LabelBestand.Width = 120;
			Controls.Add(LabelBestand);

			// The lists sit at heights 64, 224 and 384, 160 pixels apart. Each is placed 20 below
			// its heading and is 130 high.
			ListeAufträge = Liste("Offene Aufträge", 64, new string[] { "Auftrag", "Kunde", "Name", "Datum", "Offene Menge" });
			ListeBestellungen = Liste("Offene Bestellungen", 224, new string[] { "Bestellung", "Lieferant", "Name", "Datum", "Offene Menge" });
			ListeEinkaufspreise = Liste("Einkaufspreise", 384, new string[] { "Lieferant", "Name", "Artikelnummer des Lieferanten", "EK-Preis", "Datum" });
		}

		private void Beschriftung(string Text, int x, int y)
		{
			Label l = new Label();
			l.Text = Text;
			l.AutoSize = true;
			l.Location = new System.Drawing.Point(x, y);
			Controls.Add(l);
		}

		/// <summary> A list with its heading at this height </summary>
		private ListView Liste(string Überschrift, int y, string[] Spalten)
		{
			Beschriftung(Überschrift, 8, y);
			ListView l = new ListView();
			l.View = View.Details;
			l.FullRowSelect = true;
			foreach(string Spalte in Spalten)
				l.Columns.Add(Spalte, Spalte == "Name" ? 200 : Spalte.Length > 15 ? 190 : 110, HorizontalAlignment.Left);
			l.Location = new System.Drawing.Point(8, y + 20);
			l.Size = new System.Drawing.Size(760, 130);
			Controls.Add(l);
			return l;
		}

		/// <summary> Shows the chosen article again, as it is now </summary>
		public override void InitViewLists()
		{
			if(_Artikel != null)
				_Artikel.Refresh(((ArtikelItem)_Artikel).ID);
			Anzeigen();
		}

		/// <summary> Looks the article up by its number </summary>
		private void TextBoxArtikel_Eingabe(object sender, EventArgs e)
		{
			_Artikel = new Artikel.Artikel(_FirmenDaten);
			_Artikel.Refresh(TextBoxArtikel.Text);
			// Empty is read before _Artikel is cleared, so the message appears after the screen is
			// already empty.
			bool Unbekannt = _Artikel.Empty;
			if(Unbekannt)
				_Artikel = null;
			Anzeigen();
			if(Unbekannt)
				MessageBox.Show("Der Artikel " + TextBoxArtikel.Text + " ist nicht bekannt.", HeaderText);
		}

		private void Anzeigen()
		{
			LabelArtikel.Text = LabelBestand.Text = "";
			ListeAufträge.Items.Clear();
			ListeBestellungen.Items.Clear();
			ListeEinkaufspreise.Items.Clear();
			if(_Artikel == null)
				return;
			LabelArtikel.Text = ((ArtikelItem)_Artikel).Bezeichnung;
			LabelBestand.Text = _Artikel.Bestand.ToString("N2");
			// The columns of each DataTable appear in their own order, which has to match the five
			// headings.
			Füllen(ListeAufträge, _Artikel.OffenePositionen(Kopfzeilenart.Auftrag));
			Füllen(ListeBestellungen, _Artikel.OffenePositionen(Kopfzeilenart.Bestellung));
			foreach(EinkaufspreisItem ep in _Artikel.Einkaufspreise)
				Zeile(ListeEinkaufspreise, new object[] { ep.Lieferant.Nummer, ep.Lieferant.MatchCode, ep.Lieferant_Artikelnummer, ep.Einkaufspreis, ep["Datum"] });
		}

		private static void Füllen(ListView Liste, DataTable Tabelle)
		{
			foreach(DataRow dr in Tabelle.Rows)
				Zeile(Liste, dr.ItemArray);
		}

		/// <summary> A row of the values: dates without the time, numbers with two places </summary>
		private static void Zeile(ListView Liste, object[] Werte)
		{
			// The first value becomes the row's text and later values become subitems.
			ListViewItem lvi = null;
			foreach(object Wert in Werte)
			{
				// Dates show without time, and doubles show with two places in the current
				// culture, so 12.5 becomes 12.50. Any other value uses ToString, so a DBNull shows
				// as empty.
				string Text = Wert is DateTime ? ((DateTime)Wert).ToShortDateString() : Wert is double ? ((double)Wert).ToString("N2") : Wert.ToString();
				if(lvi == null)
					lvi = new ListViewItem(Text);
				else
					lvi.SubItems.Add(Text);
			}
			Liste.Items.Add(lvi);
		}
	}
}
