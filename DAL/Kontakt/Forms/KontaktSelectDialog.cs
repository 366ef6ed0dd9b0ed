using System;
using System.Windows.Forms;
using DAL.Common.Forms;

namespace DAL.Kontakt.Forms
{
	/// <summary>
	/// The contacts as a list: number, matchcode, name and place.
	/// </summary>
	public class KontaktListView : DALItemListView
	{
		private static readonly DALItemListViewColumn[] KontaktListViewColumns = {
			new DALItemListViewColumn("Nummer", 70, KontaktViewListSortColumns.Nummer, HorizontalAlignment.Right, typeof(KontaktItemView), "Nummer"),
			new DALItemListViewColumn("MatchCode", 160, KontaktViewListSortColumns.Matchcode, typeof(KontaktItemView), "MatchCode"),
			new DALItemListViewColumn("Vorname", 100, KontaktViewListSortColumns.PersonVorname, typeof(KontaktItemView), "Vorname"),
			new DALItemListViewColumn("Zuname", 140, KontaktViewListSortColumns.PersonZuname, typeof(KontaktItemView), "Zuname"),
			new DALItemListViewColumn("PLZ", 60, KontaktViewListSortColumns.PLZ, typeof(KontaktItemView), "PLZ"),
			new DALItemListViewColumn("Ort", 120, KontaktViewListSortColumns.Ort, typeof(KontaktItemView), "Ort") };

		public KontaktListView() : base(KontaktListViewColumns)
		{
		}
	}

	/// <summary>
	/// Picks a contact from a list (the search of a contact box, F10).
	/// </summary>
	public class KontaktSelectDialog : DALItemViewSelectDialog
	{
		public KontaktSelectDialog() : base(typeof(KontaktListView))
		{
			Text = "Kontakt suchen";
		}

		public KontaktViewList KontaktViewList
		{
			get { return (KontaktViewList)DALItemListView.DALItemViewList; }
			set { DALItemListView.DALItemViewList = value; }
		}

		/// <summary> Selects the row with this index; -1 none </summary>
		public int SelectedRow
		{
			set { DALItemListView.SelectedItem = value; }
		}

		public KontaktItemView SelectedKontaktView
		{
			get { return DALItemListView.SelectedDALItemView as KontaktItemView; }
		}
	}
}
