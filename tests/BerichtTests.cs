/*
 * Prints the order, offer, document, invoice-journal and customer-statistics reports against the
 * test database. Each print is checked through the text from Drucker.Drucken, the page images from
 * Drucker.Vorschau and the watermark flag. Each test first creates its own data with the order
 * helpers of AuftragTests, then builds the report for exactly the numbers it made. Several tests
 * switch the document layout in the configuration table by SQL, and they leave it on the standard
 * layout when they finish.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DAL.Auftrag;
using DAL.Auftrag.Reports;
using DAL.Common.Forms;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Konfiguration;
using DAL.Rechnungsjournal;
using DAL.Statistik.Reports;
using Xunit;

namespace GalleLin.Tests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so the company data and the order helper are
	/// created once per test.
	/// </summary>
	public class BerichtTests
	{
		private readonly FirmenDaten fd = Testdatenbank.Firma();
		private readonly AuftragTests Aufträge = new AuftragTests();

		/// <summary> Saved orders of Berger, returned with the lowest and the highest number </summary>
		private int[] Auftragsnummern(int Anzahl)
		{
			// Index 0 keeps the number of the first saved order, and index 1 is overwritten on
			// every pass, so it ends with the last; with Anzahl 0 both stay 0. Order i gets i + 1
			// tubes, so Auftragsnummern(2) saves orders with 1 and 2 tubes.
			int[] Nummern = new int[2];
			for(int i = 0; i < Anzahl; i++)
			{
				int n = ((KopfzeileItem)Aufträge.NeuerAuftrag(i + 1)).Verwaltungsnummer;
				Nummern[0] = i == 0 ? n : Nummern[0];
				Nummern[1] = n;
			}
			return Nummern;
		}

		[Fact]
		public void AuftragslistenDruckenDieAuftraegeDesBereichsMitIhrenSummen()
		{
			int[] n = Auftragsnummern(2);
			DateTime heute = DateTime.Today;
			// 1 × 12.50 + 50 and 2 × 12.50 + 50: 62.50 and 75.00, together 137.50
			string[] Listen = {
				Drucker.Drucken(new AuftragslisteGesamt(fd, n[0], n[1], 0, 999999, 0, 99999, heute, heute, false), 1),
				Drucker.Drucken(new AuftragslisteGesamtTagessummen(fd, n[0], n[1], 0, 999999, 0, 99999, heute, heute, false), 1),
				Drucker.Drucken(new AuftragslisteGesamtPLZ(fd, n[0], n[1], 0, 999999, 0, 99999, heute, heute, true, true), 1),
				Drucker.Drucken(new AuftragslisteEinzelposition(fd, n[0], n[1], 0, 999999, 0, 99999, heute, heute, false, false, false), 1) };
			// Whatever its grouping, every list must show both order numbers, the grand total and
			// the same fixed text.
			foreach(string Liste in Listen)
			{
				Assert.Contains(n[0].ToString(), Liste);
				Assert.Contains(n[1].ToString(), Liste);
				Assert.Contains("137,50", Liste);
				Assert.Contains("unrechtsmäßig erworben!", Liste);
			}
			Assert.True(Drucker.Wasserzeichen(new AuftragslisteGesamt(fd, n[0], n[1], 0, 999999, 0, 99999, heute, heute, false)));
			// Only the overall list shows each order's own total, 62,50 for the order with one
			// tube. The single-position list also shows the mounting position and the value 4711.
			Assert.Contains("62,50", Listen[0]);
			Assert.Contains("Montage vor Ort", Listen[3]);
			Assert.Contains("4711", Listen[3]);

			// one sheet per order
			Assert.Equal(2, Drucker.Vorschau(new AuftragslisteEinzelposition(fd, n[0], n[1], 0, 999999, 0, 99999, heute, heute, false, false, true)).Length);

			// A saved offer with one tube at price 40 is listed by its own number only, so the
			// offer list must show 40,00.
			AngebotKopfzeile an = new AngebotKopfzeile(fd, false);
			an.New(Aufträge.Kontakt(Testdatenbank.Berger));
			an.NewPositionszeile(Aufträge.Artikel(Testdatenbank.Rohr)).Preis = 40;
			an.Update();
			int a = ((KopfzeileItem)an).Verwaltungsnummer;
			string Angebote = Drucker.Drucken(new AngebotslisteGesamt(fd, a, a, 0, 999999, heute, heute), 1);
			Assert.Contains("Angebotsliste gesamt", Angebote);
			Assert.Contains("40,00", Angebote);
		}

		[Fact]
		public void EineLangeListeZaehltIhreSeitenAufJederSeite()
		{
			// Seventy orders, one row each, overflow the first page, so the preview has exactly
			// two page images and each page prints its number out of two.
			int[] n = Auftragsnummern(70);
			AuftragslisteGesamt l = new AuftragslisteGesamt(fd, n[0], n[1], 0, 999999, 0, 99999, DateTime.Today, DateTime.Today, false);
			Assert.Equal(2, Drucker.Vorschau(l).Length);
			string Text = Drucker.Drucken(l, 1);
			Assert.Contains("Seite 1/2", Text);
			Assert.Contains("Seite 2/2", Text);
		}

		[Fact]
		public void DieLetzteTagessummeFolgtAufDerNaechstenSeite()
		{
			int[] n = Auftragsnummern(2);
			DateTime heute = DateTime.Today;
			// The day total line holds the date as ToShortDateString writes it, so the expected
			// text follows the current culture.
			string Tagessumme = "Auftragswert " + heute.ToShortDateString() + " :";
			// Knapp shortens the page so that the day total no longer fits under the last row. The
			// assert passes only if the list carries that total onto a following page.
			Assert.Contains(Tagessumme, Knapp(new AuftragslisteGesamtPLZ(fd, n[0], n[1], 0, 999999, 0, 99999, heute, heute, false, true)));
			Assert.Contains(Tagessumme, Knapp(new AuftragslisteGesamtTagessummen(fd, n[0], n[1], 0, 999999, 0, 99999, heute, heute, false)));
		}

		/// <summary> Prints the list with its page ending 8 mm above the third rule of its preview, the one over the grand total: below its last row, short of the room of its day total </summary>
		private string Knapp(MLReport Liste)
		{
			// The first preview page is copied into a Bitmap so that its pixels can be read.
			Bitmap b = new Bitmap(Drucker.Vorschau(Liste)[0].Image);
			int Linien = 0, y = 0;
			// Rows are scanned from the top. A row counts as dark when all four sample points, at
			// 1/5 to 4/5 of the width, have a brightness under 0.6. Linien rises only on a
			// light-to-dark change, so a rule several pixels thick counts once. The loop stops
			// after the first row of the third rule, with y one row below it. With fewer than
			// three rules, y runs past the image height and GetPixel throws.
			for(bool Linie = false; Linien < 3; y++)
			{
				bool dunkel = true;
				for(int x = 1; x < 5; x++)
					dunkel &= b.GetPixel(b.Width * x / 5, y).GetBrightness() < 0.6f;
				Linien += dunkel && !Linie ? 1 : 0;
				Linie = dunkel;
			}
			// The settings are cloned, given new margins, and then assigned back as a whole.
			PageSettings ps = (PageSettings)Liste.DefaultPageSettings.Clone();
			// PaperSize.Height is in hundredths of an inch, so the pixel rows below the rule are
			// scaled to that unit, and 32 more hundredths lift the page end about 8 mm above the
			// rule. For an 1100-pixel image with y = 800 on paper 1169 high: 300 × 1169 / 1100 =
			// 318 in integer division, plus 32 gives a bottom margin of 350.
			ps.Margins = new Margins(40, 40, 40, (b.Height - y) * ps.PaperSize.Height / b.Height + 32);
			Liste.DefaultPageSettings = ps;
			return Drucker.Drucken(Liste, 1);
		}

		private Guid Rechnung(out AuftragKopfzeile ak)
		{
			// Ten tubes plus mounting give 10 × 12.50 + 50 = 175, which with 19 % VAT is the
			// 208,25 that the invoice and journal tests expect. The method returns the ID of the
			// invoice that EinzelRechnungErstellen creates for today.
			ak = Aufträge.NeuerAuftrag(10);
			return ak.EinzelRechnungErstellen(DateTime.Today);
		}

		private MLReport Beleg(Guid ID, Belegart Art)
		{
			// Loads the document data set for the ID and type, then builds a report from it in
			// whatever layout the configuration table holds at that moment.
			return ABRELI.Create(fd, Kopfzeile.Beleg(fd.Database.ServerConnection, fd.Tabellennamen, ID, Art), Art, DAL.Common.Reports.Drucker.Rechnung, false, false);
		}

		[Fact]
		public void BelegeDruckenInJedemLayout()
		{
			AuftragKopfzeile ak;
			Guid RE = Rechnung(out ak);
			int Rechnungsnummer = ((KopfzeileItem)ak).Rechnungsnummer;
			// The layout is set before each report is built, so every pass prints the same invoice
			// in another layout. The loop ends on the standard layout.
			foreach(string Layout in new string[] { "Selsatro", "SELLERO", "Telrirex", "Standard" })
			{
				Testdatenbank.Sql(fd, "UPDATE $BELEGKONFIGURATION$ SET Layout = @p0", Layout);
				string Text = Drucker.Drucken(Beleg(RE, Belegart.Rechnung), 1);
				Assert.Contains("Schlosserei Berger", Text);
				Assert.Contains("Rechnungsdatum", Text);
				Assert.Contains("RECHNUNG", Text);
				// The leading space keeps the invoice number from matching inside a longer number.
				Assert.Contains(" " + Rechnungsnummer, Text);
				Assert.Contains("Montage vor Ort", Text);
				Assert.Contains("208,25", Text);
				Assert.True(Drucker.Wasserzeichen(Beleg(RE, Belegart.Rechnung)));
			}

			AuftragKopfzeile ak2 = Aufträge.NeuerAuftrag(2);
			// The other document types are printed once each, in the layout the loop left, and
			// each is checked by its heading.
			Assert.Contains("AUFTRAGSBESTÄTIGUNG", Drucker.Drucken(Beleg(ak2.AuftragsbestätigungErstellen(true), Belegart.Auftragsbestätigung), 1));
			Assert.Contains("LIEFERSCHEIN", Drucker.Drucken(Beleg(ak2.LieferscheinErstellen(true), Belegart.Lieferschein), 1));
			AngebotKopfzeile an = new AngebotKopfzeile(fd, false);
			an.New(Aufträge.Kontakt(Testdatenbank.Berger));
			an.NewPositionszeile(Aufträge.Artikel(Testdatenbank.Rohr)).Preis = 40;
			an.Update();
			Assert.Contains("ANGEBOT", Drucker.Drucken(Beleg(an.AngebotErstellen(), Belegart.Angebot), 1));
			// The purchase order goes to the test supplier, whose name must appear on it.
			BestellKopfzeile be = new BestellKopfzeile(fd);
			be.New(Aufträge.Kontakt(Testdatenbank.Lieferant));
			be.NewPositionszeile(Aufträge.Artikel(Testdatenbank.Rohr)).Preis = 9;
			be.Update();
			string Bestellung = Drucker.Drucken(Beleg(be.BestellungErstellen(), Belegart.Bestellung), 1);
			Assert.Contains("BESTELLUNG", Bestellung);
			Assert.Contains("Stahlhandel Nord", Bestellung);
		}

		/// <summary> The invoice of an order of 10 tubes with a special discount and beer tax on them, and an order discount, as its data set </summary>
		private DataSet Rabattbeleg(double Sonderrabatt, double Biersteuer, double Auftragsrabatt)
		{
			// NeuerAuftrag(10) puts the ten tubes in position 0, and only that row gets the
			// special discount and the beer tax. The order discount is set on the header before
			// saving, so the invoice created afterwards carries all three.
			AuftragKopfzeile ak = Aufträge.NeuerAuftrag(10);
			PositionszeileItem Rohr = (PositionszeileItem)ak.PositionszeileList[0];
			Rohr.Sonderrabatt = Sonderrabatt;
			Rohr.Biersteuer = Biersteuer;
			((KopfzeileItem)ak).Auftragsrabatt = Auftragsrabatt;
			ak.Update();
			return Kopfzeile.Beleg(fd.Database.ServerConnection, fd.Tabellennamen, ak.EinzelRechnungErstellen(DateTime.Today), Belegart.Rechnung);
		}

		private static void Zeile(DataSet ds, int Index, string Artikelnummer, string Text)
		{
			DataTable t = ds.Tables["Positionszeilen"];
			// The new row is copied from row 0 and then given its own article number and text, so
			// all its other columns are filled; InsertAt puts it before the row now at Index.
			DataRow r = t.NewRow();
			r.ItemArray = t.Rows[0].ItemArray;
			r["Artikelnummer"] = Artikelnummer;
			r["Text"] = Text;
			t.Rows.InsertAt(r, Index);
		}

		[Fact]
		public void BelegeMitRabattenBiersteuerGruppenUndLangenTextenInJedemLayout()
		{
			DataSet Rabatt = Rabattbeleg(10, 0, -10);		// 125 - 12.50 + 50, of it 10 %: 16.25
			DataSet Bier = Rabattbeleg(0, 0.2, 0);			// 125 + 2.00 beer tax carried to the next page
			// The break row is inserted at index 1, right after the tube row that carries the beer
			// tax.
			Zeile(Bier, 1, "__PAGE__BREAK__", "");
			// DataSet.Copy duplicates the schema and the rows, so the edits below leave Rabatt
			// unchanged.
			DataSet Gruppen = Rabatt.Copy();				// 30 groups, each on its own page, without prices
			Gruppen.Tables["Kopfzeile"].Rows[0]["MitPreis"] = false;
			Gruppen.Tables["Kopfzeile"].Rows[0]["Werbetext"] = new string('\n', 40) + "Werbung";
			for(int i = 0; i < 30; i++)
				Zeile(Gruppen, 0, "__POS__", "Gruppe " + i);
			DataSet Lang = Rabatt.Copy();
			string Text = "";
			for(int i = 1; i <= 300; i++)
				Text += "Zeile " + i + "\n";
			// One position gets 300 lines of extra text, and the last line must still be printed,
			// so the text has to continue across pages rather than be cut.
			Lang.Tables["Positionszeilen"].Rows[0]["Zusatztext"] = Text;
			foreach(string Layout in new string[] { "SELLERO", "Telrirex", "Standard" })
			{
				Testdatenbank.Sql(fd, "UPDATE $BELEGKONFIGURATION$ SET Layout = @p0", Layout);
				string Beleg = Drucker.Drucken(ABRELI.Create(fd, Rabatt, Belegart.Rechnung, DAL.Common.Reports.Drucker.Rechnung, false, false), 1);
				Assert.Contains("16,25", Beleg);
				// 146.25 × 1.19 = 174.0375, which rounds to 174,04.
				Assert.Contains("174,04", Beleg);	// 146.25 and 19 % VAT
				if(Layout != "Telrirex")
					Assert.Contains("127,00", Drucker.Drucken(ABRELI.Create(fd, Bier, Belegart.Rechnung, DAL.Common.Reports.Drucker.Rechnung, false, false), 1));
				Assert.True(Drucker.Vorschau(ABRELI.Create(fd, Gruppen, Belegart.Rechnung, DAL.Common.Reports.Drucker.Rechnung, false, false)).Length > 30);
				Assert.Contains("Zeile 300", Drucker.Drucken(ABRELI.Create(fd, Lang, Belegart.Rechnung, DAL.Common.Reports.Drucker.Rechnung, false, false), 1));
			}
			// Set back after the loop, so that later tests start from the standard layout.
			Testdatenbank.Sql(fd, "UPDATE $BELEGKONFIGURATION$ SET Layout = 'Standard'");
		}

		[Fact]
		public void KopienNachDemErstenSindAlsKopieMarkiert()
		{
			AuftragKopfzeile ak;
			Guid RE = Rechnung(out ak);
			Testdatenbank.Sql(fd, "UPDATE $BELEGKONFIGURATION$ SET Layout = 'SELLERO'");
			MLReport r = Beleg(RE, Belegart.Rechnung);
			string Original = Drucker.Drucken(r, 1);
			// The same report object is printed with 2 copies. Splitting the text on a word gives
			// its number of occurrences plus one part, so the heading must appear twice and the
			// copy mark once, only on the second copy.
			string Beide = Drucker.Drucken(r, 2);
			// The layout is set back before the asserts, so a failing assert does not leave the
			// setting changed.
			Testdatenbank.Sql(fd, "UPDATE $BELEGKONFIGURATION$ SET Layout = 'Standard'");
			Assert.DoesNotContain("KOPIE", Original);
			Assert.Equal(2, Beide.Split(new string[] { "RECHNUNG" }, StringSplitOptions.None).Length - 1);
			Assert.Equal(1, Beide.Split(new string[] { "KOPIE" }, StringSplitOptions.None).Length - 1);
		}

		[Fact]
		public void VorschauZeigtDieSeiten()
		{
			int[] n = Auftragsnummern(1);
			MLReport Liste = new AuftragslisteGesamt(fd, n[0], n[1], 0, 999999, 0, 99999, DateTime.Today, DateTime.Today, false);
			PrintDocument gezeigt = null;
			// A Windows Forms timer ticks on the UI thread through the message loop that runs
			// while the preview is open. Each tick can find the open PrintPreviewDialog, keep its
			// document and close it, which lets Show return.
			Timer t = new Timer();
			t.Interval = 500;
			t.Tick += delegate
			{
				// OpenForms is copied first, because closing a form changes that collection while
				// the loop walks it.
				foreach(Form f in new ArrayList(Application.OpenForms))
					if(f is PrintPreviewDialog)
					{
						gezeigt = ((PrintPreviewDialog)f).PrintPreviewControl.Document;
						f.Close();
					}
			};
			t.Start();
			MLReportPreview.Show(Liste);
			t.Stop();
			// Assert.Same proves that the preview showed this very report object, not a copy.
			Assert.Same(Liste, gezeigt);
		}

		[Fact]
		public void RechnungsjournalDrucktMarkiertUndLoescht()
		{
			AuftragKopfzeile ak;
			Rechnung(out ak);
			int nr = ((KopfzeileItem)ak).Rechnungsnummer;
			// With the range nr to nr, the daily variant holds only the entry of the new invoice.
			RechnungsjournalViewList Täglich = fd.RechnungsjournalViewList(nr, nr, RechnungsjournalVariante.Täglich);
			string Text = Drucker.Drucken(new DAL.Rechnungsjournal.Reports.Rechnungsjournal(fd, Täglich), 1);
			Assert.Contains("Rechnungsjournal", Text);
			Assert.Contains(nr + " ", Text);
			Assert.Contains("208,25", Text);

			// After status 'T' the entry drops out of the daily variant but stays in the complete
			// one. After status 'A', DeletePrintedRechnungen removes it from every journal list.
			DAL.Rechnungsjournal.Reports.Rechnungsjournal.SetJournalEintragStatus(fd.Database.ServerConnection, fd.Tabellennamen, Täglich, 'T');
			Assert.Equal(0, fd.RechnungsjournalViewList(nr, nr, RechnungsjournalVariante.Täglich).Count);
			RechnungsjournalViewList Alle = fd.RechnungsjournalViewList(nr, nr, RechnungsjournalVariante.Alle);
			Assert.Equal(1, Alle.Count);
			DAL.Rechnungsjournal.Reports.Rechnungsjournal.SetJournalEintragStatus(fd.Database.ServerConnection, fd.Tabellennamen, Alle, 'A');
			DAL.Rechnungsjournal.Reports.Rechnungsjournal.DeletePrintedRechnungen(fd.Database.ServerConnection, fd.Tabellennamen);
			foreach(RechnungsjournalItemView v in fd.RechnungsjournalViewList())
				Assert.NotEqual(nr, v.Rechnungsnummer);
		}

		[Fact]
		public void KundenstatistikDruecktDenZeitraumUndDieKriterien()
		{
			AuftragKopfzeile ak;
			Rechnung(out ak);
			ReportRestrictions r = new ReportRestrictions();
			// The period runs from 1 January of the current year to today and covers customer
			// 10001 only; the other ranges go up to 999999.
			r.DatumVon = new DateTime(DateTime.Today.Year, 1, 1);
			r.DatumBis = DateTime.Today;
			r.KundeVon = 10001;
			r.KundeBis = 10001;
			r.VertreterBis = r.BrancheBis = r.KundengruppeBis = r.VerkaufsgebietBis = 999999;
			// With the cover sheet and KdNrVerdichten on, the print must run to two pages and show
			// the customer and a grand total. With both off, it must list the invoice number
			// itself.
			r.Kopfblatt = true;
			r.KdNrVerdichten = true;
			string Text = Drucker.Drucken(new KundenStatistik(fd, r), 1);
			Assert.Contains("Seite 2/2", Text);
			Assert.Contains("10001 Schloss", Text);
			Assert.Contains("Gesamtsumme", Text);

			r.KdNrVerdichten = false;
			r.Kopfblatt = false;
			Assert.Contains(((KopfzeileItem)ak).Rechnungsnummer.ToString(), Drucker.Drucken(new KundenStatistik(fd, r), 1));
		}
	}
}
