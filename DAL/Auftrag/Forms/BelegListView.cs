/*
 * Defines a list view for Beleg items with four fixed columns. The columns are built once per type
 * and shared by every instance. The view list and the selection are exposed as Beleg-typed
 * wrappers over the base class's untyped members.
 */
using System.Windows.Forms;
using DAL;
using DAL.Common.Forms;
using DAL.Kontakt.Forms;

namespace DAL.Auftrag.Forms
{
	public class BelegListView : DALItemListView
	{
		/// <summary>
		/// Shared by all instances and filled once by the static constructor, before the first
		/// instance passes it to the base.
		/// </summary>
		private static DALItemListViewColumn[] BelegListViewColumns;
		static BelegListView()
		{
			// Each column pairs a header and pixel width with a sort key, an optional alignment,
			// the item type and the property name read for the cell. The Anschrift column gives no
			// alignment.
			BelegListViewColumns = new DALItemListViewColumn[]{
				 new DALItemListViewColumn("Verwaltungsnummer", 130, BelegViewListSortColumns.Verwaltungsnummer, HorizontalAlignment.Right, typeof(BelegItemView), "Verwaltungsnummer"),
				 new DALItemListViewColumn("Belegnummer", 100, BelegViewListSortColumns.Belegnummer, HorizontalAlignment.Right, typeof(BelegItemView), "Belegnummer"),
				 new DALItemListViewColumn("Belegdatum", 100, BelegViewListSortColumns.Belegdatum, HorizontalAlignment.Right, typeof(BelegItemView), "Belegdatum"),
				 new DALItemListViewColumn("Anschrift", 400, BelegViewListSortColumns.Anschrift, typeof(BelegItemView), "Anschrift"),
			};
		}

		public BelegListView() : base(BelegListViewColumns) {}

		public BelegViewList			BelegViewList
		{
			// A direct cast, so it throws InvalidCastException if the base holds a list of another
			// type; null passes through.
			get {return (BelegViewList) base.DALItemViewList;}
			set {base.DALItemViewList = value;}
		}

		public BelegItemView			SelectedBelegView
		{
			// Null when nothing is selected or the selection is not a BelegItemView.
			get {return base.SelectedDALItemView as BelegItemView;}
		}
	}
}
