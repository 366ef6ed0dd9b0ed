/*
 * Shows stock movements as a list with twelve columns. The static column table ties each header to
 * a width, a sort key, an optional alignment, and the LagerbewegungItemView member the cell is
 * read from. The table is passed once to the base list view. The typed property only casts the
 * base class's DALItemViewList to and from LagerbewegungViewList. Assigning that property is how a
 * caller fills the view.
 */
using System.Windows.Forms;

using DAL.Common.Forms;

namespace DAL.Lagerbuchhaltung.Forms
{
	/// <summary>
	/// List of stock movements. A click on the header of Artikelnummer or Datum sorts by it; every
	/// other column sorts by Artikelnummer.
	/// </summary>
	public class LagerbewegungItemListView : DALItemListView
	{
		/// <summary>
		/// Static, so every instance shares one column table. Only two sort keys occur in it: Datum
		/// for its own column, and Artikelnummer for all other columns.
		/// </summary>
		static DALItemListViewColumn[] LagerbewegungItemListViewColumns = new DALItemListViewColumn[]
			{
				new DALItemListViewColumn("Artikelnummer", 90, LagerbewegungViewListSortColumns.Artikelnummer, HorizontalAlignment.Right, typeof(LagerbewegungItemView), "Artikelnummer"),
				new DALItemListViewColumn("Bezeichnung", 180, LagerbewegungViewListSortColumns.Artikelnummer, typeof(LagerbewegungItemView), "ArtikelBezeichnung"),
				new DALItemListViewColumn("Datum", 80, LagerbewegungViewListSortColumns.Datum, typeof(LagerbewegungItemView), "Datum"),
				new DALItemListViewColumn("Satzart", 100, LagerbewegungViewListSortColumns.Artikelnummer, typeof(LagerbewegungItemView), "Satzart"),
				new DALItemListViewColumn("Menge", 70, LagerbewegungViewListSortColumns.Artikelnummer, HorizontalAlignment.Right, typeof(LagerbewegungItemView), "Menge"),
				new DALItemListViewColumn("EK-Preis", 80, LagerbewegungViewListSortColumns.Artikelnummer, HorizontalAlignment.Right, typeof(LagerbewegungItemView), "EK_Preis"),
				new DALItemListViewColumn("EK-Faktor", 70, LagerbewegungViewListSortColumns.Artikelnummer, HorizontalAlignment.Right, typeof(LagerbewegungItemView), "EK_Faktor"),
				new DALItemListViewColumn("Nachschlag", 70, LagerbewegungViewListSortColumns.Artikelnummer, HorizontalAlignment.Right, typeof(LagerbewegungItemView), "Nachschlag"),
				new DALItemListViewColumn("Zuschlag", 70, LagerbewegungViewListSortColumns.Artikelnummer, HorizontalAlignment.Right, typeof(LagerbewegungItemView), "Zuschlag"),
				new DALItemListViewColumn("Konditionenrabatt", 70, LagerbewegungViewListSortColumns.Artikelnummer, HorizontalAlignment.Right, typeof(LagerbewegungItemView), "Konditionenrabatt"),
				new DALItemListViewColumn("Sonderrabatt", 70, LagerbewegungViewListSortColumns.Artikelnummer, HorizontalAlignment.Right, typeof(LagerbewegungItemView), "Sonderrabatt"),
				new DALItemListViewColumn("Auftragsnummer", 80, LagerbewegungViewListSortColumns.Artikelnummer, HorizontalAlignment.Right, typeof(LagerbewegungItemView), "Auftragsnummer")
			};

		/// <summary>
		/// The column layout is fixed at construction; there is nothing to set up afterwards.
		/// </summary>
		public LagerbewegungItemListView() : base(LagerbewegungItemListViewColumns)
		{
		}

		public LagerbewegungViewList LagerbewegungViewList
		{
			// The cast expects the base list to be a LagerbewegungViewList; any other list
			// assigned through the base property makes this getter throw InvalidCastException.
			get { return (LagerbewegungViewList)DALItemViewList; }
			set { DALItemViewList = value; }
		}
	}
}
