/*
 * Follows invoices into the open items. A payment entered on the open items screen settles an
 * invoice, and printing reminders raises the reminder count of overdue items. Rechnung invoices a
 * new order on a given date. The payment test shows its screen on a form that Dispose releases,
 * while the reminder test uses its screen without a form.
 */
using System;
using System.Windows.Forms;
using DAL.Auftrag;
using DAL.Auftragsbearbeitung;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Rechnungsjournal;
using DAL.Rechnungsjournal.Forms;
using Xunit;

namespace GalleLin.Tests
{
	public class OffenePostenTests : IDisposable
	{
		private readonly FirmenDaten fd = Testdatenbank.Firma();
		private readonly AuftragTests Aufträge = new AuftragTests();
		private readonly Form Fenster = new Form();

		public void Dispose()
		{
			Fenster.Dispose();
		}

		/// <summary> The invoice number of a new order of Berger of Menge tubes, invoiced on the date </summary>
		private int Rechnung(double Menge, DateTime Datum)
		{
			AuftragKopfzeile ak = Aufträge.NeuerAuftrag(Menge);
			ak.EinzelRechnungErstellen(Datum);
			return ((KopfzeileItem)ak).Rechnungsnummer;
		}

		[Fact]
		public void ZahlungAufOffenemPostenMachtIhnBezahlt()
		{
			int nr = Rechnung(2, DateTime.Today);
			Rechnung(3, DateTime.Today);
			OffenePostenControl c = new OffenePostenControl(fd);
			Fenster.Controls.Add(c);
			Fenster.Show();
			c.InitViewLists();
			// Entering the customer number fills the list with that customer's open items,
			// including the two just invoiced.
			Bildschirm.Eingabe((TextBox)Bildschirm.Feld(c, "TextBoxKunde"), "10001");
			OffenePostenItemListView Liste = (OffenePostenItemListView)Bildschirm.Feld(c, "Liste");
			Assert.True(Liste.Items.Count >= 2);
			// Selects the row of the first invoice by its document number.
			for(int i = 0; i < Liste.Items.Count; i++)
				if(((OffenePostenItemView)Liste.Items[i].Tag).Beleg_Nummer == nr)
					Liste.SelectedItem = i;
			TextBox Betrag = (TextBox)Bildschirm.Feld(c, "TextBoxBetrag");
			// A text that is not a number is refused with a message captioned Offene Posten.
			Betrag.Text = "zehn";
			Assert.Equal("Offene Posten", Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Speichern"); })[0]);
			// The amount is formatted with the current culture, so its decimal separator matches
			// the one the test process uses.
			Betrag.Text = 89.25.ToString();
			Bildschirm.Menü(c, "Speichern");

			// After the payment the invoice is no longer listed as open. The full open items list,
			// the invoice journal, the payment field and the customer account each show it paid
			// today, for 89.25.
			foreach(ListViewItem z in Liste.Items)
				Assert.NotEqual(nr, ((OffenePostenItemView)z.Tag).Beleg_Nummer);
			foreach(OffenePostenItemView op in fd.OffenePostenViewList(true, KontaktItemView.AlleAdressen))
				if(op.Beleg_Nummer == nr)
					Assert.Equal(DateTime.Today, op.Bezahlt);
			foreach(RechnungsjournalItemView j in fd.RechnungsjournalViewList())
				if(j.Rechnungsnummer == nr)
					Assert.Equal(DateTime.Today, j.BezahltAm);
			Assert.Equal(89.25, Testdatenbank.Sql(fd, "SELECT Zahlung FROM $RECHNUNGSJOURNAL$ WHERE Rechnungsnummer = @p0", nr));
			Assert.Equal(89.25, Testdatenbank.Sql(fd, "SELECT sum(Haben) FROM $KUNDENKONTEN$ WHERE Beleg_Nummer = @p0", nr));
		}

		[Fact]
		public void MahnungenFuerUeberfaelligePostenErhoehenDieMahnzahl()
		{
			int nr1 = Rechnung(2, new DateTime(2001, 3, 1)), nr2 = Rechnung(3, new DateTime(2001, 3, 5));
			MahnungDruckControl c = new MahnungDruckControl(fd);
			DateTimePicker Stichtag = (DateTimePicker)Bildschirm.Feld(c, "DateTimePickerStichtag");
			// A key date before the invoices brings up a message instead of printing.
			Stichtag.Value = new DateTime(1990, 1, 1);
			Assert.Equal("Mahnungsdruck", Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Drucken"); })[0]);
			Stichtag.Value = new DateTime(2001, 4, 10);
			// At the later key date, both March invoices are listed.
			Assert.Equal(2, ((OffenePostenItemListView)Bildschirm.Feld(c, "Liste")).Items.Count);
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Vorschau"); }));

			// Printing one document is captured as text, which the following checks search.
			string Text = Drucker.Drucken(delegate { Bildschirm.Menü(c, "Drucken"); }, 1);
			Assert.Contains("1. Mahnung", Text);
			Assert.Contains("Am Anger 7", Text);
			// The trailing space keeps a longer number that merely begins with the invoice number
			// from matching.
			Assert.Contains(nr1 + " ", Text);
			Assert.Contains(nr2 + " ", Text);
			// Printing raised the reminder count of both items to 1.
			Assert.Equal(2L, Testdatenbank.Sql(fd, "SELECT count(*) FROM $OFFENEPOSTEN$ WHERE Beleg_Nummer IN (@p0, @p1) AND Mahnzahl = 1", nr1, nr2));
		}
	}
}
