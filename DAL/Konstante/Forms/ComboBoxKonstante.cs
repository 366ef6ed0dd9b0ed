using System;
using System.Windows.Forms;
using DAL.Common;

namespace DAL.Konstante.Forms
{
	/// <summary>
	/// Chooses one constant of a list.
	/// </summary>
	public class ComboBoxKonstante : ComboBox
	{
		private DALItemViewList _Liste = null;

		public KonstanteViewList Konstanten
		{
			get { return (KonstanteViewList)DALItemViewList; }
			set { DALItemViewList = value; }
		}

		public DALItemViewList DALItemViewList
		{
			get { return _Liste; }
			set
			{
				_Liste = value;
				Items.Clear();
				if(value != null)
					foreach(KonstanteItemView kiv in value)
						Items.Add(kiv);
			}
		}

		public DALItemView SelectedDALItemView
		{
			get { return SelectedItem as DALItemView; }
			set { SelectedItem = value; }
		}

		public KonstanteItemView SelectedKonstante
		{
			get { return SelectedItem as KonstanteItemView; }
			set { SelectedItem = value; }
		}

		/// <summary> The Wert of the selected constant; setting it selects the constant of that Wert </summary>
		public string SelectedKonstanteWert
		{
			get { return SelectedKonstante == null ? "" : SelectedKonstante.Wert; }
			set
			{
				foreach(KonstanteItemView kiv in Items)
					if(kiv.Wert == value)
						SelectedItem = kiv;
			}
		}
	}
}
