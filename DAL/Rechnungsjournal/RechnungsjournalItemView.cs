using System;
using System.Data;
using DAL.Common;

namespace DAL.Rechnungsjournal
{
	/// <summary>
	/// An entry of the invoice journal: one invoiced order.
	/// </summary>
	public class RechnungsjournalItemView : DALItemView
	{
		public readonly int Kundennummer;
		public readonly int Rechnungsnummer;
		public readonly string Rechnungsart;
		public readonly string Zuname;
		public readonly string Vorname;
		public readonly DateTime Rechnungsdatum;
		public readonly string Währung;
		public readonly double Bruttowert;
		public readonly double USTBetrag;
		/// <summary> DateTime.MinValue while unpaid </summary>
		public readonly DateTime BezahltAm;

		public RechnungsjournalItemView(DataRow drJournal) : base(drJournal)
		{
			Kundennummer = (int)drJournal["Kundennummer"];
			Rechnungsnummer = (int)drJournal["Rechnungsnummer"];
			Rechnungsart = (string)drJournal["Rechnungsart"];
			Zuname = (string)drJournal["Zuname"];
			Vorname = (string)drJournal["Vorname"];
			Rechnungsdatum = (DateTime)drJournal["Rechnungsdatum"];
			Währung = (string)drJournal["Währung"];
			Bruttowert = (double)drJournal["Bruttowert"];
			USTBetrag = (double)drJournal["USTBetrag"];
			BezahltAm = drJournal["BezahltAm"] == DBNull.Value ? DateTime.MinValue : (DateTime)drJournal["BezahltAm"];
		}
	}

	/// <summary>
	/// The entries of the invoice journal: all, or those of a range of invoice numbers that are
	/// not yet in a journal of the variant (daily: in none; all: in no complete journal).
	/// </summary>
	public class RechnungsjournalViewList : DALItemViewList
	{
		public RechnungsjournalViewList(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(new DALItemViewReader(new DBAL.RechnungsjournalViewDataAdapter(DbConnection, Tabellennamen, int.MinValue, int.MaxValue, " TA")), typeof(RechnungsjournalItemView))
		{
			Description = "Rechnungsjournal";
		}

		public RechnungsjournalViewList(IDbConnection DbConnection, Tabellennamen Tabellennamen, int Von, int Bis, RechnungsjournalVariante Variante)
			: base(new DALItemViewReader(new DBAL.RechnungsjournalViewDataAdapter(DbConnection, Tabellennamen, Von, Bis,
				Variante == RechnungsjournalVariante.Täglich ? " " : " T")),
				typeof(RechnungsjournalItemView))
		{
			Description = "Rechnungsjournal";
		}
	}
}
