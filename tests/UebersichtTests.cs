/*
 * Tests the customer accounts overview and the commission statement against rows the tests write
 * themselves. Each test writes its rows, opens the control on the test company and reads back
 * either the sorted list or the printed text. The tests delete their rows again so that other
 * tests do not see them.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using DAL.Auftrag;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Rechnungsjournal;
using DAL.Rechnungsjournal.Forms;
using Xunit;

namespace GalleLin.Tests
{
	/// <summary>
	/// The customer accounts overview and the commission statement.
	/// </summary>
	public class UebersichtTests
	{
		private readonly FirmenDaten fd = Testdatenbank.Firma();
		private readonly AuftragTests Aufträge = new AuftragTests();

		[Fact]
		public void KundenkontenZeigenRechnungUndZahlungNachKonto()
		{
			AuftragKopfzeile ak = Aufträge.NeuerAuftrag(2);
			// Invoices the new order today. The open item carrying that invoice number is then
			// paid with 80.
			ak.EinzelRechnungErstellen(DateTime.Today);
			int nr = ((KopfzeileItem)ak).Rechnungsnummer;
			foreach(OffenePostenItemView op in fd.OffenePostenViewList(false, KontaktItemView.AlleAdressen))
				if(op.Beleg_Nummer == nr)
					OffenerPosten.ZahlungBuchen(fd.Database.ServerConnection, fd.Tabellennamen, op, 80, DateTime.Today);
			// Adds an account row with account 5 dated 2001. After sorting, that row is expected
			// at the top.
			Testdatenbank.Sql(fd, "INSERT INTO $KUNDENKONTEN$ VALUES (gen_random_uuid(), @p0, 5, '2001-01-01', 1, 'Vortrag', 10, 0)", Guid.NewGuid());

			KundenkontenÜbersichtControl c = new KundenkontenÜbersichtControl(fd);
			c.InitViewLists();
			ListView l = (ListView)Bildschirm.Feld(c, "KundenKontoItemListView");
			// Calls the protected column click handler by reflection to sort the list on column 3.
			typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(l, new object[] { new ColumnClickEventArgs(3) });
			Assert.Equal("5", l.Items[0].Text);
			string Zeilen = "";
			for(int i = 1; i < l.Items.Count; i++)
			{
				// Each item's text must be no greater than the next one's when compared as
				// integers.
				Assert.True(int.Parse(l.Items[i - 1].Text) <= int.Parse(l.Items[i].Text));
				if(((KundenKontoItemView)l.Items[i].Tag).Beleg_Nummer == nr)
					Zeilen += l.Items[i].SubItems[3].Text + " " + l.Items[i].SubItems[5].Text + ";";
			}
			// Expects the invoice row with 0,00 and the payment row with 80,00, in that order,
			// formatted with N2 in the current culture.
			Assert.Equal("Rechnung " + nr + " " + 0.0.ToString("N2") + ";Zahlung " + nr + " " + 80.0.ToString("N2") + ";", Zeilen);
			Testdatenbank.Sql(fd, "DELETE FROM $KUNDENKONTEN$ WHERE Konto = 5");
		}

		[Fact]
		public void ProvisionsabrechnungDrucktJeVertreterSeineProvisionen()
		{
			Testdatenbank.Sql(fd, "INSERT INTO $PROVISIONEN$ VALUES (gen_random_uuid(), @p0, 'Huber', 'Schlosserei Berger', 990001, '1999-03-02', 3, 100, 'EUR'), " +
				"(gen_random_uuid(), @p0, 'Huber', 'Schlosserei Berger', 990002, '1999-03-31', 4.5, 150, 'EUR'), " +
				"(gen_random_uuid(), @p1, 'Meier', 'Bau Krause', 990003, '1999-03-15', 2, 40, 'EUR'), " +
				"(gen_random_uuid(), @p1, 'Meier', 'Bau Krause', 990004, '1999-04-01', 9, 90, 'EUR')", Guid.NewGuid(), Guid.NewGuid());
			ProvisionsabrechnungControl c = new ProvisionsabrechnungControl(fd);
			DateTimePicker Von = (DateTimePicker)Bildschirm.Feld(c, "DateTimePickerVon"), Bis = (DateTimePicker)Bildschirm.Feld(c, "DateTimePickerBis");
			Von.Value = new DateTime(1999, 3, 1);
			// The end date lies before the start date, so printing records only the statement's
			// dialog. The next check uses March 1998, which holds no rows.
			Bis.Value = new DateTime(1998, 3, 31);
			Assert.Equal(new object[] { "Provisionsabrechnung" }, Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Drucken"); }).ToArray());
			Von.Value = new DateTime(1998, 3, 1);
			Assert.Equal(new object[] { "Provisionsabrechnung" }, Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Vorschau"); }).ToArray());
			Von.Value = new DateTime(1999, 3, 1);
			Bis.Value = new DateTime(1999, 3, 31);
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Vorschau"); }));

			string Text = Drucker.Drucken(delegate { Bildschirm.Menü(c, "Drucken"); }, 1);
			// The rows are deleted before the text asserts, so a failed assert does not leave them
			// behind.
			Testdatenbank.Sql(fd, "DELETE FROM $PROVISIONEN$ WHERE Rechnungsnummer BETWEEN 990001 AND 990004");
			// Huber sums 100 + 150 = 250 and 3 + 4,5 = 7,5. Meier's 990004 is dated 1 April,
			// outside March, so only 40 and 2 remain.
			Assert.Matches(@"Vertreter: Huber[\s\S]*990001 +02.03.1999 +EUR +100,00 +3,00[\s\S]*990002[\s\S]*Summe: +EUR +250,00 +7,50[\s\S]*" +
				@"Vertreter: Meier[\s\S]*Bau Krause +990003[\s\S]*Summe: +EUR +40,00 +2,00", Text);
			Assert.DoesNotContain("990004", Text);
		}
	}
}
