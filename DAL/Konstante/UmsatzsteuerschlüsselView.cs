using System;
using System.Globalization;

namespace DAL.Konstante
{
	/// <summary>
	/// A VAT key: its Wert gives the VAT rate in percent per VAT group ("Inland=19;EU=0").
	/// </summary>
	public class UmsatzsteuerschlüsselView
	{
		private readonly KonstanteItemView _Umsatzsteuerschlüssel;

		public UmsatzsteuerschlüsselView(KonstanteItemView Umsatzsteuerschlüssel)
		{
			_Umsatzsteuerschlüssel = Umsatzsteuerschlüssel;
		}

		/// <summary> VAT rate in percent for the VAT group </summary>
		public double this[string Umsatzsteuergruppe]
		{
			get { return double.Parse(_Umsatzsteuerschlüssel.Eintrag(Umsatzsteuergruppe), CultureInfo.InvariantCulture); }
		}
	}
}
