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
		private readonly Form Fenster = new Form();

		public void Dispose()
		{
			Fenster.Dispose();
		}

		private AuftragControl Öffnen(Kopfzeilenart Art, string Kunde)
		{
			AuftragControl ac = new AuftragControl(fd, Art);
			ac.Dock = DockStyle.Fill;
			Fenster.Controls.Add(ac);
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
			Bildschirm.MitDialogen(delegate { Bildschirm.Menü(Kopf, "Speichern"); });

			ControlBase Positionen = (ControlBase)ac.CurrentMaskeControl;
			Assert.IsType<AuftragsPositionszeilenControl>(Positionen);
			((TextBox)Bildschirm.Feld(Positionen, "TextBoxArtikelnummer")).Text = "4711";
			Bildschirm.Menü(Positionen, "Neue Position");
			((TextBox)Bildschirm.Feld(Positionen, "TextBoxBestellmenge")).Text = "4";
			((TextBox)Bildschirm.Feld(Positionen, "TextBoxPreisPro1")).Text = "12,50";
			Bildschirm.Menü(Positionen, "Speichern");

			Assert.Equal(50.0, (double)Testdatenbank.Sql(fd, "SELECT sum(Bestellmenge * Preis) FROM $AUFTRAGSPOSITIONEN$ WHERE Auftrag = @p0", ((KopfzeileItem)ac._AktuelleKopfzeile).ID));
		}

		private int Positionen(AuftragControl ac)
		{
			return Convert.ToInt32(Testdatenbank.Sql(fd, "SELECT count(*) FROM $AUFTRAGSPOSITIONEN$ WHERE Auftrag = @p0", ((KopfzeileItem)ac._AktuelleKopfzeile).ID));
		}

		/// <summary> Back to the choice, the header chosen again, its header mask </summary>
		private ControlBase Kopfmaske(AuftragControl ac)
		{
			Guid ID = ((KopfzeileItem)ac._AktuelleKopfzeile).ID;
			Bildschirm.Menü((ControlBase)ac.CurrentMaskeControl, "Zurück");
			KopfzeileListView Liste = (KopfzeileListView)Bildschirm.Feld(ac, "Kopfzeilen");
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
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(Maske, "Neue Position"); }));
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
			typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Liste, new object[] { EventArgs.Empty });
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(Maske, "Position löschen"); }, DialogResult.Yes));
			Bildschirm.Menü(Maske, "Speichern");
			Assert.Equal(1, Positionen(ac));

			// each save in the header mask with immediate print prints the next document
			foreach(string Beleg in new string[] { "AUFTRAGSBESTÄTIGUNG", "LIEFERSCHEIN", "RECHNUNG" })
			{
				ControlBase Kopf = Kopfmaske(ac);
				((Teslab.YesNoControl.YesNoControl)Bildschirm.Feld(Kopf, "YesNoSofortdruck")).Value = true;
				string Text = "";
				Assert.Empty(Bildschirm.MitDialogen(delegate { Text = Drucker.Drucken(delegate { Bildschirm.Menü(Kopf, "Speichern"); }, 1); }));
				Assert.Contains(Beleg, Text);
			}
			Assert.Equal(fd.Programmsteuerkonstanten.RechnungsJournalsatz_erstellt.Bezeichnung, new KopfzeileItemView((KopfzeileItem)ac._AktuelleKopfzeile).Status);
		}
	}
}
