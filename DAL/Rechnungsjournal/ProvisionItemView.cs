using System;
using System.Data;
using DAL.Common;

namespace DAL.Rechnungsjournal
{
	/// <summary>
	/// The commission a sales rep earns on one invoiced position.
	/// </summary>
	public class ProvisionItemView : DALItemView
	{
		public readonly string Vertreter;
		public readonly string Kunde;
		public readonly int Rechnungsnummer;
		public readonly DateTime Rechnungsdatum;
		public readonly double Provision;
		public readonly double Positionswert;
		public readonly string Währung;

		public ProvisionItemView(DataRow drProvision) : base(drProvision)
		{
			Vertreter = (string)drProvision["Vertreter"];
			Kunde = (string)drProvision["Kunde"];
			Rechnungsnummer = (int)drProvision["Rechnungsnummer"];
			Rechnungsdatum = (DateTime)drProvision["Rechnungsdatum"];
			Provision = (double)drProvision["Provision"];
			Positionswert = (double)drProvision["Positionswert"];
			Währung = (string)drProvision["Währung"];
		}
	}

	/// <summary>
	/// The commissions of all sales reps.
	/// </summary>
	public class ProvisionViewList : DALItemViewList
	{
		public ProvisionViewList(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(new DALItemViewReader(new DBAL.ProvisionViewDataAdapter(DbConnection, Tabellennamen)), typeof(ProvisionItemView))
		{
			Description = "Provisionen";
		}

		/// <summary> The commissions of the invoices dated from the day Von to the day Bis, by sales rep and invoice number </summary>
		public ProvisionViewList(IDbConnection DbConnection, Tabellennamen Tabellennamen, DateTime Von, DateTime Bis)
			: base(new DALItemViewReader(new DBAL.ProvisionViewDataAdapter(DbConnection, Tabellennamen, Von, Bis)), typeof(ProvisionItemView))
		{
			Description = "Provisionen";
			SortColumn = ProvisionViewListSortColumns.Vertreter;
		}
	}
}
