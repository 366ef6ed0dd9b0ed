/*
 * Records goods receipts and issues on the stock movement screen and follows them into the
 * movement overview, the articles screen and the article info. Every test works on one
 * LagerbewegungsControl that the constructor places on a shown form. xUnit creates a new instance
 * for each test and calls Dispose afterwards, which disposes the form and the controls added to
 * it. Buchen fills the screen in the order a user would and saves. Zeilen reduces a list to the
 * rows of the two test articles, so movements of other articles do not disturb the comparisons.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using DAL.Artikel.Forms;
using DAL.Bestellwesen.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Konstante;
using DAL.Kontakt;
using DAL.Lagerbuchhaltung.Forms;
using Xunit;

namespace GalleLin.Tests
{
	/// <summary> Stock movements recorded through their screen, seen in the overview and in the articles </summary>
	public class LagerbewegungTests : IDisposable
	{
		private readonly FirmenDaten fd = Testdatenbank.Firma();
		private readonly Form Fenster = new Form();
		private readonly LagerbewegungsControl c;

		public LagerbewegungTests()
		{
			c = new LagerbewegungsControl(fd);
			Fenster.Controls.Add(c);
			Fenster.Show();
			// InitViewLists runs only after the control sits on a shown form, so its child
			// controls already have their handles.
			c.InitViewLists();
		}

		public void Dispose()
		{
			Fenster.Dispose();
		}

		private string Text(Control Screen, string Name)
		{
			return ((Control)Bildschirm.Feld(Screen, Name)).Text;
		}

		/// <summary> Records a movement of the chosen article; a receipt from supplier 70001 at the price </summary>
		private void Buchen(KonstanteItemView Satzart, string Menge, DateTime Datum, string Preis)
		{
			((ComboBox)Bildschirm.Feld(c, "ComboBoxSatzart")).SelectedItem = Satzart;
			((TextBox)Bildschirm.Feld(c, "TextBoxDatum")).Text = Datum.ToShortDateString();
			((TextBox)Bildschirm.Feld(c, "TextBoxMenge")).Text = Menge;
			// Only a price brings a supplier with it. A null price leaves both untouched, which
			// the second test uses to try a receipt without a supplier.
			if(Preis != null)
			{
				ComboBox Lieferant = (ComboBox)Bildschirm.Feld(c, "ComboBoxLieferant");
				// Picks the test supplier from the listed ones. Without a match, no supplier is
				// chosen.
				foreach(KontaktItemView k in Lieferant.Items)
					if(k.ID == Testdatenbank.Lieferant)
						Lieferant.SelectedItem = k;
				((TextBox)Bildschirm.Feld(c, "TextBoxEinkaufspreis")).Text = Preis;
			}
			Bildschirm.Menü(c, "Speichern");
		}

		/// <summary> Article number and quantity of the rows of the articles 131001 and 131002, in the list's order </summary>
		private static object[] Zeilen(ListView Liste)
		{
			ArrayList Zeilen = new ArrayList();
			foreach(ListViewItem lvi in Liste.Items)
				if(lvi.Text == "131001" || lvi.Text == "131002")
					Zeilen.Add(lvi.Text + " " + double.Parse(lvi.SubItems[4].Text));
			return Zeilen.ToArray();
		}

		[Fact]
		public void ZugangUndAbgangZweierArtikelInUebersichtBestandUndEinstandspreis()
		{
			Guid A = Testdatenbank.NeuerArtikel(fd, "0000131001");
			Testdatenbank.NeuerArtikel(fd, "0000131002");
			DateTime Heute = DateTime.Today;
			Bildschirm.Eingabe((TextBox)Bildschirm.Feld(c, "TextBoxArtikel"), "131001");
			Buchen(fd.Programmsteuerkonstanten.Warenzugang, "10", Heute.AddDays(-2), "100");	// the price of the delivery: 10.00 each
			Buchen(fd.Programmsteuerkonstanten.Warenabgang, "4", Heute, null);
			// 10 received minus 4 issued leaves a stock of 6.
			Assert.Equal((6.0).ToString("N2"), Text(c, "LabelBestand"));
			Assert.Equal((10.0).ToString("N2"), Text(c, "LabelEinstandspreis"));
			Assert.Equal(2, ((ListView)Bildschirm.Feld(c, "Liste")).Items.Count);
			Bildschirm.Eingabe((TextBox)Bildschirm.Feld(c, "TextBoxArtikel"), "131002");
			Buchen(fd.Programmsteuerkonstanten.Warenzugang, "20", Heute.AddDays(-3), "300");
			Buchen(fd.Programmsteuerkonstanten.Warenabgang, "5", Heute.AddDays(-1), null);
			// 20 pieces received for 300 gives 15.00 each. Issuing 5 leaves a stock of 15 and does
			// not change the cost price.
			Assert.Equal((15.0).ToString("N2"), Text(c, "LabelBestand"));
			Assert.Equal((15.0).ToString("N2"), Text(c, "LabelEinstandspreis"));

			// the overview by article, then by date as a click on its header says
			LagerbewegungenÜbersichtControl u = new LagerbewegungenÜbersichtControl(fd);
			u.InitViewLists();
			ListView Liste = (ListView)Bildschirm.Feld(u, "LagerbewegungItemListView");
			// Sorted by article, the rows of each article are in the order they were booked.
			Assert.Equal(new object[] { "131001 10", "131001 -4", "131002 20", "131002 -5" }, Zeilen(Liste));
			// Column 2 is clicked through the protected OnColumnClick. The expected order follows
			// the dates: 131002 in at −3 days, 131001 in at −2, 131002 out at −1, and 131001 out
			// today.
			typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Liste, new object[] { new ColumnClickEventArgs(2) });
			Assert.Equal(new object[] { "131002 20", "131001 10", "131002 -5", "131001 -4" }, Zeilen(Liste));

			// the cost price in the articles screen, the stock in the article info
			ArtikelControl ac = new ArtikelControl(fd);
			// Because it is on the form, it is disposed together with the form after the test,
			// unlike u and ai.
			Fenster.Controls.Add(ac);
			ac.InitViewLists();
			StammdatenTests.Anklicken((DALItemListView)Bildschirm.Feld(ac, "Liste"), A);
			// The articles screen formats the price with "0.00", not with "N2" as the labels do.
			Assert.Equal((10.0).ToString("0.00"), Text(ac, "TextBoxEinstandspreis"));
			ArtikelinfoControl ai = new ArtikelinfoControl(fd);
			Bildschirm.Eingabe((TextBox)Bildschirm.Feld(ai, "TextBoxArtikel"), "131002");
			Assert.Equal((15.0).ToString("N2"), Text(ai, "LabelBestand"));
		}

		[Fact]
		public void UnbekannterArtikelMengeKeineZahlUndZugangOhneLieferantWerdenGemeldet()
		{
			Guid A = Testdatenbank.NeuerArtikel(fd, "0000131003");
			TextBox Artikel = (TextBox)Bildschirm.Feld(c, "TextBoxArtikel");
			// An unknown article number brings up one message with this caption and leaves the
			// article label empty.
			Assert.Equal(new object[] { "Lagerbewegungen" }, Bildschirm.MitDialogen(delegate { Bildschirm.Eingabe(Artikel, "139999"); }).ToArray());
			Assert.Equal("", Text(c, "LabelArtikel"));
			Bildschirm.Eingabe(Artikel, "131003");
			// A quantity that is not a number, and a receipt without a price and so without a
			// supplier, are each refused with one message. No movement of the article reaches the
			// table.
			Assert.Equal(new object[] { "Lagerbewegungen" }, Bildschirm.MitDialogen(delegate { Buchen(fd.Programmsteuerkonstanten.Warenabgang, "vier", DateTime.Today, null); }).ToArray());
			Assert.Equal(new object[] { "Lagerbewegungen" }, Bildschirm.MitDialogen(delegate { Buchen(fd.Programmsteuerkonstanten.Warenzugang, "3", DateTime.Today, null); }).ToArray());
			Assert.Equal(0L, Convert.ToInt64(Testdatenbank.Sql(fd, "SELECT count(*) FROM $LAGERBEWEGUNGEN$ WHERE ArtikelID = @p0", A)));
		}
	}
}
