using System;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Lagerbuchhaltung.DBAL;

namespace DAL.Lagerbuchhaltung.Forms
{
	/// <summary>
	/// The stock movements overview (Übersicht.Lagerbewegungen): the movements of all articles,
	/// sorted by article or by date as the column header clicked last says, by article at first.
	/// </summary>
	public class LagerbewegungenÜbersichtControl : ControlBaseFirmenDaten
	{
		private LagerbewegungItemListView LagerbewegungItemListView;

		public LagerbewegungenÜbersichtControl(FirmenDaten fd) : base(fd)
		{
			InitializeComponent();
		}

		/// <summary> Reads the movements anew in the order chosen </summary>
		public override void InitViewLists()
		{
			object Sortierung = LagerbewegungItemListView.SortColumn == null ? LagerbewegungViewListSortColumns.Artikelnummer : LagerbewegungItemListView.SortColumn;
			LagerbewegungItemListView.LagerbewegungViewList = new LagerbewegungViewList(new LagerbewegungViewDataAdapter(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, Guid.Empty));
			LagerbewegungItemListView.SortColumn = Sortierung;
		}

		private void InitializeComponent()
		{
			this.LagerbewegungItemListView = new DAL.Lagerbuchhaltung.Forms.LagerbewegungItemListView();
			this.SuspendLayout();
			// 
			// LagerbewegungItemListView
			// 
			this.LagerbewegungItemListView.BkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(225)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.LagerbewegungItemListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LagerbewegungItemListView.Name = "LagerbewegungItemListView";
			this.LagerbewegungItemListView.Size = new System.Drawing.Size(528, 128);
			this.LagerbewegungItemListView.TabIndex = 0;
			// 
			// LagerbewegungenÜbersichtControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																			  this.LagerbewegungItemListView});
			this.HeaderText = "Übersicht Lagerbewegungen";
			this.Name = "LagerbewegungenÜbersichtControl";
			this.Size = new System.Drawing.Size(528, 128);
			this.ResumeLayout(false);

		}
	}
}
