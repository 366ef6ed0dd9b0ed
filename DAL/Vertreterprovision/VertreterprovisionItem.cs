using System;
using System.Data;
using DAL.Artikel;

namespace DAL.Vertreterprovision
{
	/// <summary>
	/// Sales rep commission on an article by quantity
	/// </summary>
	public class VertreterprovisionItem : Konditionsstaffel
	{
		public VertreterprovisionItem(DataRow[] Staffel) : base(Staffel)
		{
		}

		/// <summary> Commission in percent for the quantity </summary>
		public double Provision(double Menge)
		{
			return Wert("Provision", Menge);
		}
	}
}
