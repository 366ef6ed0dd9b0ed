using System;
using System.Data;
using DAL.Common;
using DBAL.SQL.Client;

namespace DAL.Auftrag.DBAL
{
	/// <summary>
	/// The customers invoiced up to DatumBis, in the column order of the accounting export
	/// (FIBU.ExportAdressen_Orlando); the customer number stands for the Verwaltungsnummer too.
	/// </summary>
	public class ExportAdressen_OrlandoCommand : SqlCommand
	{
		public ExportAdressen_OrlandoCommand(IDbConnection DbConnection, Tabellennamen Tabellennamen, DateTime DatumBis)
		{
			Connection = DbConnection;
			CommandText = Tabellennamen.ReplaceTablenames(
				"SELECT k.Nummer, k.Nummer, k.Zuname, k.Name2, k.Matchcode, k.Strasse, k.Postfach, k.Land, k.PLZ, k.Ort, k.Telefon, k.Telefax, k.Email, k.Internet, " +
				"ku.Dauerauftrag, ku.Währung, ku.Sonderrabattsatz, ku.BLZ FROM $ADRESSEN$ AS k JOIN $KUNDEN$ AS ku ON ku.ID = k.ID " +
				"WHERE k.ID IN (SELECT KundenID FROM $RECHNUNGSJOURNAL$ WHERE Rechnungsdatum <= @DatumBis) ORDER BY k.Nummer");
			Parameters.Add(new SqlParameter("@DatumBis", DatumBis));
		}
	}
}
