/*
 * Shows activities in a list whose columns come from a static table, each bound to a property of
 * AktivitätItemView. Two typed properties wrap the base list and its selection.
 */
using System;
using System.Windows.Forms;
using DAL.Common.Forms;

namespace DAL.Aktivität.Forms
{
	/// <summary>
	/// Activities as a list: date, the contact's number and matchcode, the user, the text.
	/// </summary>
	public class AktivitätListView : DALItemListView
	{
		/// <summary>
		/// Each column gives its header, its width in pixels, its alignment (right for the date and
		/// the number) and the AktivitätItemView property it reads.
		/// </summary>
		private static readonly DALItemListViewColumn[] AktivitätListViewColumns = {
			new DALItemListViewColumn("Datum", 80, null, HorizontalAlignment.Right, typeof(AktivitätItemView), "Datum"),
			new DALItemListViewColumn("Nummer", 70, null, HorizontalAlignment.Right, typeof(AktivitätItemView), "Kontaktnummer"),
			new DALItemListViewColumn("Kontakt", 140, null, typeof(AktivitätItemView), "KontaktMatchcode"),
			new DALItemListViewColumn("Benutzer", 100, null, typeof(AktivitätItemView), "BenutzerMatchcode"),
			new DALItemListViewColumn("Text", 300, null, typeof(AktivitätItemView), "Text") };

		public AktivitätListView() : base(AktivitätListViewColumns)
		{
		}

		public AktivitätViewList AktivitätViewList
		{
			// The cast throws if the base list was given another list type.
			get { return (AktivitätViewList)DALItemViewList; }
			set { DALItemViewList = value; }
		}

		public AktivitätItemView SelectedAktivitätView
		{
			// The as-cast returns null when nothing is selected or the selection is of another
			// type.
			get { return SelectedDALItemView as AktivitätItemView; }
		}
	}
}
