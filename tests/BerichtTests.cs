using System;
using System.Collections;
using System.Data;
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
	public class BerichtTests
	{
		private readonly FirmenDaten fd = Testdatenbank.Firma();
		private readonly AuftragTests Aufträge = new AuftragTests();

		/// <summary> Saved orders of Berger, returned with the lowest and the highest number </summary>
		private int[] Auftragsnummern(int Anzahl)
		{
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
			foreach(string Liste in Listen)
			{
				Assert.Contains(n[0].ToString(), Liste);
				Assert.Contains(n[1].ToString(), Liste);
				Assert.Contains("137,50", Liste);
				Assert.Contains("unrechtsmäßig erworben!", Liste);
			}
			Assert.True(Drucker.Wasserzeichen(new AuftragslisteGesamt(fd, n[0], n[1], 0, 999999, 0, 99999, heute, heute, false)));
			Assert.Contains("62,50", Listen[0]);
			Assert.Contains("Montage vor Ort", Listen[3]);
			Assert.Contains("4711", Listen[3]);

			// one sheet per order
			Assert.Equal(2, Drucker.Vorschau(new AuftragslisteEinzelposition(fd, n[0], n[1], 0, 999999, 0, 99999, heute, heute, false, false, true)).Length);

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
			int[] n = Auftragsnummern(70);
			AuftragslisteGesamt l = new AuftragslisteGesamt(fd, n[0], n[1], 0, 999999, 0, 99999, DateTime.Today, DateTime.Today, false);
			Assert.Equal(2, Drucker.Vorschau(l).Length);
			string Text = Drucker.Drucken(l, 1);
			Assert.Contains("Seite 1/2", Text);
			Assert.Contains("Seite 2/2", Text);
		}

		private Guid Rechnung(out AuftragKopfzeile ak)
		{
			ak = Aufträge.NeuerAuftrag(10);
			return ak.EinzelRechnungErstellen(DateTime.Today);
		}

		private MLReport Beleg(Guid ID, Belegart Art)
		{
			return ABRELI.Create(fd, Kopfzeile.Beleg(fd.Database.ServerConnection, fd.Tabellennamen, ID, Art), Art, DAL.Common.Reports.Drucker.Rechnung, false, false);
		}

		[Fact]
		public void BelegeDruckenInJedemLayout()
		{
			AuftragKopfzeile ak;
			Guid RE = Rechnung(out ak);
			int Rechnungsnummer = ((KopfzeileItem)ak).Rechnungsnummer;
			foreach(string Layout in new string[] { "Selsatro", "SELLERO", "Telrirex", "Standard" })
			{
				Testdatenbank.Sql(fd, "UPDATE $BELEGKONFIGURATION$ SET Layout = @p0", Layout);
				string Text = Drucker.Drucken(Beleg(RE, Belegart.Rechnung), 1);
				Assert.Contains("Schlosserei Berger", Text);
				Assert.Contains("Rechnungsdatum", Text);
				Assert.Contains("RECHNUNG", Text);
				Assert.Contains(" " + Rechnungsnummer, Text);
				Assert.Contains("Montage vor Ort", Text);
				Assert.Contains("208,25", Text);
				Assert.True(Drucker.Wasserzeichen(Beleg(RE, Belegart.Rechnung)));
			}

			AuftragKopfzeile ak2 = Aufträge.NeuerAuftrag(2);
			Assert.Contains("AUFTRAGSBESTÄTIGUNG", Drucker.Drucken(Beleg(ak2.AuftragsbestätigungErstellen(true), Belegart.Auftragsbestätigung), 1));
			Assert.Contains("LIEFERSCHEIN", Drucker.Drucken(Beleg(ak2.LieferscheinErstellen(true), Belegart.Lieferschein), 1));
			AngebotKopfzeile an = new AngebotKopfzeile(fd, false);
			an.New(Aufträge.Kontakt(Testdatenbank.Berger));
			an.NewPositionszeile(Aufträge.Artikel(Testdatenbank.Rohr)).Preis = 40;
			an.Update();
			Assert.Contains("ANGEBOT", Drucker.Drucken(Beleg(an.AngebotErstellen(), Belegart.Angebot), 1));
			BestellKopfzeile be = new BestellKopfzeile(fd);
			be.New(Aufträge.Kontakt(Testdatenbank.Lieferant));
			be.NewPositionszeile(Aufträge.Artikel(Testdatenbank.Rohr)).Preis = 9;
			be.Update();
			string Bestellung = Drucker.Drucken(Beleg(be.BestellungErstellen(), Belegart.Bestellung), 1);
			Assert.Contains("BESTELLUNG", Bestellung);
			Assert.Contains("Stahlhandel Nord", Bestellung);
		}

		[Fact]
		public void KopienNachDemErstenSindAlsKopieMarkiert()
		{
			AuftragKopfzeile ak;
			Guid RE = Rechnung(out ak);
			Testdatenbank.Sql(fd, "UPDATE $BELEGKONFIGURATION$ SET Layout = 'SELLERO'");
			MLReport r = Beleg(RE, Belegart.Rechnung);
			string Original = Drucker.Drucken(r, 1);
			string Beide = Drucker.Drucken(r, 2);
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
			Timer t = new Timer();
			t.Interval = 500;
			t.Tick += delegate
			{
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
			Assert.Same(Liste, gezeigt);
		}

		[Fact]
		public void RechnungsjournalDrucktMarkiertUndLoescht()
		{
			AuftragKopfzeile ak;
			Rechnung(out ak);
			int nr = ((KopfzeileItem)ak).Rechnungsnummer;
			RechnungsjournalViewList Täglich = fd.RechnungsjournalViewList(nr, nr, RechnungsjournalVariante.Täglich);
			string Text = Drucker.Drucken(new DAL.Rechnungsjournal.Reports.Rechnungsjournal(fd, Täglich), 1);
			Assert.Contains("Rechnungsjournal", Text);
			Assert.Contains(nr + " ", Text);
			Assert.Contains("208,25", Text);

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
			r.DatumVon = new DateTime(DateTime.Today.Year, 1, 1);
			r.DatumBis = DateTime.Today;
			r.KundeVon = 10001;
			r.KundeBis = 10001;
			r.VertreterBis = r.BrancheBis = r.KundengruppeBis = r.VerkaufsgebietBis = 999999;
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
