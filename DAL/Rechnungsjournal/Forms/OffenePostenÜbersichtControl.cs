/*
 * Shows the open items of one company in a list view that fills the control. InitializeComponent
 * builds the control, and InitViewLists later asks the FirmenDaten for the view list and hands it
 * to that view. The list view class defines fourteen columns shared by all instances. It also
 * offers typed wrappers over the base list, the array list and the selection.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DAL;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Kontakt;

namespace DAL.Rechnungsjournal.Forms
{
	public class OffenePostenÜbersichtControl : DAL.Common.Forms.ControlBaseFirmenDaten
	{
		private OffenePostenItemListView OffenePostenItemListView;

		public OffenePostenÜbersichtControl() : base(null)
		{
			InitializeComponent();
		}

		public OffenePostenÜbersichtControl(FirmenDaten fd) : base(fd)
		{
			InitializeComponent();
		}

		public override void InitViewLists()
		{
			// Returns early in the designer, so no data is loaded at design time.
			if (DesignMode)
				return;

			// Needs a non-null _FirmenDaten, but the parameterless constructor passes null to the
			// base. The arguments are true and KontaktItemView.AlleAdressen.
			OffenePostenItemListView.OffenePostenViewList = _FirmenDaten.OffenePostenViewList(true, KontaktItemView.AlleAdressen);
		}

		/// <summary>
		/// Both constructors call this. It creates the single child list view, docks it to fill the
		/// control and sets the header text, with layout suspended while properties are set.
		/// </summary>
		private void InitializeComponent()
		{
			this.OffenePostenItemListView = new DAL.Rechnungsjournal.Forms.OffenePostenItemListView();
			this.SuspendLayout();
			// 
			// OffenePostenItemListView
			// 
			this.OffenePostenItemListView.BkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(225)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.OffenePostenItemListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.OffenePostenItemListView.ItemCount = 0;
			this.OffenePostenItemListView.OffenePostenViewArrayList = null;
			this.OffenePostenItemListView.OffenePostenViewList = null;
			this.OffenePostenItemListView.Name = "KundenKontoItemListView";
			this.OffenePostenItemListView.SelectedItem = -1;
			this.OffenePostenItemListView.Size = new System.Drawing.Size(528, 128);
			this.OffenePostenItemListView.SortColumn = null;
			this.OffenePostenItemListView.TabIndex = 0;
			this.OffenePostenItemListView.Text = "KundenKontoItemListView";
			// 
			// OffenePostenÜbersichtControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.OffenePostenItemListView});
			this.HeaderText = "Übersicht OffenePosten";
			this.Name = "OffenePostenÜbersichtControl";
			this.Size = new System.Drawing.Size(528, 128);
			this.ResumeLayout(false);

		}
	}

	public class OffenePostenItemListView : DALItemListView
	{
		/// <summary>
		/// Built once by the static constructor and passed to the base by every instance.
		/// </summary>
		private static DALItemListViewColumn[] OffenePostenItemListViewColumns;

		static OffenePostenItemListView()
		{
			// Each entry gives the header, width, sort key, optional alignment, item type and the
			// bound property name. For example, the Belegdatum header reads Beleg_Datum and
			// Belegnummer reads Beleg_Nummer.
			OffenePostenItemListViewColumns = new DALItemListViewColumn[]{
				 new DALItemListViewColumn("Konto", 50, OffenePostenViewListSortColumns.Konto, HorizontalAlignment.Right, typeof(OffenePostenItemView), "Konto"),
				 new DALItemListViewColumn("Belegdatum", 85, OffenePostenViewListSortColumns.Konto, typeof(OffenePostenItemView), "Beleg_Datum"),
				 new DALItemListViewColumn("Belegnummer", 50, OffenePostenViewListSortColumns.Konto, HorizontalAlignment.Right, typeof(OffenePostenItemView), "Beleg_Nummer"),
				 new DALItemListViewColumn("Auftragsart", 75, OffenePostenViewListSortColumns.Konto, typeof(OffenePostenItemView), "Auftragsart"),
				 new DALItemListViewColumn("Text", 200, OffenePostenViewListSortColumns.Konto, typeof(OffenePostenItemView), "Text"),
				 new DALItemListViewColumn("Währung", 75, OffenePostenViewListSortColumns.Konto, typeof(OffenePostenItemView), "Währung"),
				 new DALItemListViewColumn("Auftragswert", 100, OffenePostenViewListSortColumns.Konto, HorizontalAlignment.Right, typeof(OffenePostenItemView), "Auftragswert"),
				 new DALItemListViewColumn("Kurs", 100, OffenePostenViewListSortColumns.Konto, HorizontalAlignment.Right, typeof(OffenePostenItemView), "Kurs"),
				 new DALItemListViewColumn("Soll", 100, OffenePostenViewListSortColumns.Konto, HorizontalAlignment.Right, typeof(OffenePostenItemView), "Soll"),
				 new DALItemListViewColumn("Haben", 100, OffenePostenViewListSortColumns.Konto, HorizontalAlignment.Right, typeof(OffenePostenItemView), "Haben"),
				 new DALItemListViewColumn("Bezahlt", 100, OffenePostenViewListSortColumns.Konto, typeof(OffenePostenItemView), "Bezahlt"),
				 new DALItemListViewColumn("Zahlung", 100, OffenePostenViewListSortColumns.Konto, HorizontalAlignment.Right, typeof(OffenePostenItemView), "Zahlung"),
				 new DALItemListViewColumn("Mahnzahl", 100, OffenePostenViewListSortColumns.Konto, HorizontalAlignment.Right, typeof(OffenePostenItemView), "Mahnzahl"),
				 new DALItemListViewColumn("Fällig", 100, OffenePostenViewListSortColumns.Konto, typeof(OffenePostenItemView), "Fällig"),
			};
		}

		public OffenePostenItemListView() : base(OffenePostenItemListViewColumns) {}

		public OffenePostenViewList				OffenePostenViewList
		{
			// A direct cast, so it throws if the base holds another list type; null passes
			// through.
			get {return (OffenePostenViewList) base.DALItemViewList;}
			set {base.DALItemViewList = value;}
		}
		/// <summary>
		/// Passes the base array list through unchanged, which lets the generated setup code assign
		/// null.
		/// </summary>
		public ArrayList						OffenePostenViewArrayList
		{
			get {return base.DALItemViewArrayList;}
			set {base.DALItemViewArrayList = value;}
		}
		public OffenePostenItemView				SelectedOffenePostenItem
		{
			// Null when nothing is selected or the selection is not an OffenePostenItemView.
			get {return base.SelectedDALItemView as OffenePostenItemView;}
		}
	}
}
