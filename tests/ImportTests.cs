using System;
using System.IO;
using System.Windows.Forms;
using DAL.Common;
using DAL.Firmendaten;
using DAL.ImportExport;
using DAL.ImportExport.Forms;
using Xunit;

namespace GalleLin.Tests
{
	/// <summary>
	/// The data export and import screens: contacts and articles of company 1 taken into company 2.
	/// </summary>
	public class ImportTests
	{
		private readonly FirmenDaten fd = Testdatenbank.Firma();
		private readonly FirmenDaten fd2 = new FirmenDaten(Testdatenbank.Firma().Database, new Tabellennamen("f2_", "f2_adressen", "f2_artikel", "f2_konstanten", "f2_textbausteine"));
		private readonly string Ordner = Path.Combine(Path.GetTempPath(), "import-" + Guid.NewGuid());

		public ImportTests()
		{
			Directory.CreateDirectory(Ordner);
		}

		/// <summary> Runs the screen's command on the types and the numbers 60901 to 60902 in the folder; the titles of the messages it shows </summary>
		private object[] Ausführen(ImportExportControlBase c, string Befehl, string Ordner, params ImportExportItemTyp[] ItemTypen)
		{
			foreach(string Box in new string[] { "TextBoxKontaktVon", "TextBoxArtikelVon" })
				((TextBox)Bildschirm.Feld(c, Box)).Text = "60901";
			foreach(string Box in new string[] { "TextBoxKontaktBis", "TextBoxArtikelBis" })
				((TextBox)Bildschirm.Feld(c, Box)).Text = "60902";
			((TextBox)Bildschirm.Feld(c, "TextBoxOrdner")).Text = Ordner;
			CheckedListBox Liste = (CheckedListBox)Bildschirm.Feld(c, "CheckedListBoxItemTypen");
			foreach(ImportExportItemTyp ItemTyp in ItemTypen)
				Liste.SetItemChecked(Liste.Items.IndexOf(ItemTyp), true);
			return Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, Befehl); }).ToArray();
		}

		private static object Wert(FirmenDaten f, string sql)
		{
			return Testdatenbank.Sql(f, sql);
		}

		[Fact]
		public void KontakteUndArtikelInDieZweiteFirmaImportieren()
		{
			// in company 1: a customer with an industry of its own and Huber as sales rep, a supplier with a name longer than its field, two articles
			Testdatenbank.Sql(fd, "INSERT INTO $KONSTANTEN$ VALUES ('00000012-0000-0000-0000-000000000009', 18, 9, 'Stahlbau', ''); " +
				"INSERT INTO $ADRESSEN$ (ID, Nummer, Matchcode, Anrede, Zuname, PLZ, Ort, Gruppe) VALUES " +
				"(gen_random_uuid(), 60901, 'Gitterbau Lang', 'Firma', 'Gitterbau Lang', '90402', 'Nürnberg', '3 5'), " +
				"(gen_random_uuid(), 60902, 'Blechwerk Ost', 'Firma', 'Blechwerk Ost Handelsgesellschaft', '01067', 'Dresden', ''); " +
				"INSERT INTO $KUNDEN$ (ID, Vertreter1, Währung, Branche) SELECT ID, @p0, '00000001-0000-0000-0000-000000000001', '00000012-0000-0000-0000-000000000009' FROM $ADRESSEN$ WHERE Nummer = 60901; " +
				"INSERT INTO $LIEFERANTEN$ SELECT ID, '0000000a-0000-0000-0000-000000000001' FROM $ADRESSEN$ WHERE Nummer = 60902", Testdatenbank.Huber);
			Testdatenbank.Sql(fd, "UPDATE $ARTIKEL$ SET Bezeichnung = 'Gitterrost', Verkaufspreis = 48.5, Mindestbestellmenge = 4 WHERE ID = @p0", Testdatenbank.NeuerArtikel(fd, "0000060901"));
			Testdatenbank.NeuerArtikel(fd, "0000060902");
			// company 2 has the supplier and the second article already, under old values
			Testdatenbank.Sql(fd2, "INSERT INTO $ADRESSEN$ (ID, Nummer, Matchcode, Zuname, Ort) VALUES (gen_random_uuid(), 60902, 'Blechwerk', 'Blechwerk Ost Handelsgesellschaft', 'alt')");
			Testdatenbank.Sql(fd2, "UPDATE $ARTIKEL$ SET Bezeichnung = 'alt' WHERE ID = @p0", Testdatenbank.NeuerArtikel(fd2, "0000060902"));
			ImportExportItemTyp[] ItemTypen = { ImportExportItemTyp.Artikel, ImportExportItemTyp.Konstante, ImportExportItemTyp.Kontakt,
				ImportExportItemTyp.Kundendaten, ImportExportItemTyp.Lieferantendaten };
			try
			{
				Assert.Empty(Ausführen(new ExportControl(fd), "Exportieren", Ordner, ItemTypen));
				ImportControl Import = new ImportControl(fd2);
				Assert.Empty(Ausführen(Import, "Importieren", Ordner, ItemTypen));
				Assert.Equal("Fertig: " + (File.ReadAllLines(Path.Combine(Ordner, "Konstante.txt")).Length + 6) + " Einträge.", ((Label)Bildschirm.Feld(Import, "LabelStatus")).Text);

				Assert.Equal("Gitterbau Lang|Nürnberg|3 5", Wert(fd2, "SELECT Matchcode || '|' || Ort || '|' || Gruppe FROM $ADRESSEN$ WHERE Nummer = 60901"));
				// the customer's industry by name, currency by number and sales rep by number are those of company 2
				Assert.Equal("Stahlbau|EUR|90001", Wert(fd2, "SELECT b.Bezeichnung || '|' || w.Bezeichnung || '|' || v.Nummer FROM $KUNDEN$ AS k JOIN $ADRESSEN$ AS a ON a.ID = k.ID " +
					"JOIN $KONSTANTEN$ AS b ON b.ID = k.Branche JOIN $KONSTANTEN$ AS w ON w.ID = k.Währung JOIN $ADRESSEN$ AS v ON v.ID = k.Vertreter1 WHERE a.Nummer = 60901"));
				Assert.Equal("Gitterrost|48.5|4", Wert(fd2, "SELECT Bezeichnung || '|' || Verkaufspreis || '|' || Mindestbestellmenge FROM $ARTIKEL$ WHERE Artikelnummer = '0000060901'"));
				// what company 2 had is updated, not doubled; the name the export cut to 20 letters stays whole
				Assert.Equal("Blechwerk Ost|Blechwerk Ost Handelsgesellschaft|Dresden|1|1", Wert(fd2, "SELECT a.Matchcode || '|' || a.Zuname || '|' || a.Ort || '|' || " +
					"(SELECT count(*) FROM $ADRESSEN$ WHERE Nummer = 60902) || '|' || (SELECT count(*) FROM $LIEFERANTEN$ WHERE ID = a.ID) FROM $ADRESSEN$ AS a WHERE a.Nummer = 60902"));
				Assert.Equal("0000060902|Stahlrohr 40x2|1", Wert(fd2, "SELECT string_agg(Artikelnummer || '|' || Bezeichnung, ';') || '|' || " +
					"(SELECT count(*) FROM $KONSTANTEN$ WHERE Kennung = 1 AND Nummer = 1) FROM $ARTIKEL$ WHERE Artikelnummer = '0000060902'"));
			}
			finally
			{
				foreach(FirmenDaten f in new FirmenDaten[] { fd, fd2 })
					Testdatenbank.Sql(f, "DELETE FROM $KUNDEN$ WHERE ID IN (SELECT ID FROM $ADRESSEN$ WHERE Nummer IN (60901, 60902)); " +
						"DELETE FROM $LIEFERANTEN$ WHERE ID IN (SELECT ID FROM $ADRESSEN$ WHERE Nummer IN (60901, 60902)); " +
						"DELETE FROM $ADRESSEN$ WHERE Nummer IN (60901, 60902); DELETE FROM $ARTIKEL$ WHERE Artikelnummer IN ('0000060901', '0000060902'); " +
						"DELETE FROM $KONSTANTEN$ WHERE Kennung = 18 AND Nummer = 9");
			}
		}

		[Fact]
		public void ImportOhneDatenOderOrdnerMeldetSich()
		{
			ImportControl Import = new ImportControl(fd2);
			// no type chosen, then a folder that does not exist: a message each, nothing read
			Assert.Equal(new object[] { "Import" }, Ausführen(Import, "Importieren", Ordner));
			Assert.Equal(new object[] { "Import" }, Ausführen(Import, "Importieren", Path.Combine(Ordner, "fehlt"), ImportExportItemTyp.Kontakt));
			Assert.Equal("", ((Label)Bildschirm.Feld(Import, "LabelStatus")).Text);
			// a type without a table of its own here is not imported
			Assert.Throws<NotSupportedException>(delegate { new Import(Ordner, fd2).ImportItems(ImportExportItemTyp.Preisliste); });
		}
	}
}
