/*
 * Exercises the order layer without any screen. Orders, offers, purchase orders and material
 * sheets are built from test contacts and articles, saved, and turned into documents and invoices.
 * The results are then checked through document data sets, view lists and direct SQL. Most tests
 * start from NeuerAuftrag, whose fixed prices make the figures predictable: ten tubes at 12.50
 * plus the 50.00 text block give 175.00 net, 33.25 VAT at 19 percent and 208.25 gross. Creating a
 * document also moves the order's status forward, and each document is created only once per
 * order.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using DAL.Artikel;
using DAL.Auftrag;
using DAL.Common;
using DAL.Firmendaten;
using DAL.Konfiguration;
using DAL.Kontakt;
using DAL.Rechnungsjournal;
using DAL.Textbaustein;
using Xunit;

namespace GalleLin.Tests
{
	public class AuftragTests
	{
		private readonly FirmenDaten fd = Testdatenbank.Firma();

		/// <summary>
		/// Loads the contact with this ID into a new object bound to the test company; the Artikel
		/// helper below does the same for articles.
		/// </summary>
		internal Kontakt Kontakt(Guid ID)
		{
			Kontakt k = new Kontakt(fd);
			k.Refresh(ID);
			return k;
		}

		internal Artikel Artikel(Guid ID)
		{
			Artikel a = new Artikel(fd);
			a.Refresh(ID);
			return a;
		}

		/// <summary> An order of Berger: Menge of the tube at 12.50 and the assembly text block at 50.00, saved </summary>
		internal AuftragKopfzeile NeuerAuftrag(double Menge)
		{
			// The second argument is false for live orders; true is used further down to read from
			// the archive.
			AuftragKopfzeile ak = new AuftragKopfzeile(fd, false);
			ak.New(Kontakt(Testdatenbank.Berger));
			PositionszeileItem Rohr = ak.NewPositionszeile(Artikel(Testdatenbank.Rohr));
			Rohr.Bestellmenge = Menge;
			Rohr.Preis = 12.5;
			Textbaustein tb = new Textbaustein(fd);
			tb.Refresh(Testdatenbank.Montage);
			// The text block line is given only a price, and the totals count it as 50.00.
			ak.NewPositionszeile(tb).Preis = 50;
			// Update writes the header and both lines; the management number checked in the tests
			// is read only after this call.
			ak.Update();
			return ak;
		}

		private DataRow Beleg(Guid ID, int Positionen)
		{
			// Reads a document back by its ID; asking with Belegart.Rechnung is used here for
			// every kind, including confirmations, delivery notes, offers and purchase orders. The
			// helper checks the number of lines and returns the single header row.
			DataSet ds = Kopfzeile.Beleg(fd.Database.ServerConnection, fd.Tabellennamen, ID, Belegart.Rechnung);
			Assert.Equal(Positionen, ds.Tables["Positionszeilen"].Rows.Count);
			return ds.Tables["Kopfzeile"].Rows[0];
		}

		[Fact]
		public void SpeichernZiehtDieVerwaltungsnummerAusDemBereichSeinerArt()
		{
			AuftragKopfzeile ak = NeuerAuftrag(10);
			int Nummer = ((KopfzeileItem)ak).Verwaltungsnummer;
			// Order numbers lie above 1000, and the next saved order receives the following
			// number.
			Assert.True(Nummer > 1000);
			Assert.Equal(Nummer + 1, ((KopfzeileItem)NeuerAuftrag(1)).Verwaltungsnummer);

			AuftragKopfzeile geladen = new AuftragKopfzeile(fd, false);
			geladen.Refresh(Nummer, fd.Konstanten);
			Assert.Equal(2, geladen.PositionszeileList.Count);
			// 10 × 12.50 + 50.00 = 175.00 net; adding 19 percent (33.25) gives 208.25 gross.
			Assert.Equal(175, geladen.NettoAuftragswert(Berechnungsgrundlage.Bestellmenge));
			Assert.Equal(208.25, geladen.BruttoAuftragswert(Berechnungsgrundlage.Bestellmenge));
			Assert.Equal("Schlosserei Berger", geladen.Kunde.MatchCode);

			MaterialerfassungKopfzeile mk = new MaterialerfassungKopfzeile(fd);
			mk.New(Kontakt(Testdatenbank.Berger));
			mk.NewPositionszeile(Artikel(Testdatenbank.Rohr)).Bestellmenge = 3;
			mk.Update();
			// A material sheet draws its number from its own range, above 5000.
			Assert.True(((KopfzeileItem)mk).Verwaltungsnummer > 5000);
		}

		[Fact]
		public void AuftragsbestaetigungLieferscheinUndRechnungWerdenEinmalErstellt()
		{
			AuftragKopfzeile ak = NeuerAuftrag(10);
			KopfzeileItem ki = ak;

			// Returns the new document's ID and sets the confirmation number on the order at the
			// same time.
			Guid AB = ak.AuftragsbestätigungErstellen(true);
			int ABNummer = ki.Auftragsbestätigungsnummer;
			DataRow dr = Beleg(AB, 2);
			Assert.Equal("AUFTRAGSBESTÄTIGUNG Nr. " + ABNummer, dr["Überschrift"]);
			Assert.Equal("Firma\nSchlosserei Berger\nAm Anger 7\n80331 München", dr["Anschrift"]);
			Assert.StartsWith("Auftrags-Nummer\n" + ki.Verwaltungsnummer + "\nBelegdatum\n", (string)dr["Zusatzinformation"]);
			// The VAT field holds net amount and rate separated by newlines, and the gross field
			// holds currency and amount; ToString formats the expected amounts with the current
			// culture's decimal separator.
			Assert.Equal(175.0.ToString() + "\n19\n", dr["USTPositionen"]);
			Assert.Equal("EUR\n" + 208.25.ToString() + "\n", dr["BruttoAuftragswerte"]);
			Assert.Equal("Wir danken für Ihren Auftrag.", dr["Zusatztext"]);
			// A second request returns Guid.Empty and keeps the number, which is how the layer
			// reports a document that already exists.
			Assert.Equal(Guid.Empty, ak.AuftragsbestätigungErstellen(true));
			Assert.Equal(ABNummer, ki.Auftragsbestätigungsnummer);
			Assert.Equal(fd.Programmsteuerkonstanten.Auftragsbestätigung_gedruckt, ki.Status);

			// The delivery note follows the same once-only rule.
			Assert.StartsWith("LIEFERSCHEIN Nr. ", (string)Beleg(ak.LieferscheinErstellen(false), 2)["Überschrift"]);
			Assert.Equal(Guid.Empty, ak.LieferscheinErstellen(false));

			Guid RE = ak.EinzelRechnungErstellen(DateTime.Today);
			dr = Beleg(RE, 2);
			Assert.Equal("RECHNUNG Nr. " + ki.Rechnungsnummer, dr["Überschrift"]);
			// 19 percent of 175.00.
			Assert.Equal(33.25, dr["USTBetrag"]);
			Assert.True(ki.Rechnungsnummer > 1000);
			Assert.Equal(fd.Programmsteuerkonstanten.RechnungsJournalsatz_erstellt, ki.Status);
			// Once the order is invoiced, neither a second invoice nor a late confirmation is
			// created.
			Assert.Equal(Guid.Empty, ak.EinzelRechnungErstellen(DateTime.Today));
			Assert.Equal(Guid.Empty, ak.AuftragsbestätigungErstellen(true));

			AuftragKopfzeile ohneRechnung = NeuerAuftrag(1);
			((KopfzeileItem)ohneRechnung).Auftragsart = fd.Konstanten.Konstante(DAL.Konstante.KonstanteKennung.Auftragsart, 5);
			Assert.Equal(Guid.Empty, ohneRechnung.EinzelRechnungErstellen(DateTime.Today));
			Assert.Equal(0, ((KopfzeileItem)ohneRechnung).Rechnungsnummer);
		}

		[Fact]
		public void AbschlussBuchtJournalOffenenPostenKontoUndProvision()
		{
			// A 3 percent commission is set for the tube only, so the invoice's commission is 3
			// percent of 125.00, which is 3.75. The row is removed again at the end of the test.
			Testdatenbank.Sql(fd, "INSERT INTO $VERTRETERPROVISIONEN$ VALUES (gen_random_uuid(), @p0, '2000-01-01', 0, 3)", Testdatenbank.Rohr);
			AuftragKopfzeile ak = NeuerAuftrag(10);
			KopfzeileItem ki = ak;
			DateTime Rechnungsdatum = DateTime.Today.AddDays(-2);
			ak.EinzelRechnungErstellen(Rechnungsdatum);

			RechnungsjournalItemView j = null;
			// The journal range from this invoice number to itself yields a single entry; the loop
			// keeps the last one it sees.
			foreach(RechnungsjournalItemView v in fd.RechnungsjournalViewList(ki.Rechnungsnummer, ki.Rechnungsnummer, RechnungsjournalVariante.Täglich))
				j = v;
			Assert.Equal(208.25, j.Bruttowert);
			Assert.Equal(10001, j.Kundennummer);

			OffenePostenItemView op = null;
			foreach(OffenePostenItemView v in fd.OffenePostenViewList(false, ki.Kunde))
				if(v.Beleg_Nummer == ki.Rechnungsnummer)
					op = v;
			// The open item falls due 30 days after the invoice date, for the full gross amount.
			Assert.Equal(Rechnungsdatum.AddDays(30), op.Fällig);
			Assert.Equal(208.25, op.Soll);

			// As asserted here, the customer account entry is dated one day before the invoice
			// date.
			Assert.Equal(Rechnungsdatum.AddDays(-1), (DateTime)Testdatenbank.Sql(fd, "SELECT Beleg_Datum FROM $KUNDENKONTEN$ WHERE Beleg_Nummer = @p0", ki.Rechnungsnummer));
			Assert.Equal(3.75, (double)Testdatenbank.Sql(fd, "SELECT Provision FROM $PROVISIONEN$ WHERE Rechnungsnummer = @p0", ki.Rechnungsnummer));
			// The count of customer info rows matches the order's two lines.
			Assert.Equal(2L, Testdatenbank.Sql(fd, "SELECT count(*) FROM $KUNDENINFO$ WHERE Rechnungsnummer = @p0", ki.Rechnungsnummer));
			Testdatenbank.Sql(fd, "DELETE FROM $VERTRETERPROVISIONEN$");
		}

		[Fact]
		public void SammelrechnungFasstZweiAuftraegeZusammen()
		{
			AuftragKopfzeile a1 = NeuerAuftrag(10), a2 = NeuerAuftrag(4);
			// Both orders go onto one invoice with four lines: 175.00 + 100.00 = 275.00 net and
			// 208.25 + 119.00 gross. Both orders receive the same invoice number and status.
			Guid RE = AuftragKopfzeile.SammelrechnungErstellen(fd, DateTime.Today, new ArrayList(new object[] { a1, a2 }), 0);

			DataRow dr = Beleg(RE, 4);
			Assert.Equal(275.0.ToString() + "\n19\n", dr["USTPositionen"]);
			Assert.Equal("EUR\n" + (208.25 + 119).ToString() + "\n", dr["BruttoAuftragswerte"]);
			int Rechnungsnummer = ((KopfzeileItem)a1).Rechnungsnummer;
			Assert.Equal(Rechnungsnummer, ((KopfzeileItem)a2).Rechnungsnummer);
			Assert.Equal(fd.Programmsteuerkonstanten.RechnungsJournalsatz_erstellt, ((KopfzeileItem)a2).Status);
		}

		[Fact]
		public void KopierenUndArchivieren()
		{
			AuftragKopfzeile ak = NeuerAuftrag(10);
			// A second tube line at the same price gives the order three lines.
			PositionszeileItem Rohr = ak.NewPositionszeile(Artikel(Testdatenbank.Rohr));
			Rohr.Bestellmenge = 5;
			Rohr.Preis = 12.5;
			ak.Update();

			// The compressed view merges the two tube lines, leaving two entries.
			Assert.Equal(2, ak.CompressedPositionszeileItemViewList(false).Count);
			AuftragKopfzeile Kopie = new AuftragKopfzeile(fd, false);
			Kopie.New(ak, false, fd);
			// The copy is a new header with its own number and keeps all three lines uncompressed.
			Assert.NotEqual(((KopfzeileItem)ak).Verwaltungsnummer, ((KopfzeileItem)Kopie).Verwaltungsnummer);
			Assert.Equal(3, Kopie.PositionszeileItemViewList(false).Count);
			KopfzeileItemView kopiert = new KopfzeileItemView((KopfzeileItem)Kopie);
			// After the delete, refreshing from the saved view finds nothing, and the object
			// reports Empty.
			Kopie.Delete();
			Kopie.Refresh(kopiert, fd.Konstanten);
			Assert.True(Kopie.Empty);

			KontaktItemView Nord = new KontaktItemView(Kontakt(Testdatenbank.Lieferant));
			// Copying the order into an offer for the supplier merges the tube lines: 15 × 12.50 +
			// 50.00 = 237.50 net. The offer starts in status Angebot_erfasst.
			KopfzeileItemView kv = Kopfzeile.Copy(fd, new KopfzeileItemView((KopfzeileItem)ak), Kopfzeilenart.Auftrag, Nord, Kopfzeilenart.Angebot, true);
			AngebotKopfzeile Angebot = new AngebotKopfzeile(fd, false);
			Angebot.Refresh(kv, fd.Konstanten);
			Assert.Equal(Nord, Angebot.Kunde);
			Assert.Equal(2, Angebot.PositionszeileList.Count);
			Assert.Equal(237.5, Angebot.NettoAuftragswert(Berechnungsgrundlage.Bestellmenge));
			Assert.Equal(fd.Programmsteuerkonstanten.Angebot_erfasst, Angebot.Status);

			KopfzeileItemView Archiviert = new KopfzeileItemView((KopfzeileItem)ak);
			// Archiving moves one header; reading the archive (true) finds it with all three
			// lines, while the live order can no longer be refreshed.
			Assert.Equal(1, Kopfzeile.Archivieren(fd.Database.ServerConnection, fd.Tabellennamen, Archiviert, Kopfzeilenart.Auftrag));
			AuftragKopfzeile ausArchiv = new AuftragKopfzeile(fd, true);
			ausArchiv.Refresh(Archiviert, fd.Konstanten);
			Assert.Equal(3, ausArchiv.PositionszeileList.Count);
			ak.Refresh(Archiviert, fd.Konstanten);
			Assert.True(ak.Empty);
		}

		[Fact]
		public void AngebotUndBestellungErstellenIhreBelege()
		{
			AngebotKopfzeile an = new AngebotKopfzeile(fd, false);
			an.New(Kontakt(Testdatenbank.Berger));
			an.NewPositionszeile(Artikel(Testdatenbank.Rohr)).Bestellmenge = 2;
			an.Update();
			KopfzeileItem ai = an;
			DataRow dr = Beleg(an.AngebotErstellen(), 1);
			Assert.Equal("ANGEBOT Nr. " + ai.Verwaltungsnummer, dr["Überschrift"]);
			Assert.Equal(ai.Verwaltungsnummer, dr["Belegnummer"]);
			Assert.Equal(fd.Programmsteuerkonstanten.Angebot_gedruckt, an.Status);

			BestellKopfzeile be = new BestellKopfzeile(fd);
			be.New(Kontakt(Testdatenbank.Lieferant));
			be.NewPositionszeile(Artikel(Testdatenbank.Rohr)).Bestellmenge = 20;
			be.Update();
			Guid Bestellung = be.BestellungErstellen();
			dr = Beleg(Bestellung, 1);
			Assert.StartsWith("BESTELLUNG Nr. ", (string)dr["Überschrift"]);
			Assert.StartsWith("Firma\nStahlhandel Nord GmbH", (string)dr["Anschrift"]);
			Assert.Equal(fd.Programmsteuerkonstanten.Bestellung_gedruckt, be.Status);
			bool gefunden = false;
			foreach(BelegItemView b in new BelegViewList(fd.Database.ServerConnection, fd.Tabellennamen, Belegart.Bestellung))
				gefunden |= b.ID == Bestellung && b.Belegnummer == ((KopfzeileItem)be).Verwaltungsnummer;
			Assert.True(gefunden);
		}

		[Fact]
		public void AuftragslistenNachKundeRechnungsartUndSortierung()
		{
			AuftragKopfzeile ak = NeuerAuftrag(2);
			KopfzeileItem ki = ak;
			// A fresh GUID written straight into the row as the invoice kind makes this order the
			// only match for the filter below.
			Guid Rechnungsart = Guid.NewGuid();
			Testdatenbank.Sql(fd, "UPDATE $AUFTRÄGE$ SET Rechnungsart = @p0 WHERE ID = @p1", Rechnungsart, ki.ID);

			KopfzeileViewList Berger = fd.AuftragViewList(ki.Kunde, false);
			Assert.True(Berger.Count > 0);
			foreach(KopfzeileItemView v in Berger)
				Assert.Equal(10001, v.Kundennummer);
			Assert.Equal(0, fd.AuftragViewList(new KontaktItemView(Kontakt(Testdatenbank.Huber)), false).Count);
			// The all-addresses filter returns every order, as many as the unfiltered list.
			Assert.Equal(fd.AuftragViewList(KontaktItemView.AlleAdressen, false).Count, fd.KopfzeileViewList(Kopfzeilenart.Auftrag).Count);

			KopfzeileViewList nachArt = new KopfzeileViewList(fd.Database.ServerConnection, fd.Tabellennamen, Kopfzeilenart.Auftrag, Guid.Empty, Rechnungsart);
			Assert.Equal(ki.Verwaltungsnummer, ((KopfzeileItemView)nachArt[0]).Verwaltungsnummer);
			Assert.Equal(1, nachArt.Count);

			// Every sort column is set once so that each sort runs, and only then is ordering by
			// number checked to be strictly ascending.
			foreach(KopfzeileViewListSortColumns Spalte in Enum.GetValues(typeof(KopfzeileViewListSortColumns)))
				Berger.SortColumn = Spalte;
			Berger.SortColumn = KopfzeileViewListSortColumns.Verwaltungsnummer;
			for(int i = 1; i < Berger.Count; i++)
				Assert.True(((KopfzeileItemView)Berger[i - 1]).Verwaltungsnummer < ((KopfzeileItemView)Berger[i]).Verwaltungsnummer);
		}

		[Fact]
		public void PositionswertAusKonditionPreislisteRabattenBiersteuerUndProvision()
		{
			Guid ID = Testdatenbank.NeuerArtikel(fd, "0000200001");
			// Under this tax key the test expects 7 percent VAT and revenue account 8400.
			Testdatenbank.Sql(fd, "UPDATE $ARTIKEL$ SET Umsatzsteuerschlüssel = '0000000b-0000-0000-0000-000000000002' WHERE ID = @p0", ID);
			Testdatenbank.Sql(fd, "INSERT INTO $PREISLISTEN$ VALUES (gen_random_uuid(), @p0, '2000-01-01', 12)", ID);
			// Each condition gives a starting quantity, a price and a discount. A price of 0
			// leaves the price list's 12 in force with a 5 percent discount, and from quantity 10
			// on the fixed price 11 applies with no discount.
			Testdatenbank.Sql(fd, "INSERT INTO $VERKAUFSKONDITIONEN$ VALUES (gen_random_uuid(), @p0, '2000-01-01', 1, 0, 5), (gen_random_uuid(), @p0, '2000-01-01', 10, 11, 0)", ID);
			Testdatenbank.Sql(fd, "INSERT INTO $VERTRETERPROVISIONEN$ VALUES (gen_random_uuid(), @p0, '2000-01-01', 0, 3)", ID);

			AuftragKopfzeile ak = new AuftragKopfzeile(fd, false);
			ak.New(Kontakt(Testdatenbank.Berger));
			PositionszeileItem p = ak.NewPositionszeile(Artikel(ID));
			Assert.Equal(12, p.Preis);					// price list
			Assert.Equal(5, p.Konditionenrabatt);		// discount of the condition's first break
			Assert.Equal(3, p.Provision);
			Assert.Equal(7, p.Umsatzsteuer);
			Assert.Equal(8400, p.Erlöskonto);
			// The special discount is taken after the condition discount: 5 percent of 12.00 is
			// 0.60, then 10 percent of 11.40 is 1.14, and the beer tax is added per unit.
			p.Sonderrabatt = 10;
			p.Biersteuer = 0.2;
			Assert.Equal(10.46, p.Bestellwert);		// 12 - 0.60 - 1.14 + 0.20

			p.Bestellmenge = 10;
			Assert.Equal(11, p.Preis);					// fixed price from 10 on, without condition discount
			Assert.Equal(0, p.Konditionenrabatt);
			Assert.Equal(101, p.Bestellwert);			// 110 - 11 + 2
			Assert.Equal(DAL.Common.Reports.MLReport.BetragString(101), new PositionszeileItemView(p).Positionswert);
			// 7 percent of 101.00 is 7.07.
			Assert.Equal(7.07, ak.USTBetrag(Berechnungsgrundlage.Bestellmenge));

			((KopfzeileItem)ak).Auftragsrabatt = -10;	// 10 %
			// 101.00 less 10 percent is 90.90, so a negative order discount counts as a
			// percentage.
			Assert.Equal(90.9, ak.NettoAuftragswert(Berechnungsgrundlage.Bestellmenge));
		}

		[Fact]
		public void FibuExportSchreibtKundenUndBuchungssaetze()
		{
			AuftragKopfzeile ak = NeuerAuftrag(10);
			ak.EinzelRechnungErstellen(DateTime.Today);
			int Rechnungsnummer = ((KopfzeileItem)ak).Rechnungsnummer;
			// The exports write to fixed paths under "c:", so that folder is created first.
			Directory.CreateDirectory("c:");

			FIBU.ExportAdressen_Orlando(fd.Database.ServerConnection, fd.Tabellennamen, DateTime.Today, fd.Konstanten);
			// The customer record is tab-separated and begins with customer number 10001.
			Assert.StartsWith("10001\tD\t10001\t0\t1\tSchlosserei Berger\t", File.ReadAllText("c:/kunden1.txt"));

			FIBU.ExportBuchungssätze_Orlando(fd.Database.ServerConnection, fd.Tabellennamen, DateTime.Today);
			string Zeile = null;
			foreach(string z in File.ReadAllLines("c:/journal1.txt"))
				if(z.StartsWith("J\t\t" + DateTime.Today.ToString("dd.MM.yyyy") + "\t" + Rechnungsnummer + "\t"))
					Zeile = Zeile ?? z;
			// The line on account 8400 carries 148.75 and 23.75, which equal 125.00 × 1.19 and
			// 125.00 × 0.19 (the tube line's share), formatted with digit grouping and two
			// decimals.
			Assert.StartsWith("J\t\t" + DateTime.Today.ToString("dd.MM.yyyy") + "\t" + Rechnungsnummer + "\tXX\t\t8400\t\t\t" + 148.75.ToString("#,##0.00") + "\t\t" + 23.75.ToString("#,##0.00"), Zeile);
		}

		[Fact]
		public void FibuExportMeldetDenFehlerWennDerOrdnerFehlt()
		{
			// Removing the export folder with its contents means both exports meet a missing path
			// and must raise an IOException.
			if(Directory.Exists("c:"))
				Directory.Delete("c:", true);
			Assert.ThrowsAny<IOException>(delegate { FIBU.ExportAdressen_Orlando(fd.Database.ServerConnection, fd.Tabellennamen, DateTime.Today, fd.Konstanten); });
			Assert.ThrowsAny<IOException>(delegate { FIBU.ExportBuchungssätze_Orlando(fd.Database.ServerConnection, fd.Tabellennamen, DateTime.Today); });
		}
	}
}
