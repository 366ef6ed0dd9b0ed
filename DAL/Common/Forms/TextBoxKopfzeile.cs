using System;
using System.Reflection;
using System.Windows.Forms;
using DAL.Auftrag;

namespace DAL.Common.Forms
{
	/// <summary>
	/// A box for the number of a document header. The number typed is looked up in the list
	/// given when the box is left or Enter is pressed; F10 picks one from the list. A number the
	/// list does not hold opens the picker, unless AllowNewNumber. KopfzeileChanged is raised
	/// when the header changes.
	/// </summary>
	public class TextBoxKopfzeile : TextBox
	{
		private readonly Type ListViewType;
		private readonly FieldInfo Nummernfeld;
		private DALItemViewList Liste = null;
		private DALItemView _View = null;
		public bool AllowNewNumber = false;
		public event EventHandler KopfzeileChanged;

		public TextBoxKopfzeile() : this(typeof(KopfzeileListView), typeof(KopfzeileItemView), "Verwaltungsnummer")
		{
		}

		protected TextBoxKopfzeile(Type ListViewType, Type ItemViewType, string Nummernfeld)
		{
			this.ListViewType = ListViewType;
			this.Nummernfeld = ItemViewType.GetField(Nummernfeld);
			ContextMenu = new ContextMenu(new MenuItem[] { new MenuItem("Suchen", new EventHandler(Suchen_Click), Shortcut.F10) });
		}

		public KopfzeileViewList KopfzeileViewList
		{
			set { Liste = value; }
		}

		public KopfzeileItemView KopfzeileItemView
		{
			get { return (KopfzeileItemView)_View; }
			set { Setzen(value); }
		}

		/// <summary> Shows the number, and takes the header of that number from the list if it has one </summary>
		public int Verwaltungsnummer
		{
			set
			{
				Text = value.ToString();
				_View = Suchen(value);
			}
		}

		protected void SetListe(DALItemViewList Liste)
		{
			this.Liste = Liste;
		}

		protected DALItemView View
		{
			get { return _View; }
		}

		protected void Setzen(DALItemView View)
		{
			_View = View;
			if(View != null)
				Text = Nummernfeld.GetValue(View).ToString();
		}

		private DALItemView Suchen(int Nummer)
		{
			if(Liste != null)
				foreach(DALItemView v in Liste)
					if((int)Nummernfeld.GetValue(v) == Nummer)
						return v;
			return null;
		}

		/// <summary> Takes the number typed: the header of that number, else the picker </summary>
		public void Übernehmen()
		{
			int Nummer;
			if(!int.TryParse(Text, out Nummer))
				Nummer = -1;
			if(_View != null && (int)Nummernfeld.GetValue(_View) == Nummer)
				return;
			DALItemView v = Suchen(Nummer);
			if(v == null && !AllowNewNumber)
			{
				Suchen_Click(this, EventArgs.Empty);
				return;
			}
			_View = v;
			if(KopfzeileChanged != null)
				KopfzeileChanged(this, EventArgs.Empty);
		}

		private void Suchen_Click(object sender, EventArgs e)
		{
			if(Liste == null)
				return;
			DALItemViewSelectDialog dlg = new DALItemViewSelectDialog(ListViewType);
			dlg.DALItemListView.DALItemViewList = Liste;
			if(dlg.ShowDialog() != DialogResult.OK)
				return;
			Setzen(dlg.DALItemListView.SelectedDALItemView);
			if(KopfzeileChanged != null)
				KopfzeileChanged(this, EventArgs.Empty);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			Übernehmen();
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if(keyData == Keys.Enter)
				Übernehmen();
			return base.ProcessDialogKey(keyData);
		}
	}
}
