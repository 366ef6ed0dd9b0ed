using System;
using System.Data;
using DAL.Artikel;

namespace DAL.Einkaufskondition
{
	/// <summary>
	/// Purchase price and discount of an article by quantity
	/// </summary>
	public class EinkaufskonditionItem : Konditionsstaffel
	{
		public EinkaufskonditionItem(DataRow[] Staffel) : base(Staffel)
		{
		}

		/// <summary> Fixed purchase price for the quantity, 0 if there is none </summary>
		public double Einkaufspreis(double Menge)
		{
			return Wert("Einkaufspreis", Menge);
		}

		/// <summary> Discount in percent for the quantity </summary>
		public double Rabatt(double Menge)
		{
			return Wert("Rabatt", Menge);
		}
	}
}
