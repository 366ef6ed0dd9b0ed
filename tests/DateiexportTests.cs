/*
 * Drives the statistics CSV export and the mail merge export screens end to end against the test
 * database and checks the files they write. Each test instance makes its own temporary folder in
 * the constructor, and Dispose removes it with everything in it, so files from one test never meet
 * another. Exportieren is the shared path: it puts the file name into the screen's file field,
 * runs the Exportieren menu while expecting exactly one message, and reads the file back as UTF-8
 * lines, or gives null when none was written.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DAL.Auftrag;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.ImportExport.Forms;
using DAL.Statistik.Forms;
using Xunit;

namespace GalleLin.Tests
{
	/// <summary> The statistics CSV export and the mail merge file, through their screens </summary>
	public class DateiexportTests : IDisposable
	{
		private readonly FirmenDaten fd = Testdatenbank.Firma();
		/// <summary>
		/// A fresh Guid per instance, so repeated or parallel runs never share a folder.
		/// </summary>
		private readonly string Ordner = Path.Combine(Path.GetTempPath(), "dateiexport-" + Guid.NewGuid());

		public DateiexportTests()
		{
			Directory.CreateDirectory(Ordner);
		}

		public void Dispose()
		{
			// Recursive delete, since the tests leave their CSV files in the folder.
			Directory.Delete(Ordner, true);
		}

		/// <summary> Sets the screen's file name and runs its export; returns the lines written, null if none </summary>
		private string[] Exportieren(ControlBaseFirmenDaten c, string Datei)
		{
			((CSVDateiControl)Bildschirm.Feld(c, "Datei")).Dateiname = Datei;
			// Every export, whether written or refused, must raise exactly one message box; none
			// or a second one fails the test here.
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Exportieren"); }));
			// Null rather than an empty array lets the callers tell a missing file from an empty
			// one.
			return File.Exists(Datei) ? File.ReadAllLines(Datei, Encoding.UTF8) : null;
		}

		[Fact]
		public void StatistikexportSchreibtDieZeilenDerKundenstatistik()
		{
			AuftragTests Aufträge = new AuftragTests();
			// Two invoiced orders for the default test customer, with 1000 and 1001 tubes, so the
			// second costs one tube (12.50) more.
			int[] Rechnungen = new int[2];
			for(int i = 0; i < 2; i++)
			{
				AuftragKopfzeile ak = Aufträge.NeuerAuftrag(1000 + i);
				ak.EinzelRechnungErstellen(DateTime.Today);
				Rechnungen[i] = ((KopfzeileItem)ak).Rechnungsnummer;
			}
			CSVExportControl c = new CSVExportControl(fd);
			c.InitViewLists();
			// Both bounds are 10001, so only that customer's invoices are exported.
			Bildschirm.Eingabe((TextBox)Bildschirm.Feld(c, "TextBoxKontaktNummerVon"), "10001");
			Bildschirm.Eingabe((TextBox)Bildschirm.Feld(c, "TextBoxKontaktNummerBis"), "10001");
			((RadioButton)Bildschirm.Feld(c, "rbEinzelrechnung")).Checked = true;
			string Datei = Path.Combine(Ordner, "statistik.csv");
			string[] Zeilen = Exportieren(c, Datei);
			// The fifth heading carries the current month as MM/yy of today.
			Assert.StartsWith("KDNr.;Name;BelNr;BelDatum;lfd-Monat " + DateTime.Today.ToString("MM") + "/" + DateTime.Today.ToString("yy") + ";", Zeilen[0]);
			// 1000 tubes at 12.50 and the assembly at 50.00: 12,550.00 net
			Assert.Contains("10001;Schlosserei Berger;" + Rechnungen[0] + ";" + DateTime.Today.ToShortDateString() + ";12.550,00;12.550,00;0,00;0,00", Zeilen);
			// 1001 × 12.50 = 12,512.50, plus 50.00 for the assembly, gives 12,562.50, written with
			// German grouping and a decimal comma.
			Assert.Contains("10001;Schlosserei Berger;" + Rechnungen[1] + ";" + DateTime.Today.ToShortDateString() + ";12.562,50;12.562,50;0,00;0,00", Zeilen);

			// condensed by customer number: one line for the one customer
			((RadioButton)Bildschirm.Feld(c, "rbKundennummer")).Checked = true;
			Zeilen = Exportieren(c, Datei);
			// The header plus a single customer line: both invoices fold into one.
			Assert.Equal(2, Zeilen.Length);
			// In the condensed line the invoice number and invoice date fields stay empty.
			Assert.StartsWith("10001;Schlosserei Berger;;;", Zeilen[1]);

			// a number box holding text, and a folder that does not exist: nothing is written
			((TextBox)Bildschirm.Feld(c, "TextBoxKontaktNummerBis")).Text = "x";
			Assert.Null(Exportieren(c, Path.Combine(Ordner, "fehlt1.csv")));
			((TextBox)Bildschirm.Feld(c, "TextBoxKontaktNummerBis")).Text = "10001";
			Assert.Null(Exportieren(c, Path.Combine(Ordner, "nichtda", "fehlt2.csv")));
		}

		[Fact]
		public void SerienbriefdateiSchreibtDieAnschriftenDerAngekreuztenKontakte()
		{
			Guid Weber = Guid.NewGuid(), Öztürk = Guid.NewGuid();
			Testdatenbank.Sql(fd, "INSERT INTO $ADRESSEN$ (ID, Nummer, Matchcode, Anrede, Zuname, Vorname, Name2, Strasse, PLZ, Ort) VALUES " +
				"(@p0, 10801, 'Weber', 'Firma', 'Weber Metall', '', 'Werk 2; Halle 3', 'Ringstraße 1', '90402', 'Nürnberg'), " +
				"(@p1, 10802, 'Öztürk', 'Frau', 'Öztürk', 'Ayşe', '', 'Bahnhofstraße 5', '86150', 'Augsburg'); " +
				"INSERT INTO $KUNDEN$ (ID) VALUES (@p0), (@p1)", Weber, Öztürk);
			ExportSerienbriefControl c = new ExportSerienbriefControl(fd);
			c.InitViewLists();
			ListView Liste = (ListView)Bildschirm.Feld(c, "ListViewKontakte");
			string Datei = Path.Combine(Ordner, "serienbrief.csv");
			// Nothing is ticked yet, so no file is written; the one message is checked inside
			// Exportieren.
			Assert.Null(Exportieren(c, Datei));

			foreach(ListViewItem Zeile in Liste.Items)
				Zeile.Checked = Array.IndexOf(new Guid[] { Testdatenbank.Berger, Weber, Öztürk }, ((DAL.Common.DALItemView)Zeile.Tag).ID) >= 0;
			string[] Zeilen = Exportieren(c, Datei);
			// UTF-8 with byte order mark and Windows line ends, as word processors read it
			Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, new ArraySegment<byte>(File.ReadAllBytes(Datei), 0, 3));
			// The last header field, then CR LF, then the first record proves Windows line ends,
			// which ReadAllLines would hide.
			Assert.Contains("Email\r\n10001;", File.ReadAllText(Datei));
			// Equal compares order too, so the rows must come out as 10001, 10801, 10802; the
			// Name2 that holds a semicolon is quoted so it stays one field.
			Assert.Equal(new string[] {
				"Nummer;Anrede;Vorname;Zuname;Name2;Name3;Strasse;PLZ;Ort;Land;Postfach;Telefon;Telefax;Email",
				"10001;Firma;;Schlosserei Berger;;;Am Anger 7;80331;München;;;;;",
				"10801;Firma;;Weber Metall;\"Werk 2; Halle 3\";;Ringstraße 1;90402;Nürnberg;;;;;",
				"10802;Frau;Ayşe;Öztürk;;;Bahnhofstraße 5;86150;Augsburg;;;;;" }, Zeilen);

			((RadioButton)Bildschirm.Feld(c, "RadioButtonLieferanten")).Checked = true;
			// Switching to suppliers reloads the list, and its first row is then the supplier
			// 70001.
			Assert.Equal("70001", Liste.Items[0].Text);
			// Removes the two contacts again; this runs only when every assert above has passed.
			Testdatenbank.Sql(fd, "DELETE FROM $KUNDEN$ WHERE ID IN (@p0, @p1); DELETE FROM $ADRESSEN$ WHERE ID IN (@p0, @p1)", Weber, Öztürk);
		}
	}
}
