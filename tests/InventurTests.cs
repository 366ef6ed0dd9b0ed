/*
 * Walks a stocktaking through its screens: taking the stock over as inventory, entering counts,
 * writing values down, printing the stock and inventory lists, sorting the overview and deleting
 * the inventory. Zugang makes a stock article with a goods receipt whose price covers the whole
 * quantity, so 10 at 40 gives a unit price of 4.00. Zeile finds an article's row by its number,
 * and Befehl types into boxes and runs a menu command, returning the message titles. The steps
 * must run in this order, since each screen works on the inventory the earlier ones made, and the
 * last step removes it.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Inventur;
using DAL.Inventur.Forms;
using DAL.Lagerbuchhaltung;
using Xunit;

namespace GalleLin.Tests
{
	/// <summary> The stocktaking, through its screens </summary>
	public class InventurTests : Bildschirmtest
	{
		/// <summary> A new stock article with a goods receipt of the quantity at the price for all of it </summary>
		private Guid Zugang(string Nummer, double Menge, double Preis)
		{
			AuftragTests Aufträge = new AuftragTests();
			Guid ID = Testdatenbank.NeuerArtikel(fd, Nummer);
			Lagerbewegung lb = new Lagerbewegung(fd);
			lb.New();
			lb.Artikel = Aufträge.Artikel(ID);
			lb.SetLieferant(Aufträge.Kontakt(Testdatenbank.Lieferant));
			((LagerbewegungItem)lb).Menge = Menge;
			((LagerbewegungItem)lb).Einkaufspreis = Preis;
			// Saving the movement books the receipt into stock.
			lb.Update();
			return ID;
		}

		/// <summary> The row of the article in the screen's list, null if it has none </summary>
		private static ListViewItem Zeile(Control c, string Artikelnummer)
		{
			foreach(ListViewItem lvi in ((ListView)Bildschirm.Feld(c, "Liste")).Items)
				if(((InventurItemView)lvi.Tag).Artikelnummer == Artikelnummer)
					return lvi;
			return null;
		}

		/// <summary> Types the texts into the boxes and runs the command; returns the titles of the messages </summary>
		private static object[] Befehl(ControlBase c, string Menü, params string[] FelderUndTexte)
		{
			// The params alternate box name and text, so i steps by two and the count must be
			// even.
			for(int i = 0; i < FelderUndTexte.Length; i += 2)
				((TextBox)Bildschirm.Feld(c, FelderUndTexte[i])).Text = FelderUndTexte[i + 1];
			return Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, Menü); }).ToArray();
		}

		[Fact]
		public void InventurUebernehmenZaehlenAbwertenDruckenUndLoeschen()
		{
			// Unit prices: 40 / 10 = 4.00 and 50 / 5 = 10.00.
			Zugang("0000130001", 10, 40);
			Zugang("0000130002", 5, 50);

			Control c = Zeigen(new ArtikelbestandControl(fd));
			// Article numbers show without their leading zeros; column 5 holds the stock of 10.
			Assert.Equal((10.0).ToString("N2"), Zeile(c, "130001").SubItems[5].Text);
			Assert.Empty(Befehl((ControlBase)c, "Als Inventur übernehmen"));
			// A second takeover, while the first inventory stands, is answered with a message.
			Assert.Equal(new object[] { "Artikelbestand" }, Befehl((ControlBase)c, "Als Inventur übernehmen"));

			InventurControl ic = (InventurControl)Zeigen(new InventurControl(fd));
			Assert.Empty(Befehl(ic, "Speichern", "TextBoxArtikel", "130001", "TextBoxZählmenge", "8"));
			// A count that is not a number is refused.
			Assert.Equal(new object[] { "Inventurerfassung" }, Befehl(ic, "Speichern", "TextBoxArtikel", "130002", "TextBoxZählmenge", "fünf"));
			// An unknown article number is refused.
			Assert.Equal(new object[] { "Inventurerfassung" }, Befehl(ic, "Speichern", "TextBoxArtikel", "139999", "TextBoxZählmenge", "5"));
			Assert.Empty(Befehl(ic, "Speichern", "TextBoxArtikel", "130002", "TextBoxZählmenge", "5"));
			// Only the two valid counts were saved.
			Assert.Equal(2, ((ListView)Bildschirm.Feld(ic, "Liste")).Items.Count);
			Assert.Equal((8.0).ToString("N2"), Zeile(ic, "130001").SubItems[5].Text);

			InventurAbwertungControl aw = (InventurAbwertungControl)Zeigen(new InventurAbwertungControl(fd));
			// With no row selected, the write-down is refused.
			Assert.Equal(new object[] { "Inventurabwertung" }, Befehl(aw, "Abwerten", "TextBoxProzent", "50"));
			Zeile(aw, "130002").Selected = true;
			Assert.Empty(Befehl(aw, "Abwerten", "TextBoxProzent", "50"));

			string Text = Drucker.Drucken(delegate { Bildschirm.Menü(new ArtikelbestandlisteControl(fd), "Drucken"); }, 1);
			// The stock list shows 10 on hand at 4.00, worth 40.00.
			Assert.Matches(@"130001\s+Stahlrohr 40x2\s+10,00\s+4,00\s+40,00", Text);
			Text = Drucker.Drucken(delegate { Bildschirm.Menü(new InventurlisteControl(fd), "Drucken"); }, 1);
			// Counted 8 of 10: the difference of 2 is shown with a trailing minus, the value is 8
			// × 4.00 = 32.00, and there is no write-down.
			Assert.Matches(@"130001\s+Stahlrohr 40x2\s+10,00\s+8,00\s+2,00-\s+4,00\s+0\s+32,00", Text);
			// Counted 5 of 5 at 10.00 and written down 50 %: 50.00 × 0.5 = 25.00; with the 32.00
			// above the sum is 57.00.
			Assert.Matches(@"130002\s+Stahlrohr 40x2\s+5,00\s+5,00\s+0,00\s+10,00\s+50\s+25,00", Text);
			// the articles not counted have no value; other tests' stock articles may push the sum to a
			// page where the watermark splits the line
			Assert.Matches(@"Summe:[\s\S]*\s57,00", Text);

			ListView Übersicht = (ListView)Bildschirm.Feld(Zeigen(new InventurÜbersichtControl(fd)), "Liste");
			// OnColumnClick is protected, so reflection raises the click on column 8 as a user
			// would, and the overview sorts by that column.
			typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Übersicht, new object[] { new ColumnClickEventArgs(8) });
			Assert.Equal("130001", ((InventurItemView)Übersicht.Items[0].Tag).Artikelnummer);
			Assert.Equal("130002", ((InventurItemView)Übersicht.Items[1].Tag).Artikelnummer);

			InventurLöschenControl lc = (InventurLöschenControl)Zeigen(new InventurLöschenControl(fd));
			// The confirmation is answered Yes, so the inventory is really deleted.
			Assert.Equal(new object[] { "Inventur löschen" }, Bildschirm.MitDialogen(delegate { Bildschirm.Menü(lc, "Löschen"); }, DialogResult.Yes).ToArray());
			Assert.False(new Inventur(fd).Vorhanden);
			Assert.Empty(((ListView)Bildschirm.Feld(lc, "Liste")).Items);
			// Deleting again with no inventory left gives a message.
			Assert.Equal(new object[] { "Inventur löschen" }, Befehl(lc, "Löschen"));
		}

		[Fact]
		public void AbwertungEinerWarengruppeTrifftNurDerenArtikel()
		{
			Guid ID = Testdatenbank.NeuerArtikel(fd, "0000130003");
			// The article's group is kept so it can be restored at the end.
			object Stahl = Testdatenbank.Sql(fd, "SELECT Warengruppe FROM $ARTIKEL$ WHERE ID = @p0", ID);
			// Guid.Empty takes the article out of its group, so a write-down of the group must
			// skip it.
			Testdatenbank.Sql(fd, "UPDATE $ARTIKEL$ SET Warengruppe = @p0 WHERE ID = @p1", Guid.Empty, ID);
			Inventur inv = new Inventur(fd);
			// Takes the current stock over as inventory, this article included.
			inv.Übernehmen();

			InventurAbwertungControl aw = (InventurAbwertungControl)Zeigen(new InventurAbwertungControl(fd));
			((ComboBox)Bildschirm.Feld(aw, "ComboBoxWarengruppe")).SelectedIndex = 1;
			// 120 % is refused, 20 % is accepted.
			Assert.Equal(new object[] { "Inventurabwertung" }, Befehl(aw, "Abwerten", "TextBoxProzent", "120"));
			Assert.Empty(Befehl(aw, "Abwerten", "TextBoxProzent", "20"));
			foreach(InventurzeileItemView z in inv.Zeilen)
				Assert.Equal(z.Artikelnummer == "130003" ? 0 : 20, z.Abwertung);

			// Deletes the inventory and restores the group; this is skipped when an assert above
			// fails.
			inv.Löschen();
			Testdatenbank.Sql(fd, "UPDATE $ARTIKEL$ SET Warengruppe = @p0 WHERE ID = @p1", Stahl, ID);
		}
	}
}
