/*
 * Exercises the stock accounting objects directly, without a screen. Bewegung starts a movement
 * with New, loads the article and, if asked, the test supplier. The caller then sets the quantity
 * and prices before Update writes the movement. The tests follow how receipts and issues change
 * stock, the weighted cost price and the supplier prices, how the record type clears unrelated
 * fields, how the cost price is computed, and what the view lists and the lookup command return.
 */
using System;
using DAL.Artikel;
using DAL.Common;
using DAL.Kontakt;
using DAL.Lagerbuchhaltung;
using DAL.Lagerbuchhaltung.DBAL;
using DAL.Stammdaten;
using Xunit;

namespace GalleLin.Tests
{
	public class LagerbuchhaltungTests
	{
		private readonly FirmenStammdaten fsd = Testdatenbank.Firma();

		/// <summary> Records a movement of the article as the stock screen does </summary>
		private Lagerbewegung Bewegung(Guid ArtikelID, bool MitLieferant)
		{
			Lagerbewegung lb = new Lagerbewegung(fsd);
			lb.New();
			Artikel a = new Artikel(fsd);
			a.Refresh(ArtikelID);
			lb.Artikel = a;
			if(MitLieferant)
			{
				Kontakt k = new Kontakt(fsd);
				k.Refresh(Testdatenbank.Lieferant);
				lb.SetLieferant(k);
			}
			return lb;
		}

		private Artikel Laden(Guid ArtikelID)
		{
			Artikel a = new Artikel(fsd);
			a.Refresh(ArtikelID);
			return a;
		}

		[Fact]
		public void WarenzugangSetztEinkaufspreisUndGewichtetenEinstandspreis_WarenabgangNicht()
		{
			// Each test creates its own article, so stock and cost price depend only on the
			// movements booked here.
			Guid ID = Testdatenbank.NeuerArtikel(fsd, "0000100001");

			Lagerbewegung lb = Bewegung(ID, true);
			LagerbewegungItem item = lb;
			Assert.Equal(3400, item.Wareneinkaufskonto);
			item.Menge = 10;
			item.Einkaufspreis = 100;	// for the whole delivery: less 10 %, plus 5 gives 9.50 each
			item.Nachschlag = 10;
			item.Zuschlag = 5;
			lb.Update();
			// Update leaves the movement empty, so each further movement is built anew through
			// Bewegung.
			Assert.True(lb.Empty);

			Artikel a = Laden(ID);
			Assert.Equal(10, a.Bestand);
			Assert.Equal(9.5, ((ArtikelItem)a).Einstandspreis);
			// The supplier price is stored as entered, 100 for the whole delivery, not the 9.50
			// per piece.
			EinkaufspreisItem ep = a.Einkaufspreis(new KontaktItemView(Kontakt(Testdatenbank.Lieferant)));
			Assert.Equal(100, ep.Einkaufspreis);
			Assert.Single(a.Einkaufspreise);

			lb = Bewegung(ID, true);
			item = lb;
			item.Menge = 10;
			item.Einkaufspreis = 130;
			lb.Update();
			a = Laden(ID);
			Assert.Equal(20, a.Bestand);
			Assert.Equal(11.25, ((ArtikelItem)a).Einstandspreis);	// (10 × 9.50 + 10 × 13.00) / 20
			// A second receipt from the same supplier replaces its price and does not add a second
			// row.
			Assert.Single(a.Einkaufspreise);
			Assert.Equal(130, ((EinkaufspreisItem)a.Einkaufspreise[0]).Einkaufspreis);

			lb = Bewegung(ID, false);
			item = lb;
			item.Satzart = fsd.Programmsteuerkonstanten.Warenabgang;
			item.Menge = 5;
			lb.Update();
			// The issue lowers the stock from 20 to 15 but leaves the cost price at 11.25 and the
			// supplier price at 130.
			a = Laden(ID);
			Assert.Equal(15, a.Bestand);
			Assert.Equal(11.25, ((ArtikelItem)a).Einstandspreis);
			Assert.Equal(130, ((EinkaufspreisItem)a.Einkaufspreise[0]).Einkaufspreis);
		}

		private Kontakt Kontakt(Guid ID)
		{
			Kontakt k = new Kontakt(fsd);
			k.Refresh(ID);
			return k;
		}

		[Fact]
		public void SatzartLeertDieFelderDieNichtZuIhrGehoeren()
		{
			Lagerbewegung lb = Bewegung(Testdatenbank.Rohr, true);
			LagerbewegungItem item = lb;
			item.Einkaufspreis = 50;
			item.Kundenauftrag = 7;
			// Switching to Fremdarbeiten drops the price and the supplier but keeps the customer
			// order. Switching on to Warenzugang then drops the selling price and the customer
			// order.
			item.Satzart = fsd.Programmsteuerkonstanten.Fremdarbeiten;
			Assert.Equal(0, item.Einkaufspreis);
			Assert.Equal(KontaktItemView.KeineAdresse, item.LieferantView);
			Assert.Equal(7, item.Kundenauftrag);
			item.VK_Preis = 20;
			item.Satzart = fsd.Programmsteuerkonstanten.Warenzugang;
			Assert.Equal(0, item.VK_Preis);
			Assert.Equal(0, item.Kundenauftrag);
		}

		[Fact]
		public void EinstandspreisRechnetFremdwaehrungUmUndBeiMengeNullDenGesamtpreis()
		{
			LagerbewegungItem item = Bewegung(Testdatenbank.Rohr, false);
			item.Währungskurs = "USD 0.5";
			item.Einkaufspreis = 100;
			item.Menge = 10;
			// The rate 0.5 turns 100 into 50, and 50 over 10 pieces gives 5 each. With a quantity
			// of 0 there is no division, and the whole 50 is returned.
			Assert.Equal(5, item.Einstandpreis);
			item.Menge = 0;
			Assert.Equal(50, item.Einstandpreis);
		}

