/*
 * Creates and deletes constants, and edits document numbers, form texts, the print layout and the
 * switches through the configuration screens, then checks that the next order or invoice follows
 * them. Each test sets its values back at its end, by screen or by SQL, since all tests share one
 * database; a failed assert skips that reset. NeueKonstante first chooses the kind, then runs Neu,
 * fills the three boxes and saves, returning the message titles.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DAL.Auftrag;
using DAL.Auftrag.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Konfiguration;
using DAL.Konfiguration.Forms;
using DAL.Konstante;
using DAL.Konstante.Forms;
using Xunit;

namespace GalleLin.Tests
{
	/// <summary> Constants and the program settings, through their screens </summary>
	public class KonfigurationTests : Bildschirmtest
	{
		private static void Setzen(ControlBase c, string Feld, string Text)
		{
			((TextBox)Bildschirm.Feld(c, Feld)).Text = Text;
		}

		/// <summary> A new constant of the kind typed in and saved; returns the titles of the messages </summary>
		private static ArrayList NeueKonstante(KonstanteControl kc, KonstanteKennung Kennung, string Nummer, string Bezeichnung, string Wert)
		{
			((ComboBox)Bildschirm.Feld(kc, "ComboBoxKennung")).SelectedItem = Kennung;
			// The kind is chosen before Neu, so the new constant is of that kind.
			Bildschirm.Menü(kc, "Neu");
			Setzen(kc, "TextBoxNummer", Nummer);
			Setzen(kc, "TextBoxBezeichnung", Bezeichnung);
			Setzen(kc, "TextBoxWert", Wert);
			return Bildschirm.MitDialogen(delegate { Bildschirm.Menü(kc, "Speichern"); });
		}

		[Fact]
		public void ZahlungsbedingungUndWaehrungAnlegenImAuftragWaehlenUndLoeschen()
		{
			KonstanteControl kc = new KonstanteControl(fd);
			Zeigen(kc);
			Assert.Empty(NeueKonstante(kc, KonstanteKennung.Zahlungsbedingung, "7", "14 Tage 2 % Skonto", "Tage1=14"));
			// A second constant numbered 7 of the same kind is refused.
			Assert.Equal(new string[] { "Konstanten" }, NeueKonstante(kc, KonstanteKennung.Zahlungsbedingung, "7", "doppelt", "").ToArray());
			// The same number under another kind is accepted.
			Assert.Empty(NeueKonstante(kc, KonstanteKennung.Waehrung, "7", "US-Dollar", "USD 0.92"));
			KonstanteItemView Skonto = fd.Konstanten.Konstante(KonstanteKennung.Zahlungsbedingung, 7);
			KonstanteItemView Dollar = fd.Konstanten.Konstante(KonstanteKennung.Waehrung, 7);
			Assert.Equal("Tage1=14", Skonto.Wert);

			// the customer pays in dollars; the new order takes the currency, the term is chosen in its header
			Testdatenbank.Sql(fd, "UPDATE $KUNDEN$ SET Währung = @p0 WHERE ID = @p1", Dollar.ID, Testdatenbank.Berger);
			AuftragseingabeTests Eingabe = new AuftragseingabeTests();
			AuftragControl ac = Eingabe.Öffnen(Kopfzeilenart.Auftrag, "10001");
			Bildschirm.Menü(ac, "Neu");
			// The header form of the new order.
			ControlBase Kopf = (ControlBase)ac.CurrentMaskeControl;
			((ComboBox)Bildschirm.Feld(Kopf, "ComboBoxZahlungsbedingung")).SelectedItem = Skonto;
			// Saving the header stores the chosen term, while the currency comes from the
			// customer.
			Bildschirm.MitDialogen(delegate { Bildschirm.Menü(Kopf, "Speichern"); });
			KopfzeileItem ki = (KopfzeileItem)ac._AktuelleKopfzeile;
			Assert.Equal(Skonto.ID, Testdatenbank.Sql(fd, "SELECT Zahlungsbedingung FROM $AUFTRÄGE$ WHERE ID = @p0", ki.ID));
			Assert.Equal(Dollar.ID, Testdatenbank.Sql(fd, "SELECT Währung FROM $AUFTRÄGE$ WHERE ID = @p0", ki.ID));
			// The customer, the order and its lines are reset or removed before the screen is
			// disposed.
			Testdatenbank.Sql(fd, "UPDATE $KUNDEN$ SET Währung = NULL WHERE ID = @p0", Testdatenbank.Berger);
			Testdatenbank.Sql(fd, "DELETE FROM $AUFTRAGSPOSITIONEN$ WHERE Auftrag = @p0; DELETE FROM $AUFTRÄGE$ WHERE ID = @p0", ki.ID);
			Eingabe.Dispose();

			((ComboBox)Bildschirm.Feld(kc, "ComboBoxKennung")).SelectedItem = KonstanteKennung.Waehrung;
			// Selects the dollar row in the list.
			StammdatenTests.Anklicken((DALItemListView)Bildschirm.Feld(kc, "Liste"), Dollar.ID);
			Bildschirm.MitDialogen(delegate { Bildschirm.Menü(kc, "Löschen"); }, DialogResult.Yes);
			// Once deleted, the lookup returns the empty constant.
			Assert.Equal(KonstanteItemView.Leer, fd.Konstanten.Konstante(KonstanteKennung.Waehrung, 7));
			// The payment term is removed directly, without the screen.
			new Konstante(fd).Löschen(Skonto.ID);
		}

		[Fact]
		public void KonstantenlisteDrucken()
		{
			KonstanteDruckControl kd = new KonstanteDruckControl(fd);
			Zeigen(kd);
			string Text = Drucker.Drucken(delegate { Bildschirm.Menü(kd, "Drucken"); }, 1);
			Assert.Contains("Konstantenliste", Text);
			// These texts come from the test database's standard constants.
			Assert.Contains("30 Tage netto", Text);
			Assert.Contains("Inland=19;EU=0", Text);
		}

		[Fact]
		public void BelegnummerFormulartextSchalterUndLayoutGeltenFuerDieNaechsteRechnung()
		{
			Belegnummern bn = new Belegnummern(fd);
			Zeigen(bn);
			TextBox[] Nummern = (TextBox[])Bildschirm.Feld(bn, "Nummern");
			Nummern[3].Text = "X";
			// A counter that is not a number is refused.
			Assert.NotEmpty(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(bn, "Speichern"); }));
			Nummern[3].Text = "7001";
			// 7001 is accepted and becomes the next invoice number.
			Assert.Empty(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(bn, "Speichern"); }));

			FormulartexteControl ft = new FormulartexteControl(fd);
			Zeigen(ft);
			((ComboBox)Bildschirm.Feld(ft, "ComboBoxBelegart")).SelectedItem = "Rechnung";
			Setzen(ft, "TextBoxText", "Zahlbar sofort ohne Abzug.");
			Bildschirm.Menü(ft, "Speichern");

			Belegdruck bd = new Belegdruck(fd);
			Zeigen(bd);
			((ComboBox)Bildschirm.Feld(bd, "ComboBoxBelegart")).SelectedItem = "Rechnung";
			((ComboBox)Bildschirm.Feld(bd, "ComboBoxLayout")).SelectedItem = "Telrirex";
			((CheckBox)((Hashtable)Bildschirm.Feld(bd, "Schalter"))[BelegKonfigId.KundennummerDrucken]).Checked = false;
			// A negative number of blank lines is refused.
			Setzen(bd, "TextBoxLeerzeilen", "-1");
			Assert.NotEmpty(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(bd, "Speichern"); }));
			Setzen(bd, "TextBoxLeerzeilen", "1");
			Bildschirm.Menü(bd, "Speichern");

			AuftragKopfzeile ak = new AuftragTests().NeuerAuftrag(3);
			Guid RE = ak.EinzelRechnungErstellen(DateTime.Today);
			// The saved counter gives this invoice the number 7001.
			Assert.Equal(7001, ((KopfzeileItem)ak).Rechnungsnummer);
			string Text = Drucker.Drucken(DAL.Auftrag.Reports.ABRELI.Create(fd, Kopfzeile.Beleg(fd.Database.ServerConnection, fd.Tabellennamen, RE, Belegart.Rechnung),
				Belegart.Rechnung, DAL.Common.Reports.Drucker.Rechnung, false, false), 1);
			// The reset runs before the asserts, so layout, switch and blank lines go back even
			// when one of the asserts fails.
			Testdatenbank.Sql(fd, "UPDATE $BELEGKONFIGURATION$ SET Layout = 'Standard', KundennummerDrucken = true, LeerzeilenZwischenPositionen = 0");
			Assert.Contains("7001", Text);
			Assert.Contains("Zahlbar sofort ohne Abzug.", Text);
			// The customer number switch was cleared.
			Assert.DoesNotContain("Kunden-Nummer", Text);
			// the Telrirex layout prints no column headings
			Assert.DoesNotContain("Menge", Text);
		}

		[Fact]
		public void SchalterDerAuftragsbearbeitungUndDesTagesabschlusses()
		{
			DAL.Konfiguration.Forms.TagesabschlussControl ta = new DAL.Konfiguration.Forms.TagesabschlussControl(fd);
			Zeigen(ta);
			CheckBox[] Tagesabschluss = (CheckBox[])Bildschirm.Feld(ta, "Felder");
			// Both day closing switches are on in the test database.
			Assert.True(Tagesabschluss[0].Checked && Tagesabschluss[1].Checked);

			Auftragsbearbeitung ab = new Auftragsbearbeitung(fd);
			Zeigen(ab);
			((CheckBox[])Bildschirm.Feld(ab, "Felder"))[1].Checked = true;
			Bildschirm.Menü(ab, "Speichern");
			// A fresh company load reads the saved switch from the database.
			Assert.True(Testdatenbank.Firma().Projektschalter(ProjektschalterID.RechnungsadresseAufFormular));
			// Only the second box was changed, so this switch stays off.
			Assert.False(Testdatenbank.Firma().Projektschalter(ProjektschalterID.ListePreisangaben));
			((CheckBox[])Bildschirm.Feld(ab, "Felder"))[1].Checked = false;
			// Saving it off again restores the default for other tests.
			Bildschirm.Menü(ab, "Speichern");
		}
	}
}
