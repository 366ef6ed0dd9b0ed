/*
 * Hosts an invoice journal list view that fills the control, with a header text set on the base.
 * Both constructors build the same layout and differ only in the company data handed to the base,
 * which InitViewLists later reads to fill the list.
 */
using System;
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
	public class RechnungsjournalÜbersichtControl : DAL.Common.Forms.ControlBaseFirmenDaten
	{
		private RechnungsjournalItemListView RechnungsjournalItemListView;
		/// <summary>
		/// Passes null company data to the base.
		/// </summary>
		public RechnungsjournalÜbersichtControl() : base(null)
		{
			InitializeComponent();
		}

		public RechnungsjournalÜbersichtControl(FirmenDaten fd) : base(fd)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Skipped in design mode. At run time the invoice journal is fetched anew on each call and
		/// replaces the bound list.
		/// </summary>
		public override void InitViewLists()
		{
			if (DesignMode)
				return;

			RechnungsjournalItemListView.RechnungsjournalViewList = _FirmenDaten.RechnungsjournalViewList();
		}

		private void InitializeComponent()
		{
			this.RechnungsjournalItemListView = new DAL.Rechnungsjournal.Forms.RechnungsjournalItemListView();
			this.SuspendLayout();
			// 
			// RechnungsjournalItemListView
			// 
			this.RechnungsjournalItemListView.BkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(225)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.RechnungsjournalItemListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RechnungsjournalItemListView.ItemCount = 0;
			this.RechnungsjournalItemListView.Name = "RechnungsjournalItemListView";
			this.RechnungsjournalItemListView.RechnungsjournalItemViewArrayList = null;
			this.RechnungsjournalItemListView.RechnungsjournalViewList = null;
			this.RechnungsjournalItemListView.SelectedItem = -1;
			this.RechnungsjournalItemListView.Size = new System.Drawing.Size(528, 128);
			this.RechnungsjournalItemListView.SortColumn = null;
			this.RechnungsjournalItemListView.TabIndex = 0;
			this.RechnungsjournalItemListView.Text = "rechnungsjournalItemListView1";
			// 
			// RechnungsjournalÜbersichtControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																			  this.RechnungsjournalItemListView});
			this.HeaderText = "Übersicht Rechnungsjournal";
			this.Name = "RechnungsjournalÜbersichtControl";
			this.Size = new System.Drawing.Size(528, 128);
			this.ResumeLayout(false);

		}
	}
}
