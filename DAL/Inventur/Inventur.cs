using System;
using System.Collections;
using DAL.Artikel;
using DAL.Stammdaten;
using DBAL.SQL.Client;

namespace DAL.Inventur
{
	/// <summary>
	/// The stocktaking of a company: the stock of its stock articles taken over as it stands, the
	/// quantities counted and the write-downs of their value. Counting books no stock movement;
	/// the stock movements know no kind (Zugangsgrund) for a stocktaking.
	/// </summary>
	public class Inventur
	{
		private readonly FirmenStammdaten FirmenStammdaten;

		public Inventur(FirmenStammdaten FirmenStammdaten)
		{
			this.FirmenStammdaten = FirmenStammdaten;
		}

		private SqlCommand Befehl(string sql)
		{
			return new SqlCommand(FirmenStammdaten.Tabellennamen.ReplaceTablenames(sql), FirmenStammdaten.Database.ServerConnection);
		}

		/// <summary> Whether a stocktaking has been taken over and not deleted since </summary>
		public bool Vorhanden
		{
			get { return Convert.ToInt64(Befehl("SELECT count(*) FROM $INVENTUR$").ExecuteScalar()) > 0; }
		}

		/// <summary> One row per stock article with its stock and cost price, as the article stock lists them </summary>
		public void Übernehmen()
		{
			Befehl("INSERT INTO $INVENTUR$ (ID, ArtikelID, Lager, Warengruppe, Lagerplatz, Artikelnummer, Bezeichnung, Bestand, Einstandspreis) " +
				"SELECT gen_random_uuid(), ID, Lager, Warengruppe, Lagerplatz, Artikelnummer, Bezeichnung, Bestand, Einstandspreis FROM (" +
				DBAL.InventurViewDataAdapter.Abfrage + ") AS b").ExecuteNonQuery();
		}

		/// <summary> Sets the quantity counted of the article (number as shown); false if the stocktaking has no such article </summary>
		public bool Zählen(string Artikelnummer, double Menge)
		{
			SqlCommand cmd = Befehl("UPDATE $INVENTUR$ SET Zählmenge = @Menge WHERE Artikelnummer = @Nummer");
			cmd.Parameters.Add(new SqlParameter("@Menge", Menge));
			cmd.Parameters.Add(new SqlParameter("@Nummer", ArtikelnummerConverter.FromView(Artikelnummer)));
			return cmd.ExecuteNonQuery() > 0;
		}

		/// <summary> Sets the write-down in percent of the rows with these IDs </summary>
		public void Abwerten(ArrayList IDs, double Prozent)
		{
			SqlCommand cmd = Befehl("UPDATE $INVENTUR$ SET Abwertung = @Prozent WHERE ID = ANY(@IDs)");
			cmd.Parameters.Add(new SqlParameter("@Prozent", Prozent));
			cmd.Parameters.Add(new SqlParameter("@IDs", IDs.ToArray(typeof(Guid))));
			cmd.ExecuteNonQuery();
		}

		public void Löschen()
		{
			Befehl("DELETE FROM $INVENTUR$").ExecuteNonQuery();
		}

		/// <summary> The rows of the stocktaking (InventurzeileItemView) </summary>
		public InventurViewList Zeilen
		{
			get { return new InventurViewList(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen, false); }
		}

		/// <summary> The rows counted, the quantity counted as their stock </summary>
		public InventurViewList Gezählte
		{
			get { return new InventurViewList(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen, true); }
		}
	}
}
