/*
 * Checks cut lengths through two paths. The first is the cut lengths screen, which creates,
 * changes and deletes them for one article. The second is an order position, which takes a cut
 * lengths record by its number, counts its total length as the ordered quantity and prints its
 * name on the confirmation. Each test creates its own article and deletes its cut length rows at
 * the end, because the stock tests count all rows. The screen is hosted in the shared Fenster,
 * which Dispose closes.
 */
using System;
using System.Windows.Forms;
using DAL.Auftrag;
using DAL.Auftrag.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Lagerbuchhaltung;
using DAL.Lagerbuchhaltung.Forms;
using Xunit;

namespace GalleLin.Tests
{
	/// <summary>
	/// The cut lengths screen, and an order position that takes cut lengths by their number. The
	/// records are of articles of their own and deleted at the end, as the stock tests count all.
	/// </summary>
	public class StuecklaengenTests : IDisposable
	{
		private readonly FirmenDaten fd = Testdatenbank.Firma();
		private readonly Form Fenster = new Form();

		public void Dispose()
		{
			Fenster.Dispose();
		}

		/// <summary>
		/// Fills one row of the piece and quantity text box arrays. The rows used here are 0 and
		/// 14.
		/// </summary>
		private static void Paar(StücklängenControl c, int Zeile, string Stück, string Menge)
		{
			((TextBox[])Bildschirm.Feld(c, "TextBoxStück"))[Zeile].Text = Stück;
			((TextBox[])Bildschirm.Feld(c, "TextBoxMenge"))[Zeile].Text = Menge;
		}

		private long Anzahl(Guid ArtikelID)
		{
			// Counts the stored cut length rows of one article, which checks deletion at the
			// database level.
			return (long)Testdatenbank.Sql(fd, "SELECT count(*) FROM $STÜCKLÄNGEN$ WHERE ArtikelID = @p0", ArtikelID);
		}

