using System;

namespace DAL.Auftrag
{
	/// <summary>
	/// The net amount of a document at one VAT rate.
	/// </summary>
	public class USTPosition
	{
		public readonly double Netto;
		/// <summary> VAT rate in percent </summary>
		public readonly double Umsatzsteuer;

		public USTPosition(double Netto, double Umsatzsteuer)
		{
			this.Netto = Netto;
			this.Umsatzsteuer = Umsatzsteuer;
		}

		public double Umsatzsteuerbetrag
		{
			get { return Betrag.Round(Netto * Umsatzsteuer / 100); }
		}
	}
}
