using System;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Lagerbuchhaltung.DBAL
{
	/// <summary>
	/// Writes stock movements. A movement also carries the number of its article, and a receipt
	/// sets the article's weighted cost price.
	/// </summary>
	public class LagerbewegungDataAdapter : DALItemDataAdapter
	{
		private readonly Tabellennamen Tabellennamen;

		public LagerbewegungDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection, Tabellennamen.ReplaceTablenames("$LAGERBEWEGUNGEN$"))
		{
			this.Tabellennamen = Tabellennamen;
		}

		/// <summary>
		/// Prepares the insert of the movement. Restwert is the article's weighted cost price after
		/// the movement; it is stored for a receipt (positive quantity) only, since taking goods
		/// out at that price leaves it as it is.
		/// </summary>
		public void SetupInsert(double Restwert)
		{
			SetupInsert();
			InsertCommand.CommandText += Tabellennamen.ReplaceTablenames(
				"; UPDATE $LAGERBEWEGUNGEN$ SET Artikelnummer = a.Artikelnummer FROM $ARTIKEL$ AS a WHERE $LAGERBEWEGUNGEN$.ID = @Lagerbewegung AND a.ID = @Artikel" +
				"; UPDATE $ARTIKEL$ SET Einstandspreis = @Restwert WHERE ID = @Artikel AND @Menge > 0");
			Quelle("@Lagerbewegung", "ID");
			Quelle("@Artikel", "ArtikelID");
			Quelle("@Menge", "Menge");
			InsertCommand.Parameters.Add(new SqlParameter("@Restwert", Restwert));
		}

		private void Quelle(string Parameter, string Spalte)
		{
			SqlParameter p = new SqlParameter(Parameter, null);
			p.SourceColumn = Spalte;
			InsertCommand.Parameters.Add(p);
		}
	}
}
