/*
 * Drives the order editor through its menus as a user would, hosted in a real, shown form. A
 * session opens with a customer number; Neu then leads to a header mask and, once that is saved,
 * to a positions mask, while material sheets skip the header. Stored rows are checked with SQL.
 * Printing goes through Drucker.Drucken, which returns the printed text. Bildschirm.MitDialogen
 * catches dialogs, and its returned list shows how many appeared.
 */
using System;
using System.Windows.Forms;
using DAL.Auftrag;
using DAL.Auftrag.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;
using Xunit;

namespace GalleLin.Tests
{
	/// <summary>
	/// The order editor as the menu opens it: customer, new header, header mask, positions mask.
	/// </summary>
	public class AuftragseingabeTests : IDisposable
	{
		private readonly FirmenDaten fd = Testdatenbank.Firma();
		/// <summary>
		/// There is one form per test instance; every editor opened is added to it.
		/// </summary>
		private readonly Form Fenster = new Form();

		public void Dispose()
		{
			// Disposing the form also disposes the editor controls added to it.
			Fenster.Dispose();
		}

		internal AuftragControl Öffnen(Kopfzeilenart Art, string Kunde)
		{
			AuftragControl ac = new AuftragControl(fd, Art);
			ac.Dock = DockStyle.Fill;
			Fenster.Controls.Add(ac);
			// The window is shown before the lists load and the customer is entered, because Focus
			// calls made later in the tests only act on a visible control.
			Fenster.Show();
			ac.InitViewLists();
			Bildschirm.Eingabe((TextBox)Bildschirm.Feld(ac, "TextBoxKunde"), Kunde);
			return ac;
		}

		[Fact]
		public void AuftragMitKopfUndPositionenErfassen()
		{
			AuftragControl ac = Öffnen(Kopfzeilenart.Auftrag, "10001");
			Bildschirm.Menü(ac, "Neu");
			ControlBase Kopf = (ControlBase)ac.CurrentMaskeControl;
			Assert.IsType<AuftragKopfzeile2Control>(Kopf);
			// Saving the new header may raise dialogs; they are caught so the test can continue
			// into the positions mask.
			Bildschirm.MitDialogen(delegate { Bildschirm.Menü(Kopf, "Speichern"); });

			ControlBase Positionen = (ControlBase)ac.CurrentMaskeControl;
			Assert.IsType<AuftragsPositionszeilenControl>(Positionen);
			((TextBox)Bildschirm.Feld(Positionen, "TextBoxArtikelnummer")).Text = "4711";
			Bildschirm.Menü(Positionen, "Neue Position");
			((TextBox)Bildschirm.Feld(Positionen, "TextBoxBestellmenge")).Text = "4";
			((TextBox)Bildschirm.Feld(Positionen, "TextBoxPreisPro1")).Text = "12,50";
			// The price is typed with a decimal comma, which the mask accepts: 4 × 12.50 = 50.00.
			Bildschirm.Menü(Positionen, "Speichern");

			// Delivery quantity times price comes to 50.00, so the delivery quantity follows the
			// ordered 4.
			Assert.Equal(50.0, (double)Testdatenbank.Sql(fd, "SELECT sum(Liefermenge * Preis) FROM $AUFTRAGSPOSITIONEN$ WHERE Auftrag = @p0", ((KopfzeileItem)ac._AktuelleKopfzeile).ID));

			// 10 percent order discount in the header; the order lists show the order with its value
			ControlBase Kopf2 = Kopfmaske(ac);
			((TextBox)Bildschirm.Feld(Kopf2, "TextBoxAuftragsrabatt")).Text = "10";
			((ComboBox)Bildschirm.Feld(Kopf2, "ComboBoxAuftragsrabattInProzent")).SelectedIndex = 1;
			// Index 1 of the combo box makes the 10 a percentage, which the header stores as -10.
			Bildschirm.Menü(Kopf2, "Speichern");
			KopfzeileItem ki = (KopfzeileItem)ac._AktuelleKopfzeile;
			Assert.Equal(-10.0, (double)Testdatenbank.Sql(fd, "SELECT Auftragsrabatt FROM $AUFTRÄGE$ WHERE ID = @p0", ki.ID));
			KopfzeileItemView Liste = null;
			foreach(KopfzeileItemView v in fd.KopfzeileViewList(Kopfzeilenart.Auftrag))
				if(v.ID == ki.ID)
					Liste = v;
			// 50.00 less 10 percent is 45.00, compared to two decimal places.
			Assert.Equal(45.0, Liste.Auftragswert, 2);
			// an emptied discount box is no discount
			Kopf2 = Kopfmaske(ac);
			((TextBox)Bildschirm.Feld(Kopf2, "TextBoxAuftragsrabatt")).Text = "";
			Bildschirm.Menü(Kopf2, "Speichern");
			Assert.Equal(0.0, (double)Testdatenbank.Sql(fd, "SELECT Auftragsrabatt FROM $AUFTRÄGE$ WHERE ID = @p0", ki.ID));
		}