		[Fact]
		public void StuecklaengenErfassenAendernLoeschen()
		{
			Guid ID = Testdatenbank.NeuerArtikel(fd, "0000130201");
			StücklängenControl c = new StücklängenControl(fd);
			c.Dock = DockStyle.Fill;
			Fenster.Controls.Add(c);
			Fenster.Show();
			c.InitViewLists();
			TextBox Artikel = (TextBox)Bildschirm.Feld(c, "TextBoxArtikel");
			// Typing a number other than the created article's records exactly one dialog entry.
			// The article is then typed without its leading zeros.
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Eingabe(Artikel, "999999"); }));
			Bildschirm.Eingabe(Artikel, "130201");

			foreach(string Name in new string[] { "Geländer", "Treppe" })
			{
				Bildschirm.Menü(c, "Neu");
				((TextBox)Bildschirm.Feld(c, "TextBoxBezeichnung")).Text = Name;
				Paar(c, 0, "4", "2,5");
				// Row 14 first gets "x" as the piece count, so the save below is refused with one
				// dialog. Then the row gets a valid pair.
				Paar(c, 14, "x", "1");
				// a piece count that is not a number is refused
				Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Speichern"); }));
				Paar(c, 14, "2", "1,25");
				Bildschirm.Menü(c, "Speichern");
			}
			DALItemListView Liste = (DALItemListView)Bildschirm.Feld(c, "Liste");
			Assert.Equal(2, Liste.Items.Count);
			Assert.Equal("2", Liste.Items[1].SubItems[1].Text);
			// Total of 4 × 2,5 + 2 × 1,25 = 10 + 2,5 = 12,5. Quantities are typed with a decimal
			// comma.
			Assert.Equal(12.5, ((StücklängenItemView)Liste.Items[1].Tag).GesamtMenge);

			// the second is chosen and a length changed, then the first deleted
			Liste.Items[1].Selected = true;
			// OnClick is protected on Control, so it is invoked by reflection. Setting Selected
			// alone does not raise the click that loads the chosen record.
			typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Liste, new object[] { EventArgs.Empty });
			Paar(c, 0, "4", "3");
			Bildschirm.Menü(c, "Speichern");
			// Row 0 of Treppe changed from 2,5 to 3, which confirms that the second list item was
			// the one loaded.
			Assert.Equal(3.0, (double)Testdatenbank.Sql(fd, "SELECT Menge1 FROM $STÜCKLÄNGEN$ WHERE ArtikelID = @p0 AND Bezeichnung = 'Treppe'", ID));
			Liste.Items[0].Selected = true;
			typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Liste, new object[] { EventArgs.Empty });
			// DialogResult.Yes answers the delete confirmation, and that confirmation is the
			// single entry recorded.
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Löschen"); }, DialogResult.Yes));
			Assert.Equal(1L, Anzahl(ID));
			Assert.Equal("Treppe", ((StücklängenItemView)Liste.Items[0].Tag).Bezeichnung);
			Testdatenbank.Sql(fd, "DELETE FROM $STÜCKLÄNGEN$ WHERE ArtikelID = @p0", ID);
		}

		[Fact]
		public void StuecklaengenInDerAuftragspositionUndAufDerBestaetigung()
		{
			Guid ID = Testdatenbank.NeuerArtikel(fd, "0000130202");
			// Builds the cut lengths record through the data layer rather than the screen. The
			// total is 3 × 2,5 + 1 × 4 = 11,5.
			Stücklängen sl = new Stücklängen(fd.Database.ServerConnection, fd.Tabellennamen);
			sl.New(ID);
			((StücklängenItem)sl).Bezeichnung = "Zuschnitt Treppe";
			((StücklängenItem)sl).Setzen(1, 3, 2.5);
			((StücklängenItem)sl).Setzen(2, 1, 4);
			sl.Update();

			using(AuftragseingabeTests Eingabe = new AuftragseingabeTests())
			{
				AuftragControl ac = Eingabe.Öffnen(Kopfzeilenart.Auftrag, "10001");
				Bildschirm.Menü(ac, "Neu");
				// Saving the new header first gives the mask an order to add positions to.
				Bildschirm.MitDialogen(delegate { Bildschirm.Menü((ControlBase)ac.CurrentMaskeControl, "Speichern"); });
				ControlBase Maske = (ControlBase)ac.CurrentMaskeControl;
				// The first pass uses cut lengths number 2, which this article lacks, and retries
				// with 1. The second pass leaves the field empty, so the position keeps its typed
				// quantity.
				foreach(string Nummer in new string[] { "2", "" })
				{
					((TextBox)Bildschirm.Feld(Maske, "TextBoxArtikelnummer")).Text = "130202";
					Bildschirm.Menü(Maske, "Neue Position");
					((TextBox)Bildschirm.Feld(Maske, "TextBoxBestellmenge")).Text = "2";
					((TextBox)Bildschirm.Feld(Maske, "TextBoxPreisPro1")).Text = "10";
					((TextBox)Bildschirm.Feld(Maske, "TextBoxStücklänge")).Text = Nummer;
					// the article has no cut lengths number 2; the first position takes number 1
					Assert.Equal(Nummer == "" ? 0 : 1, Bildschirm.MitDialogen(delegate { Bildschirm.Menü(Maske, "Speichern"); }).Count);
					((TextBox)Bildschirm.Feld(Maske, "TextBoxStücklänge")).Text = Nummer == "" ? "" : "1";
					Bildschirm.Menü(Maske, "Speichern");
				}
				Guid Auftrag = ((KopfzeileItem)ac._AktuelleKopfzeile).ID;
				Assert.Equal(((StücklängenItem)sl).ID, (Guid)Testdatenbank.Sql(fd, "SELECT Stücklängen FROM $AUFTRAGSPOSITIONEN$ WHERE Auftrag = @p0 AND Positionsnummer = 1", Auftrag));
				// 11.5 (3 × 2.5 + 1 × 4) at the price typed, and 2
				Assert.Equal(135.0, (double)Testdatenbank.Sql(fd, "SELECT sum(Bestellmenge * Preis) FROM $AUFTRAGSPOSITIONEN$ WHERE Auftrag = @p0", Auftrag));

				ControlBase Kopf = Eingabe.Kopfmaske(ac);
				((Teslab.YesNoControl.YesNoControl)Bildschirm.Feld(Kopf, "YesNoSofortdruck")).Value = true;
				string Text = "";
				// With immediate printing switched on, saving the header prints. No dialog is
				// recorded, and the printed text carries the cut lengths name.
				Assert.Empty(Bildschirm.MitDialogen(delegate { Text = Drucker.Drucken(delegate { Bildschirm.Menü(Kopf, "Speichern"); }, 1); }));
				Assert.Contains("Zuschnitt Treppe", Text);
			}
			// Deletes the record made above so the stock tests do not count it.
			sl.Delete();
		}
	}
}
