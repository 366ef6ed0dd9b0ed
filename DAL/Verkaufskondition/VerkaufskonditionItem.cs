using System;
using System.Data;
using DAL.Artikel;

namespace DAL.Verkaufskondition
{
	/// <summary>
	/// Sales price and discount of an article by quantity
	/// </summary>
	public class VerkaufskonditionItem : Konditionsstaffel
	{
		public VerkaufskonditionItem(DataRow[] Staffel) : base(Staffel)
		{
		}

		/// <summary> Fixed sales price for the quantity, 0 if there is none </summary>
		public double Verkaufspreis(double Menge)
		{
			return Wert("Verkaufspreis", Menge);
		}

		/// <summary> Discount in percent for the quantity </summary>
		public double Rabatt(double Menge)
		{
			return Wert("Rabatt", Menge);
		}
	}
}
