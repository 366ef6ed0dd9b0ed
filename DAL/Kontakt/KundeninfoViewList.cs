/*
 * Loads a customer's invoiced positions for display. KundeninfoViewList hands a
 * KundeninfoViewDataAdapter, built for the customer's ID, to a DALItemViewReader. The base list
 * then builds one KundeninfoItemView per row the adapter reads. The query fixes the order, and the
 * adapter gets an empty sort list, so the order cannot be changed from the list.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Kontakt
{
	/// <summary>
	/// One invoiced position of a customer, as the customer's invoice history shows it.
	/// </summary>
	public class KundeninfoItemView : DALItemView
	{
		public readonly int Rechnungsnummer;
		public readonly DateTime Rechnungsdatum;
		public readonly int Positionsnummer;
		public readonly string Artikelnummer;
		public readonly string Bezeichnung;
		public readonly double Menge;
		public readonly string Währung;
		public readonly double Preis;
		public readonly double Positionswert;

		public KundeninfoItemView(DataRow drKundeninfo) : base(drKundeninfo)
		{
			// Every column except Rechnungsdatum is cast directly, so a DBNull or a value of
			// another type in any of them makes the cast throw.
			Rechnungsnummer = (int)drKundeninfo["Rechnungsnummer"];
			// A missing invoice date becomes DateTime.MinValue instead of failing the cast.
			Rechnungsdatum = drKundeninfo["Rechnungsdatum"] == DBNull.Value ? DateTime.MinValue : (DateTime)drKundeninfo["Rechnungsdatum"];
			Positionsnummer = (int)drKundeninfo["Positionsnummer"];
			// The stored article number is passed through ArtikelnummerConverter.ToView before it
			// is kept.
			Artikelnummer = Artikel.ArtikelnummerConverter.ToView((string)drKundeninfo["Artikelnummer"]);
			Bezeichnung = (string)drKundeninfo["Bezeichnung"];
			Menge = (double)drKundeninfo["Menge"];
			Währung = (string)drKundeninfo["Währung"];
			Preis = (double)drKundeninfo["Preis"];
			Positionswert = (double)drKundeninfo["Positionswert"];
		}
	}

	/// <summary>
	/// A customer's invoiced positions, the latest invoice first.
	/// </summary>
	public class KundeninfoViewList : DALItemViewList
	{
		/// <summary>
		/// Kunde must not be null, because only Kunde.ID is read and passed on to the adapter.
		/// </summary>
		public KundeninfoViewList(IDbConnection DbConnection, Tabellennamen Tabellennamen, KontaktItemView Kunde)
			: base(new DALItemViewReader(new DBAL.KundeninfoViewDataAdapter(DbConnection, Tabellennamen, Kunde.ID)), typeof(KundeninfoItemView))
		{
			Description = "Kundeninformationen";
		}
	}
}

namespace DAL.Kontakt.DBAL
{
	/// <summary> Reads a customer's invoiced positions </summary>
	public class KundeninfoViewDataAdapter : DALItemViewDataAdapter
	{
		public KundeninfoViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, Guid KundenID)
			: base(DbConnection, Tabellennamen.ReplaceTablenames("$KUNDENINFO$"), new SortedList())
		{
			// Newest invoice first, and within one invoice the positions in ascending order; for
			// example, invoices 12 and 11 come out as 12/1, 12/2, 11/1.
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames("SELECT * FROM $KUNDENINFO$ WHERE KundenID = @Kunde ORDER BY Rechnungsnummer DESC, Positionsnummer");
			// The customer ID travels as a parameter and is never spliced into the SQL text.
			da.SelectCommand.Parameters.Add(new SqlParameter("@Kunde", KundenID));
		}
	}
}
