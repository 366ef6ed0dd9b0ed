using System;

namespace DAL.Konstante
{
	/// <summary>
	/// A revenue account key: its Wert gives the account number per account group ("1=8400;2=8125").
	/// </summary>
	public class ErlöskontoView
	{
		private readonly KonstanteItemView _Erlöskonto;

		public ErlöskontoView(KonstanteItemView Erlöskonto)
		{
			_Erlöskonto = Erlöskonto;
		}

		/// <summary> Account number for the account group </summary>
		public int this[string Erlöskontogruppe]
		{
			get { return int.Parse(_Erlöskonto.Eintrag(Erlöskontogruppe)); }
		}
	}
}
