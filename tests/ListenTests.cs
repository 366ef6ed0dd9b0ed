using System;
using System.Windows.Forms;
using DAL.Auftrag;
using DAL.Auftrag.Forms;
using DAL.Bestellwesen.Forms;
using DAL.Firmendaten;
using Xunit;

namespace GalleLin.Tests
{
	/// <summary>
	/// The list printouts of material slips and purchase orders.
	/// </summary>
	public class ListenTests
	{
		private readonly FirmenDaten fd = Testdatenbank.Firma();
		private readonly AuftragTests Aufträge = new AuftragTests();

		/// <summary> Saves the new header of the contact with Menge tubes at 10.00; its number </summary>
		private int Speichern(Kopfzeile k, Guid Kontakt, double Menge)
		{
			k.New(Aufträge.Kontakt(Kontakt));
			PositionszeileItem p = k.NewPositionszeile(Aufträge.Artikel(Testdatenbank.Rohr));
			p.Bestellmenge = Menge;
			p.Preis = 10;
			k.Update();
			return ((KopfzeileItem)k).Verwaltungsnummer;
		}

		/// <summary> Prints the screen's lists of the numbers Von to Bis of the contact; a letter in the contact range first brings only the message </summary>
		private string Drucken(KopfzeilenListenControlBase c, int Von, int Bis, string Kontaktnummer)
		{
			c.InitViewLists();
			TextBox VonKontakt = (TextBox)Bildschirm.Feld(c, "TextBoxVonKundennummer");
			VonKontakt.Text = "x";
			Assert.Equal(new object[] { c.HeaderText }, Bildschirm.MitDialogen(delegate { Bildschirm.Menü(c, "Drucken"); }).ToArray());
			VonKontakt.Text = ((TextBox)Bildschirm.Feld(c, "TextBoxBisKundennummer")).Text = Kontaktnummer;
			((TextBox)Bildschirm.Feld(c, "TextBoxVonVerwaltungsnummer")).Text = Von.ToString();
			((TextBox)Bildschirm.Feld(c, "TextBoxBisVerwaltungsnummer")).Text = Bis.ToString();
			return Drucker.Drucken(delegate { Bildschirm.Menü(c, "Drucken"); }, 1);
		}

		[Fact]
		public void MaterialscheinlisteDrucken()
		{
			int m1 = Speichern(new MaterialerfassungKopfzeile(fd), Testdatenbank.Berger, 2);
			int m2 = Speichern(new MaterialerfassungKopfzeile(fd), Testdatenbank.Berger, 3);
			string Text = Drucken(new MaterialListenControl(fd), m1, m2, "10001");
			Assert.Contains("Materialscheinliste gesamt", Text);
			Assert.Contains(m2.ToString(), Text);
			Assert.Contains("50,00", Text);
		}

		[Fact]
		public void BestelllisteDrucken()
		{
			int b1 = Speichern(new BestellKopfzeile(fd), Testdatenbank.Lieferant, 4);
			int b2 = Speichern(new BestellKopfzeile(fd), Testdatenbank.Lieferant, 5);
			string Text = Drucken(new BestellListenControl(fd), b1, b2, "70001");
			Assert.Contains("Bestellliste gesamt", Text);
			Assert.Contains(b2.ToString(), Text);
			Assert.Contains("90,00", Text);
		}
	}
}
