/*
 * Prints offer lists, the batch print of marked orders and offers, and reprints of stored
 * documents, and searches the text that Drucker.Drucken captures. Each test builds its own data
 * with the AuftragTests helpers and NeuesAngebot. The batch test changes the print marks of every
 * order and offer, so it first saves them to a side table and puts them back in finally. The
 * reprint test opens the real main window and reaches the reprint screens through its toolbar
 * menu.
 */
using System;
using System.Windows.Forms;
using ApplicationBase;
using DAL.Auftrag;
using DAL.Auftrag.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Konfiguration;
using DAL.Masterdaten;
using Teslab.VSNetToolBar;
using Xunit;

namespace GalleLin.Tests
{
	/// <summary>
	/// The printing screens of offers and orders: offer lists, batch print of the marked documents, reprint.
	/// </summary>
	public class DruckTests
	{
		private readonly FirmenDaten fd = Testdatenbank.Firma();
		/// <summary>
		/// Used only for its helpers that make orders, contacts and articles.
		/// </summary>
		private readonly AuftragTests Aufträge = new AuftragTests();

		/// <summary> An offer of Berger for 2 tubes at 40.00, saved and not yet printed </summary>
		private AngebotKopfzeile NeuesAngebot()
		{
			AngebotKopfzeile an = new AngebotKopfzeile(fd, false);
			an.New(Aufträge.Kontakt(Testdatenbank.Berger));
			PositionszeileItem p = an.NewPositionszeile(Aufträge.Artikel(Testdatenbank.Rohr));
			p.Bestellmenge = 2;
			p.Preis = 40;
			// Update saves the offer, so the callers can read its Verwaltungsnummer afterward.
			an.Update();
			return an;
		}

