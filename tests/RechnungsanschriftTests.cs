/*
 * Enters a billing address for a customer on its screen and checks that an invoice printed for
 * that customer carries it. The customer is written straight into the tables, and the billing
 * address screen is shown on a form. The order is then made and printed through the order editor
 * of AuftragseingabeTests, which Dispose releases together with the form.
 */
using System;
using System.Windows.Forms;
using DAL.Auftrag.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Rechnungsanschrift.Forms;
using Xunit;

namespace GalleLin.Tests
{
	public class RechnungsanschriftTests : IDisposable
	{
		private readonly FirmenDaten fd = Testdatenbank.Firma();
		private readonly Form Fenster = new Form();
		private readonly AuftragseingabeTests Editor = new AuftragseingabeTests();

		public void Dispose()
		{
			Fenster.Dispose();
			Editor.Dispose();
		}

		[Fact]
		public void RechnungsanschriftErfassenUndAufDerRechnungSehen()
		{
			Testdatenbank.Sql(fd, "INSERT INTO $ADRESSEN$ (ID, Nummer, Matchcode, Anrede, Zuname, Strasse, PLZ, Ort) VALUES (@p0, 10077, 'Metall Meier', 'Firma', 'Metall Meier', 'Hauptstraße 1', '86150', 'Augsburg'); " +
				"INSERT INTO $KUNDEN$ (ID) VALUES (@p0)", Guid.NewGuid());
			RechnungsanschriftControl rc = new RechnungsanschriftControl(fd);
			rc.Dock = DockStyle.Fill;
			Fenster.Controls.Add(rc);
			Fenster.Show();
			rc.InitViewLists();
			// without a customer the screen asks for one
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(rc, "Neu"); }));
			Bildschirm.Eingabe((TextBox)Bildschirm.Feld(rc, "TextBoxKunde"), "10077");
			Bildschirm.Menü(rc, "Neu");
			// Fields are addressed by their position in Boxen. The name and PO box set here are
			// what the printed invoice is searched for at the end.
			TextBox[] Boxen = (TextBox[])Bildschirm.Feld(rc, "Boxen");
			Boxen[1].Text = "Meier Buchhaltung";
			Boxen[5].Text = "Postfach 12";
			Boxen[7].Text = "86150";
			Boxen[8].Text = "Augsburg";
			Bildschirm.Menü(rc, "Speichern");
			// count(*) comes back as a long, so it is unboxed as long before the cast to int. The
			// difference is 1 only when the list shows as many rows as the table holds: with 3
			// rows, the query gives 3 − 1 = 2 and 3 − 2 = 1.
			Assert.Equal(1, ((DALItemListView)Bildschirm.Feld(rc, "Liste")).DALItemViewList.Count - (int)(long)Testdatenbank.Sql(fd, "SELECT count(*) - 1 FROM $RECHNUNGSANSCHRIFTEN$"));
			// a second one for the same customer is refused
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(rc, "Neu"); }));

			AuftragControl ac = Editor.Öffnen(Kopfzeilenart.Auftrag, "10077");
			Bildschirm.Menü(ac, "Neu");
			// Any dialogs this first save raises are caught and not checked.
			Bildschirm.MitDialogen(delegate { Bildschirm.Menü((ControlBase)ac.CurrentMaskeControl, "Speichern"); });
			ControlBase Maske = (ControlBase)ac.CurrentMaskeControl;
			((TextBox)Bildschirm.Feld(Maske, "TextBoxArtikelnummer")).Text = "4711";
			Bildschirm.Menü(Maske, "Neue Position");
			((TextBox)Bildschirm.Feld(Maske, "TextBoxPreisPro1")).Text = "10";
			Bildschirm.Menü(Maske, "Speichern");
			// In the head mask, immediate printing is on and the confirmation and delivery note
			// are off, so saving prints one document without any dialog.
			ControlBase Kopf = Editor.Kopfmaske(ac);
			((Teslab.YesNoControl.YesNoControl)Bildschirm.Feld(Kopf, "YesNoSofortdruck")).Value = true;
			((Teslab.YesNoControl.YesNoControl)Bildschirm.Feld(Kopf, "YesNoAuftragsbestätigung")).Value = false;
			((Teslab.YesNoControl.YesNoControl)Bildschirm.Feld(Kopf, "YesNoLieferschein")).Value = false;
			string Text = "";
			Assert.Empty(Bildschirm.MitDialogen(delegate { Text = Drucker.Drucken(delegate { Bildschirm.Menü(Kopf, "Speichern"); }, 1); }));
			// The printed invoice carries the name and PO box of the billing address.
			Assert.Contains("RECHNUNG", Text);
			Assert.Contains("Meier Buchhaltung", Text);
			Assert.Contains("Postfach 12", Text);
		}
	}
}
