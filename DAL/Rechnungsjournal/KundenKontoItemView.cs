using System;
using System.Data;
using DAL.Common;

namespace DAL.Rechnungsjournal
{
	/// <summary>
	/// A line of a customer account: an invoice (Soll) or a payment (Haben) booked on the account
	/// of the customer number.
	/// </summary>
	public class KundenKontoItemView : DALItemView
	{
		public readonly int Konto;
		/// <summary> DateTime.MinValue when the line has no date </summary>
		public readonly DateTime Beleg_Datum;
		public readonly int Beleg_Nummer;
		public readonly string Text;
		public readonly double Soll;
		public readonly double Haben;

		public KundenKontoItemView(DataRow drKundenKonto) : base(drKundenKonto)
		{
			Konto = (int)drKundenKonto["Konto"];
			Beleg_Datum = drKundenKonto["Beleg_Datum"] == DBNull.Value ? DateTime.MinValue : (DateTime)drKundenKonto["Beleg_Datum"];
			Beleg_Nummer = (int)drKundenKonto["Beleg_Nummer"];
			Text = (string)drKundenKonto["Text"];
			Soll = (double)drKundenKonto["Soll"];
			Haben = (double)drKundenKonto["Haben"];
		}
	}

	/// <summary>
	/// The lines of every customer account.
	/// </summary>
	public class KundenKontoViewList : DALItemViewList
	{
		public KundenKontoViewList(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(new DALItemViewReader(new DBAL.KundenKontoViewDataAdapter(DbConnection, Tabellennamen)), typeof(KundenKontoItemView))
		{
			Description = "Kundenkonten";
		}
	}
}
