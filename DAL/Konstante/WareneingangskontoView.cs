using System;

namespace DAL.Konstante
{
	/// <summary>
	/// A goods-receipt account key: its Wert gives the account number per account group
	/// ("1=3400;2=3425"), the group being the Wert of the group's constant.
	/// </summary>
	public class WareneingangskontoView
	{
		private readonly KonstanteItemView _Wareneingangskonto;

		public WareneingangskontoView(KonstanteItemView Wareneingangskonto)
		{
			_Wareneingangskonto = Wareneingangskonto;
		}

		/// <summary> Account number for the account group </summary>
		public int this[KonstanteItemView Kontogruppe]
		{
			get { return int.Parse(_Wareneingangskonto.Eintrag(Kontogruppe.Wert)); }
		}
	}
}