		[Fact]
		public void LagerbewegungenAlleUndJeArtikel()
		{
			Guid ID = Testdatenbank.NeuerArtikel(fsd, "0000100002");
			foreach(double Menge in new double[] { 4, 6 })
			{
				Lagerbewegung lb = Bewegung(ID, true);
				((LagerbewegungItem)lb).Menge = Menge;
				lb.Update();
			}

			LagerbewegungViewList Liste = new LagerbewegungViewList(new LagerbewegungViewDataAdapter(fsd.Database.ServerConnection, fsd.Tabellennamen, ID));
			Assert.Equal(2, Liste.Count);
			LagerbewegungItemView v = (LagerbewegungItemView)Liste[0];
			// The view shows the article number without its leading zeros and the record type by
			// name.
			Assert.Equal("100002", v.Artikelnummer);
			Assert.Equal("Warenzugang", v.Satzart);

			// Guid.Empty asks for the movements of all articles. Other tests may have added some,
			// so only a minimum of 2 is checked.
			LagerbewegungViewList Alle = new LagerbewegungViewList(new LagerbewegungViewDataAdapter(fsd.Database.ServerConnection, fsd.Tabellennamen, Guid.Empty));
			Alle.SortColumn = LagerbewegungViewListSortColumns.Artikelnummer;
			Assert.True(Alle.Count >= 2);
			// Padding back to ten digits makes the ordinal comparison follow the stored numbers,
			// for example "0000000099" before "0000100002".
			for(int i = 1; i < Alle.Count; i++)
				Assert.True(string.CompareOrdinal(((LagerbewegungItemView)Alle[i - 1]).Artikelnummer.PadLeft(10, '0'), ((LagerbewegungItemView)Alle[i]).Artikelnummer.PadLeft(10, '0')) <= 0);
		}

		private DALItemViewList Stücklängen(Guid ArtikelID, bool UnusedOnly)
		{
			return new DALItemViewList(new DALItemViewReader(new StücklängenViewDataAdapter(fsd.Database.ServerConnection, fsd.Tabellennamen, ArtikelID, UnusedOnly)), typeof(StücklängenItemView));
		}

		[Fact]
		public void StuecklaengenAlleJeArtikelUndUnbenutzte()
		{
			// An order position cut from Zuschnitt B uses it up.
			DAL.Auftrag.AuftragKopfzeile ak = new DAL.Auftrag.AuftragKopfzeile(fsd, false);
			ak.New(Kontakt(Testdatenbank.Berger));
			DAL.Auftrag.PositionszeileItem p = ak.NewPositionszeile(Laden(Testdatenbank.Rohr));
			// Of the tube's cut lengths, Zuschnitt B is chosen, and that sets the order quantity
			// to 12.
			foreach(StücklängenItemView sl in Stücklängen(Testdatenbank.Rohr, false))
				if(sl.Bezeichnung == "Zuschnitt B")
					p.Stücklängen = sl;
			Assert.Equal(12, p.Bestellmenge);
			ak.NewPositionszeile(Laden(Testdatenbank.Rohr)).Stücklängen = p.Stücklängen;	// a second position of it lists it once still
			ak.Update();

			// Guid.Empty lists the cut lengths of all articles. Sorted by number, Zuschnitt B
			// comes second.
			DALItemViewList Alle = Stücklängen(Guid.Empty, false);
			Alle.SortColumn = StücklängenViewListSortColumns.Nummer;
			Assert.Equal(2, Alle.Count);
			Assert.Equal("Zuschnitt B", ((StücklängenItemView)Alle[1]).Bezeichnung);
			Assert.Equal(11.5, ((StücklängenItemView)Alle[0]).GesamtMenge);	// 3 × 2.5 + 1 × 4
			Assert.Equal(12, ((StücklängenItemView)Alle[1]).GesamtMenge);

			// A used cut length still counts for the article, but asking for unused ones leaves
			// only Zuschnitt A. An unknown article ID lists none.
			Assert.Equal(2, Stücklängen(Testdatenbank.Rohr, false).Count);
			DALItemViewList Unbenutzt = Stücklängen(Testdatenbank.Rohr, true);
			Assert.Single(Unbenutzt);
			Assert.Equal("Zuschnitt A", ((StücklängenItemView)Unbenutzt[0]).Bezeichnung);
			Assert.Single(Stücklängen(Guid.Empty, true));
			Assert.Equal(0, Stücklängen(Guid.NewGuid(), false).Count);
		}

		[Fact]
		public void GetArtikelCommandFindetDenArtikelZurZusatzID()
		{
			Guid ID = Testdatenbank.NeuerArtikel(fsd, "0000100003");
			Lagerbewegung lb = Bewegung(ID, true);
			LagerbewegungItem item = lb;
			item.Menge = 1;
			item.ZusatzID = "LS 0'815";
			lb.Update();

			// The ZusatzID with the apostrophe finds the article, while the same text without it
			// finds nothing, so the match is on the exact text.
			Assert.Equal(ID, new GetArtikelCommand(fsd.Database.ServerConnection, fsd.Tabellennamen, "LS 0'815").ExecuteScalar());
			Assert.Null(new GetArtikelCommand(fsd.Database.ServerConnection, fsd.Tabellennamen, "LS 0815").ExecuteScalar());
		}
	}
}
