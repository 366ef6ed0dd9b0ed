/*
 * Runs the screens for copying and archiving orders, turning offers into orders, order lists, the
 * invoice journal, the overviews, customer statistics, the database check and contact search. Text
 * is entered and menus are chosen through the Bildschirm helpers. Bildschirm.MitDialogen collects
 * the dialogs and Drucker.Drucken the prints, so each test checks what a screen showed, printed or
 * wrote to the test database. The orders and invoices a test needs are created first with
 * AuftragTests and EinzelRechnungErstellen.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using DAL.Auftrag;
using DAL.Auftrag.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Kontakt.Forms;
using DAL.Rechnungsjournal;
using DAL.Rechnungsjournal.Forms;
using DAL.Statistik.Forms;
using DAL.Verwaltung.Forms;
using Xunit;

namespace GalleLin.Tests
{
	public class BildschirmTests
	{
		private readonly FirmenDaten fd = Testdatenbank.Firma();
		private readonly AuftragTests Aufträge = new AuftragTests();

		/// <summary>
		/// Casts the named field to a TextBox; a field of another type throws InvalidCastException.
		/// </summary>
		private static TextBox Box(object Screen, string Name)
		{
			return (TextBox)Bildschirm.Feld(Screen, Name);
		}

		[Fact]
		public void AuftragKopierenUndArchivieren()
		{
			// The supplier is also entered as a customer, so it can be the copy target. ON
			// CONFLICT DO NOTHING lets this insert run again in every run.
			Testdatenbank.Sql(fd, "INSERT INTO $KUNDEN$ (ID) VALUES (@p0) ON CONFLICT DO NOTHING", Testdatenbank.Lieferant);
			int nr = ((KopfzeileItem)Aufträge.NeuerAuftrag(3)).Verwaltungsnummer;
			AuftragKopierenControl c = new AuftragKopierenControl(fd);
			c.InitViewLists();
			// Entering the order number fills the source customer range with the order's customer.
			Bildschirm.Eingabe(Box(c, "TextBoxKopfzeile"), nr.ToString());
			Assert.Equal(10001, ((TextBoxKontakt)Box(c, "TextBoxKundennummerVon")).KontaktView.Nummer);
			// no copy without a target customer
			Bildschirm.Menü(c, "Kopieren");
			// Without a target customer nothing is copied, and the new-number label stays 0.
			Assert.Equal("0", ((Label)Bildschirm.Feld(c, "LabelNeueNummer")).Text);
			Bildschirm.Eingabe(Box(c, "TextBoxKundennummerNach"), "70001");
			Bildschirm.Menü(c, "Kopieren");
			int neu = int.Parse(((Label)Bildschirm.Feld(c, "LabelNeueNummer")).Text);
			AuftragKopfzeile Kopie = new AuftragKopfzeile(fd, false);
			// The copy is read back by its new number and must belong to the target customer and
			// have both positions of the source order.
			Kopie.Refresh(neu, fd.Konstanten);
			Assert.Equal(70001, Kopie.Kunde.Nummer);
			Assert.Equal(2, Kopie.PositionszeileList.Count);

			Bildschirm.Menü(c, "Archivieren");
			// Archiving the shown order reports one archived order.
			Assert.Equal("1", ((Label)Bildschirm.Feld(c, "LabelArchivierteAufträge")).Text);

			AuftragKopfzeile erledigt = Aufträge.NeuerAuftrag(1);
			erledigt.EinzelRechnungErstellen(DateTime.Today);
			Bildschirm.Menü(c, "Alle erledigten Aufträge archivieren");
			// The invoiced order must be found among the archive headers (flag true), and no
			// active order may still show the status of an invoice with a journal entry.
			AuftragKopfzeile Archiv = new AuftragKopfzeile(fd, true);
			Archiv.Refresh(((KopfzeileItem)erledigt).Verwaltungsnummer, fd.Konstanten);
			Assert.False(Archiv.Empty);
			foreach(KopfzeileItemView v in fd.AuftragViewList(KontaktItemView.AlleAdressen, false))
				Assert.NotEqual(fd.Programmsteuerkonstanten.RechnungsJournalsatz_erstellt.Bezeichnung, v.Status);
		}

		private int Angebot()
		{
			AngebotKopfzeile an = new AngebotKopfzeile(fd, false);
			an.New(Aufträge.Kontakt(Testdatenbank.Berger));
			an.NewPositionszeile(Aufträge.Artikel(Testdatenbank.Rohr)).Preis = 40;
			an.Update();
			return ((KopfzeileItem)an).Verwaltungsnummer;
		}

		[Fact]
		public void AngeboteWerdenAuftraege()
		{
			// Two offers are made: one is converted from the list, the other by number range.
			int a1 = Angebot(), a2 = Angebot();
			AngebotAuftragserstellungControl c = new AngebotAuftragserstellungControl(fd);
			c.InitViewLists();
			c.CreateControl();
			KopfzeileListView Liste = (KopfzeileListView)Bildschirm.Feld(c, "ListViewAngebote");
			// Entering a1 filters the offer list down to that single offer. After the first
			// context-menu item is clicked, the offer leaves the list.
			Bildschirm.Eingabe(Box(c, "TextBoxKopfzeile"), a1.ToString());
			Assert.Single(Liste.KopfzeileViewArrayList);
			Liste.SelectedItem = 0;
			Liste.ContextMenu.MenuItems[0].PerformClick();
			Assert.Empty(Liste.KopfzeileViewArrayList);

			// The order count is taken first, so the range conversion of a2 can be shown to add
			// exactly one order.
			int vorher = fd.AuftragViewList(KontaktItemView.AlleAdressen, false).Count;
			Box(c, "TextBoxVonVerwaltungsnummer").Text = a2.ToString();
			Box(c, "TextBoxBisVerwaltungsnummer").Text = a2.ToString();
			ArrayList Dialoge = Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Aufträge erstellen"); });
			// The first dialog reports the created orders with 0 errors.
			Assert.Equal("Erzeugte Aufträge (0 Fehler)", Dialoge[0]);
			Assert.Equal(vorher + 1, fd.AuftragViewList(KontaktItemView.AlleAdressen, false).Count);
		}

		[Fact]
		public void AuftragslistenDruckenUndVorschau()
		{
			int nr = ((KopfzeileItemView)new KopfzeileItemView((KopfzeileItem)Aufträge.NeuerAuftrag(2))).Verwaltungsnummer;
			AuftragsListenControl c = new AuftragsListenControl(fd);
			c.InitViewLists();
			Box(c, "TextBoxVonVerwaltungsnummer").Text = nr.ToString();
			Box(c, "TextBoxBisVerwaltungsnummer").Text = nr.ToString();
			((CheckBox)Bildschirm.Feld(c, "CheckBoxAuftragslistegesamt")).Checked = true;
			((CheckBox)Bildschirm.Feld(c, "CheckBoxAuftragslisteMitEinzelpositionen")).Checked = true;
			string Text = "";
			// One menu command prints both checked lists, and the print and any dialogs it raises
			// are caught. The text must hold the headings of both lists.
			Bildschirm.MitDialogen(delegate { Text = Drucker.Drucken(delegate { Bildschirm.Menü(c, "Drucken"); }, 2); });
			Assert.Contains("Auftragsliste gesamt", Text);
			Assert.Contains("Auftragsliste mit Einzelpositionen", Text);
			Assert.Contains(nr.ToString(), Text);
			// The preview opens one dialog per checked list.
			Assert.Equal(2, Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Vorschau"); }).Count);
			// an emptied range box is answered with a message, and nothing is printed
			Box(c, "TextBoxBisPLZ").Text = "";
			// With one bound emptied, the preview is answered by a single message box recorded as
			// Auftragslisten, and no list is shown.
			Assert.Equal(new object[] { "Auftragslisten" }, Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Vorschau"); }).ToArray());
		}

		[Fact]
		public void RechnungsjournalDrucktMarkiertUndLoescht()
		{
			AuftragKopfzeile ak = Aufträge.NeuerAuftrag(4);
			ak.EinzelRechnungErstellen(DateTime.Today);
			int nr = ((KopfzeileItem)ak).Rechnungsnummer;
			RechnungsjournalControl c = new RechnungsjournalControl(fd);
			c.InitViewLists();
			Box(c, "TextBoxVonRechnungsnummer").Text = nr.ToString();
			Box(c, "TextBoxBisRechnungsnummer").Text = nr.ToString();
			// The preview of the one-invoice range opens a single dialog.
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Vorschau"); }));
			Assert.Contains(nr + " ", Drucker.Drucken(delegate { Bildschirm.Menü(c, "Drucken"); }, 1));
			// Printing the daily journal removes the entry from the daily variant.
			Assert.Equal(0, fd.RechnungsjournalViewList(nr, nr, RechnungsjournalVariante.Täglich).Count);

			((ComboBox)Bildschirm.Feld(c, "ComboBoxVariante")).SelectedIndex = 1;
			// With variant index 1 selected, printing and then Löschen remove the entry from the
			// complete journal as well.
			Drucker.Drucken(delegate { Bildschirm.Menü(c, "Drucken"); }, 1);
			Bildschirm.Menü(c, "Löschen");
			Assert.Equal(0, fd.RechnungsjournalViewList(nr, nr, RechnungsjournalVariante.Alle).Count);
		}

		[Fact]
		public void UebersichtenSortierenNachSpalte()
		{
			AuftragKopfzeile a1 = Aufträge.NeuerAuftrag(1), a2 = Aufträge.NeuerAuftrag(8);
			a2.EinzelRechnungErstellen(DateTime.Today);
			a1.EinzelRechnungErstellen(DateTime.Today);
			// A commission row for the tube gives the commissions overview data to load; the row
			// is deleted at the end.
			Testdatenbank.Sql(fd, "INSERT INTO $VERTRETERPROVISIONEN$ VALUES (gen_random_uuid(), @p0, '2000-01-01', 0, 3)", Testdatenbank.Rohr);
			ControlBaseFirmenDaten[] Übersichten = { new RechnungsjournalÜbersichtControl(fd), new OffenePostenÜbersichtControl(fd) };
			foreach(ControlBaseFirmenDaten c in Übersichten)
			{
				c.InitViewLists();
				DALItemListView l = null;
				// The list view is searched for among the direct children first and then among
				// their children. The ?? operator keeps the first one found.
				foreach(Control k in c.Controls)
					l = l ?? k as DALItemListView;
				foreach(Control p in c.Controls)
					foreach(Control k in p.Controls)
						l = l ?? k as DALItemListView;
				Assert.True(l.Items.Count >= 2);
				// OnColumnClick is protected, so a click on column 0 is simulated by reflection.
				// Afterwards the first column must be in ascending numeric order.
				typeof(ListView).GetMethod("OnColumnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(l, new object[] { new ColumnClickEventArgs(0) });
				for(int i = 1; i < l.Items.Count; i++)
					Assert.True(int.Parse(l.Items[i - 1].Text) <= int.Parse(l.Items[i].Text));
			}
			ProvisionenÜbersichtControl pc = new ProvisionenÜbersichtControl(fd);
			pc.InitViewLists();
			Testdatenbank.Sql(fd, "DELETE FROM $VERTRETERPROVISIONEN$");
		}
	
		[Fact]
		public void KundenstatistikDruckenUndVorschau()
		{
			Aufträge.NeuerAuftrag(2).EinzelRechnungErstellen(DateTime.Today);
			Kundenstatistik c = new Kundenstatistik(fd);
			c.InitViewLists();
			((RadioButton)Bildschirm.Feld(c, "rbKundennummer")).Checked = true;
			// The customer-number option is chosen before printing, and the print must hold the
			// report title and the test customer's name.
			string Text = Drucker.Drucken(delegate { Bildschirm.Menü(c, "Drucken"); }, 1);
			Assert.Contains("Kunden - Statistik", Text);
			Assert.Contains("Schlosserei", Text);
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Druckvorschau"); }));
		}

		[Fact]
		public void DatenbankpruefungRichtetDatenUndZahlungenAus()
		{
			AuftragKopfzeile ak = Aufträge.NeuerAuftrag(1);
			ak.EinzelRechnungErstellen(DateTime.Today);
			int nr = ((KopfzeileItem)ak).Rechnungsnummer;
			// The invoice's open item is moved to an old date and given a payment of 50. Its
			// invoice-info rows are also moved to that old date.
			Testdatenbank.Sql(fd, "UPDATE $OFFENEPOSTEN$ SET Beleg_Datum = '2000-01-01', Zahlung = 50, Bezahlt = '2026-01-02' WHERE Beleg_Nummer = @p0", nr);
			Testdatenbank.Sql(fd, "UPDATE $KUNDENINFO$ SET Rechnungsdatum = '2000-01-01' WHERE Rechnungsnummer = @p0", nr);
			// rows of another invoice without dates are passed over
			AuftragKopfzeile ohneDatum = Aufträge.NeuerAuftrag(1);
			ohneDatum.EinzelRechnungErstellen(DateTime.Today);
			// The three statements share @p0, so every row of the second invoice loses its date.
			Testdatenbank.Sql(fd, "UPDATE $OFFENEPOSTEN$ SET Beleg_Datum = NULL WHERE Beleg_Nummer = @p0; UPDATE $KUNDENINFO$ SET Rechnungsdatum = NULL WHERE Rechnungsnummer = @p0; " +
				"UPDATE $KUNDENKONTEN$ SET Beleg_Datum = NULL WHERE Beleg_Nummer = @p0", ((KopfzeileItem)ohneDatum).Rechnungsnummer);
			CheckDatabaseControl c = new CheckDatabaseControl(fd);
			c.InitViewLists();
			// The check must report under Datenbankprüfung and reset the document dates to today,
			// the invoice's own date. It must set the due date to today plus 30 days and carry the
			// payment of 50 into the journal, passing over the invoice without dates.
			ArrayList Meldungen = Bildschirm.MitDialogen(delegate { ((Button)Bildschirm.Feld(c, "btnCheckDatabase")).PerformClick(); });
			Assert.Equal("Datenbankprüfung", Meldungen[0]);
			Assert.Equal(DateTime.Today, Testdatenbank.Sql(fd, "SELECT Beleg_Datum FROM $OFFENEPOSTEN$ WHERE Beleg_Nummer = @p0", nr));
			Assert.Equal(DateTime.Today.AddDays(30), Testdatenbank.Sql(fd, "SELECT Fällig FROM $OFFENEPOSTEN$ WHERE Beleg_Nummer = @p0", nr));
			Assert.Equal(DateTime.Today, Testdatenbank.Sql(fd, "SELECT max(Rechnungsdatum) FROM $KUNDENINFO$ WHERE Rechnungsnummer = @p0", nr));
			Assert.Equal(DateTime.Today, Testdatenbank.Sql(fd, "SELECT Beleg_Datum FROM $KUNDENKONTEN$ WHERE Beleg_Nummer = @p0", nr));
			Assert.Equal(50.0, Testdatenbank.Sql(fd, "SELECT Zahlung FROM $RECHNUNGSJOURNAL$ WHERE Rechnungsnummer = @p0", nr));
		}

		[Fact]
		public void KontaktSuchen()
		{
			TextBoxKontakt Suche = new TextBoxKontakt();
			Suche.KontaktViewList = fd.KundenViewList;
			// A number entry finds the contact by its number.
			Bildschirm.Eingabe(Suche, "10001");
			Assert.Equal("Schlosserei Berger", Suche.KontaktView.MatchCode);
			// Match-code search is selected and the view cleared, so the text SCHLO is resolved
			// when focus arrives and leaves. Both handlers are protected, so they are invoked by
			// reflection.
			Suche.SearchColumn = KontaktViewListSortColumns.Matchcode;
			Suche.KontaktView = null;
			Suche.Text = "SCHLO";
			foreach(string Ereignis in new string[] { "OnGotFocus", "OnLostFocus" })
				typeof(TextBoxKontakt).GetMethod(Ereignis, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Suche, new object[] { EventArgs.Empty });
			Assert.Equal(10001, Suche.KontaktView.Nummer);
			// The search menu item opens the dialog recorded as Kontakt suchen.
			Assert.Equal("Kontakt suchen", Bildschirm.MitDialogen(delegate { Suche.MenuItemSearch.PerformClick(); })[0]);

			// a new number in a box with a label keeps the label; Escape in a box with no list changes nothing
			TextBoxKontakt Nummer = new TextBoxKontakt();
			Label Info = new Label();
			new JoinedKontaktTextBoxes(Nummer, new TextBoxKontakt(), Info);
			Nummer.KontaktViewList = fd.KundenViewList;
			Nummer.AllowNewKontaktnummer = true;
			// With AllowNewKontaktnummer set, an unknown number is accepted and the joined label
			// stays empty.
			Bildschirm.Eingabe(Nummer, "99999");
			Assert.Equal("", Info.Text);
			TextBoxKontakt Leer = new TextBoxKontakt();
			// ProcessDialogKey is called with Escape directly. A box with no contact list keeps
			// KontaktView null.
			typeof(Control).GetMethod("ProcessDialogKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Leer, new object[] { Keys.Escape });
			Assert.Null(Leer.KontaktView);
		}
	}
}
