using System;

namespace DAL.Auftrag
{
	/// <summary>
	/// The values of a position. Preis is the price of Verrechnungsmenge units; the condition
	/// discount is taken off the position price, the special discount off what remains, and the
	/// beer tax per unit is added. Every value is rounded to cents.
	/// </summary>
	public static class Position
	{
		public static PositionszeilenTyp Typ(Guid ArtikelID, Guid TextbausteinID)
		{
			if(ArtikelID != Guid.Empty)
				return PositionszeilenTyp.Artikelposition;
			if(TextbausteinID != Guid.Empty)
				return PositionszeilenTyp.Textbausteinposition;
			return PositionszeilenTyp.Textposition;
		}

		public static double Positionspreis(double Preis, double Menge, int Verrechnungsmenge)
		{
			return Betrag.Round(Preis * Menge / Verrechnungsmenge);
		}

		public static double KonditionenrabattWert(double Positionspreis, double Konditionenrabatt)
		{
			return Betrag.Round(Positionspreis * Konditionenrabatt / 100);
		}

		public static double BiersteuerWert(double Menge, double Biersteuer)
		{
			return Betrag.Round(Menge * Biersteuer);
		}

		public static double SonderrabattWert(double Positionspreis, double KonditionenrabattWert, double Sonderrabatt)
		{
			return Betrag.Round((Positionspreis - KonditionenrabattWert) * Sonderrabatt / 100);
		}

		public static double Positionswert(double Preis, double Menge, int Verrechnungsmenge, double Konditionenrabatt, double Sonderrabatt, double Biersteuer)
		{
			double pp = Positionspreis(Preis, Menge, Verrechnungsmenge);
			double kr = KonditionenrabattWert(pp, Konditionenrabatt);
			return Betrag.Round(pp - kr - SonderrabattWert(pp, kr, Sonderrabatt) + BiersteuerWert(Menge, Biersteuer));
		}
	}
}
