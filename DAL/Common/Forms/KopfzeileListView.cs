/*
 * Shows document headers in a sortable list view and lets a dialog pick one of them. The column
 * table ties each heading to a sort key and to a property of KopfzeileItemView. The typed
 * properties only cast or pass through the list, array list and selection of the base class, so
 * the base class holds all the state.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DAL.Auftrag;

namespace DAL.Common.Forms
{
	/// <summary>
	/// Document headers as a list: number, customer, name, dates, status and value.
	/// </summary>
	public class KopfzeileListView : DALItemListView
	{
		/// <summary>
		/// Each column gives its heading, width, sort key, optional alignment, and the item type
		/// and property the cell is read from. The order here is the order on screen; number,
		/// customer, date and value are right-aligned.
		/// </summary>
		private static readonly DALItemListViewColumn[] KopfzeileListViewColumns = {
			new DALItemListViewColumn("Nummer", 70, KopfzeileViewListSortColumns.Verwaltungsnummer, HorizontalAlignment.Right, typeof(KopfzeileItemView), "Verwaltungsnummer"),
			new DALItemListViewColumn("Kunde", 70, KopfzeileViewListSortColumns.Kundennummer, HorizontalAlignment.Right, typeof(KopfzeileItemView), "Kundennummer"),
			new DALItemListViewColumn("Zuname", 140, KopfzeileViewListSortColumns.Zuname, typeof(KopfzeileItemView), "Zuname"),
			new DALItemListViewColumn("Vorname", 100, KopfzeileViewListSortColumns.Vorname, typeof(KopfzeileItemView), "Vorname"),
			new DALItemListViewColumn("Datum", 80, KopfzeileViewListSortColumns.Auftragsdatum, HorizontalAlignment.Right, typeof(KopfzeileItemView), "Auftragsdatum"),
			new DALItemListViewColumn("Status", 140, KopfzeileViewListSortColumns.Status, typeof(KopfzeileItemView), "Status"),
			new DALItemListViewColumn("Wert", 80, KopfzeileViewListSortColumns.Auftragswert, HorizontalAlignment.Right, typeof(KopfzeileItemView), "Auftragswert") };

		public KopfzeileListView() : base(KopfzeileListViewColumns)
		{
		}

		public KopfzeileViewList KopfzeileViewList
		{
			// The direct cast throws if the base list holds another list type, so set the list
			// through this property.
			get { return (KopfzeileViewList)DALItemViewList; }
			set { DALItemViewList = value; }
		}

		public ArrayList KopfzeileViewArrayList
		{
			get { return DALItemViewArrayList; }
			set { DALItemViewArrayList = value; }
		}

		public KopfzeileItemView SelectedKopfzeileView
		{
			// Null whenever the selection is not a KopfzeileItemView.
			get { return SelectedDALItemView as KopfzeileItemView; }
		}
	}

	/// <summary>
	/// Shows document headers to pick from.
	/// </summary>
	public class KopfzeileSelectDialog : DALItemViewSelectDialog
	{
		/// <summary>
		/// The base dialog gets the list view type, not an instance.
		/// </summary>
		public KopfzeileSelectDialog() : base(typeof(KopfzeileListView))
		{
		}

		public ArrayList KopfzeileArrayList
		{
			// Write-only: the headers to pick from go straight into the dialog's list view.
			set { DALItemListView.DALItemViewArrayList = value; }
		}
	}
}
