using System;
using System.Data;
using DAL.Common;
using DBAL.SQL.Client;

namespace DAL.Auftrag.DBAL
{
	/// <summary>
	/// The invoiced positions up to DatumBis, in the column order of the accounting export
	/// (FIBU.ExportBuchungssätze_Orlando): date, invoice number, revenue account (4 digits),
	/// delivered quantity, price, price unit, special discount, condition discount, VAT rate,
	/// beer tax and the customer's matchcode.
	/// </summary>
	public class ExportBuchungssätze_OrlandoCommand : SqlCommand
	{
		public ExportBuchungssätze_OrlandoCommand(IDbConnection DbConnection, Tabellennamen Tabellennamen, DateTime DatumBis)
		{
			Connection = DbConnection;
			CommandText = Tabellennamen.ReplaceTablenames(
				"SELECT j.Rechnungsdatum, j.Rechnungsnummer, lpad(CAST(p.Erlöskonto AS text), 4, '0'), p.Liefermenge, p.Preis, p.Verrechnungsmenge, " +
				"p.Sonderrabatt, p.Konditionenrabatt, p.Umsatzsteuer, p.Biersteuer, k.Matchcode FROM $RECHNUNGSJOURNAL$ AS j " +
				"JOIN (SELECT * FROM $AUFTRAGSPOSITIONEN$ UNION ALL SELECT * FROM $ARCHIVAUFTRAGSPOSITIONEN$) AS p ON p.Auftrag = j.AuftragID " +
				"JOIN $ADRESSEN$ AS k ON k.ID = j.KundenID WHERE j.Rechnungsdatum <= @DatumBis ORDER BY j.Rechnungsnummer, p.Positionsnummer");
			Parameters.Add(new SqlParameter("@DatumBis", DatumBis));
		}
	}
}