		[Fact]
		public void AngebotslistenDrucken()
		{
			// Two offers, each worth 2 × 40.00 = 80.00.
			int a1 = ((KopfzeileItem)NeuesAngebot()).Verwaltungsnummer, a2 = ((KopfzeileItem)NeuesAngebot()).Verwaltungsnummer;
			AngebotsListenControl c = new AngebotsListenControl(fd);
			c.InitViewLists();
			TextBox Von = (TextBox)Bildschirm.Feld(c, "TextBoxVonVerwaltungsnummer");
			Von.Text = "";
			// With the lower bound empty, printing is refused with one message titled like the
			// screen.
			Assert.Equal(new object[] { "Angebotslisten" }, Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Drucken"); }).ToArray());

			Von.Text = a1.ToString();
			((TextBox)Bildschirm.Feld(c, "TextBoxBisVerwaltungsnummer")).Text = a2.ToString();
			((CheckBox)Bildschirm.Feld(c, "CheckBoxAngebotslisteMitTagessummen")).Checked = true;
			string Text = Drucker.Drucken(delegate { Bildschirm.Menü(c, "Drucken"); }, 2);
			// Splitting on the phrase yields one piece more than the phrase occurs, so minus one
			// counts the occurrences: two totals are expected.
			Assert.Equal(2, Text.Split(new string[] { "Angebotsliste gesamt" }, StringSplitOptions.None).Length - 1);
			Assert.Contains(a2.ToString(), Text);
			// The two offers together: 80.00 + 80.00 = 160,00.
			Assert.Contains("160,00", Text);
		}

		[Fact]
		public void StapeldruckDrucktDieMarkiertenBelege()
		{
			// the other tests' marked documents are put aside for this test and marked again after it
			Testdatenbank.Sql(fd, "CREATE TABLE druck_vorher AS SELECT ID, AB_Drucken, LS_Drucken, RE_Drucken, Status FROM $AUFTRÄGE$ " +
				"UNION ALL SELECT ID, AB_Drucken, LS_Drucken, RE_Drucken, Status FROM $ANGEBOTE$; " +
				"UPDATE $AUFTRÄGE$ SET AB_Drucken = false, LS_Drucken = false, RE_Drucken = false; UPDATE $ANGEBOTE$ SET Status = @p0",
				fd.Programmsteuerkonstanten.Angebot_gedruckt.ID);
			// Setting every offer to printed keeps older offers out of the batch list, so the
			// counts below see only this test's documents; the restore sits in finally, so a
			// failed assert still leaves the marks as they were.
			try
			{
				StapeldruckControl c = new StapeldruckControl(fd);
				c.InitViewLists();
				// Nothing is marked yet, so printing is refused with a message.
				Assert.Equal(new object[] { "Stapeldruck" }, Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Drucken"); }).ToArray());

				AuftragKopfzeile Alle = Aufträge.NeuerAuftrag(2);
				AuftragKopfzeile NurRechnung = Aufträge.NeuerAuftrag(3);
				((KopfzeileItem)NurRechnung).AB_Drucken = ((KopfzeileItem)NurRechnung).LS_Drucken = false;
				// Update saves the cleared marks, leaving this order with only its invoice mark.
				NurRechnung.Update();
				NeuesAngebot();
				// Reload, so the lists see the documents made after the first load.
				c.InitViewLists();
				KopfzeileListView Liste = (KopfzeileListView)Bildschirm.Feld(c, "ListeAufträge");
				Assert.Equal(2, Liste.KopfzeileViewArrayList.Count);
				Assert.Single(((KopfzeileListView)Bildschirm.Feld(c, "ListeAngebote")).KopfzeileViewArrayList);

				string Text = Drucker.Drucken(delegate { Bildschirm.Menü(c, "Drucken"); }, 5);
				foreach(string Beleg in new string[] { "ANGEBOT", "AUFTRAGSBESTÄTIGUNG", "LIEFERSCHEIN", "RECHNUNG" })
					Assert.Contains(Beleg, Text);
				// Printed documents drop out of the list.
				Assert.Empty(Liste.KopfzeileViewArrayList);
				// Refresh rereads the saved header, so its status and numbers show what the batch
				// print wrote.
				NurRechnung.Refresh(((KopfzeileItem)NurRechnung).Verwaltungsnummer, fd.Konstanten);
				KopfzeileItem ki = NurRechnung;
				Assert.Equal(fd.Programmsteuerkonstanten.RechnungsJournalsatz_erstellt, ki.Status);
				// Only the invoice was printed, so no delivery note number and no confirmation
				// number were drawn.
				Assert.Equal(0, ki.Lieferscheinnummer);
				Assert.Equal(0, ki.Auftragsbestätigungsnummer);
			}
			finally
			{
				// Writes each row's saved marks and offer status back by ID, then drops the side
				// table so the next run can create it again.
				Testdatenbank.Sql(fd, "UPDATE $AUFTRÄGE$ AS a SET AB_Drucken = v.AB_Drucken, LS_Drucken = v.LS_Drucken, RE_Drucken = v.RE_Drucken FROM druck_vorher AS v WHERE v.ID = a.ID; " +
					"UPDATE $ANGEBOTE$ AS a SET Status = v.Status FROM druck_vorher AS v WHERE v.ID = a.ID; DROP TABLE druck_vorher");
			}
		}

		[Fact]
		public void RechnungUndAngebotWiederholtDrucken()
		{
			AuftragKopfzeile ak = Aufträge.NeuerAuftrag(4);
			// The IDs of both documents are kept to find them in the reprint lists.
			Guid Rechnung = ak.EinzelRechnungErstellen(DateTime.Today);
			AngebotKopfzeile an = NeuesAngebot();
			Guid Angebot = an.AngebotErstellen();
			MasterDaten md = new MasterDaten(fd.Database);
			MainWindow mw = new MainWindow(fd.Database, md, md.Benutzer("gallelin"));
			try
			{
				// Messages raised while the window shows are answered by MitDialogen.
				Bildschirm.MitDialogen(delegate { mw.Show(); });
				string Text = Nochmals(Öffnen(mw, "Aufträge.Wiederholungsdruck"), Rechnung);
				Assert.Contains("RECHNUNG", Text);
				Assert.Contains(((KopfzeileItem)ak).Rechnungsnummer.ToString(), Text);
				Text = Nochmals(Öffnen(mw, "Angebote.Wiederholungsdruck"), Angebot);
				Assert.Contains("ANGEBOT", Text);
				Assert.Contains(((KopfzeileItem)an).Verwaltungsnummer.ToString(), Text);

				WiederholungsdruckControl c = Öffnen(mw, "Bestellwesen.Wiederholungsdruck");
				// The ordering reprint screen works on purchase orders; with nothing selected, its
				// print is answered with a message.
				Assert.Equal(Belegart.Bestellung, c.Belegart);
				Assert.Equal(new object[] { "Wiederholungsdruck" }, Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Drucken"); }).ToArray());
			}
			finally
			{
				// Disposed in finally, so a failed assert does not leave the window open.
				mw.Dispose();
			}
		}

		private static WiederholungsdruckControl Öffnen(MainWindow mw, string MenüID)
		{
			((MenuItem)((VSNetToolBar)Bildschirm.Feld(mw, "MainMenuToolBar")).FindItem(MenüID)).PerformClick();
			return (WiederholungsdruckControl)((ApplicationControls)Bildschirm.Feld(mw, "_AktuelleControls")).CurrentActiveControl;
		}

		/// <summary> Chooses the stored document in the reprint screen and prints it; returns the printed text </summary>
		private static string Nochmals(WiederholungsdruckControl c, Guid Beleg)
		{
			foreach(ListViewItem Zeile in ((BelegListView)Bildschirm.Feld(c, "Liste")).Items)
				Zeile.Selected = ((BelegItemView)Zeile.Tag).ID == Beleg;
			return Drucker.Drucken(delegate { Bildschirm.Menü(c, "Drucken"); }, 1);
		}
	}
}
