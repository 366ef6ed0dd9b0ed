using System;
using System.Collections;
using System.Data;
using DBAL.SQL.Client;

namespace DAL.Masterdaten
{
	/// <summary>
	/// The data all companies share: the companies, the users, and each user's role and own
	/// contact in a company (berechtigungen).
	/// </summary>
	public class MasterDaten
	{
		private readonly global::DBAL.Database _Database;

		public MasterDaten(global::DBAL.Database Database)
		{
			_Database = Database;
		}

		private DataTable Lesen(string sql, params object[] Werte)
		{
			SqlDataAdapter da = new SqlDataAdapter();
			da.SelectCommand = new SqlCommand(sql, _Database.ServerConnection);
			for(int i = 0; i < Werte.Length; i++)
				da.SelectCommand.Parameters.Add(new SqlParameter("@p" + i, Werte[i]));
			DataTable Tabelle = new DataTable();
			da.Fill(Tabelle);
			return Tabelle;
		}

		/// <summary> The user of this name, or null if there is none </summary>
		public BenutzerItemView Benutzer(string Benutzername)
		{
			DataTable Tabelle = Lesen("SELECT ID, Benutzername FROM benutzer WHERE Benutzername = @p0", Benutzername);
			return Tabelle.Rows.Count == 0 ? null : new BenutzerItemView(Tabelle.Rows[0]);
		}

		/// <summary> The companies in which the user has a role, by number </summary>
		public ArrayList Firmen(BenutzerItemView Benutzer)
		{
			ArrayList Firmen = new ArrayList();
			foreach(DataRow dr in Lesen("SELECT f.* FROM firmen AS f JOIN berechtigungen AS b ON b.FirmaID = f.ID " +
				"WHERE b.BenutzerID = @p0 ORDER BY f.Nummer", Benutzer.ID).Rows)
				Firmen.Add(new FirmaItemView(dr));
			return Firmen;
		}

		/// <summary> All users, by name </summary>
		public ArrayList Benutzerliste()
		{
			ArrayList Liste = new ArrayList();
			foreach(DataRow dr in Lesen("SELECT ID, Benutzername FROM benutzer ORDER BY Benutzername").Rows)
				Liste.Add(new BenutzerItemView(dr));
			return Liste;
		}

		/// <summary> All companies, by number </summary>
		public ArrayList Firmen()
		{
			ArrayList Firmen = new ArrayList();
			foreach(DataRow dr in Lesen("SELECT * FROM firmen ORDER BY Nummer").Rows)
				Firmen.Add(new FirmaItemView(dr));
			return Firmen;
		}

		/// <summary>
		/// Gives the user, created if there is none of the name, the role in the company; with the
		/// role null the user has none there. It takes effect at the user's next start.
		/// </summary>
		public void BerechtigungSpeichern(string Benutzername, FirmaItemView Firma, object Benutzerrolle)
		{
			Lesen("INSERT INTO benutzer (ID, Benutzername) VALUES (@p0, @p1) ON CONFLICT (Benutzername) DO NOTHING", Guid.NewGuid(), Benutzername);
			Guid BenutzerID = Benutzer(Benutzername).ID;
			if(Benutzerrolle == null)
				Lesen("DELETE FROM berechtigungen WHERE BenutzerID = @p0 AND FirmaID = @p1", BenutzerID, Firma.ID);
			else
				Lesen("INSERT INTO berechtigungen (BenutzerID, FirmaID, Benutzerrolle) VALUES (@p0, @p1, @p2) " +
					"ON CONFLICT (BenutzerID, FirmaID) DO UPDATE SET Benutzerrolle = @p2", BenutzerID, Firma.ID, (int)Benutzerrolle);
		}

		/// <summary> The user's role in the company; Sachbearbeiter where none is given </summary>
		public DAL.Berechtigung.Benutzerrolle Benutzerrolle(FirmaItemView Firma, string Benutzername)
		{
			DataTable Tabelle = Lesen(BerechtigungSql, Firma.ID, Benutzername);
			return Tabelle.Rows.Count == 0 ? DAL.Berechtigung.Benutzerrolle.Sachbearbeiter : (DAL.Berechtigung.Benutzerrolle)(int)Tabelle.Rows[0]["Benutzerrolle"];
		}

		/// <summary> The ID of the user's own contact in the company; Guid.Empty where none is given </summary>
		public Guid Kontakt(FirmaItemView Firma, string Benutzername)
		{
			DataTable Tabelle = Lesen(BerechtigungSql, Firma.ID, Benutzername);
			return Tabelle.Rows.Count == 0 ? Guid.Empty : (Guid)Tabelle.Rows[0]["KontaktID"];
		}

		private const string BerechtigungSql = "SELECT b.Benutzerrolle, b.KontaktID FROM berechtigungen AS b JOIN benutzer AS u ON u.ID = b.BenutzerID " +
			"WHERE b.FirmaID = @p0 AND u.Benutzername = @p1";
	}
}
