/*
 * Selection dialog whose base creates a BelegListView from the given type; this class forwards the
 * list and the selection to that view.
 */
using DAL.Common.Forms;

namespace DAL.Auftrag.Forms
{
	public class BelegSelectDialog : DALItemViewSelectDialog
	{
		public BelegSelectDialog() : base(typeof(BelegListView)) {}

		public BelegViewList				BelegViewList
		{
			get {return ((BelegListView) DALItemListView).BelegViewList;}
			set {((BelegListView) DALItemListView).BelegViewList = value;}
		}
		public BelegItemView				SelectedBelegView
		{
			get {return ((BelegListView) DALItemListView).SelectedBelegView;}
		}
	}
}