		private int Positionen(AuftragControl ac, string Tabelle = "$AUFTRAGSPOSITIONEN$")
		{
			// Counts the lines stored for the editor's current header; other kinds pass their own
			// table.
			return Convert.ToInt32(Testdatenbank.Sql(fd, "SELECT count(*) FROM " + Tabelle + " WHERE Auftrag = @p0", ((KopfzeileItem)ac._AktuelleKopfzeile).ID));
		}

		/// <summary> Back to the choice, the header chosen again, its header mask </summary>
		internal ControlBase Kopfmaske(AuftragControl ac)
		{
			// The ID is read first so that the same header can be found again in the choice list.
			Guid ID = ((KopfzeileItem)ac._AktuelleKopfzeile).ID;
			Bildschirm.Menü((ControlBase)ac.CurrentMaskeControl, "Zurück");
			KopfzeileListView Liste = (KopfzeileListView)Bildschirm.Feld(ac, "Kopfzeilen");
			// This assumes the list's items follow KopfzeileViewList's order, so index i selects
			// the matching header.
			for(int i = 0; i < Liste.Items.Count; i++)
				if(((KopfzeileItemView)Liste.KopfzeileViewList[i]).ID == ID)
					Liste.SelectedItem = i;
			Bildschirm.Menü(ac, "Bearbeiten");
			return (ControlBase)ac.CurrentMaskeControl;
		}

