using System;
using System.Data;

namespace DAL.Artikel
{
	/// <summary>
	/// The rows of an article's condition that are valid now, one per quantity break (AbMenge).
	/// </summary>
	public class Konditionsstaffel
	{
		private readonly DataRow[] _Staffel;

		public Konditionsstaffel(DataRow[] Staffel)
		{
			_Staffel = Staffel;
		}

		/// <summary> The column's value in the highest break that Menge reaches, or 0 below the first </summary>
		protected double Wert(string Spalte, double Menge)
		{
			double Wert = 0;
			foreach(DataRow dr in _Staffel)
				if((double)dr["AbMenge"] <= Menge)
					Wert = (double)dr[Spalte];
			return Wert;
		}
	}
}
