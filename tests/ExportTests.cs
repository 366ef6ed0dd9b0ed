using System;
using System.Collections;
using System.IO;
using System.Linq;
using DAL.Firmendaten;
using DAL.ImportExport;
using Xunit;

namespace GalleLin.Tests
{
	public class ExportTests
	{
		private readonly FirmenDaten fd = Testdatenbank.Firma();
		private readonly string Ordner = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid());

		public ExportTests()
		{
			Directory.CreateDirectory(Ordner);
		}

		private string[] Zeilen(ImportExportItemTyp ItemTyp)
		{
			return File.ReadAllLines(Path.Combine(Ordner, ItemTyp + ".txt"));
		}

		[Fact]
		public void ExportSchreibtJedeArtZeilenweiseInIhreDatei()
		{
			// one row of each kind the seed lacks, on an article of the test's own; two sales of one article to Berger
			Guid Artikel = Testdatenbank.NeuerArtikel(fd, "0000047110");
			Testdatenbank.Sql(fd,
				"UPDATE $ADRESSEN$ SET Gruppe = '12 7 x' WHERE ID = @p0; UPDATE $ARTIKEL$ SET Mindestbestellmenge = 12 WHERE ID = @p1; " +
				"INSERT INTO $EINKAUFSPREISE$ VALUES (gen_random_uuid(), @p1, @p2, 'Rohr', 'R-40', 3.5, 1, '00000001-0000-0000-0000-000000000001', 1, @p3, 1, now()); " +
				"INSERT INTO $VERKAUFSKONDITIONEN$ VALUES (gen_random_uuid(), @p1, now(), 10, 5, 3); " +
				"INSERT INTO $EINKAUFSKONDITIONEN$ VALUES (gen_random_uuid(), @p1, now(), 10, 3, 2); " +
				"INSERT INTO $VERTRETERPROVISIONEN$ VALUES (gen_random_uuid(), @p1, now(), 0, 4); " +
				"INSERT INTO $PREISLISTEN$ VALUES (gen_random_uuid(), @p1, now(), 6.5); " +
				"INSERT INTO $RECHNUNGSANSCHRIFTEN$ VALUES (@p4, 'Herr', 'Huber privat', '', '', '', 'Am Anger 9', 'D', '80331', 'München', ''); " +
				"INSERT INTO $AKTIVITÄTEN$ (ID, Datum, KontaktID, Text) VALUES (gen_random_uuid(), '2026-12-01', @p0, 'Angebot besprochen'); " +
				"INSERT INTO $KUNDENINFO$ VALUES (gen_random_uuid(), @p0, @p0, 1, '2026-11-02', 1, '0000000815', 'Winkel', 2, 'EUR', 4, 8), " +
				"(gen_random_uuid(), @p0, @p0, 2, '2026-12-02', 1, '0000000815', 'Winkel', 3, 'EUR', 5, 15)",
				Testdatenbank.Berger, Artikel, Testdatenbank.Lieferant, new Guid("00000006-0000-0000-0000-000000000001"), Testdatenbank.Huber);

			Export ex = new Export(Ordner, fd);
			Hashtable Anzahl = new Hashtable(), Geschrieben = new Hashtable();
			ex.ImportExportItemCount += (Typ, n) => Anzahl[Typ] = n;
			ex.ImportExportStatus += (Typ, Ok) => Geschrieben[Typ] = (Geschrieben[Typ] == null ? 0 : (int)Geschrieben[Typ]) + 1;
			foreach(ImportExportItemTyp Typ in Enum.GetValues(typeof(ImportExportItemTyp)))
			{
				ex.ExportItems(Typ);
				// every row of the query makes its line: the layout reads no column the query lacks
				Assert.True((int)Anzahl[Typ] > 0, Typ.ToString());
				Assert.Equal(Anzahl[Typ], Geschrieben[Typ]);
				Assert.Equal((int)Anzahl[Typ], Zeilen(Typ).Length);
			}

			// the last field of a constant is not filled up
			Assert.Contains("1".PadRight(15) + "   1" + "EUR".PadRight(50) + "EUR 1", Zeilen(ImportExportItemTyp.Konstante));
			// contact number, matchcode, industry by name, and the groups as five numbers
			string Berger = Zeilen(ImportExportItemTyp.Kontakt).Single(z => z.StartsWith("   10001"));
			Assert.StartsWith("   10001" + "Schlosserei Berger".PadRight(45) + "N" + "Metallbau".PadRight(35), Berger);
			Assert.EndsWith("  12   7   0   0   0", Berger);
			// the sales rep is written by his contact number
			Assert.Equal("   90001", Zeilen(ImportExportItemTyp.Kundendaten).Single(z => z.StartsWith("   10001")).Substring(110, 8));
			// an article: its currency by the constant's number, every line of one width
			string Rohr = Zeilen(ImportExportItemTyp.Artikel).Single(z => z.StartsWith("0000004711"));
			Assert.Equal(466, Rohr.Length);
			Assert.Equal("   1", Rohr.Substring(389, 4));
			Assert.Equal("      12", Zeilen(ImportExportItemTyp.Artikel).Single(z => z.StartsWith("0000047110")).Substring(310, 8));	// Mindestbestellmenge
			// the purchases of one article: first date, count, last price and value, the sums
			string Winkel = Zeilen(ImportExportItemTyp.Kundeninfo).Single(z => z.StartsWith("   10001     815"));
			Assert.Equal("   10001     81502.11.2026       0   2" + "3".PadRight(20) + "".PadRight(200) + "      5.000      15.00   1N", Winkel.Substring(0, 285));
			Assert.EndsWith(" 5.00 0.00      23.00", Winkel);
		}

		[Fact]
		public void ExportNimmtNurDieKontakteImBereich()
		{
			Export ex = new Export(Ordner, fd);
			ex.KontaktVon = 10001;
			ex.KontaktBis = 10001;
			ex.ExportItems(ImportExportItemTyp.Kontakt);
			ex.ExportItems(ImportExportItemTyp.Konstante);

			Assert.All(Zeilen(ImportExportItemTyp.Kontakt), z => Assert.StartsWith("   10001", z));
			// constants take all numbers whatever the range
			Assert.Contains(Zeilen(ImportExportItemTyp.Konstante), z => z.Substring(15, 4) == "   2");
		}
	}
}
