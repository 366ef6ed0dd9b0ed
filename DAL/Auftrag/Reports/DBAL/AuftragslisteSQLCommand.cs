using System;
using System.Data;
using DAL.Common;
using DBAL.SQL.Client;

namespace DAL.Auftrag.Reports.DBAL
{
	/// <summary>
	/// The orders of the ranges of number, customer number, postcode and date (Lieferdatum or
	/// Auftragsdatum), ordered by that date, postcode and number; with MitPositionen one row per
	/// position (none for an order without positions). Columns as AuftraglistenZeile and
	/// AuftraglisteEinzelpositionZeile read them.
	/// </summary>
	public class AuftragslisteSQLCommand : SqlCommand
	{
		private const string Positionsspalten = ", p.Bestellmenge, p.Nachkommastellen, COALESCE(me.Bezeichnung, ''), p.Text, p.Preis, p.Verrechnungsmenge, " +
			"p.Konditionenrabatt, p.Sonderrabatt, p.Bemerkung, COALESCE(ar.Artikelnummer, ''), p.ArtikelID, p.Textbaustein, p.Biersteuer";
		private const string Positionen = " LEFT JOIN $AUFTRAGSPOSITIONEN$ AS p ON p.Auftrag = a.ID LEFT JOIN $KONSTANTEN$ AS me ON me.ID = p.VerrechnungsmengeEinheit " +
			"LEFT JOIN $ARTIKEL$ AS ar ON ar.ID = p.ArtikelID";

		public AuftragslisteSQLCommand(IDbConnection DbConnection, Tabellennamen Tabellennamen, int VerwaltungsnummerVon, int VerwaltungsnummerBis,
			int KontaktnummerVon, int KontaktnummerBis, int PLZVon, int PLZBis, DateTime DatumVon, DateTime DatumBis, bool SortiertNachLieferdatum, bool MitPositionen)
			: this(DbConnection, Tabellennamen, Kopfzeilenart.Auftrag, VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, PLZVon, PLZBis,
				DatumVon, DatumBis, SortiertNachLieferdatum ? "Lieferdatum" : "Auftragsdatum", MitPositionen)
		{
		}

		protected AuftragslisteSQLCommand(IDbConnection DbConnection, Tabellennamen Tabellennamen, Kopfzeilenart Kopfzeilenart, int VerwaltungsnummerVon, int VerwaltungsnummerBis,
			int KontaktnummerVon, int KontaktnummerBis, int PLZVon, int PLZBis, DateTime DatumVon, DateTime DatumBis, string Datum, bool MitPositionen)
		{
			Connection = DbConnection;
			CommandText = Tabellennamen.ReplaceTablenames("SELECT a.Verwaltungsnummer, a.Auftragsdatum, a.Lieferdatum, a.Auftragsdatum, s.Bezeichnung, k.Nummer, " +
				"a.Vorname, a.Zuname, a.PLZ, a.Ort, a.Auftragswert, w.Bezeichnung" + (MitPositionen ? Positionsspalten : "") +
				" FROM $AUFTRÄGE$ AS a JOIN $ADRESSEN$ AS k ON k.ID = a.KundenID JOIN $KONSTANTEN$ AS s ON s.ID = a.Status JOIN $KONSTANTEN$ AS w ON w.ID = a.Währung" +
				(MitPositionen ? Positionen : "") +
				" WHERE a.Verwaltungsnummer BETWEEN @VerwVon AND @VerwBis AND k.Nummer BETWEEN @KontVon AND @KontBis" +
				" AND (CASE WHEN a.PLZ ~ '^[0-9]{1,9}$' THEN CAST(a.PLZ AS integer) ELSE 0 END) BETWEEN @PLZVon AND @PLZBis" +
				" AND CAST(a." + Datum + " AS date) BETWEEN @DatumVon AND @DatumBis" +
				" ORDER BY CAST(a." + Datum + " AS date), a.PLZ, a.Verwaltungsnummer" + (MitPositionen ? ", p.Positionsnummer" : ""), Kopfzeilenart);
			Parameters.Add(new SqlParameter("@VerwVon", VerwaltungsnummerVon));
			Parameters.Add(new SqlParameter("@VerwBis", VerwaltungsnummerBis));
			Parameters.Add(new SqlParameter("@KontVon", KontaktnummerVon));
			Parameters.Add(new SqlParameter("@KontBis", KontaktnummerBis));
			Parameters.Add(new SqlParameter("@PLZVon", PLZVon));
			Parameters.Add(new SqlParameter("@PLZBis", PLZBis));
			Parameters.Add(new SqlParameter("@DatumVon", DatumVon.Date));
			Parameters.Add(new SqlParameter("@DatumBis", DatumBis.Date));
		}
	}

	/// <summary>
	/// The offers of the ranges of number, customer number and offer date, as the order lists read them.
	/// </summary>
	public class AngebotslisteSQLCommand : AuftragslisteSQLCommand
	{
		public AngebotslisteSQLCommand(IDbConnection DbConnection, Tabellennamen Tabellennamen, int VerwaltungsnummerVon, int VerwaltungsnummerBis,
			int KontaktnummerVon, int KontaktnummerBis, DateTime DatumVon, DateTime DatumBis)
			: base(DbConnection, Tabellennamen, Kopfzeilenart.Angebot, VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis,
				int.MinValue, int.MaxValue, DatumVon, DatumBis, "Auftragsdatum", false)
		{
		}
	}

	/// <summary>
	/// The material slips of the ranges of number, customer number and date, as the order lists read them.
	/// </summary>
	public class MaterialscheinlisteSQLCommand : AuftragslisteSQLCommand
	{
		public MaterialscheinlisteSQLCommand(IDbConnection DbConnection, Tabellennamen Tabellennamen, int VerwaltungsnummerVon, int VerwaltungsnummerBis,
			int KontaktnummerVon, int KontaktnummerBis, DateTime DatumVon, DateTime DatumBis)
			: base(DbConnection, Tabellennamen, Kopfzeilenart.Materialschein, VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis,
				int.MinValue, int.MaxValue, DatumVon, DatumBis, "Auftragsdatum", false)
		{
		}
	}

	/// <summary>
	/// The purchase orders of the ranges of number, supplier number and order date, as the order lists read them.
	/// </summary>
	public class BestelllisteSQLCommand : AuftragslisteSQLCommand
	{
		public BestelllisteSQLCommand(IDbConnection DbConnection, Tabellennamen Tabellennamen, int VerwaltungsnummerVon, int VerwaltungsnummerBis,
			int KontaktnummerVon, int KontaktnummerBis, DateTime DatumVon, DateTime DatumBis)
			: base(DbConnection, Tabellennamen, Kopfzeilenart.Bestellung, VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis,
				int.MinValue, int.MaxValue, DatumVon, DatumBis, "Auftragsdatum", false)
		{
		}
	}
}
