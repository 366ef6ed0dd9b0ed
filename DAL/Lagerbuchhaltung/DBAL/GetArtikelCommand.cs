/*
 * Builds a query for the ID of one article whose Artikelnummer matches a stock movement with the
 * given ZusatzID; null counts as empty and single quotes are doubled.
 */
using System;
using System.Data;
using DBAL.SQL.Client;

using DAL.Common;

namespace DAL.Lagerbuchhaltung.DBAL
{	
	public class GetArtikelCommand : SqlCommand
	{
		public GetArtikelCommand(IDbConnection DbConnection, Tabellennamen Tabellennamen, string ZusatzID)
		{
			Connection = DbConnection;
			CommandText = "select Top 1 a.ID from $ARTIKEL$ as a, $LAGERBEWEGUNGEN$ as lb where lb.ZusatzID = '" + (ZusatzID ?? "").Replace("'", "''") + "' AND a.Artikelnummer = lb.Artikelnummer";
			CommandText = Tabellennamen.ReplaceTablenames(CommandText);
		}
	}
}
