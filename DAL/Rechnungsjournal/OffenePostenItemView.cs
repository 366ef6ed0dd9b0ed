using System;
using System.Data;
using DAL.Common;

namespace DAL.Rechnungsjournal
{
	/// <summary>
	/// An open item: the amount an invoice asks of a customer and what has been paid of it.
	/// </summary>
	public class OffenePostenItemView : DALItemView
	{
		public readonly int Konto;
		public readonly DateTime Beleg_Datum;
		public readonly int Beleg_Nummer;
		public readonly string Auftragsart;
		public readonly string Text;
		public readonly string Währung;
		public readonly double Auftragswert;
		public readonly double Kurs;
		public readonly double Soll;
		public readonly double Haben;
		/// <summary> Date of payment, DateTime.MinValue while unpaid </summary>
		public readonly DateTime Bezahlt;
		public readonly double Zahlung;
		public readonly int Mahnzahl;
		public readonly DateTime Fällig;

		public OffenePostenItemView(DataRow drOffenerPosten) : base(drOffenerPosten)
		{
			Konto = (int)drOffenerPosten["Konto"];
			Beleg_Datum = drOffenerPosten["Beleg_Datum"] == DBNull.Value ? DateTime.MinValue : (DateTime)drOffenerPosten["Beleg_Datum"];
			Beleg_Nummer = (int)drOffenerPosten["Beleg_Nummer"];
			Auftragsart = (string)drOffenerPosten["Auftragsart"];
			Text = (string)drOffenerPosten["Text"];
			Währung = (string)drOffenerPosten["Währung"];
			Auftragswert = (double)drOffenerPosten["Auftragswert"];
			Kurs = (double)drOffenerPosten["Kurs"];
			Soll = (double)drOffenerPosten["Soll"];
			Haben = (double)drOffenerPosten["Haben"];
			Bezahlt = drOffenerPosten["Bezahlt"] == DBNull.Value ? DateTime.MinValue : (DateTime)drOffenerPosten["Bezahlt"];
			Zahlung = (double)drOffenerPosten["Zahlung"];
			Mahnzahl = (int)drOffenerPosten["Mahnzahl"];
			Fällig = (DateTime)drOffenerPosten["Fällig"];
		}
	}

	/// <summary>
	/// The open items of one customer or of all (KontaktItemView.AlleAdressen); with Alle also
	/// those that are paid.
	/// </summary>
	public class OffenePostenViewList : DALItemViewList
	{
		public OffenePostenViewList(IDbConnection DbConnection, Tabellennamen Tabellennamen, bool Alle, Kontakt.KontaktItemView Kontakt)
			: base(new DALItemViewReader(new DBAL.OffenePostenViewDataAdapter(DbConnection, Tabellennamen, Alle, Kontakt)), typeof(OffenePostenItemView))
		{
			Description = "Offene Posten";
		}
	}
}