		[Fact]
		public void PositionenAendernLoeschenUndBelegeAusDemKopfDrucken()
		{
			AuftragControl ac = Öffnen(Kopfzeilenart.Auftrag, "10001");
			Bildschirm.Menü(ac, "Neu");
			Bildschirm.MitDialogen(delegate { Bildschirm.Menü((ControlBase)ac.CurrentMaskeControl, "Speichern"); });
			ControlBase Maske = (ControlBase)ac.CurrentMaskeControl;
			// an unknown number is answered with a message and makes no position
			((TextBox)Bildschirm.Feld(Maske, "TextBoxArtikelnummer")).Text = "999";
			// An unknown article number brings up exactly one dialog and creates no position.
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(Maske, "Neue Position"); }));
			// An article and the MONTAGE text block are both entered as positions, each with
			// quantity 2 and price 10.
			foreach(string Nummer in new string[] { "4711", "MONTAGE" })
			{
				((TextBox)Bildschirm.Feld(Maske, "TextBoxArtikelnummer")).Text = Nummer;
				Bildschirm.Menü(Maske, "Neue Position");
				((TextBox)Bildschirm.Feld(Maske, "TextBoxBestellmenge")).Text = "2";
				((TextBox)Bildschirm.Feld(Maske, "TextBoxPreisPro1")).Text = "10";
			}
			Bildschirm.Menü(Maske, "Speichern");
			Assert.Equal(2, Positionen(ac));
			// the text line is chosen in the list and deleted
			ListView Liste = (ListView)Bildschirm.Feld(Maske, "PositionszeileListView");
			Liste.Items[1].Selected = true;
			// Setting Selected does not raise Click, so the protected OnClick is invoked by
			// reflection to make the mask take up the chosen line.
			typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Liste, new object[] { EventArgs.Empty });
			// The delete asks once and Yes confirms it; the save that follows writes the removal.
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(Maske, "Position löschen"); }, DialogResult.Yes));
			Bildschirm.Menü(Maske, "Speichern");
			Assert.Equal(1, Positionen(ac));
			// the saved article line is chosen and its quantity changed
			Liste.Items[0].Selected = true;
			typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Liste, new object[] { EventArgs.Empty });
			((TextBox)Bildschirm.Feld(Maske, "TextBoxBestellmenge")).Text = "5";
			Bildschirm.Menü(Maske, "Speichern");
			// The changed quantity is saved on the same row rather than as a new one.
			Assert.Equal(5.0, (double)Testdatenbank.Sql(fd, "SELECT Bestellmenge FROM $AUFTRAGSPOSITIONEN$ WHERE Auftrag = @p0", ((KopfzeileItem)ac._AktuelleKopfzeile).ID));

			// each save in the header mask with immediate print prints the next document
			foreach(string Beleg in new string[] { "AUFTRAGSBESTÄTIGUNG", "LIEFERSCHEIN", "RECHNUNG" })
			{
				// Each pass reopens the header mask; with immediate printing on, each save prints
				// the next document in turn: confirmation, delivery note, invoice.
				ControlBase Kopf = Kopfmaske(ac);
				((Teslab.YesNoControl.YesNoControl)Bildschirm.Feld(Kopf, "YesNoSofortdruck")).Value = true;
				string Text = "";
				// No dialog may appear; Drucken runs the save and returns what was printed.
				Assert.Empty(Bildschirm.MitDialogen(delegate { Text = Drucker.Drucken(delegate { Bildschirm.Menü(Kopf, "Speichern"); }, 1); }));
				Assert.Contains(Beleg, Text);
			}
			// After the invoice the status text is that of RechnungsJournalsatz_erstellt.
			Assert.Equal(fd.Programmsteuerkonstanten.RechnungsJournalsatz_erstellt.Bezeichnung, new KopfzeileItemView((KopfzeileItem)ac._AktuelleKopfzeile).Status);
			// saved once more, the invoiced order keeps its status and is not invoiced again
			Assert.Empty(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(Kopfmaske(ac), "Speichern"); }));
			Assert.Equal(fd.Programmsteuerkonstanten.RechnungsJournalsatz_erstellt.Bezeichnung, new KopfzeileItemView((KopfzeileItem)ac._AktuelleKopfzeile).Status);
		}
	
		/// <summary> A new header of the kind with one article position, printed at once from its header mask </summary>
		private string ErfassenUndDrucken(Kopfzeilenart Art, string Kontakt)
		{
			// Used for both offers and purchase orders: 3 articles at 10.00 are entered, then one
			// immediate-print save of the header returns the document text.
			AuftragControl ac = Öffnen(Art, Kontakt);
			Bildschirm.Menü(ac, "Neu");
			Bildschirm.MitDialogen(delegate { Bildschirm.Menü((ControlBase)ac.CurrentMaskeControl, "Speichern"); });
			ControlBase Maske = (ControlBase)ac.CurrentMaskeControl;
			((TextBox)Bildschirm.Feld(Maske, "TextBoxArtikelnummer")).Text = "4711";
			Bildschirm.Menü(Maske, "Neue Position");
			((TextBox)Bildschirm.Feld(Maske, "TextBoxBestellmenge")).Text = "3";
			((TextBox)Bildschirm.Feld(Maske, "TextBoxPreisPro1")).Text = "10";
			Bildschirm.Menü(Maske, "Speichern");
			ControlBase Kopf = Kopfmaske(ac);
			((Teslab.YesNoControl.YesNoControl)Bildschirm.Feld(Kopf, "YesNoSofortdruck")).Value = true;
			string Text = "";
			Assert.Empty(Bildschirm.MitDialogen(delegate { Text = Drucker.Drucken(delegate { Bildschirm.Menü(Kopf, "Speichern"); }, 1); }));
			return Text;
		}

		[Fact]
		public void AngebotUndBestellungErfassenUndDrucken()
		{
			string Angebot = ErfassenUndDrucken(Kopfzeilenart.Angebot, "10001");
			// The text is upper-cased before the check, so the heading's letter case does not
			// matter.
			Assert.Contains("ANGEBOT", Angebot.ToUpper());
			Assert.Contains("Schlosserei Berger", Angebot);
			// 70001 is the contact whose address the purchase order must show.
			string Bestellung = ErfassenUndDrucken(Kopfzeilenart.Bestellung, "70001");
			Assert.Contains("BESTELLUNG", Bestellung.ToUpper());
			Assert.Contains("Stahlhandel Nord", Bestellung);
		}

		[Fact]
		public void MaterialscheinMitDatumJePosition()
		{
			AuftragControl ac = Öffnen(Kopfzeilenart.Materialschein, "10001");
			Bildschirm.Menü(ac, "Neu");
			ControlBase Maske = (ControlBase)ac.CurrentMaskeControl;
			// A material sheet opens its positions mask directly, with a visible date field for
			// each line.
			Assert.IsType<MaterialPositionszeilenControl>(Maske);
			DateTimePicker Datum = (DateTimePicker)Bildschirm.Feld(Maske, "DateTimeDatum");
			Assert.True(Datum.Visible);
			foreach(DateTime Tag in new DateTime[] { new DateTime(2026, 12, 1), new DateTime(2026, 12, 3) })
			{
				// Each line takes the date showing in the field when it is created.
				Datum.Value = Tag;
				((TextBox)Bildschirm.Feld(Maske, "TextBoxArtikelnummer")).Text = "4711";
				Bildschirm.Menü(Maske, "Neue Position");
				// typed as a user does: the quantity, then on to the price
				((TextBox)Bildschirm.Feld(Maske, "TextBoxBestellmenge")).Text = Tag.Day.ToString();
				((TextBox)Bildschirm.Feld(Maske, "TextBoxPreisPro1")).Focus();
			}
			// The quantities are the day numbers, 1 and 3, so the total is 4, spread over two
			// distinct dates.
			Bildschirm.Menü(Maske, "Speichern");
			Assert.Equal(2L, Testdatenbank.Sql(fd, "SELECT count(DISTINCT Datum) FROM $MATERIALPOSITIONEN$ WHERE Auftrag = @p0", ((KopfzeileItem)ac._AktuelleKopfzeile).ID));
			Assert.Equal(4.0, (double)Testdatenbank.Sql(fd, "SELECT sum(Bestellmenge) FROM $MATERIALPOSITIONEN$ WHERE Auftrag = @p0", ((KopfzeileItem)ac._AktuelleKopfzeile).ID));
		}
	
		[Fact]
		public void ArtikelNachMatchcodeMitPreisAusKonditionUndBestaetigungOhnePreise()
		{
			Guid ID = Testdatenbank.NeuerArtikel(fd, "0000200002");
			// The article gets match code WINKEL and a condition price of 7.25 from quantity 1.
			Testdatenbank.Sql(fd, "UPDATE $ARTIKEL$ SET MatchCode = 'WINKEL', Bezeichnung = 'Winkel 50' WHERE ID = @p0; " +
				"INSERT INTO $VERKAUFSKONDITIONEN$ VALUES (gen_random_uuid(), @p0, '2000-01-01', 1, 7.25, 0)", ID);
			AuftragControl ac = Öffnen(Kopfzeilenart.Auftrag, "10001");
			Bildschirm.Menü(ac, "Neu");
			Bildschirm.MitDialogen(delegate { Bildschirm.Menü((ControlBase)ac.CurrentMaskeControl, "Speichern"); });
			ControlBase Maske = (ControlBase)ac.CurrentMaskeControl;
			((TextBox)Bildschirm.Feld(Maske, "TextBoxArtikelnummer")).Text = "winkel";
			// The lower-case entry still finds the article by its match code, and the condition
			// price is filled in without being typed.
			Bildschirm.Menü(Maske, "Neue Position");
			((TextBox)Bildschirm.Feld(Maske, "TextBoxBestellmenge")).Text = "2";
			Bildschirm.Menü(Maske, "Speichern");
			Assert.Equal(7.25, (double)Testdatenbank.Sql(fd, "SELECT Preis FROM $AUFTRAGSPOSITIONEN$ WHERE Auftrag = @p0", ((KopfzeileItem)ac._AktuelleKopfzeile).ID));

			ControlBase Kopf = Kopfmaske(ac);
			((Teslab.YesNoControl.YesNoControl)Bildschirm.Feld(Kopf, "YesNoSofortdruck")).Value = true;
			((Teslab.YesNoControl.YesNoControl)Bildschirm.Feld(Kopf, "YesNoAuftragsbestätigungMitPreis")).Value = false;
			string Text = "";
			// The confirmation is printed without prices: the article name appears, but the price
			// 7,25 does not.
			Assert.Empty(Bildschirm.MitDialogen(delegate { Text = Drucker.Drucken(delegate { Bildschirm.Menü(Kopf, "Speichern"); }, 1); }));
			Assert.Contains("Winkel 50", Text);
			Assert.DoesNotContain("7,25", Text);
		}
	

		/// <summary> A new header in its positions mask, through its header mask where the kind has one </summary>
		private ControlBase NeuerAuftrag(AuftragControl ac)
		{
			Bildschirm.Menü(ac, "Neu");
			// Material sheets arrive straight in the positions mask; other kinds first save their
			// header mask.
			if(!(ac.CurrentMaskeControl is PositionszeilenControl))
				Bildschirm.MitDialogen(delegate { Bildschirm.Menü((ControlBase)ac.CurrentMaskeControl, "Speichern"); });
			return (ControlBase)ac.CurrentMaskeControl;
		}

		/// <summary>
		/// Enters an article number and adds a line for it; the caller sets quantity and price.
		/// </summary>
		private static void NeuePosition(ControlBase Maske, string Nummer)
		{
			((TextBox)Bildschirm.Feld(Maske, "TextBoxArtikelnummer")).Text = Nummer;
			Bildschirm.Menü(Maske, "Neue Position");
		}

		[Fact]
		public void MengeOhneZahlWirdGemeldetUndNichtGeschrieben()
		{
			AuftragControl ac = Öffnen(Kopfzeilenart.Auftrag, "10001");
			ControlBase Maske = NeuerAuftrag(ac);
			NeuePosition(Maske, "4711");
			TextBox Menge = (TextBox)Bildschirm.Feld(Maske, "TextBoxBestellmenge");
			// "7x" is not a number, so one message appears and nothing is written until a valid 7
			// is entered.
			Menge.Text = "7x";
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(Maske, "Speichern"); }));
			Assert.Equal(0, Positionen(ac));
			Menge.Text = "7";
			Bildschirm.Menü(Maske, "Speichern");
			Assert.Equal(7.0, (double)Testdatenbank.Sql(fd, "SELECT Bestellmenge FROM $AUFTRAGSPOSITIONEN$ WHERE Auftrag = @p0", ((KopfzeileItem)ac._AktuelleKopfzeile).ID));
		}

		[Theory]
		[InlineData(Kopfzeilenart.Auftrag, "$AUFTRAGSPOSITIONEN$")]
		[InlineData(Kopfzeilenart.Materialschein, "$MATERIALPOSITIONEN$")]
		public void NeuerKopfHatLeerePositionsmaske(Kopfzeilenart Art, string Tabelle)
		{
			AuftragControl ac = Öffnen(Art, "10001");
			ControlBase Maske = NeuerAuftrag(ac);
			foreach(string Menge in new string[] { "2", "3" })
			{
				NeuePosition(Maske, "4711");
				((TextBox)Bildschirm.Feld(Maske, "TextBoxBestellmenge")).Text = Menge;
			}
			Bildschirm.Menü(Maske, "Speichern");
			Bildschirm.Menü(Maske, "Zurück");
			Maske = NeuerAuftrag(ac);
			// A second new header starts with every field of the positions mask empty, carrying
			// nothing over from the previous header.
			foreach(string Feld in new string[] { "TextBoxArtikelnummer", "TextBoxArtikelMatchcode", "TextBoxBestellmenge", "TextBoxPreisPro1", "TextBoxBezeichnung", "LabelPositionswert" })
				Assert.Equal("", ((Control)Bildschirm.Feld(Maske, Feld)).Text);
			NeuePosition(Maske, "4711");
			Bildschirm.Menü(Maske, "Speichern");
			// Only the new header's one line is counted, so none of the previous header's lines
			// were moved across.
			Assert.Equal(1, Positionen(ac, Tabelle));
		}

		[Fact]
		public void ArtikelMitF10AusgewaehltWirdPosition()
		{
			// The article's number begins with 18, matching the partial entry below.
			Guid ID = Testdatenbank.NeuerArtikel(fd, "0000180003");
			Testdatenbank.Sql(fd, "INSERT INTO $VERKAUFSKONDITIONEN$ VALUES (gen_random_uuid(), @p0, '2000-01-01', 1, 8.4, 0)", ID);
			AuftragControl ac = Öffnen(Kopfzeilenart.Auftrag, "10001");
			ControlBase Maske = NeuerAuftrag(ac);
			TextBox Nummer = (TextBox)Bildschirm.Feld(Maske, "TextBoxArtikelnummer");
			Nummer.Text = "18";
			Nummer.Focus();
			Message m = new Message();
			// F10, sent through the protected ProcessCmdKey, opens exactly one dialog; answering
			// OK makes the article created above the position.
			Assert.Single(Bildschirm.MitDialogen(delegate { typeof(Control).GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Nummer, new object[] { m, Keys.F10 }); }, DialogResult.OK));
			Bildschirm.Menü(Maske, "Speichern");
			// The chosen article is saved with its condition price of 8.4.
			Assert.Equal(8.4, (double)Testdatenbank.Sql(fd, "SELECT Preis FROM $AUFTRAGSPOSITIONEN$ WHERE Auftrag = @p0 AND ArtikelID = @p1", ((KopfzeileItem)ac._AktuelleKopfzeile).ID, ID));
		}
	}
}
