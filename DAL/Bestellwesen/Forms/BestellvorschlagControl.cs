using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using DAL.Artikel;
using DAL.Auftrag;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Kontakt;

namespace DAL.Bestellwesen.Forms
{
	/// <summary>
	/// The order proposal screen (Bestellwesen.Bestellvorschlag): the stock articles whose stock
	/// is below their Mindestbestellmenge, with the quantity that fills it up, less what is open on
	/// purchase orders, and the supplier of the latest purchase price. One command makes a
	/// purchase order of them per supplier.
	/// </summary>
	public class BestellvorschlagControl : ControlBaseFirmenDaten
	{
		private readonly ListView Liste = new ListView();
		/// <summary> The articles of the proposal, as Artikel, with their quantities to order </summary>
		private readonly ArrayList _Artikel = new ArrayList();
		private readonly ArrayList _Mengen = new ArrayList();

		public BestellvorschlagControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Bestellvorschlag";
			Liste.View = View.Details;
			Liste.FullRowSelect = true;
			string[] Spalten = { "Artikelnummer", "Bezeichnung", "Bestand", "Mindestbestellmenge", "Bestellt", "Bestellmenge", "Lieferant", "EK-Preis" };
			int[] Breiten = { 85, 140, 60, 125, 60, 90, 140, 60 };
			for(int i = 0; i < Spalten.Length; i++)
				Liste.Columns.Add(Spalten[i], Breiten[i], HorizontalAlignment.Left);
			Liste.Location = new System.Drawing.Point(8, 8);
			Liste.Size = new System.Drawing.Size(765, 480);
			Liste.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			Controls.Add(Liste);

			AddMenuItem("Bestellungen erstellen", new EventHandler(BestellungenErstellen_Click), Shortcut.F2);
		}

		/// <summary> Works the proposal out again </summary>
		public override void InitViewLists()
		{
			_Artikel.Clear();
			_Mengen.Clear();
			Liste.Items.Clear();
			DataAdapterBase da = new DataAdapterBase(_FirmenDaten.Database.ServerConnection);
			da.SelectCommand.CommandText = _FirmenDaten.Tabellennamen.ReplaceTablenames("SELECT ID FROM $ARTIKEL$ WHERE Lagerartikel AND Mindestbestellmenge > 0 ORDER BY Artikelnummer");
			foreach(DataRow dr in da.Fill(new DataTable()).Rows)
			{
				Artikel.Artikel a = new Artikel.Artikel(_FirmenDaten);
				a.Refresh((Guid)dr["ID"]);
				ArtikelItem ai = (ArtikelItem)a;
				double Bestellt = 0;
				foreach(DataRow Position in a.OffenePositionen(Kopfzeilenart.Bestellung).Rows)
					Bestellt += (double)Position["Menge"];
				double Menge = ai.Mindestbestellmenge - a.Bestand - Bestellt;
				if(Menge <= 0)
					continue;
				_Artikel.Add(a);
				_Mengen.Add(Menge);
				EinkaufspreisItem ep = a.AktuellerEinkaufspreis;
				ListViewItem lvi = new ListViewItem(ArtikelnummerConverter.ToView(ai.Artikelnummer));
				lvi.SubItems.Add(ai.Bezeichnung);
				lvi.SubItems.Add(a.Bestand.ToString("N2"));
				lvi.SubItems.Add(ai.Mindestbestellmenge.ToString());
				lvi.SubItems.Add(Bestellt.ToString("N2"));
				lvi.SubItems.Add(Menge.ToString("N2"));
				lvi.SubItems.Add(ep == null ? "" : ep.Lieferant.Nummer + " " + ep.Lieferant.MatchCode);
				lvi.SubItems.Add(ep == null ? "" : ep.Einkaufspreis.ToString("0.00"));
				Liste.Items.Add(lvi);
			}
		}

		/// <summary>
		/// A purchase order per supplier, a position per article of the proposal at its purchase
		/// price; articles without a purchase price from a supplier are named and left out.
		/// </summary>
		private void BestellungenErstellen_Click(object sender, EventArgs e)
		{
			if(_Artikel.Count == 0)
			{
				MessageBox.Show("Kein Lagerartikel liegt unter seiner Mindestbestellmenge.", HeaderText);
				return;
			}
			Hashtable Bestellungen = new Hashtable();
			ArrayList Reihenfolge = new ArrayList();
			string OhneLieferant = "";
			for(int i = 0; i < _Artikel.Count; i++)
			{
				Artikel.Artikel a = (Artikel.Artikel)_Artikel[i];
				EinkaufspreisItem ep = a.AktuellerEinkaufspreis;
				if(ep == null || ep.Lieferant == KontaktItemView.KeineAdresse)
				{
					OhneLieferant += "\n" + ArtikelnummerConverter.ToView(((ArtikelItem)a).Artikelnummer) + " " + ((ArtikelItem)a).Bezeichnung;
					continue;
				}
				BestellKopfzeile be = (BestellKopfzeile)Bestellungen[ep.Lieferant.ID];
				if(be == null)
				{
					Kontakt.Kontakt Lieferant = new Kontakt.Kontakt(_FirmenDaten);
					Lieferant.Refresh(ep.Lieferant.ID);
					be = new BestellKopfzeile(_FirmenDaten);
					be.New(Lieferant);
					Bestellungen[ep.Lieferant.ID] = be;
					Reihenfolge.Add(be);
				}
				be.NewPositionszeile(a).Bestellmenge = (double)_Mengen[i];
			}
			foreach(BestellKopfzeile be in Reihenfolge)
				be.Update();
			InitViewLists();
			if(OhneLieferant != "")
				MessageBox.Show("Ohne Einkaufspreis, also ohne Lieferanten, nicht bestellt:" + OhneLieferant, HeaderText);
		}
	}
}
