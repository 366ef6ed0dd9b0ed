using System;
using DAL.Stammdaten;
using DBAL.SQL.Client;

namespace DAL.Konstante
{
	/// <summary>
	/// Writes the constants of a company; after each change the company's lists of constants are
	/// read again, so that every screen chooses from the new ones.
	/// </summary>
	public class Konstante
	{
		private readonly FirmenStammdaten FirmenStammdaten;

		public Konstante(FirmenStammdaten FirmenStammdaten)
		{
			this.FirmenStammdaten = FirmenStammdaten;
		}

		private SqlCommand Befehl(string sql, Guid ID)
		{
			SqlCommand cmd = new SqlCommand(FirmenStammdaten.Tabellennamen.ReplaceTablenames(sql), FirmenStammdaten.Database.ServerConnection);
			cmd.Parameters.Add(new SqlParameter("@ID", ID));
			return cmd;
		}

		/// <summary> True if a constant of the kind other than the one with this ID already has the number </summary>
		public bool NummerVergeben(Guid ID, KonstanteKennung Kennung, int Nummer)
		{
			SqlCommand cmd = Befehl("SELECT count(*) FROM $KONSTANTEN$ WHERE Kennung = @K AND Nummer = @N AND ID <> @ID", ID);
			cmd.Parameters.Add(new SqlParameter("@K", (int)Kennung));
			cmd.Parameters.Add(new SqlParameter("@N", Nummer));
			return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
		}

		/// <summary> Writes the constant with this ID, a new one if there is none yet </summary>
		public void Speichern(Guid ID, KonstanteKennung Kennung, int Nummer, string Bezeichnung, string Wert)
		{
			SqlCommand cmd = Befehl("INSERT INTO $KONSTANTEN$ (ID, Kennung, Nummer, Bezeichnung, Wert) VALUES (@ID, @K, @N, @B, @W) " +
				"ON CONFLICT (ID) DO UPDATE SET Kennung = @K, Nummer = @N, Bezeichnung = @B, Wert = @W", ID);
			cmd.Parameters.Add(new SqlParameter("@K", (int)Kennung));
			cmd.Parameters.Add(new SqlParameter("@N", Nummer));
			cmd.Parameters.Add(new SqlParameter("@B", Bezeichnung));
			cmd.Parameters.Add(new SqlParameter("@W", Wert));
			cmd.ExecuteNonQuery();
			FirmenStammdaten.Konstanten.Refresh();
		}

		/// <summary> Sets the Wert of the constant of the kind and number; a missing one is created with the Bezeichnung </summary>
		public void WertSetzen(KonstanteKennung Kennung, int Nummer, string Bezeichnung, string Wert)
		{
			KonstanteItemView kiv = FirmenStammdaten.Konstanten.Konstante(Kennung, Nummer);
			if(kiv == KonstanteItemView.Leer)
				Speichern(Guid.NewGuid(), Kennung, Nummer, Bezeichnung, Wert);
			else
				Speichern(kiv.ID, Kennung, Nummer, kiv.Bezeichnung, Wert);
		}

		public void Löschen(Guid ID)
		{
			Befehl("DELETE FROM $KONSTANTEN$ WHERE ID = @ID", ID).ExecuteNonQuery();
			FirmenStammdaten.Konstanten.Refresh();
		}
	}
}
