using System;
using System.Drawing;
using System.Windows.Forms;

namespace DAL.Common.Forms
{
	/// <summary>
	/// A dialog that lets the user pick one row of a list view of the given type; OK or a double
	/// click takes the selected row.
	/// </summary>
	public class DALItemViewSelectDialog : Form
	{
		private readonly DALItemListView _DALItemListView;

		public DALItemViewSelectDialog(Type ListViewType)
		{
			_DALItemListView = (DALItemListView)Activator.CreateInstance(ListViewType);
			_DALItemListView.Dock = DockStyle.Fill;
			_DALItemListView.DALItemDblClick += new EventHandler(OK_Click);
			Panel Leiste = new Panel();
			Leiste.Dock = DockStyle.Bottom;
			Leiste.Height = 36;
			Button ok = new Button();
			ok.Text = "OK";
			ok.Location = new Point(8, 6);
			ok.Click += new EventHandler(OK_Click);
			Button abbrechen = new Button();
			abbrechen.Text = "Abbrechen";
			abbrechen.DialogResult = DialogResult.Cancel;
			abbrechen.Location = new Point(90, 6);
			Leiste.Controls.Add(ok);
			Leiste.Controls.Add(abbrechen);
			Controls.Add(_DALItemListView);
			Controls.Add(Leiste);
			AcceptButton = ok;
			CancelButton = abbrechen;
			ClientSize = new Size(640, 400);
			StartPosition = FormStartPosition.CenterParent;
		}

		public DALItemListView DALItemListView
		{
			get { return _DALItemListView; }
		}

		private void OK_Click(object sender, EventArgs e)
		{
			if(_DALItemListView.SelectedDALItemView != null)
				DialogResult = DialogResult.OK;
		}
	}
}
