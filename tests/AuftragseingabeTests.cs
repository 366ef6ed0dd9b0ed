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
	}
}
