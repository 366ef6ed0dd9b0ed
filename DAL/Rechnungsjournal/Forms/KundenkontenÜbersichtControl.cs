/*
 * Shows every booked line of all customer accounts in one list that fills the control.
 * InitViewLists hands the list view the KundenKontoViewList held by _FirmenDaten and then sets the
 * account as the sort column. The list view's columns are built once, in its static constructor,
 * and every instance shares them. Each column is tied to a KundenKontoItemView member and carries
 * Konto as its sort column.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Rechnungsjournal.Forms
{
	/// <summary>
	/// The customer accounts overview (Übersicht.Kundenkonten): the invoices and payments booked
	/// on every customer account, sorted by account.
	/// </summary>
	public class KundenkontenÜbersichtControl : ControlBaseFirmenDaten
	{
		private KundenKontoItemListView KundenKontoItemListView;

		public KundenkontenÜbersichtControl(FirmenDaten fd) : base(fd)
		{
			InitializeComponent();
		}

		/// <summary> Reads the account lines anew, sorted by account </summary>
		public override void InitViewLists()
		{
			// The list comes from the company data each time, so a new call shows whatever
			// _FirmenDaten holds at that moment.
			KundenKontoItemListView.KundenKontoViewList = _FirmenDaten.KundenKontoViewList;
			KundenKontoItemListView.SortColumn = KundenKontoViewListSortColumns.Konto;
		}

		private void InitializeComponent()
		{
			this.KundenKontoItemListView = new DAL.Rechnungsjournal.Forms.KundenKontoItemListView();
			this.SuspendLayout();
			// 
			// KundenKontoItemListView
			// 
			this.KundenKontoItemListView.BkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(225)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.KundenKontoItemListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.KundenKontoItemListView.Name = "KundenKontoItemListView";
			this.KundenKontoItemListView.Size = new System.Drawing.Size(528, 128);
			this.KundenKontoItemListView.TabIndex = 0;
			// 
			// KundenkontenÜbersichtControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.KundenKontoItemListView});
			this.HeaderText = "Übersicht Kundenkonten";
			this.Name = "KundenkontenÜbersichtControl";
			this.Size = new System.Drawing.Size(528, 128);
			this.ResumeLayout(false);

		}
	}

	/// <summary>
	/// List view of KundenKontoItemView rows; a click on any column header sorts by account.
	/// </summary>
	public class KundenKontoItemListView : DALItemListView
	{
		private static DALItemListViewColumn[] KundenKontoItemListViewColumns;

		static KundenKontoItemListView()
		{
			// Each column gets its header, width, sort column, an optional alignment and a
			// KundenKontoItemView member, such as "Beleg_Datum" under "Belegdatum".
			KundenKontoItemListViewColumns = new DALItemListViewColumn[]{
				 new DALItemListViewColumn("Konto", 60, KundenKontoViewListSortColumns.Konto, HorizontalAlignment.Right, typeof(KundenKontoItemView), "Konto"),
				 new DALItemListViewColumn("Belegdatum", 85, KundenKontoViewListSortColumns.Konto, typeof(KundenKontoItemView), "Beleg_Datum"),
				 new DALItemListViewColumn("Belegnummer", 95, KundenKontoViewListSortColumns.Konto, HorizontalAlignment.Right, typeof(KundenKontoItemView), "Beleg_Nummer"),
				 new DALItemListViewColumn("Text", 200, KundenKontoViewListSortColumns.Konto, typeof(KundenKontoItemView), "Text"),
				 new DALItemListViewColumn("Soll", 100, KundenKontoViewListSortColumns.Konto, HorizontalAlignment.Right, typeof(KundenKontoItemView), "Soll"),
				 new DALItemListViewColumn("Haben", 100, KundenKontoViewListSortColumns.Konto, HorizontalAlignment.Right, typeof(KundenKontoItemView), "Haben"),
			};
		}

		/// <summary>
		/// The static constructor has run before any instance is built, so the shared column array
		/// is always filled here.
		/// </summary>
		public KundenKontoItemListView() : base(KundenKontoItemListViewColumns) {}

		public KundenKontoViewList				KundenKontoViewList
		{
			// The explicit cast throws InvalidCastException if the base holds a list of another
			// type.
			get {return (KundenKontoViewList) base.DALItemViewList;}
			set {base.DALItemViewList = value;}
		}
		public ArrayList						KundenKontoViewArrayList
		{
			get {return base.DALItemViewArrayList;}
			set {base.DALItemViewArrayList = value;}
		}
		public KundenKontoItemView				SelectedKundenKontoItem
		{
			// Null when nothing is selected or when the selection is not a KundenKontoItemView.
			get {return base.SelectedDALItemView as KundenKontoItemView;}
		}
	}
}
