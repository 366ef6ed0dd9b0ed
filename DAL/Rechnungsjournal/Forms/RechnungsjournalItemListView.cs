/*
 * Shows invoice journal items as a list view whose column table maps each header to a
 * RechnungsjournalItemView member and a sort column. The class passes that table to
 * DALItemListView and otherwise only wraps the base's list, array list and selection in typed
 * properties. Reads of RechnungsjournalViewList use a direct cast, and
 * SelectedRechnungsjournalItem uses an "as" cast.
 */
using System.Collections; 
using System.Windows.Forms;

using DAL.Common.Forms;

namespace DAL.Rechnungsjournal.Forms
{
	/// <summary>
	/// The class adds no behaviour beyond the column table and the typed accessors over the base
	/// members.
	/// </summary>
	public class RechnungsjournalItemListView : DALItemListView
	{
		/// <summary>
		/// The third argument is the column used when sorting by that header. Only Kundennummer,
		/// Rechnungsnummer and Rechnungsdatum have a matching sort column; every other column sorts
		/// by Kundennummer. The last argument names the RechnungsjournalItemView member shown in
		/// that column.
		/// </summary>
		static DALItemListViewColumn[] RechnungsjournalItemListViewColumns = new DALItemListViewColumn[]
			{
				new DALItemListViewColumn("Kundennummer", 75, RechnungsjournalViewListSortColumns.Kundennummer, HorizontalAlignment.Right, typeof(RechnungsjournalItemView), "Kundennummer"),
				new DALItemListViewColumn("Rechnungsnummer", 75, RechnungsjournalViewListSortColumns.Rechnungsnummer, HorizontalAlignment.Right, typeof(RechnungsjournalItemView), "Rechnungsnummer"),
                new DALItemListViewColumn("Rechnungsart", 75, RechnungsjournalViewListSortColumns.Kundennummer, typeof(RechnungsjournalItemView), "Rechnungsart"),
				new DALItemListViewColumn("Zuname", 100, RechnungsjournalViewListSortColumns.Kundennummer, typeof(RechnungsjournalItemView), "Zuname"),
				new DALItemListViewColumn("Vorname", 100, RechnungsjournalViewListSortColumns.Kundennummer, typeof(RechnungsjournalItemView), "Vorname"),
				new DALItemListViewColumn("Rechnungsdatum", 100, RechnungsjournalViewListSortColumns.Rechnungsdatum, typeof(RechnungsjournalItemView), "Rechnungsdatum"),
                new DALItemListViewColumn("Währung", 50, RechnungsjournalViewListSortColumns.Kundennummer, typeof(RechnungsjournalItemView), "Währung"),
                new DALItemListViewColumn("Bruttowert", 100, RechnungsjournalViewListSortColumns.Kundennummer, HorizontalAlignment.Right, typeof(RechnungsjournalItemView), "Bruttowert"),
                new DALItemListViewColumn("USTBetrag", 100, RechnungsjournalViewListSortColumns.Kundennummer, HorizontalAlignment.Right, typeof(RechnungsjournalItemView), "USTBetrag"),
                new DALItemListViewColumn("BezahltAm", 100, RechnungsjournalViewListSortColumns.Kundennummer, typeof(RechnungsjournalItemView), "BezahltAm")
			};

		/// <summary>
		/// Every instance hands the same static column array to the base, so all instances share
		/// one set of column definitions.
		/// </summary>
		public RechnungsjournalItemListView() : base( RechnungsjournalItemListViewColumns )
		{
		}

		/// <summary>
		/// The direct cast throws InvalidCastException if the base holds a list of another type,
		/// and a null list comes back as null.
		/// </summary>
		public RechnungsjournalViewList RechnungsjournalViewList
		{
			get
			{
				return (RechnungsjournalViewList)DALItemViewList;	
			}
			set
			{
				DALItemViewList = value;
			}
		}

		/// <summary>
		/// This passes the base's untyped ArrayList straight through, and the element types are not
		/// checked here.
		/// </summary>
		public ArrayList RechnungsjournalItemViewArrayList
		{
			get
			{
				return DALItemViewArrayList;
			}
			set
			{
				DALItemViewArrayList = value;
			}
		}

		/// <summary>
		/// The "as" cast yields null when the base's selection is null or is not a
		/// RechnungsjournalItemView, so callers must check for null.
		/// </summary>
		public RechnungsjournalItemView SelectedRechnungsjournalItem
		{
			get
			{
				return SelectedDALItemView as RechnungsjournalItemView;
			}
		}

	}
}
