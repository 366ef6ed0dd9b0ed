/*
 * Checks two tools built on material notes: updating the prices of open notes within a number
 * range, and turning notes into orders. Notes are saved through Materialschein and read back by
 * their number through Laden. Each screen is used without a form, and InitViewLists is called
 * before any command.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DAL.Auftrag;
using DAL.Auftrag.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Textbaustein;
using Xunit;

namespace GalleLin.Tests
{
	public class MaterialTests
	{
		private readonly FirmenDaten fd = Testdatenbank.Firma();
		private readonly AuftragTests Aufträge = new AuftragTests();

		private static TextBox Box(object Screen, string Name)
		{
			return (TextBox)Bildschirm.Feld(Screen, Name);
		}

		/// <summary> A saved material note of Berger: the article in the quantities given, at price 0, and the assembly text block at 50 </summary>
		private int Materialschein(Guid Artikel, params double[] Mengen)
		{
			MaterialerfassungKopfzeile mk = new MaterialerfassungKopfzeile(fd);
			mk.New(Aufträge.Kontakt(Testdatenbank.Berger));
			foreach(double Menge in Mengen)
				mk.NewPositionszeile(Aufträge.Artikel(Artikel)).Bestellmenge = Menge;
			Textbaustein tb = new Textbaustein(fd);
			tb.Refresh(Testdatenbank.Montage);
			mk.NewPositionszeile(tb).Preis = 50;
			mk.Update();
			// This number is what Laden and both screens take to find the note.
			return ((KopfzeileItem)mk).Verwaltungsnummer;
		}

		private MaterialerfassungKopfzeile Laden(int Nummer)
		{
			MaterialerfassungKopfzeile mk = new MaterialerfassungKopfzeile(fd);
			mk.Refresh(Nummer, fd.Konstanten);
			return mk;
		}

		[Fact]
		public void PreiseDerOffenenMaterialscheineWerdenAktualisiert()
		{
			Guid ID = Testdatenbank.NeuerArtikel(fd, "0000120201");
			int m1 = Materialschein(ID, 2), m2 = Materialschein(ID, 4);
			// Only after both notes were saved at price 0 does the article get a selling price of
			// 12.5 and a sales condition row.
			Testdatenbank.Sql(fd, "UPDATE $ARTIKEL$ SET Verkaufspreis = 12.5 WHERE ID = @p0; " +
				"INSERT INTO $VERKAUFSKONDITIONEN$ VALUES (gen_random_uuid(), @p0, '2000-01-01', 4, 0, 10)", ID);
			MaterialPreiseAktualisierenControl c = new MaterialPreiseAktualisierenControl(fd);
			c.InitViewLists();
			// a range without an open note is refused
			Box(c, "TextBoxVonVerwaltungsnummer").Text = Box(c, "TextBoxBisVerwaltungsnummer").Text = "1";
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Preise aktualisieren"); }));
			Assert.Equal(50.0, Laden(m1).NettoAuftragswert(Berechnungsgrundlage.Bestellmenge));

			Box(c, "TextBoxVonVerwaltungsnummer").Text = m1.ToString();
			Box(c, "TextBoxBisVerwaltungsnummer").Text = m2.ToString();
			Assert.Equal("Materialpreise aktualisieren", Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Preise aktualisieren"); })[0]);
			MaterialerfassungKopfzeile erster = Laden(m1), zweiter = Laden(m2);
			Assert.Equal(2, erster.PositionszeileList.Count);
			// The note of 2 pieces gets the new price with no condition discount, and the text
			// block keeps its 50.
			Assert.Equal(12.5, ((PositionszeileItem)erster.PositionszeileList[0]).Preis);
			Assert.Equal(0.0, ((PositionszeileItem)erster.PositionszeileList[0]).Konditionenrabatt);
			Assert.Equal(50.0, ((PositionszeileItem)erster.PositionszeileList[1]).Preis);
			Assert.Equal(10.0, ((PositionszeileItem)zweiter.PositionszeileList[0]).Konditionenrabatt);
			// The note of 4 pieces gets the 10 % condition discount: 4 × 12.50 = 50, less 10 % is
			// 45, plus the text block's 50 gives 95.
			Assert.Equal(95.0, zweiter.NettoAuftragswert(Berechnungsgrundlage.Bestellmenge));
		}

		[Fact]
		public void MaterialscheinWirdAuftrag()
		{
			int m1 = Materialschein(Testdatenbank.Rohr, 1, 2), m2 = Materialschein(Testdatenbank.Rohr, 3);
			MaterialscheinAuftragserstellungControl c = new MaterialscheinAuftragserstellungControl(fd);
			c.InitViewLists();
			// CreateControl creates the control's handle even though it sits on no form.
			c.CreateControl();
			// nothing chosen: the screen says so
			Assert.Equal("Meldung", Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Aufträge erstellen"); })[0]);

			// Entering m1 puts exactly that note into the list of notes to convert.
			Bildschirm.Eingabe(Box(c, "TextBoxKopfzeile"), m1.ToString());
			KopfzeileListView Liste = (KopfzeileListView)Bildschirm.Feld(c, "ListViewAngebote");
			Assert.Single(Liste.KopfzeileViewArrayList);
			ArrayList Dialoge = Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Aufträge erstellen"); });
			// One message reports the orders created with 0 errors. The converted note leaves both
			// the list and the table, while m2 stays.
			Assert.Equal("Erzeugte Aufträge (0 Fehler)", Dialoge[0]);
			Assert.Empty(Liste.Items);
			Assert.True(Laden(m1).Empty);
			Assert.False(Laden(m2).Empty);

			// The highest order number is taken to be the order just created.
			int Auftrag = (int)Testdatenbank.Sql(fd, "SELECT max(Verwaltungsnummer) FROM $AUFTRÄGE$");
			AuftragKopfzeile ak = new AuftragKopfzeile(fd, false);
			ak.Refresh(Auftrag, fd.Konstanten);
			// the two positions of the tube are one
			Assert.Equal(2, ak.PositionszeileList.Count);
			// The 1 and 2 pieces of tube from m1 become one position of 3.
			Assert.Equal(3.0, ((PositionszeileItem)ak.PositionszeileList[0]).Bestellmenge);
		}
	}
}
