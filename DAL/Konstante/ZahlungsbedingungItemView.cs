using System;

namespace DAL.Konstante
{
	/// <summary>
	/// Terms of payment: its constant's Wert gives the days of up to three terms ("Tage1=10;Tage2=30").
	/// </summary>
	public class ZahlungsbedingungItemView
	{
		private readonly KonstanteItemView _Zahlungsbedingung;

		public ZahlungsbedingungItemView(KonstanteItemView Zahlungsbedingung)
		{
			_Zahlungsbedingung = Zahlungsbedingung;
		}

		/// <summary> Days until payment is due </summary>
		public int Tage1
		{
			get { return int.Parse(_Zahlungsbedingung.Eintrag("Tage1")); }
		}

		public int Tage2
		{
			get { return int.Parse(_Zahlungsbedingung.Eintrag("Tage2")); }
		}

		public int Tage3
		{
			get { return int.Parse(_Zahlungsbedingung.Eintrag("Tage3")); }
		}
	}
}
