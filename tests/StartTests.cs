/*
 * Starts the main window on the test database as the seeded user and checks what the start does.
 * It checks the start dialogs, the invoice journal, the navigation bands per company and role, the
 * menu entries and the window title. Each test calls Starten after it has prepared its database
 * rows, then reads private members of the main window by name through Bildschirm.Feld. Tests that
 * change rows put them back at their end, because the other tests expect the seeded state, such as
 * exactly two bands.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using ApplicationBase;
using DAL.Auftrag;
using DAL.Auftrag.Forms;
using DAL.Berechtigung;
using DAL.Berechtigung.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Kontakt.Forms;
using DAL.Masterdaten;
using Teslab.Outlookbar;
using Teslab.VSNetToolBar;
using Xunit;

namespace GalleLin.Tests
{
	/// <summary>
	/// The program as it starts: the main window on the test database for the seeded user, who is
	/// Anwender in the first company, Adminstrator in the second and Sachbearbeiter in the third.
	/// </summary>
	public class StartTests : IDisposable
	{
		private readonly FirmenDaten fd = Testdatenbank.Firma();
		/// <summary>
		/// Stays null until Starten runs, which is why Dispose checks it before disposing.
		/// </summary>
		private MainWindow mw;
		/// <summary>
		/// Holds the entries that Bildschirm.MitDialogen collected while the window was first
		/// shown, filled by Starten.
		/// </summary>
		private ArrayList Meldungen;

		private void Starten()
		{
			MasterDaten md = new MasterDaten(fd.Database);
			mw = new MainWindow(fd.Database, md, md.Benutzer("gallelin"));
			// The window is shown inside MitDialogen, so the dialogs raised during startup are
			// recorded into Meldungen rather than waiting for input.
			Meldungen = Bildschirm.MitDialogen(delegate { mw.Show(); });
		}

		public void Dispose()
		{
			if(mw != null)
				mw.Dispose();
		}

		/// <summary>
		/// Reads a private field of MainWindow by its name, so renaming that field breaks these
		/// tests only when they run, not when they compile.
		/// </summary>
		private OutlookBar Navigation { get { return (OutlookBar)Bildschirm.Feld(mw, "OutlookBar"); } }
		private ApplicationControls Aktuelle { get { return (ApplicationControls)Bildschirm.Feld(mw, "_AktuelleControls"); } }

		private MenuItem Menü(string ID)
		{
			// Looks the entry up by its menu ID in the main toolbar and casts it to MenuItem, so
			// an ID that is not in the toolbar fails here.
			return (MenuItem)((VSNetToolBar)Bildschirm.Feld(mw, "MainMenuToolBar")).FindItem(ID);
		}

		private ArrayList Klick(string ID)
		{
			// Clicks the menu entry and returns whatever dialog entries the click recorded, so
			// callers can assert on them.
			return Bildschirm.MitDialogen(delegate { Menü(ID).PerformClick(); });
		}

		[Fact]
		public void StartZeigtKontakteJeFirmaEinBandUndBuchtGedruckteRechnungen()
		{
			KopfzeileItem ki = new AuftragTests().NeuerAuftrag(1);
			// Marks the new order as a printed invoice numbered 99001, dated seven days back, so
			// that starting the program has an invoice to book into the journal.
			Testdatenbank.Sql(fd, "UPDATE $AUFTRÄGE$ SET Status = @p1, Rechnungsnummer = 99001, Rechnungsdatum = current_date - 7 WHERE ID = @p0",
				ki.ID, fd.Programmsteuerkonstanten.Rechnung_gedruckt.ID);

			Starten();

			Assert.Contains("Bereinigung der Datenbank", Meldungen.ToArray());
			Assert.Contains("Lizenzinformation", Meldungen.ToArray());
			// Exactly one journal row for 99001 shows that the start booked the printed invoice
			// once.
			Assert.Equal(1L, Testdatenbank.Sql(fd, "SELECT count(*) FROM $RECHNUNGSJOURNAL$ WHERE Rechnungsnummer = 99001"));
			// no band for the company where the user is Sachbearbeiter
			Assert.Equal(2, Navigation.Bands.Count);
			Assert.Equal("Metallbau Muster", Navigation.Bands[0].Name);
			Assert.Equal("Muster Handel", Navigation.Bands[1].Name);
			Assert.IsType<KontakteControl>(Aktuelle.CurrentActiveControl);
			Assert.Equal("Kontakte - Metallbau Muster Nicht lizenzierte Version", mw.Text);
		}

		[Fact]
		public void JedeMenueIdOeffnetIhrenBildschirmInDerGewaehltenFirma()
		{
			Starten();
			// Anwender may not check the database
			Assert.False(Menü("Verwaltung.CheckDatabase").Visible);
			// Band 1 is the second company, where the user is Adminstrator. Switching to it
			// records a license dialog and shows the database check entry.
			Assert.Contains("Lizenzinformation", Bildschirm.MitDialogen(delegate { Navigation.SetCurrentBand(1); }).ToArray());
			Assert.True(Menü("Verwaltung.CheckDatabase").Visible);

			XmlDocument xml = new XmlDocument();
			xml.Load(typeof(MainWindow).Assembly.GetManifestResourceStream("ML_Soft.MainMenu.xml"));
			// The XPath picks only leaf items, those without child Items, so that every entry
			// clicked opens something rather than a submenu.
			foreach(XmlElement e in xml.SelectNodes("//Item[not(Item)]"))
			{
				string ID = e.GetAttribute("ID");
				// Datei and Ansicht entries are skipped, since
				// AnsichtUndDateiMenueFolgenDemBildschirm tests them against the shown screen.
				if(ID.StartsWith("Datei.") || ID.StartsWith("Ansicht."))
					continue;
				Klick(ID);
				Assert.True(Aktuelle.CurrentActiveControl.Visible, ID);
				// The title is built as header, " - ", company name, then the license text, for
				// example "Kontakte - Muster Handel Nicht lizenzierte Version".
				Assert.Equal(Aktuelle.CurrentActiveControl.HeaderText + " - Muster Handel Nicht lizenzierte Version", mw.Text);
			}
			// back to the first company: its screen, its title, its role's menu
			Bildschirm.MitDialogen(delegate { Navigation.SetCurrentBand(0); });
			Assert.IsType<KontakteControl>(Aktuelle.CurrentActiveControl);
			Assert.StartsWith("Kontakte - Metallbau Muster", mw.Text);
			Assert.False(Menü("Verwaltung.CheckDatabase").Visible);
		}

		[Fact]
		public void BerechtigungGiltBeimNaechstenStart()
		{
			BerechtigungenControl bc = new BerechtigungenControl(fd);
			Form Fenster = new Form();
			Fenster.Controls.Add(bc);
			Fenster.Show();
			bc.InitViewLists();
			// Saving before any user is picked still records at least one dialog entry.
			Assert.NotEmpty(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(bc, "Speichern"); }));
			MasterDaten md = new MasterDaten(fd.Database);
			StammdatenTests.Anklicken((DALItemListView)Bildschirm.Feld(bc, "Liste"), md.Benutzer("gallelin").ID);
			ArrayList Rollen = (ArrayList)Bildschirm.Feld(bc, "_Rollen");
			// Rollen holds one combo box per company in band order, so index 1 is the second
			// company, where the seeded user is Adminstrator.
			Assert.Equal(Benutzerrolle.Adminstrator, ((ComboBox)Rollen[1]).SelectedItem);
			((ComboBox)Rollen[2]).SelectedItem = Benutzerrolle.Anwender;
			Bildschirm.Menü(bc, "Speichern");
			Fenster.Dispose();

			Starten();
			Assert.Equal(3, Navigation.Bands.Count);
			// Sets that company's role straight in the table. The first test counts two bands, so
			// this change must not outlive this test.
			Testdatenbank.Sql(fd, "UPDATE berechtigungen SET Benutzerrolle = 0 WHERE FirmaID = '10000000-0000-0000-0000-000000000003'");
		}

		[Fact]
		public void AnsichtUndDateiMenueFolgenDemBildschirm()
		{
			Starten();
			// Takes the company data of the current company screen, whose user filter the Ansicht
			// entry changes.
			FirmenDaten f1 = ((GalleLin.FirmaControls)Aktuelle).FirmenDaten;
			Klick("Ansicht.Aktivitäten");
			// The first click sets the filter to all addresses; the second click sets a specific
			// filter entry.
			Assert.Equal(KontaktItemView.AlleAdressen, f1.Benutzerfilter);
			Klick("Ansicht.Aktivitäten");
			Assert.Equal(new Guid("a0000000-0000-0000-0000-000000000003"), f1.Benutzerfilter.ID);
			Klick("Ansicht.Navigationsleiste");
			Assert.False(Navigation.Visible);

			// the contacts screen does not print; the order lists do
			Assert.False(Menü("Datei.Drucken").Enabled);
			Klick("Aufträge.Listendruck");
			Assert.True(Menü("Datei.Seitenansicht").Enabled);
			ControlBase c = Aktuelle.CurrentActiveControl;
			((CheckBox)Bildschirm.Feld(c, "CheckBoxAuftragslistegesamt")).Checked = true;
			// Printing is only enabled after the order list screen is opened. The whole-list box
			// is checked so that the preview and the printer each record a dialog entry.
			Assert.NotEmpty(Klick("Datei.Seitenansicht"));
			Assert.NotEmpty(Klick("Datei.Drucker"));
		}
	
		[Fact]
		public void AktivitaetenSchrittweiseImKontakteBildschirm()
		{
			// Adds two activities by Huber on consecutive days, so that stepping forward reaches
			// Berger first and then the supplier.
			Testdatenbank.Sql(fd, "INSERT INTO $AKTIVITÄTEN$ (ID, Datum, KontaktID, BenutzerID, Text) VALUES " +
				"(gen_random_uuid(), '2001-01-01', @p0, @p2, 'Anruf Berger'), (gen_random_uuid(), '2001-01-02', @p1, @p2, 'Besuch Stahlhandel')",
				Testdatenbank.Berger, Testdatenbank.Lieferant, Testdatenbank.Huber);
			Starten();
			KontakteControl ak = (KontakteControl)Aktuelle.CurrentActiveControl;
			Button Vor = (Button)Bildschirm.Feld(ak.AktivitätenControl, "ButtonVor");
			Vor.PerformClick();
			Assert.Equal(Testdatenbank.Berger, ((KontaktItem)ak._AktuellerKontakt).ID);
			Vor.PerformClick();
			Assert.Equal(Testdatenbank.Lieferant, ((KontaktItem)ak._AktuellerKontakt).ID);
			Assert.Equal("Besuch Stahlhandel", ((TextBox)Bildschirm.Feld(ak.AktivitätenControl, "TextBoxText")).Text);
			// Removes the activities added above, selected by date before 2002.
			Testdatenbank.Sql(fd, "DELETE FROM $AKTIVITÄTEN$ WHERE Datum < '2002-01-01'");
		}
	}
}
