using System;
using DAL.Common;
using DAL.Firmendaten;
using DAL.Stammdaten;
using DBAL.SQL.Client;

namespace GalleLin.Tests
{
	/// <summary>
	/// Company 1 of the throwaway test database that tests/run.sh creates from db/.
	/// </summary>
	internal static class Testdatenbank
	{
		public static readonly Guid Lieferant = new Guid("a0000000-0000-0000-0000-000000000001");
		public static readonly Guid Rohr = new Guid("b0000000-0000-0000-0000-000000000001");
		public static readonly Guid Berger = new Guid("a0000000-0000-0000-0000-000000000002");
		public static readonly Guid Huber = new Guid("a0000000-0000-0000-0000-000000000003");
		public static readonly Guid Montage = new Guid("e0000000-0000-0000-0000-000000000001");

		public static FirmenDaten Firma()
		{
			string cs = Environment.GetEnvironmentVariable("GALLELIN_TEST_DB");
			return new FirmenDaten(new global::DBAL.Database(cs), new Tabellennamen("f1_", "f1_adressen", "f1_artikel", "f1_konstanten", "f1_textbausteine"));
		}

		/// <summary> Runs SQL of the test's own, with @p0, @p1, … for the values </summary>
		public static object Sql(FirmenStammdaten fsd, string sql, params object[] Werte)
		{
			SqlCommand cmd = new SqlCommand(fsd.Tabellennamen.ReplaceTablenames(sql), fsd.Database.ServerConnection);
			for(int i = 0; i < Werte.Length; i++)
				cmd.Parameters.Add(new SqlParameter("@p" + i, Werte[i]));
			return cmd.ExecuteScalar();
		}

		/// <summary> A copy of the seeded article under a new number, with no stock and no prices </summary>
		public static Guid NeuerArtikel(FirmenStammdaten fsd, string Artikelnummer)
		{
			Guid ID = Guid.NewGuid();
			SqlCommand cmd = new SqlCommand(fsd.Tabellennamen.ReplaceTablenames(
				"INSERT INTO $ARTIKEL$ SELECT @ID, @Nummer, Bezeichnung, MatchCode, Teilenummer, Lagerplatz, Lager, Warengruppe, Preiscode, Umsatzsteuerschlüssel, Erlöskonto, " +
				"Wareneinkaufskonto, Währung, VerrechnungsmengeEinheit, Verrechnungsmenge, VerpackungsmengeEinheit, Verpackungsmenge, Text, Rabatt, Nachkommastellen, " +
				"Lagerartikel, Biersteuer, Einkaufspreis, Verkaufspreis, Einstandspreis, Nettopreis FROM $ARTIKEL$ WHERE ID = @Rohr"), fsd.Database.ServerConnection);
			cmd.Parameters.Add(new SqlParameter("@ID", ID));
			cmd.Parameters.Add(new SqlParameter("@Nummer", Artikelnummer));
			cmd.Parameters.Add(new SqlParameter("@Rohr", Rohr));
			cmd.ExecuteNonQuery();
			return ID;
		}
	}
}
