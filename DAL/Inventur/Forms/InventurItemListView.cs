/*
 * Shows inventory rows in the shared item list view. A static constructor builds one six-column
 * layout that every instance shares, the constructor passes it to the base class, and two
 * properties give typed access to the base's bound list and selection.
 */
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Stammdaten;

namespace DAL.Inventur.Forms
{
    public class InventurItemListView : DALItemListView
    {
        private static DALItemListViewColumn[] InventurItemListViewColumns;

        static InventurItemListView()
        {
            // Each column is built with KeinSort, so none is set up for sorting. Columns 2 and 4
            // use the overload without an alignment argument.
            InventurItemListViewColumns = new DALItemListViewColumn[6];
            InventurItemListViewColumns[0] = new DALItemListViewColumn("Lager", 50, InventurViewListSortColumns.KeinSort, HorizontalAlignment.Right, typeof(InventurItemView), "Lager");
            InventurItemListViewColumns[1] = new DALItemListViewColumn("Warengruppe", 85, InventurViewListSortColumns.KeinSort, HorizontalAlignment.Right, typeof(InventurItemView), "Warengruppe");
            InventurItemListViewColumns[2] = new DALItemListViewColumn("Lagerplatz", 50, InventurViewListSortColumns.KeinSort, typeof(InventurItemView), "Lagerplatz");
            InventurItemListViewColumns[3] = new DALItemListViewColumn("Artikel", 75, InventurViewListSortColumns.KeinSort, HorizontalAlignment.Right, typeof(InventurItemView), "Artikelnummer");
            InventurItemListViewColumns[4] = new DALItemListViewColumn("Bezeichnung", 200, InventurViewListSortColumns.KeinSort, typeof(InventurItemView), "Bezeichnung");
            InventurItemListViewColumns[5] = new DALItemListViewColumn("Bestand", 75, InventurViewListSortColumns.KeinSort, HorizontalAlignment.Right, typeof(InventurItemView), "Bestand");
        }

        public InventurItemListView() : base(InventurItemListViewColumns)
        {
        }

        public InventurViewList InventurViewList
        {
            // A hard cast, so it throws if the base holds a list of another type.
            get { return (InventurViewList)DALItemViewList; }
            set { DALItemViewList = value; }
        }

        public InventurItemView SelectedInventurItem
        {
            // The as cast returns null when nothing is selected or the selection is not an
            // InventurItemView.
            get { return SelectedDALItemView as InventurItemView; }
        }
    }
}
