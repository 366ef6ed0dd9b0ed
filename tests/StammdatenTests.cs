/*
 * Maintains master data through the text block and article screens: creating, refusing a duplicate
 * key, changing and deleting, with each step checked in the list and in the tables. Anklicken
 * selects a row by record ID and raises the click the screens react to, and other test classes use
 * it too. The text block test ends by using the new block as an order position. The article test
 * also checks the supplier prices entered together with the article.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using DAL.Artikel;
using DAL.Artikel.Forms;
using DAL.Auftrag;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Konstante.Forms;
using DAL.Textbaustein;
using DAL.Textbaustein.Forms;
using Xunit;

namespace GalleLin.Tests
{
	public class StammdatenTests : Bildschirmtest
	{
		/// <summary> Clicks the row of the list that shows the record with this ID </summary>
		internal static void Anklicken(DALItemListView Liste, Guid ID)
		{
			// Selects the last row whose record has the ID. If no row has it, the selection stays
			// as it was and the click is raised anyway.
			for(int i = 0; i < Liste.Items.Count; i++)
				if(((DALItemView)Liste.Items[i].Tag).ID == ID)
					Liste.SelectedItem = i;
			// OnClick is protected, so it is called through reflection with empty event arguments.
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Liste, new object[] { EventArgs.Empty });
		}

		private long Anzahl(string sql, params object[] Werte)
		{
			// Convert.ToInt64 accepts whatever integer type the count comes back as, where a cast
			// would need the exact type.
			return Convert.ToInt64(Testdatenbank.Sql(fd, sql, Werte));
		}

		[Fact]
		public void TextbausteinErfassenAendernLoeschenUndImAuftragVerwenden()
		{
			TextbausteinControl tc = new TextbausteinControl(fd);
			Zeigen(tc);
			TextBox Kennung = (TextBox)Bildschirm.Feld(tc, "TextBoxKennung");
			TextBox Text = (TextBox)Bildschirm.Feld(tc, "TextBoxText");
			ComboBoxKonstante[] Konstanten = (ComboBoxKonstante[])Bildschirm.Feld(tc, "Konstanten");
			DALItemListView Liste = (DALItemListView)Bildschirm.Feld(tc, "Liste");
			// Counts are taken relative to the rows already in the list, so rows from elsewhere do
			// not matter.
			int Vorher = Liste.Items.Count;

			Bildschirm.Menü(tc, "Neu");
			Kennung.Text = "ANFAHRT";
			Text.Text = "Anfahrt pauschal";
			Bildschirm.Menü(tc, "Speichern");
			Bildschirm.Menü(tc, "Neu");
			Kennung.Text = "ENTSORGUNG";
			Text.Text = "Entsorgung";
			Bildschirm.Menü(tc, "Speichern");
			Assert.Equal(Vorher + 2, Liste.Items.Count);
			// a Kennung already taken is refused
			Bildschirm.Menü(tc, "Neu");
			Kennung.Text = "MONTAGE";
			// MONTAGE already exists, so saving brings up one message, and the table still holds
			// exactly one row with it.
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(tc, "Speichern"); }));
			Assert.Equal(1L, Anzahl("SELECT count(*) FROM $TEXTBAUSTEINE$ WHERE Kennung = 'MONTAGE'"));

			// the first one is changed, the second deleted after the question
			Guid Anfahrt = (Guid)Testdatenbank.Sql(fd, "SELECT ID FROM $TEXTBAUSTEINE$ WHERE Kennung = 'ANFAHRT'");
			Guid Entsorgung = (Guid)Testdatenbank.Sql(fd, "SELECT ID FROM $TEXTBAUSTEINE$ WHERE Kennung = 'ENTSORGUNG'");
			Anklicken(Liste, Anfahrt);
			Assert.Equal("Anfahrt pauschal", Text.Text);
			Text.Text = "Anfahrt im Stadtgebiet";
			Bildschirm.Menü(tc, "Speichern");
			Assert.Equal("Anfahrt im Stadtgebiet", (string)Testdatenbank.Sql(fd, "SELECT Text FROM $TEXTBAUSTEINE$ WHERE ID = @p0", Anfahrt));
			Anklicken(Liste, Entsorgung);
			Assert.Equal("ENTSORGUNG", Kennung.Text);
			// The delete question is answered Yes and is the only dialog.
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(tc, "Löschen"); }, DialogResult.Yes));
			Assert.Equal(0L, Anzahl("SELECT count(*) FROM $TEXTBAUSTEINE$ WHERE ID = @p0", Entsorgung));
			Assert.Equal(Vorher + 1, Liste.Items.Count);

			// the new text block becomes a position of an order
			FirmenDaten Firma = Testdatenbank.Firma();
			AuftragTests at = new AuftragTests();
			AuftragKopfzeile ak = new AuftragKopfzeile(Firma, false);
			ak.New(at.Kontakt(Testdatenbank.Berger));
			Textbaustein tb = new Textbaustein(Firma);
			tb.Refresh(Anfahrt);
			ak.NewPositionszeile(tb).Preis = 30;
			ak.Update();
			AuftragKopfzeile geladen = new AuftragKopfzeile(Firma, false);
			geladen.Refresh(((KopfzeileItem)ak).Verwaltungsnummer, Firma.Konstanten);
			Assert.Equal(1, geladen.PositionszeileList.Count);
			PositionszeileItem p = (PositionszeileItem)geladen.PositionszeileList[0];
			Assert.Equal(Anfahrt, p.Textbaustein.ID);
			// The single text block at 30 makes up the whole net value.
			Assert.Equal(30, geladen.NettoAuftragswert(Berechnungsgrundlage.Bestellmenge));
		}

		[Fact]
		public void ArtikelErfassenMitEinkaufspreisenAendernUndLoeschen()
		{
			Guid Schmidt = Guid.NewGuid();
			// A second supplier is written directly into the tables, so the article can get prices
			// from two suppliers.
			Testdatenbank.Sql(fd, "INSERT INTO $ADRESSEN$ (ID, Nummer, Matchcode, Anrede, Zuname, Strasse, PLZ, Ort) VALUES (@p0, 70088, 'Stahl Schmidt', 'Firma', 'Stahl Schmidt', 'Werkstraße 3', '80331', 'München'); " +
				"INSERT INTO $LIEFERANTEN$ (ID, Wareneingangskontogruppe) VALUES (@p0, '0000000a-0000-0000-0000-000000000001')", Schmidt);
			ArtikelControl ac = new ArtikelControl(fd);
			Zeigen(ac);
			TextBox[] Boxen = (TextBox[])Bildschirm.Feld(ac, "Boxen");
			TextBox[] Preisboxen = (TextBox[])Bildschirm.Feld(ac, "Preisboxen");
			ComboBox Lieferant = (ComboBox)Bildschirm.Feld(ac, "ComboBoxLieferant");
			TextBox EKPreis = (TextBox)Bildschirm.Feld(ac, "TextBoxLieferantenpreis");
			ArtikelListView Liste = (ArtikelListView)Bildschirm.Feld(ac, "Liste");
			int Vorher = Liste.Items.Count;

			Bildschirm.Menü(ac, "Neu");
			Boxen[0].Text = "8801";
			Boxen[1].Text = "Flachstahl 30x5";
			Boxen[2].Text = "FLACH30";
			Preisboxen[0].Text = (9.9).ToString("0.00");
			// For each of the two suppliers: select it, enter its price (6.50 for Schmidt, 7.25
			// for the other), and add it with the Einkaufspreis command.
			for(int i = 0; i < Lieferant.Items.Count; i++)
				if(((KontaktItemView)Lieferant.Items[i]).ID == Testdatenbank.Lieferant || ((KontaktItemView)Lieferant.Items[i]).ID == Schmidt)
				{
					Lieferant.SelectedIndex = i;
					EKPreis.Text = (((KontaktItemView)Lieferant.Items[i]).ID == Schmidt ? 6.5 : 7.25).ToString("0.00");
					Bildschirm.Menü(ac, "Einkaufspreis");
				}
			Bildschirm.Menü(ac, "Speichern");
			Bildschirm.Menü(ac, "Neu");
			Boxen[0].Text = "8802";
			Boxen[1].Text = "Winkelstahl 40x4";
			Bildschirm.Menü(ac, "Speichern");
			Assert.Equal(Vorher + 2, Liste.Items.Count);
			// The article number entered as 8801 is stored padded to ten digits.
			Guid Flach = (Guid)Testdatenbank.Sql(fd, "SELECT ID FROM $ARTIKEL$ WHERE Artikelnummer = '0000008801'");
			Guid Winkel = (Guid)Testdatenbank.Sql(fd, "SELECT ID FROM $ARTIKEL$ WHERE Artikelnummer = '0000008802'");
			Artikel a = new Artikel(fd);
			a.Refresh(Flach);
			Assert.Equal(2, a.Einkaufspreise.Count);
			// The price is looked up by the supplier's view, taken from the supplier list by ID.
			Assert.Equal(6.5, a.Einkaufspreis(fd.LieferantenViewList[Schmidt]).Einkaufspreis);
			Assert.Equal(9.9, ((ArtikelItem)a).Verkaufspreis);
			Assert.Equal("Stahl", ((ArtikelItem)a).Warengruppe.Bezeichnung);
			// No price row may have a currency other than the article's, or a description other
			// than the article's name.
			Assert.Equal(0L, Anzahl("SELECT count(*) FROM $EINKAUFSPREISE$ WHERE ArtikelID = @p0 AND (Währung <> @p1 OR Lieferant_Bezeichnung <> 'Flachstahl 30x5')", Flach, ((ArtikelItem)a).Währung.ID));

			// an article number already taken is refused
			Bildschirm.Menü(ac, "Neu");
			Boxen[0].Text = "4711";
			Boxen[1].Text = "Doppelt";
			// 4711 exists already, so saving brings up one message and writes nothing.
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(ac, "Speichern"); }));
			Assert.Equal(0L, Anzahl("SELECT count(*) FROM $ARTIKEL$ WHERE Bezeichnung = 'Doppelt'"));

			// the first one is changed, the second deleted after the question
			Anklicken(Liste, Flach);
			Assert.Equal("8801", Boxen[0].Text);
			// Clicking loads the article together with both of its price rows.
			Assert.Equal(2, ((ListView)Bildschirm.Feld(ac, "ListeEinkaufspreise")).Items.Count);
			Boxen[1].Text = "Flachstahl 30x6";
			Bildschirm.Menü(ac, "Speichern");
			Assert.Equal("Flachstahl 30x6", (string)Testdatenbank.Sql(fd, "SELECT Bezeichnung FROM $ARTIKEL$ WHERE ID = @p0", Flach));
			// Changing the name keeps both price rows.
			Assert.Equal(2L, Anzahl("SELECT count(*) FROM $EINKAUFSPREISE$ WHERE ArtikelID = @p0", Flach));
			Anklicken(Liste, Winkel);
			Assert.Equal("Winkelstahl 40x4", Boxen[1].Text);
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(ac, "Löschen"); }, DialogResult.Yes));
			Assert.Equal(0L, Anzahl("SELECT count(*) FROM $ARTIKEL$ WHERE ID = @p0", Winkel));
			// One of the two new articles is left in the list.
			Assert.Equal(Vorher + 1, Liste.Items.Count);
		}
	}
}
