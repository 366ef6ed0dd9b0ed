using System;
using System.Windows.Forms;
using DAL.Common;
using DAL.Firmendaten;

namespace DAL.Inventur.Forms
{
	/// <summary>
	/// The article stock screen (Inventur.Artikelbestand): the stock of the stock articles by
	/// store, goods group and place, the start of a stocktaking; one command takes it over as the
	/// stocktaking.
	/// </summary>
	public class ArtikelbestandControl : InventurControlBase
	{
		public ArtikelbestandControl(FirmenDaten fd) : base(fd, "Artikelbestand", new InventurItemListView())
		{
			AddMenuItem("Als Inventur übernehmen", new EventHandler(Übernehmen_Click), Shortcut.F2);
		}

		protected override DALItemViewList Lesen()
		{
			return new InventurViewList(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen);
		}

		private void Übernehmen_Click(object sender, EventArgs e)
		{
			if(Inventur.Vorhanden)
			{
				MessageBox.Show("Es gibt schon eine Inventur. Für eine neue bitte erst die alte löschen.", HeaderText);
				return;
			}
			Inventur.Übernehmen();
		}
	}
}
