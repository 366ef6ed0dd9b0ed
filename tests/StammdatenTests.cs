using System;
using System.Reflection;
using System.Windows.Forms;
using DAL.Auftrag;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Konstante.Forms;
using DAL.Textbaustein;
using DAL.Textbaustein.Forms;
using Xunit;

namespace GalleLin.Tests
{
	public class StammdatenTests : IDisposable
	{
		private readonly FirmenDaten fd = Testdatenbank.Firma();
		private readonly Form Fenster = new Form();

		public void Dispose()
		{
			Fenster.Dispose();
		}

		private void Zeigen(ControlBaseFirmenDaten c)
		{
			c.Dock = DockStyle.Fill;
			Fenster.Controls.Add(c);
			Fenster.Show();
			c.InitViewLists();
		}

		/// <summary> Clicks the row of the list that shows the record with this ID </summary>
		private static void Anklicken(DALItemListView Liste, Guid ID)
		{
			for(int i = 0; i < Liste.Items.Count; i++)
				if(((DALItemView)Liste.Items[i].Tag).ID == ID)
					Liste.SelectedItem = i;
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Liste, new object[] { EventArgs.Empty });
		}

		private long Anzahl(string sql, params object[] Werte)
		{
			return Convert.ToInt64(Testdatenbank.Sql(fd, sql, Werte));
		}

		[Fact]
		public void TextbausteinErfassenAendernLoeschenUndImAuftragVerwenden()
		{
			TextbausteinControl tc = new TextbausteinControl(fd);
			Zeigen(tc);
			TextBox Kennung = (TextBox)Bildschirm.Feld(tc, "TextBoxKennung");
			TextBox Text = (TextBox)Bildschirm.Feld(tc, "TextBoxText");
			ComboBoxKonstante[] Konstanten = (ComboBoxKonstante[])Bildschirm.Feld(tc, "Konstanten");
			DALItemListView Liste = (DALItemListView)Bildschirm.Feld(tc, "Liste");
			int Vorher = Liste.Items.Count;

			Bildschirm.Menü(tc, "Neu");
			Kennung.Text = "ANFAHRT";
			Text.Text = "Anfahrt pauschal";
			Bildschirm.Menü(tc, "Speichern");
			Bildschirm.Menü(tc, "Neu");
			Kennung.Text = "ENTSORGUNG";
			Text.Text = "Entsorgung";
			Bildschirm.Menü(tc, "Speichern");
			Assert.Equal(Vorher + 2, Liste.Items.Count);
			// a Kennung already taken is refused
			Bildschirm.Menü(tc, "Neu");
			Kennung.Text = "MONTAGE";
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(tc, "Speichern"); }));
			Assert.Equal(1L, Anzahl("SELECT count(*) FROM $TEXTBAUSTEINE$ WHERE Kennung = 'MONTAGE'"));

			// the first one is changed, the second deleted after the question
			Guid Anfahrt = (Guid)Testdatenbank.Sql(fd, "SELECT ID FROM $TEXTBAUSTEINE$ WHERE Kennung = 'ANFAHRT'");
			Guid Entsorgung = (Guid)Testdatenbank.Sql(fd, "SELECT ID FROM $TEXTBAUSTEINE$ WHERE Kennung = 'ENTSORGUNG'");
			Anklicken(Liste, Anfahrt);
			Assert.Equal("Anfahrt pauschal", Text.Text);
			Text.Text = "Anfahrt im Stadtgebiet";
			Bildschirm.Menü(tc, "Speichern");
			Assert.Equal("Anfahrt im Stadtgebiet", (string)Testdatenbank.Sql(fd, "SELECT Text FROM $TEXTBAUSTEINE$ WHERE ID = @p0", Anfahrt));
			Anklicken(Liste, Entsorgung);
			Assert.Equal("ENTSORGUNG", Kennung.Text);
			Assert.Single(Bildschirm.MitDialogen(delegate { Bildschirm.Menü(tc, "Löschen"); }, DialogResult.Yes));
			Assert.Equal(0L, Anzahl("SELECT count(*) FROM $TEXTBAUSTEINE$ WHERE ID = @p0", Entsorgung));
			Assert.Equal(Vorher + 1, Liste.Items.Count);

			// the new text block becomes a position of an order
			FirmenDaten Firma = Testdatenbank.Firma();
			AuftragTests at = new AuftragTests();
			AuftragKopfzeile ak = new AuftragKopfzeile(Firma, false);
			ak.New(at.Kontakt(Testdatenbank.Berger));
			Textbaustein tb = new Textbaustein(Firma);
			tb.Refresh(Anfahrt);
			ak.NewPositionszeile(tb).Preis = 30;
			ak.Update();
			AuftragKopfzeile geladen = new AuftragKopfzeile(Firma, false);
			geladen.Refresh(((KopfzeileItem)ak).Verwaltungsnummer, Firma.Konstanten);
			Assert.Equal(1, geladen.PositionszeileList.Count);
			PositionszeileItem p = (PositionszeileItem)geladen.PositionszeileList[0];
			Assert.Equal(Anfahrt, p.Textbaustein.ID);
			Assert.Equal(30, geladen.NettoAuftragswert(Berechnungsgrundlage.Bestellmenge));
		}
	}
}
