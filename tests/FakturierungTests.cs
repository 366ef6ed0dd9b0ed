/*
 * Runs invoicing release and the day closing through their screens, which the Bildschirmtest base
 * shows. Geliefert makes orders with their confirmation and delivery note done, and these show up
 * in the release list. Ankreuzen ticks rows by ID, and Rechnungsnummer reads the invoice number
 * straight from the database, which is 0 while none has been drawn. The first test makes single
 * and collective invoices and watches the invoiced rows leave the list; the second runs the day
 * closing and checks the printed journal and the files it writes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DAL.Auftrag;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Rechnungsjournal;
using Xunit;

namespace GalleLin.Tests
{
	/// <summary> Invoicing release and daily closing, through their screens </summary>
	public class FakturierungTests : Bildschirmtest
	{
		private readonly AuftragTests Aufträge = new AuftragTests();

		/// <summary> An order of Berger with its confirmation and delivery note made </summary>
		private Guid Geliefert(double Menge)
		{
			AuftragKopfzeile ak = Aufträge.NeuerAuftrag(Menge);
			ak.AuftragsbestätigungErstellen(false);
			ak.LieferscheinErstellen(false);
			return ((KopfzeileItem)ak).ID;
		}

		private int Rechnungsnummer(Guid Auftrag)
		{
			return (int)Testdatenbank.Sql(fd, "SELECT Rechnungsnummer FROM $AUFTRÄGE$ WHERE ID = @p0", Auftrag);
		}

		/// <summary> Ticks the orders in the list; returns the number of rows </summary>
		private static int Ankreuzen(ListView Liste, params Guid[] IDs)
		{
			foreach(ListViewItem Zeile in Liste.Items)
				Zeile.Checked = Array.IndexOf(IDs, ((DALItemView)Zeile.Tag).ID) >= 0;
			return Liste.Items.Count;
		}

		[Fact]
		public void GelieferteAuftraegeEinzelnUndGesammeltFakturieren()
		{
			Guid a1 = Geliefert(1), a2 = Geliefert(2), a3 = Geliefert(3), a4 = Geliefert(4);
			DAL.Auftrag.Forms.FakturierungsfreigabeControl ff = new DAL.Auftrag.Forms.FakturierungsfreigabeControl(fd);
			Zeigen(ff);
			ListView Liste = (ListView)Bildschirm.Feld(ff, "ListViewAufträge");
			// Unticks all rows and keeps their count as the baseline.
			int Zeilen = Ankreuzen(Liste);
			// With nothing ticked, one message appears and no invoice is made, so a1 still has
			// number 0.
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(ff, "Einzelrechnungen"); }));
			Assert.Equal(0, Rechnungsnummer(a1));

			Ankreuzen(Liste, a1, a2);
			string Text = Drucker.Drucken(delegate { Bildschirm.MitDialogen(delegate { Bildschirm.Menü(ff, "Einzelrechnungen"); }); }, 2);
			Assert.Contains("RECHNUNG № " + Rechnungsnummer(a1), Text);
			Assert.Contains("RECHNUNG № " + Rechnungsnummer(a2), Text);
			// Single invoices draw a number each.
			Assert.NotEqual(Rechnungsnummer(a1), Rechnungsnummer(a2));

			// a1 and a2 have left the list after invoicing.
			Assert.Equal(Zeilen - 2, Ankreuzen(Liste, a3, a4));
			DateTime Gestern = DateTime.Today.AddDays(-1);
			((DateTimePicker)Bildschirm.Feld(ff, "DateTimePickerRechnungsdatum")).Value = Gestern;
			Text = Drucker.Drucken(delegate { Bildschirm.MitDialogen(delegate { Bildschirm.Menü(ff, "Sammelrechnungen"); }); }, 1);
			// The collective invoice gives both orders one number.
			Assert.Equal(Rechnungsnummer(a3), Rechnungsnummer(a4));
			Assert.Contains("RECHNUNG № " + Rechnungsnummer(a3), Text);
			Assert.Contains("Rechnungsdatum " + Gestern.ToShortDateString(), Text);
			// 3 and 4 tubes at 12.50 and two assemblies at 50.00: 187.50 net, 223.13 gross
			Assert.Contains("223,13", Text);
			// All four invoiced orders are now gone from the list.
			Assert.Equal(Zeilen - 4, Liste.Items.Count);
		}

		[Fact]
		public void TagesabschlussDrucktDasJournalUndSchreibtDieFibuDateien()
		{
			// The entries listed before this test, used at the end to set their status back.
			RechnungsjournalViewList Vorher = fd.RechnungsjournalViewList(0, 9999999, RechnungsjournalVariante.Täglich);
			AuftragKopfzeile ak1 = Aufträge.NeuerAuftrag(5), ak2 = Aufträge.NeuerAuftrag(6);
			ak1.EinzelRechnungErstellen(DateTime.Today);
			ak2.EinzelRechnungErstellen(DateTime.Today);
			int r1 = ((KopfzeileItem)ak1).Rechnungsnummer, r2 = ((KopfzeileItem)ak2).Rechnungsnummer;
			// The day closing writes its files to c:; the folder is ensured and an old journal
			// removed, so the read below sees only this run's output.
			Directory.CreateDirectory("c:");
			File.Delete("c:/journal1.txt");
			DAL.Auftrag.Forms.TagesabschlussControl ta = new DAL.Auftrag.Forms.TagesabschlussControl(fd);
			Zeigen(ta);

			string Text = Drucker.Drucken(delegate { Bildschirm.MitDialogen(delegate { Bildschirm.Menü(ta, "Tagesabschluss"); }); }, 1);
			Assert.Contains("Rechnungsjournal", Text);
			Assert.Contains(r1 + " ", Text);
			Assert.Contains(r2 + " ", Text);
			// After the closing, the daily variant no longer lists these invoices.
			Assert.Equal(0, fd.RechnungsjournalViewList(r1, r2, RechnungsjournalVariante.Täglich).Count);
			string Journal = File.ReadAllText("c:/journal1.txt");
			// Each invoice number stands in the journal file as a tab-separated field followed by
			// XX.
			Assert.Contains("\t" + r1 + "\tXX\t", Journal);
			Assert.Contains("\t" + r2 + "\tXX\t", Journal);
			// The customer file holds the customer number, D, and the number again, separated by
			// tabs.
			Assert.Contains("10001\tD\t10001\t", File.ReadAllText("c:/kunden1.txt"));

			// nothing new since: no journal is printed
			Assert.Equal("", Drucker.Drucken(delegate { Bildschirm.MitDialogen(delegate { Bildschirm.Menü(ta, "Tagesabschluss"); }); }, 0));
			// Sets the entries captured before this test back to the blank status.
			DAL.Rechnungsjournal.Reports.Rechnungsjournal.SetJournalEintragStatus(fd.Database.ServerConnection, fd.Tabellennamen, Vorher, ' ');
		}
	}
}
