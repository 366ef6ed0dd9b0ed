using System;
using System.Collections;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The material note price update (Materialerfassung.PreiseAktualisieren): the article
	/// positions of the open material notes in the number range get the price and condition
	/// discount a new position of the article gets now; text positions keep their price. The
	/// range starts as that of all open notes.
	/// </summary>
	public class MaterialPreiseAktualisierenControl : ControlBaseFirmenDaten
	{
		private readonly TextBoxKopfzeile TextBoxVonVerwaltungsnummer = new TextBoxKopfzeile();
		private readonly TextBoxKopfzeile TextBoxBisVerwaltungsnummer = new TextBoxKopfzeile();
		private readonly KopfzeileListView ListViewMaterialscheine = new KopfzeileListView();
		/// <summary> The open material notes: those not yet turned into orders </summary>
		private KopfzeileViewList Kopfzeilen = null;

		public MaterialPreiseAktualisierenControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Materialpreise aktualisieren";
			Label Von = new Label();
			Von.Text = "Von Materialscheinnummer";
			Von.Location = new System.Drawing.Point(8, 11);
			Von.Size = new System.Drawing.Size(184, 23);
			Label Bis = new Label();
			Bis.Text = "bis";
			Bis.Location = new System.Drawing.Point(320, 11);
			Bis.Size = new System.Drawing.Size(40, 23);
			TextBoxVonVerwaltungsnummer.Location = new System.Drawing.Point(200, 8);
			TextBoxBisVerwaltungsnummer.Location = new System.Drawing.Point(360, 8);
			foreach(TextBoxKopfzeile t in new TextBoxKopfzeile[] { TextBoxVonVerwaltungsnummer, TextBoxBisVerwaltungsnummer })
			{
				t.MaxLength = 6;
				t.TextAlign = HorizontalAlignment.Center;
				t.AllowNewNumber = true;
			}
			ListViewMaterialscheine.Location = new System.Drawing.Point(8, 40);
			ListViewMaterialscheine.Size = new System.Drawing.Size(700, 380);
			ListViewMaterialscheine.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			Controls.AddRange(new Control[] { Von, TextBoxVonVerwaltungsnummer, Bis, TextBoxBisVerwaltungsnummer, ListViewMaterialscheine });

			AddMenuItem("Preise aktualisieren", new EventHandler(Aktualisieren_Click), Shortcut.F2);
		}

		public override void InitViewLists()
		{
			Kopfzeilen = _FirmenDaten.KopfzeileViewList(Kopfzeilenart.Materialschein);
			ListViewMaterialscheine.KopfzeileViewList = Kopfzeilen;
			TextBoxVonVerwaltungsnummer.KopfzeileViewList = Kopfzeilen;
			TextBoxBisVerwaltungsnummer.KopfzeileViewList = Kopfzeilen;
			int Von = 0, Bis = 0;
			foreach(KopfzeileItemView kziv in Kopfzeilen)
			{
				if(Von == 0 || kziv.Verwaltungsnummer < Von)
					Von = kziv.Verwaltungsnummer;
				if(kziv.Verwaltungsnummer > Bis)
					Bis = kziv.Verwaltungsnummer;
			}
			TextBoxVonVerwaltungsnummer.Verwaltungsnummer = Von;
			TextBoxBisVerwaltungsnummer.Verwaltungsnummer = Bis;
		}

		/// <summary> Updates the prices of the open notes in the range and says how many positions changed </summary>
		private void Aktualisieren_Click(object sender, EventArgs e)
		{
			ArrayList Auswahl = new ArrayList();
			int Von, Bis;
			if(int.TryParse(TextBoxVonVerwaltungsnummer.Text, out Von) && int.TryParse(TextBoxBisVerwaltungsnummer.Text, out Bis))
				foreach(KopfzeileItemView kziv in Kopfzeilen)
					if(kziv.Verwaltungsnummer >= Von && kziv.Verwaltungsnummer <= Bis)
						Auswahl.Add(kziv);
			if(Auswahl.Count == 0)
			{
				MessageBox.Show("Im Nummernbereich liegt kein offener Materialschein.", HeaderText);
				return;
			}
			int Geändert = 0;
			foreach(KopfzeileItemView kziv in Auswahl)
			{
				MaterialerfassungKopfzeile mk = new MaterialerfassungKopfzeile(_FirmenDaten);
				mk.Refresh(kziv, _FirmenDaten.Konstanten);
				Geändert += PreiseAktualisieren(mk);
				mk.Update();
			}
			Kopfzeilen.Refresh();
			ListViewMaterialscheine.KopfzeileViewList = Kopfzeilen;
			MessageBox.Show(Geändert + " Positionen geändert.", HeaderText);
		}

		/// <summary>
		/// Gives each article position the price and condition discount of a new position of its
		/// article for its quantity; the new position is only asked and taken out again. Returns
		/// the number of positions changed.
		/// </summary>
		private int PreiseAktualisieren(Kopfzeile kz)
		{
			int Geändert = 0;
			foreach(PositionszeileItem pzi in new ArrayList(kz.PositionszeileList))
			{
				if(pzi.Typ != PositionszeilenTyp.Artikelposition)
					continue;
				DAL.Artikel.Artikel a = new DAL.Artikel.Artikel(_FirmenDaten);
				a.Refresh(pzi.Artikel.ID);
				if(a.Empty)
					continue;
				PositionszeileItem Neu = kz.NewPositionszeile(a);
				Neu.Bestellmenge = pzi.Bestellmenge;
				double Preis = Neu.Preis, Konditionenrabatt = Neu.Konditionenrabatt;
				kz.PositionszeileList.Remove(Neu);
				Neu.Row.Delete();
				if(pzi.Preis == Preis && pzi.Konditionenrabatt == Konditionenrabatt)
					continue;
				pzi.Preis = Preis;
				pzi.Konditionenrabatt = Konditionenrabatt;
				Geändert++;
			}
			return Geändert;
		}
	}
}
