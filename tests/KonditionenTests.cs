/*
 * Enters sales conditions, purchase conditions and rep commissions through their screens, then
 * checks that new order lines, the invoice and purchase order lines take them up. Staffel drives
 * one tier: Neu, a fixed valid-from date, the from-quantity, the screen's value boxes in order,
 * then Speichern. Three fresh articles keep the sales, purchase and supplier-price cases apart.
 */
using System;
using System.Windows.Forms;
using DAL.Artikel;
using DAL.Auftrag;
using DAL.Common.Forms;
using DAL.Einkaufskondition.Forms;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Verkaufskondition.Forms;
using DAL.Vertreterprovision.Forms;
using Xunit;

namespace GalleLin.Tests
{
	public class KonditionenTests : Bildschirmtest
	{
		private readonly AuftragTests Aufträge = new AuftragTests();

		/// <summary> Enters a new tier on the screen: valid from 2000, from the quantity, with the values </summary>
		private static void Staffel(KonditionenControlBase c, string AbMenge, params string[] Werte)
		{
			Bildschirm.Menü(c, "Neu");
			((TextBox)Bildschirm.Feld(c, "TextBoxGültigAb")).Text = "2000-01-01";
			((TextBox)Bildschirm.Feld(c, "TextBoxAbMenge")).Text = AbMenge;
			// The boxes are filled in order; any boxes after the values given are left as they
			// are.
			TextBox[] Boxen = (TextBox[])Bildschirm.Feld(c, "Boxen");
			for(int i = 0; i < Werte.Length; i++)
				Boxen[i].Text = Werte[i];
			Bildschirm.Menü(c, "Speichern");
		}

		[Fact]
		public void KonditionenAufDenBildschirmenErfasstGeltenInDenPositionen()
		{
			Guid ID = Testdatenbank.NeuerArtikel(fd, "0000300001");
			// purchase orders take purchase conditions, else the supplier's price
			Guid Einkauf = Testdatenbank.NeuerArtikel(fd, "0000300002"), Lieferpreis = Testdatenbank.NeuerArtikel(fd, "0000300003");
			// A supplier price of 7.25 for the third article, which gets no purchase condition.
			Testdatenbank.Sql(fd, "INSERT INTO $EINKAUFSPREISE$ VALUES (gen_random_uuid(), @p0, @p1, 'Winkel', '', 7.25, 1, '00000001-0000-0000-0000-000000000001', 1, " +
				"'00000006-0000-0000-0000-000000000001', 1, now())", Lieferpreis, Testdatenbank.Lieferant);

			KonditionenControlBase vk = Zeigen(new VerkaufskonditionControl(fd));
			// without an article the screen says so
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(vk, "Neu"); }));
			Bildschirm.Eingabe((TextBox)Bildschirm.Feld(vk, "TextBoxArtikel"), "0000300001");
			// As the order line checks below show, from quantity 1 the line gets rebate 5, and
			// from 10 the price 11 with rebate 0.
			Staffel(vk, "1", "0", "5");
			Staffel(vk, "10", "11", "0");
			// a value that is not a number is refused
			Bildschirm.Menü(vk, "Neu");
			((TextBox[])Bildschirm.Feld(vk, "Boxen"))[0].Text = "elf";
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(vk, "Speichern"); }));
			ListView Liste = (ListView)Bildschirm.Feld(vk, "Liste");
			// The refused tier was not added.
			Assert.Equal(2, Liste.Items.Count);

			Guid Lieferant = Testdatenbank.Lieferant;
			KonditionenControlBase ek = Zeigen(new EinkaufskonditionControl(fd));
			Bildschirm.Eingabe((TextBox)Bildschirm.Feld(ek, "TextBoxArtikel"), "0000300002");
			// Purchase tiers: 7 from quantity 0 and 6,20 from 50.
			Staffel(ek, "0", "7", "0");
			Staffel(ek, "50", "6,20", "0");

			KonditionenControlBase vp = Zeigen(new VertreterprovisionControl(fd));
			// The short number 300001 finds the same article as 0000300001, as the commission of 4
			// on its order line shows.
			Bildschirm.Eingabe((TextBox)Bildschirm.Feld(vp, "TextBoxArtikel"), "300001");
			Staffel(vp, "0", "4");
			Staffel(vp, "100", "9");
			Staffel(vp, "150", "12");
			// delete the third tier after the question
			Liste = (ListView)Bildschirm.Feld(vp, "Liste");
			Assert.Equal(3, Liste.Items.Count);
			Liste.Items[2].Selected = true;
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(vp, "Löschen"); }, DialogResult.Yes));
			// The tier from 150 is gone, so a quantity of 100 falls on the commission tier 9.
			Assert.Equal(2, Liste.Items.Count);
			Fenster.Close();

			AuftragKopfzeile ak = new AuftragKopfzeile(fd, false);
			ak.New(Aufträge.Kontakt(Testdatenbank.Berger));
			PositionszeileItem p = ak.NewPositionszeile(Aufträge.Artikel(ID));
			// A new line at its default quantity takes the lowest tiers.
			Assert.Equal(5, p.Konditionenrabatt);
			Assert.Equal(4, p.Provision);
			p.Bestellmenge = 100;
			// Quantity 100 reaches the tier from 10 for price and rebate and the tier from 100 for
			// commission.
			Assert.Equal(11, p.Preis);
			Assert.Equal(0, p.Konditionenrabatt);
			Assert.Equal(9, p.Provision);
			// invoiced, the commission of the rep Huber stands in the commissions overview
			ak.Update();
			ak.EinzelRechnungErstellen(DateTime.Today);
			string Nr = ((KopfzeileItem)ak).Rechnungsnummer.ToString();
			DAL.Rechnungsjournal.Forms.ProvisionenÜbersichtControl pc = new DAL.Rechnungsjournal.Forms.ProvisionenÜbersichtControl(fd);
			pc.InitViewLists();
			string Zeile = "";
			// Joins the texts of the row that holds the invoice number into one string.
			foreach(ListViewItem i in ((ListView)Bildschirm.Feld(pc, "ProvisionenItemListView")).Items)
				foreach(ListViewItem.ListViewSubItem t in i.SubItems)
					if(t.Text == Nr)
						foreach(ListViewItem.ListViewSubItem u in i.SubItems)
							Zeile += u.Text + " ";
			// 9 % of 100 × 11.00 = 1,100.00 is 99,00.
			Assert.Contains("99,00", Zeile);

			BestellKopfzeile be = new BestellKopfzeile(fd);
			be.New(Aufträge.Kontakt(Lieferant));
			PositionszeileItem b = be.NewPositionszeile(Aufträge.Artikel(Einkauf));
			b.Bestellmenge = 10;
			// Quantity 10 falls on the tier from 0, and 60 on the tier from 50.
			Assert.Equal(7, b.Preis);
			b.Bestellmenge = 60;
			Assert.Equal(6.2, b.Preis);
			// With no purchase condition, the supplier's price is taken.
			Assert.Equal(7.25, be.NewPositionszeile(Aufträge.Artikel(Lieferpreis)).Preis);
		}
	}
}
