using System;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Inventur.Forms
{
	/// <summary>
	/// The shape the stocktaking screens share: a list, read anew each time the screen is shown,
	/// below the boxes a screen adds with Feld. It lists the rows of the stocktaking unless the
	/// screen reads another list (Lesen).
	/// </summary>
	public class InventurControlBase : ControlBaseFirmenDaten
	{
		protected readonly DALItemListView Liste;
		private readonly Panel Felder = new Panel();
		private int _Zeilen = 0;

		public InventurControlBase(FirmenDaten fd, string HeaderText, DALItemListView Liste) : base(fd)
		{
			this.HeaderText = HeaderText;
			this.Liste = Liste;
			Liste.Dock = DockStyle.Fill;
			Felder.Dock = DockStyle.Top;
			Felder.Height = 0;
			Controls.Add(Liste);
			Controls.Add(Felder);
		}

		protected Inventur Inventur
		{
			get { return new Inventur(_FirmenDaten); }
		}

		/// <summary> The list the screen shows </summary>
		protected virtual DALItemViewList Lesen()
		{
			return Inventur.Zeilen;
		}

		public override void InitViewLists()
		{
			Liste.DALItemViewList = Lesen();
		}

		/// <summary> Adds the box with its label in the next row above the list </summary>
		protected void Feld(string Text, Control Box)
		{
			Label l = new Label();
			l.Text = Text;
			l.Location = new System.Drawing.Point(8, 11 + 26 * _Zeilen);
			Box.Location = new System.Drawing.Point(110, 8 + 26 * _Zeilen);
			Box.Width = 200;
			Felder.Controls.Add(l);
			Felder.Controls.Add(Box);
			_Zeilen++;
			Felder.Height = 12 + 26 * _Zeilen;
		}
	}
}
