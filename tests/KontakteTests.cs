/*
 * Drives the contacts screen the way a user would, through menu commands, field entries and
 * captured dialogs, and checks each result on screen and in the tables. Anlegen creates one
 * contact and is used to set up three new ones. The first test then loads, edits, finds by
 * matchcode and deletes those contacts in that order, and each step relies on the ones before it.
 * The second test first invoices two orders so the customer info tab has rows to show, and then
 * edits an employee on that employee's own tab.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DAL.Kontakt;
using DAL.Kontakt.Forms;
using Xunit;

namespace GalleLin.Tests
{
	public class KontakteTests : Bildschirmtest
	{
		private static TextBox Adressfeld(KontakteControl kc, string Spalte)
		{
			// Reads the screen's private Felder table, which holds the address text boxes keyed by
			// column name. A name that is not in the table gives null, so the caller then fails on
			// the Text access.
			return (TextBox)((Hashtable)Bildschirm.Feld(kc, "Felder"))[Spalte];
		}

		/// <summary> Creates a contact through F2, the address fields and Save; returns its number </summary>
		private int Anlegen(KontakteControl kc, string Matchcode, string Zuname, bool Kunde, bool Lieferant)
		{
			Bildschirm.Menü(kc, "Neu");
			// The number is read right after Neu and before any field is filled, because it is the
			// number the new contact is saved under.
			int Nummer = int.Parse(((TextBox)Bildschirm.Feld(kc, "TextBoxNummer")).Text);
			Adressfeld(kc, "Matchcode").Text = Matchcode;
			Adressfeld(kc, "Zuname").Text = Zuname;
			Adressfeld(kc, "Ort").Text = "Graz";
			((CheckBox)Bildschirm.Feld(kc, "CheckBoxKunde")).Checked = Kunde;
			((CheckBox)Bildschirm.Feld(kc, "CheckBoxLieferant")).Checked = Lieferant;
			Bildschirm.Menü(kc, "Speichern");
			// After saving, the screen still holds the new contact. An empty current contact maps
			// to 0, so the check fails instead of throwing on the cast.
			Assert.Equal(Nummer, kc._AktuellerKontakt.Empty ? 0 : (int)((KontaktItem)kc._AktuellerKontakt)["Nummer"]);
			return Nummer;
		}

		[Fact]
		public void KontakteAnlegenAendernSuchenUndLoeschen()
		{
			// Eight uppercase hex digits of a new GUID make the matchcodes unique to this run, so
			// the matchcode lookup further down cannot hit a contact from another run.
			string Kennung = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
			KontakteControl kc = Zeigen(new KontakteControl(fd));
			TextBoxKontakt Nummer = (TextBoxKontakt)Bildschirm.Feld(kc, "TextBoxNummer");
			TextBoxKontakt Matchcode = (TextBoxKontakt)Bildschirm.Feld(kc, "TextBoxMatchcode");

			int k1 = Anlegen(kc, "KUNDE EINS " + Kennung, "Eins", true, false);
			int k2 = Anlegen(kc, "KUNDE ZWEI " + Kennung, "Zwei", true, false);
			int l1 = Anlegen(kc, "LIEFERANT " + Kennung, "Liefer", false, true);
			// Contacts saved one after another get consecutive numbers: k1, then k1 + 1, then k1 +
			// 2.
			Assert.Equal(k1 + 1, k2);
			Assert.Equal(k2 + 1, l1);
			// The last save left the supplier as the current contact, so it has supplier data and
			// no customer data.
			Assert.NotNull(kc._AktuellerKontakt.Lieferantenzusatzdaten);
			Assert.Null(kc._AktuellerKontakt.Kundenzusatzdaten);

			// Entering a number in the number box is how the screen switches to that contact here.
			Bildschirm.Eingabe(Nummer, k1.ToString());
			Assert.Equal("Eins", Adressfeld(kc, "Zuname").Text);
			Assert.True(((CheckBox)Bildschirm.Feld(kc, "CheckBoxKunde")).Checked);
			Adressfeld(kc, "Zuname").Text = "Eins geändert";
			((CheckBox)Bildschirm.Feld(kc, "CheckBoxMitarbeiter")).Checked = true;
			// the customer's industry and first sales rep
			((ComboBox[])Bildschirm.Feld(kc, "Kundenkonstanten"))[1].SelectedIndex = 0;
			// Searches the first rep list for the Huber entry. If nothing matches, the selection
			// stays as it was and the rep check below fails.
			ComboBox Vertreter1 = ((ComboBox[])Bildschirm.Feld(kc, "Vertreter"))[0];
			for(int i = 0; i < Vertreter1.Items.Count; i++)
				if(((DAL.Kontakt.KontaktItemView)Vertreter1.Items[i]).ID == Testdatenbank.Huber)
					Vertreter1.SelectedIndex = i;
			Bildschirm.Menü(kc, "Speichern");
			// One save has written the name, the industry and the rep, and each is checked
			// directly in the tables.
			Assert.Equal("Eins geändert", Testdatenbank.Sql(fd, "SELECT Zuname FROM $ADRESSEN$ WHERE Nummer = @p0", k1));
			Assert.Equal("Metallbau", Testdatenbank.Sql(fd, "SELECT b.Bezeichnung FROM $KUNDEN$ k JOIN $ADRESSEN$ a ON a.ID = k.ID JOIN $KONSTANTEN$ b ON b.ID = k.Branche WHERE a.Nummer = @p0", k1));
			Assert.Equal(Testdatenbank.Huber, Testdatenbank.Sql(fd, "SELECT k.Vertreter1 FROM $KUNDEN$ k JOIN $ADRESSEN$ a ON a.ID = k.ID WHERE a.Nummer = @p0", k1));
			// an employee now, so a sales rep to choose
			Assert.Equal(1L, Testdatenbank.Sql(fd, "SELECT count(*) FROM $MITARBEITER$ m JOIN $ADRESSEN$ a ON a.ID = m.ID WHERE a.Nummer = @p0", k1));

			// Setting the text alone starts no search. The box's protected focus methods are
			// raised by reflection, and leaving the box loads the contact with this matchcode, as
			// the next asserts show.
			Matchcode.Text = "KUNDE ZWEI " + Kennung;
			foreach(string Ereignis in new string[] { "OnGotFocus", "OnLostFocus" })
				typeof(TextBoxKontakt).GetMethod(Ereignis, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Matchcode, new object[] { EventArgs.Empty });
			Assert.Equal(k2.ToString(), Nummer.Text);
			Assert.Equal("Zwei", Adressfeld(kc, "Zuname").Text);
			Bildschirm.Eingabe(Nummer, l1.ToString());
			Assert.Equal("LIEFERANT " + Kennung, Matchcode.Text);
			Assert.False(((CheckBox)Bildschirm.Feld(kc, "CheckBoxKunde")).Checked);
			Assert.True(((CheckBox)Bildschirm.Feld(kc, "CheckBoxLieferant")).Checked);
			Assert.Equal("Inland", ((ComboBox)Bildschirm.Feld(kc, "Wareneingangskontogruppe")).Text);

			Bildschirm.Eingabe(Nummer, k2.ToString());
			// The dialog is answered Yes, and the dialogs shown come back as a list whose first
			// entry is the delete question.
			ArrayList Fragen = Bildschirm.MitDialogen(delegate { Bildschirm.Menü(kc, "Löschen"); }, DialogResult.Yes);
			Assert.Equal("Kontakt löschen", Fragen[0]);
			Assert.Null(Testdatenbank.Sql(fd, "SELECT ID FROM $ADRESSEN$ WHERE Nummer = @p0", k2));
			// Deleting leaves the screen with no current contact rather than moving on to another
			// one.
			Assert.True(kc._AktuellerKontakt.Empty);

			// Entering the number of the deleted contact now brings up the search message instead
			// of loading anything.
			Assert.Equal("Kontakt suchen", Bildschirm.MitDialogen(delegate { Bildschirm.Eingabe(Nummer, k2.ToString()); })[0]);
		}

		[Fact]
		public void KundeninfoUndMitarbeiterkuerzelAufIhrenReitern()
		{
			// The AuftragTests instance is used only for its order helper. Each of the two orders
			// is invoiced today, and its invoice number is kept.
			AuftragTests Aufträge = new AuftragTests();
			ArrayList Rechnungen = new ArrayList();
			for(int i = 0; i < 2; i++)
			{
				DAL.Auftrag.AuftragKopfzeile ak = Aufträge.NeuerAuftrag(3);
				ak.EinzelRechnungErstellen(DateTime.Today);
				Rechnungen.Add(((DAL.Auftrag.KopfzeileItem)ak).Rechnungsnummer);
			}
			KontakteControl kc = Zeigen(new KontakteControl(fd));
			TextBoxKontakt Nummer = (TextBoxKontakt)Bildschirm.Feld(kc, "TextBoxNummer");
			TabControl Reiter = (TabControl)Bildschirm.Feld(kc, "TabControlKontakt");

			// the customer chosen first, then the invoice history tab
			Bildschirm.Eingabe(Nummer, "10001");
			// The tab is selected after the customer has been loaded. The rows are read from
			// KundenInfos, a private member of the Kundeninfo part.
			Reiter.SelectedTab = (TabPage)Bildschirm.Feld(kc, "TabPageKundeninfo");
			ArrayList Gezeigt = new ArrayList();
			foreach(KundeninfoItemView v in (KundeninfoViewList)Bildschirm.Feld(Bildschirm.Feld(kc, "Kundeninfo"), "KundenInfos"))
				Gezeigt.Add(v.Rechnungsnummer);
			// Both new invoices must be listed. Other invoices of the customer may be listed as
			// well.
			foreach(int r in Rechnungen)
				Assert.Contains(r, Gezeigt.ToArray());

			// the employee's short code typed and saved at once
			Bildschirm.Eingabe(Nummer, "90001");
			Reiter.SelectedTab = (TabPage)Bildschirm.Feld(kc, "TabPageMitarbeiter");
			((TextBox)Bildschirm.Feld(Bildschirm.Feld(kc, "Mitarbeiterzusatzdaten"), "TextBoxMitarbeiterKürzel")).Text = "FH";
			Bildschirm.Menü(kc, "Speichern");
			// The number is entered once more before the check, so the short code must come back
			// from the save and not just be left over in the box.
			Bildschirm.Eingabe(Nummer, "90001");
			Assert.Equal("FH", ((TextBox)Bildschirm.Feld(Bildschirm.Feld(kc, "Mitarbeiterzusatzdaten"), "TextBoxMitarbeiterKürzel")).Text);
		}
	}
}
