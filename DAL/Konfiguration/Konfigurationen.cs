using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Konstante;
using DAL.Stammdaten;
using DBAL.SQL.Client;

namespace DAL.Konfiguration
{
	/// <summary>
	/// The document settings of a company, per kind of document and order type, and the form
	/// text of each kind of document (a constant of kind Formulartext whose number is the Belegart).
	/// </summary>
	public class Konfigurationen
	{
		private readonly IDbConnection _DbConnection;
		private readonly Tabellennamen _Tabellennamen;
		private readonly Konstanten _Konstanten;

		public Konfigurationen(IDbConnection DbConnection, Tabellennamen Tabellennamen, Konstanten Konstanten)
		{
			_DbConnection = DbConnection;
			_Tabellennamen = Tabellennamen;
			_Konstanten = Konstanten;
		}

		public BelegKonfigurationItemView Auftragsbestätigung(KonstanteItemView Auftragsart)
		{
			return Belegkonfiguration(Belegart.Auftragsbestätigung, Auftragsart);
		}

		public BelegKonfigurationItemView Lieferschein(KonstanteItemView Auftragsart)
		{
			return Belegkonfiguration(Belegart.Lieferschein, Auftragsart);
		}

		public BelegKonfigurationItemView Rechnung(KonstanteItemView Auftragsart)
		{
			return Belegkonfiguration(Belegart.Rechnung, Auftragsart);
		}

		public KonstanteItemView Formulartext(Belegart Belegart)
		{
			return _Konstanten.Konstante(KonstanteKennung.Formulartext, (int)Belegart);
		}

		/// <summary> The settings for the order type, else those for every order type (Auftragsart NULL) </summary>
		internal BelegKonfigurationItemView Belegkonfiguration(Belegart Belegart, KonstanteItemView Auftragsart)
		{
			DataAdapterBase da = new DataAdapterBase(_DbConnection);
			da.SelectCommand.CommandText = _Tabellennamen.ReplaceTablenames("SELECT * FROM $BELEGKONFIGURATION$ WHERE Belegart = @Belegart AND (Auftragsart = @Auftragsart OR Auftragsart IS NULL) ORDER BY Auftragsart NULLS LAST LIMIT 1");
			da.SelectCommand.Parameters.Add(new SqlParameter("@Belegart", (int)Belegart));
			da.SelectCommand.Parameters.Add(new SqlParameter("@Auftragsart", Auftragsart.ID));
			return new BelegKonfigurationItemView(da.Fill(new DataTable()).Rows[0]);
		}

		/// <summary>
		/// Writes the switches (BelegKonfigId → bool), the blank lines between positions and the layout
		/// of the kind of document for the order type, or for every order type with KonstanteItemView.Leer.
		/// An order type without settings of its own gets them, made from those for every order type.
		/// </summary>
		public void BelegkonfigurationSpeichern(Belegart Belegart, KonstanteItemView Auftragsart, Hashtable Schalter, int Leerzeilen, string Layout)
		{
			DALItemDataAdapter da = new DALItemDataAdapter(_DbConnection, _Tabellennamen.ReplaceTablenames("$BELEGKONFIGURATION$"));
			DataTable dt = da.Fill(new DataTable(), Belegkonfiguration(Belegart, Auftragsart).ID);
			DataRow dr = dt.Rows[0];
			if(Auftragsart != KonstanteItemView.Leer && dr["Auftragsart"] == DBNull.Value)
			{
				DataRow Eigene = dt.NewRow();
				Eigene.ItemArray = dr.ItemArray;
				Eigene["ID"] = Guid.NewGuid();
				Eigene["Auftragsart"] = Auftragsart.ID;
				dt.Rows.Add(Eigene);
				dr = Eigene;
			}
			dr["LeerzeilenZwischenPositionen"] = Leerzeilen;
			dr["Layout"] = Layout;
			foreach(DictionaryEntry e in Schalter)
				dr[BelegKonfigurationItemView.Spalte((BelegKonfigId)e.Key)] = e.Value;
			da.Update(dt);
		}
	}
}
