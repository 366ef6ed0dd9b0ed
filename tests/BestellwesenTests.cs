/*
 * Drives the article information, the article screen and the order-proposal screen through the
 * Bildschirm helpers, as a user would, and checks their lists and the purchase orders they write.
 * Zugang gives a new article stock and a purchase price through a goods receipt. Bestellen saves
 * customer orders or purchase orders for that article. Zeile reads the single row a list must
 * show. Each test uses its own article numbers, so its rows do not mix with those of other tests.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DAL.Artikel.Forms;
using DAL.Auftrag;
using DAL.Bestellwesen.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Lagerbuchhaltung;
using Xunit;

namespace GalleLin.Tests
{
	/// <summary> Article information and the order proposal, through their screens </summary>
	public class BestellwesenTests : IDisposable
	{
		private readonly FirmenDaten fd = Testdatenbank.Firma();
		private readonly AuftragTests Aufträge = new AuftragTests();
		/// <summary>
		/// Host form for the article screen; Dispose, which xUnit calls after each test, frees it.
		/// </summary>
		private readonly Form Fenster = new Form();

		public void Dispose()
		{
			Fenster.Dispose();
		}

		/// <summary> A new article with a goods receipt of the quantity from supplier 70001 at the price, which becomes its purchase price </summary>
		private Guid Zugang(string Nummer, double Menge, double Preis)
		{
			Guid ID = Testdatenbank.NeuerArtikel(fd, Nummer);
			Lagerbewegung lb = new Lagerbewegung(fd);
			lb.New();
			lb.Artikel = Aufträge.Artikel(ID);
			// The supplier and the price on this movement become the article's purchase price,
			// which the purchase-price list and the proposal later show.
			lb.SetLieferant(Aufträge.Kontakt(Testdatenbank.Lieferant));
			((LagerbewegungItem)lb).Menge = Menge;
			((LagerbewegungItem)lb).Einkaufspreis = Preis;
			lb.Update();
			return ID;
		}

		/// <summary> Saves the new header of the contact with one position of the article; returns its number </summary>
		private int Bestellen(Kopfzeile k, Guid Kontakt, Guid Artikel, double Menge)
		{
			k.New(Aufträge.Kontakt(Kontakt));
			// Only common Kopfzeile members are used, so the same helper saves customer orders and
			// purchase orders.
			k.NewPositionszeile(Aufträge.Artikel(Artikel)).Bestellmenge = Menge;
			k.Update();
			return ((KopfzeileItem)k).Verwaltungsnummer;
		}

		/// <summary> The texts of the only row of the list </summary>
		private static string[] Zeile(Control c, string Liste)
		{
			ListView l = (ListView)Bildschirm.Feld(c, Liste);
			// Assert.Single fails unless the list holds exactly one row, so a stray extra row
			// breaks the calling assert.
			ListViewItem lvi = (ListViewItem)Assert.Single(l.Items);
			string[] Texte = new string[lvi.SubItems.Count];
			for(int i = 0; i < Texte.Length; i++)
				Texte[i] = lvi.SubItems[i].Text;
			return Texte;
		}

		[Fact]
		public void ArtikelinfoZeigtBestandOffeneAuftraegeBestellungenUndEinkaufspreise()
		{
			Guid ID = Zugang("0000120001", 8, 30);
			int Auftrag = Bestellen(new AuftragKopfzeile(fd, false), Testdatenbank.Berger, ID, 3);
			AuftragKopfzeile Geliefert = new AuftragKopfzeile(fd, false);
			// This order of 5 gets a delivery note, so it is no longer open and only the order of
			// 3 is listed.
			Bestellen(Geliefert, Testdatenbank.Berger, ID, 5);
			Geliefert.LieferscheinErstellen(true);
			int Bestellung = Bestellen(new BestellKopfzeile(fd), Testdatenbank.Lieferant, ID, 20);

			ArtikelinfoControl c = new ArtikelinfoControl(fd);
			c.InitViewLists();
			TextBox Nummer = (TextBox)Bildschirm.Feld(c, "TextBoxArtikel");
			// The six-digit entry finds the article stored as 0000120001.
			Bildschirm.Eingabe(Nummer, "120001");
			string Heute = DateTime.Today.ToShortDateString();
			Assert.Equal((8.0).ToString("N2"), ((Label)Bildschirm.Feld(c, "LabelBestand")).Text);
			Assert.Equal(new string[] { Auftrag.ToString(), "10001", "Schlosserei Berger", Heute, (3.0).ToString("N2") }, Zeile(c, "ListeAufträge"));
			Assert.Equal(new string[] { Bestellung.ToString(), "70001", "Stahlhandel Nord", Heute, (20.0).ToString("N2") }, Zeile(c, "ListeBestellungen"));
			Assert.Equal(new string[] { "70001", "Stahlhandel Nord", "", (30.0).ToString("N2"), Heute }, Zeile(c, "ListeEinkaufspreise"));

			// An unknown number is answered with one dialog, recorded as Artikelinfo, and the
			// order list is emptied.
			Assert.Equal(new object[] { "Artikelinfo" }, Bildschirm.MitDialogen(delegate { Bildschirm.Eingabe(Nummer, "129999"); }).ToArray());
			Assert.Empty(((ListView)Bildschirm.Feld(c, "ListeAufträge")).Items);
		}

		[Fact]
		public void BestellvorschlagWirdJeLieferantEineBestellung()
		{
			// A: stock 2, 3 on order; B: stock 4; both with a minimum of 10 set in the articles screen
			Guid A = Zugang("0000120002", 2, 30), B = Zugang("0000120003", 4, 12);
			// Three of A are already on order, and the proposal subtracts them.
			Bestellen(new BestellKopfzeile(fd), Testdatenbank.Lieferant, A, 3);
			// B's purchase condition comes before the supplier's price
			Testdatenbank.Sql(fd, "INSERT INTO $EINKAUFSKONDITIONEN$ VALUES (gen_random_uuid(), @p0, '2000-01-01', 0, 11, 0)", B);
			ArtikelControl ac = new ArtikelControl(fd);
			ac.Dock = DockStyle.Fill;
			Fenster.Controls.Add(ac);
			Fenster.Show();
			ac.InitViewLists();
			// Each article is selected in the list, given a minimum order quantity of 10 and saved
			// through the menu.
			foreach(Guid ID in new Guid[] { A, B })
			{
				StammdatenTests.Anklicken((DALItemListView)Bildschirm.Feld(ac, "Liste"), ID);
				((TextBox)Bildschirm.Feld(ac, "TextBoxMindestbestellmenge")).Text = "10";
				Bildschirm.Menü(ac, "Speichern");
			}

			BestellvorschlagControl c = new BestellvorschlagControl(fd);
			c.InitViewLists();
			ListView Liste = (ListView)Bildschirm.Feld(c, "Liste");
			ArrayList Zeilen = new ArrayList();
			// Columns 5 to 7 of each row hold the proposed quantity, the supplier and the price.
			foreach(ListViewItem lvi in Liste.Items)
				Zeilen.Add(lvi.Text + " " + lvi.SubItems[5].Text + " " + lvi.SubItems[6].Text + " " + lvi.SubItems[7].Text);
			// A: 10 − 2 in stock − 3 on order = 5, at 30. B: 10 − 4 = 6, shown at its receipt
			// price of 12.
			Assert.Equal(new object[] { "120002 " + (5.0).ToString("N2") + " 70001 Stahlhandel Nord " + (30.0).ToString("0.00"),
				"120003 " + (6.0).ToString("N2") + " 70001 Stahlhandel Nord " + (12.0).ToString("0.00") }, Zeilen.ToArray());
			// Creating the orders must not show any dialog.
			Assert.Empty(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Bestellungen erstellen"); }));

			// one purchase order to 70001 with both; then the proposal is covered
			object Bestellung = Testdatenbank.Sql(fd, "SELECT Auftrag FROM $BESTELLPOSITIONEN$ WHERE ArtikelID = @p0 AND Bestellmenge = 5 AND Preis = 30", A);
			// Both positions share one purchase order, and B is ordered at the condition price 11
			// rather than the shown 12.
			Assert.Equal(Bestellung, Testdatenbank.Sql(fd, "SELECT Auftrag FROM $BESTELLPOSITIONEN$ WHERE ArtikelID = @p0 AND Bestellmenge = 6 AND Preis = 11", B));
			Assert.Equal(Testdatenbank.Lieferant, Testdatenbank.Sql(fd, "SELECT KundenID FROM $BESTELLUNGEN$ WHERE ID = @p0", Bestellung));
			Assert.Empty(Liste.Items);
		}

		[Fact]
		public void ArtikelOhneEinkaufspreisWirdNichtBestellt()
		{
			Guid ID = Testdatenbank.NeuerArtikel(fd, "0000120004");
			// The article gets a minimum of 5 but no goods receipt, so it has no purchase price.
			Testdatenbank.Sql(fd, "UPDATE $ARTIKEL$ SET Mindestbestellmenge = 5 WHERE ID = @p0", ID);
			BestellvorschlagControl c = new BestellvorschlagControl(fd);
			c.InitViewLists();
			// Creating orders is answered with one dialog, recorded as Bestellvorschlag, and
			// writes no position for the article.
			Assert.Equal(new object[] { "Bestellvorschlag" }, Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Bestellungen erstellen"); }).ToArray());
			Assert.Equal(0L, Convert.ToInt64(Testdatenbank.Sql(fd, "SELECT count(*) FROM $BESTELLPOSITIONEN$ WHERE ArtikelID = @p0", ID)));
			// The minimum is reset, so that later proposals no longer hold this article.
			Testdatenbank.Sql(fd, "UPDATE $ARTIKEL$ SET Mindestbestellmenge = 0 WHERE ID = @p0", ID);
		}
	}
}
