using System;

namespace DAL.Auftrag
{
	/// <summary>
	/// Rounding of amounts and quantities: commercial rounding, halves away from zero.
	/// </summary>
	public static class Betrag
	{
		/// <summary> Rounds an amount to cents </summary>
		public static double Round(double Wert)
		{
			return Round(Wert, 2);
		}

		public static double Round(double Wert, int Nachkommastellen)
		{
			return Math.Round(Wert, Nachkommastellen, MidpointRounding.AwayFromZero);
		}
	}
}
