using System;
using DAL.Konstante;
using DAL.Textbaustein;

namespace DAL.Stammdaten
{
	/// <summary>
	/// The standard value of each kind of constant: the constant of that kind with the lowest
	/// number.
	/// </summary>
	public class Standardwerte
	{
		private readonly Konstanten _Konstanten;

		/// <summary> Text block of a position that has none </summary>
		public static readonly TextbausteinItemView KeinText = TextbausteinItemView.KeinText;

		public Standardwerte(Konstanten Konstanten)
		{
			_Konstanten = Konstanten;
		}

		public KonstanteItemView this[KonstanteKennung Kennung]
		{
			get
			{
				// Alle is ordered by kind and number, so the first match has the lowest number.
				foreach(KonstanteItemView kiv in _Konstanten.Alle)
					if(kiv.Kennung == Kennung)
						return kiv;
				return KonstanteItemView.Leer;
			}
		}

		public KonstanteItemView StandardWährung
		{
			get { return this[KonstanteKennung.Waehrung]; }
		}
	}
}
