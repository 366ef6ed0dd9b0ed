/*
 * Drives the activities screen as a user would and checks the stored rows through a separate view
 * list. Each test instance marks its texts with a random suffix, so the Texte helper ignores rows
 * that other runs left in the shared test database. InitViewLists must be called again after every
 * change of the company's user filter. Selections are observed through the AktivitätSelected
 * event.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DAL.Aktivität;
using DAL.Aktivität.Forms;
using DAL.Firmendaten;
using DAL.Kontakt;
using Xunit;

namespace GalleLin.Tests
{
	public class AktivitaetenTests
	{
		/// <summary>
		/// xUnit creates one instance per test, so each test gets its own company data.
		/// </summary>
		private readonly FirmenDaten fd = Testdatenbank.Firma();
		/// <summary>
		/// Eight hex characters of a new GUID are appended to every text this test writes, telling
		/// its activities apart from all others.
		/// </summary>
		private readonly string Kennung = Guid.NewGuid().ToString("N").Substring(0, 8);

		/// <summary>
		/// Controls are looked up by name, and the cast fails at once if that name belongs to
		/// something other than a TextBox.
		/// </summary>
		private static TextBox Box(object Screen, string Name)
		{
			return (TextBox)Bildschirm.Feld(Screen, Name);
		}

		/// <summary> Enters an activity for the contact of this number through the screen's commands </summary>
		private void Neu(AktivitätenControl c, string Kontaktnummer, DateTime Datum, string Text)
		{
			// The steps run in order: the new command clears the mask, then date, contact and text
			// are filled, and only the save command writes the row.
			Bildschirm.Menü(c, "Neue Aktivität");
			((DateTimePicker)Bildschirm.Feld(c, "DateTimePickerDatum")).Value = Datum;
			Bildschirm.Eingabe(Box(c, "TextBoxKontakt"), Kontaktnummer);
			Box(c, "TextBoxText").Text = Text;
			Bildschirm.Menü(c, "Speichern");
		}

		/// <summary> The texts of the list's activities that carry this test's mark </summary>
		private ArrayList Texte(KontaktItemView Filter)
		{
			ArrayList Texte = new ArrayList();
			// A new view list queries the database on each call, so the result reflects every save
			// made before it; the assertions rely on the list's own date order.
			foreach(AktivitätItemView v in new AktivitätViewList(fd.Database.ServerConnection, fd.Tabellennamen, Filter))
				if(v.Text.EndsWith(Kennung))
					Texte.Add(v.Text);
			return Texte;
		}

		[Fact]
		public void AnlegenFilternBlätternLöschen()
		{
			fd.Benutzerfilter = KontaktItemView.AlleAdressen;
			AktivitätenControl c = new AktivitätenControl(fd);
			c.InitViewLists();
			ArrayList Gewählt = new ArrayList();
			// Every selection the screen announces is collected, so the test can read the latest
			// one after each navigation click.
			c.AktivitätSelected += delegate(object sender, EventArgs e) { Gewählt.Add(e); };

			// The harmless mistake: saving without a contact
			Bildschirm.Menü(c, "Neue Aktivität");
			Box(c, "TextBoxText").Text = "ohne Kontakt " + Kennung;
			// Exactly one dialog appears, recorded as "Aktivitäten", and the check after it proves
			// that nothing was written.
			Assert.Equal(new object[] { "Aktivitäten" }, Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Speichern"); }).ToArray());
			Assert.Empty(Texte(KontaktItemView.AlleAdressen));

			Neu(c, "10001", new DateTime(2030, 1, 10), "Berger angerufen " + Kennung);
			Neu(c, "90001", new DateTime(2030, 1, 11), "Huber besucht " + Kennung);
			// One entered by Huber as user, not through this screen
			Testdatenbank.Sql(fd, "INSERT INTO $AKTIVITÄTEN$ (ID, Datum, KontaktID, BenutzerID, Text) VALUES (gen_random_uuid(), '2030-01-12', @p0, @p1, @p2)",
				Testdatenbank.Berger, Testdatenbank.Huber, "Huber an Berger " + Kennung);
			// All three activities appear under the all-addresses filter in date order, including
			// the row inserted directly with SQL.
			Assert.Equal(new object[] { "Berger angerufen " + Kennung, "Huber besucht " + Kennung, "Huber an Berger " + Kennung }, Texte(KontaktItemView.AlleAdressen).ToArray());
			// The user's own contact shows only the activities it entered
			Assert.Equal(new object[] { "Berger angerufen " + Kennung, "Huber besucht " + Kennung }, Texte(fd.Benutzer).ToArray());
			// Filtering by the Testdatenbank.Huber contact finds only the row whose user is that
			// contact, not the one entered for that contact through the screen.
			Assert.Equal(new object[] { "Huber an Berger " + Kennung }, Texte(fd.KontaktViewList[Testdatenbank.Huber]).ToArray());

			// Stepping through the screen's list (the filter: the user Huber)
			fd.Benutzerfilter = fd.KontaktViewList[Testdatenbank.Huber];
			c.InitViewLists();
			Gewählt.Clear();
			// The sender is not used, so null is enough; the first forward step selects the first
			// activity of the filtered list.
			c.ExternForwardActivity_Click(null, EventArgs.Empty);
			AktivitätEventArgs a = (AktivitätEventArgs)Gewählt[0];
			Assert.Equal(Testdatenbank.Berger, a.KontaktID);
			Assert.Equal("Huber", a.Benutzer);
			Assert.Equal("Huber an Berger " + Kennung, a.Text);

			fd.Benutzerfilter = KontaktItemView.AlleAdressen;
			c.InitViewLists();
			Gewählt.Clear();
			AktivitätEventArgs Letzte = null;
			// Forward to the last of this test's activities, then one back
			for(int i = 0; i < 200; i++)
			{
				c.ExternForwardActivity_Click(null, EventArgs.Empty);
				// Rows from other runs may come before this test's rows, so the loop steps forward
				// until the selection is the last of them. The cap of 200 steps turns a missing
				// row into the NotNull failure instead of an endless loop.
				if(Gewählt.Count > 0 && ((AktivitätEventArgs)Gewählt[Gewählt.Count - 1]).Text == "Huber an Berger " + Kennung)
				{
					Letzte = (AktivitätEventArgs)Gewählt[Gewählt.Count - 1];
					break;
				}
			}
			Assert.NotNull(Letzte);
			Assert.Equal(new DateTime(2030, 1, 12), Letzte.Datum);
			// Stepping back from the third activity reaches the one dated a day earlier, and a
			// second step reaches the first, which shows that navigation follows date order.
			c.ExternBackwardActivity_Click(null, EventArgs.Empty);
			a = (AktivitätEventArgs)Gewählt[Gewählt.Count - 1];
			Assert.Equal(Testdatenbank.Huber, a.KontaktID);
			Assert.Equal("Huber besucht " + Kennung, a.Text);
			c.ExternBackwardActivity_Click(null, EventArgs.Empty);
			a = (AktivitätEventArgs)Gewählt[Gewählt.Count - 1];
			Assert.Equal(Testdatenbank.Berger, a.KontaktID);
			Assert.Equal(new DateTime(2030, 1, 10), a.Datum);

			// Editing the chosen one, then deleting it after the question
			Box(c, "TextBoxText").Text = "Berger zurückgerufen " + Kennung;
			// Saving while an activity is selected updates that row instead of adding one, as the
			// following check finds the new text.
			Bildschirm.Menü(c, "Speichern");
			Assert.True(Texte(KontaktItemView.AlleAdressen).Contains("Berger zurückgerufen " + Kennung));
			// The delete command asks once, in a dialog recorded as "Aktivität löschen"; answering
			// Yes removes the edited activity and leaves the other two.
			Assert.Equal(new object[] { "Aktivität löschen" }, Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Löschen"); }, DialogResult.Yes).ToArray());
			Assert.Equal(new object[] { "Huber besucht " + Kennung, "Huber an Berger " + Kennung }, Texte(KontaktItemView.AlleAdressen).ToArray());
		}
	}
}
