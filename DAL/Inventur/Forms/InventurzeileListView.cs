using System;
using System.Windows.Forms;
using DAL.Common.Forms;

namespace DAL.Inventur.Forms
{
	/// <summary>
	/// The rows of the stocktaking: where the article is kept, its stock and cost price as taken
	/// over, the quantity counted, the difference, the write-down and the value. A click on a
	/// column header sorts by it; the columns without a sort of their own keep the order of store,
	/// goods group and place.
	/// </summary>
	public class InventurzeileListView : DALItemListView
	{
		private static readonly DALItemListViewColumn[] Spalten = {
			new DALItemListViewColumn("Lager", 50, InventurViewListSortColumns.KeinSort, HorizontalAlignment.Right, typeof(InventurzeileItemView), "Lager"),
			new DALItemListViewColumn("Warengruppe", 85, InventurViewListSortColumns.Warengruppe, HorizontalAlignment.Right, typeof(InventurzeileItemView), "Warengruppe"),
			new DALItemListViewColumn("Lagerplatz", 70, InventurViewListSortColumns.Lagerplatz, typeof(InventurzeileItemView), "Lagerplatz"),
			new DALItemListViewColumn("Artikel", 75, InventurViewListSortColumns.Artikelnummer, HorizontalAlignment.Right, typeof(InventurzeileItemView), "Artikelnummer"),
			new DALItemListViewColumn("Bezeichnung", 140, InventurViewListSortColumns.Bezeichnung, typeof(InventurzeileItemView), "Bezeichnung"),
			new DALItemListViewColumn("Bestand", 70, InventurViewListSortColumns.KeinSort, HorizontalAlignment.Right, typeof(InventurzeileItemView), "Bestand"),
			new DALItemListViewColumn("Einstandspreis", 90, InventurViewListSortColumns.KeinSort, HorizontalAlignment.Right, typeof(InventurzeileItemView), "Einstandspreis"),
			new DALItemListViewColumn("Gezählt", 70, InventurViewListSortColumns.KeinSort, HorizontalAlignment.Right, typeof(InventurzeileItemView), "Zählmenge"),
			new DALItemListViewColumn("Differenz", 70, InventurViewListSortColumns.Differenz, HorizontalAlignment.Right, typeof(InventurzeileItemView), "Differenz"),
			new DALItemListViewColumn("Abwertung %", 80, InventurViewListSortColumns.KeinSort, HorizontalAlignment.Right, typeof(InventurzeileItemView), "Abwertung"),
			new DALItemListViewColumn("Wert", 80, InventurViewListSortColumns.Wert, HorizontalAlignment.Right, typeof(InventurzeileItemView), "Inventurwert") };

		public InventurzeileListView() : base(Spalten)
		{
		}
	}
}
