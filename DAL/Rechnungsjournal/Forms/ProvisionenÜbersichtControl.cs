/*
 * Shows a company's commission entries in a list view that fills the control. InitializeComponent
 * builds the control, and InitViewLists then assigns the ProvisionViewList taken from the
 * FirmenDaten. The list view class below defines seven shared columns and typed wrappers over the
 * base list, the array list and the selection.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DAL;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Kontakt.Forms;

namespace DAL.Rechnungsjournal.Forms
{
	public class ProvisionenÜbersichtControl : DAL.Common.Forms.ControlBaseFirmenDaten
	{
		private ProvisionenItemListView ProvisionenItemListView;

		public ProvisionenÜbersichtControl() : base(null)
		{
			InitializeComponent();
		}

		public ProvisionenÜbersichtControl(FirmenDaten fd) : base(fd)
		{
			InitializeComponent();
		}

		public override void InitViewLists()
		{
			// Skips loading in the designer.
			if (DesignMode)
				return;

			// Reads a property on _FirmenDaten, which must be non-null here. The parameterless
			// constructor gives the base null.
			ProvisionenItemListView.ProvisionViewList = _FirmenDaten.ProvisionViewList;
		}

		/// <summary>
		/// Both constructors call this. It creates the one child list view and docks it to fill the
		/// control.
		/// </summary>
		private void InitializeComponent()
		{
			this.ProvisionenItemListView = new DAL.Rechnungsjournal.Forms.ProvisionenItemListView();
			this.SuspendLayout();
			// 
			// ProvisionenItemListView
			// 
			this.ProvisionenItemListView.BkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(225)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ProvisionenItemListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ProvisionenItemListView.ItemCount = 0;
			this.ProvisionenItemListView.Name = "ProvisionenItemListView";
			this.ProvisionenItemListView.ProvisionenItemViewArrayList = null;
			this.ProvisionenItemListView.ProvisionViewList = null;
			this.ProvisionenItemListView.SelectedItem = -1;
			this.ProvisionenItemListView.Size = new System.Drawing.Size(528, 128);
			this.ProvisionenItemListView.SortColumn = null;
			this.ProvisionenItemListView.TabIndex = 0;
			this.ProvisionenItemListView.Text = "ProvisionenItemListView";
			// 
			// ProvisionenÜbersichtControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.ProvisionenItemListView});
			this.HeaderText = "Übersicht Provisionen";
			this.Name = "ProvisionenÜbersichtControl";
			this.Size = new System.Drawing.Size(528, 128);
			this.ResumeLayout(false);

		}
	}

	public class ProvisionenItemListView : DALItemListView
	{
		private static DALItemListViewColumn[] ProvisionenItemListViewColumns;

		static ProvisionenItemListView()
		{
			// Each column binds a header and width to the ProvisionItemView property of the same
			// name. All but Währung are right-aligned.
			ProvisionenItemListViewColumns = new DALItemListViewColumn[]{
				 new DALItemListViewColumn("Vertreter" , 70 ,  ProvisionViewListSortColumns.Vertreter, HorizontalAlignment.Right, typeof(ProvisionItemView), "Vertreter"),
				 new DALItemListViewColumn("Kunde" , 75 ,  ProvisionViewListSortColumns.Vertreter, HorizontalAlignment.Right, typeof(ProvisionItemView), "Kunde"),
				 new DALItemListViewColumn("Rechnungsnummer" , 100 ,  ProvisionViewListSortColumns.Vertreter, HorizontalAlignment.Right, typeof(ProvisionItemView), "Rechnungsnummer"),
				 new DALItemListViewColumn("Rechnungsdatum" , 100 ,  ProvisionViewListSortColumns.Vertreter, HorizontalAlignment.Right, typeof(ProvisionItemView), "Rechnungsdatum"),
				 new DALItemListViewColumn("Provision", 100 ,  ProvisionViewListSortColumns.Vertreter, HorizontalAlignment.Right, typeof(ProvisionItemView), "Provision"),
				 new DALItemListViewColumn("Positionswert", 100 ,  ProvisionViewListSortColumns.Vertreter, HorizontalAlignment.Right, typeof(ProvisionItemView), "Positionswert"),
				 new DALItemListViewColumn("Währung", 75 ,  ProvisionViewListSortColumns.Vertreter, typeof(ProvisionItemView), "Währung"),
			};
		}

		public ProvisionenItemListView() : base(ProvisionenItemListViewColumns) {}

		public ProvisionViewList				ProvisionViewList
		{
			// A direct cast, so it throws if the base holds another list type.
			get {return (ProvisionViewList) base.DALItemViewList;}
			set {base.DALItemViewList = value;}
		}
		public ArrayList						ProvisionenItemViewArrayList
		{
			get {return base.DALItemViewArrayList;}
			set {base.DALItemViewArrayList = value;}
		}
		public ProvisionItemView				SelectedProvisionenItem
		{
			// Null when there is no selection or the selection is of another type.
			get {return base.SelectedDALItemView as ProvisionItemView;}
		}
	}
}
