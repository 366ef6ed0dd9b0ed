using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Einkaufskondition;
using DAL.Kontakt;
using DAL.Stammdaten;
using DAL.Textbaustein;
using DAL.Verkaufskondition;
using DAL.Vertreterprovision;
using DBAL.SQL.Client;

namespace DAL.Artikel
{
	/// <summary> What the company keeps of an article beyond its master data </summary>
	public class Artikelzusatzdaten
	{
		public readonly double Nettopreis;

		internal Artikelzusatzdaten(double Nettopreis)
		{
			this.Nettopreis = Nettopreis;
		}
	}

	/// <summary>
	/// An article with its stock, its purchase prices per supplier and the conditions that are
	/// valid now.
	/// </summary>
	public class Artikel : DALItem
	{
		private readonly FirmenStammdaten FirmenStammdaten;
		private readonly DALItemDataAdapter daEinkaufspreise;
		private DataTable _Einkaufspreistabelle = new DataTable();
		private ArrayList _Einkaufspreise = new ArrayList();
		private double _Bestand = 0;
		private bool _Verkauf = true;

		public Artikel(FirmenStammdaten FirmenStammdaten)
			: base(new DALItemDataAdapter(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen.ReplaceTablenames("$ARTIKEL$")))
		{
			this.FirmenStammdaten = FirmenStammdaten;
			daEinkaufspreise = new DALItemDataAdapter(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen.ReplaceTablenames("$EINKAUFSPREISE$"));
			daEinkaufspreise.SelectCommand.CommandText = FirmenStammdaten.Tabellennamen.ReplaceTablenames("SELECT * FROM $EINKAUFSPREISE$ WHERE ArtikelID = @ID");
		}

		/// <summary> Reads the article with this number as shown (leading zeros may be left out); the object stays Empty if there is none </summary>
		public void Refresh(string Artikelnummer)
		{
			SqlCommand cmd = new SqlCommand(FirmenStammdaten.Tabellennamen.ReplaceTablenames("SELECT ID FROM $ARTIKEL$ WHERE Artikelnummer = @N"), FirmenStammdaten.Database.ServerConnection);
			cmd.Parameters.Add(new SqlParameter("@N", ArtikelnummerConverter.FromView(Artikelnummer)));
			object ID = cmd.ExecuteScalar();
			if(ID != null)
				Refresh((Guid)ID);
		}

		/// <summary> Reads the article with this ID; the object stays Empty if there is none </summary>
		public void Refresh(Guid ID)
		{
			DataRow dr = Load(ID);
			_Einkaufspreistabelle = new DataTable();
			_Einkaufspreise = new ArrayList();
			if(dr == null)
				return;
			IDbConnection conn = FirmenStammdaten.Database.ServerConnection;
			Tabellennamen tn = FirmenStammdaten.Tabellennamen;
			Attach(new ArtikelItem(dr, FirmenStammdaten.Konstanten, new TextbausteinViewList(conn, tn)));

			KontaktViewList Kontakte = new KontaktViewList(conn, tn);
			daEinkaufspreise.Fill(_Einkaufspreistabelle, ID);
			foreach(DataRow drEinkaufspreis in _Einkaufspreistabelle.Rows)
				_Einkaufspreise.Add(new EinkaufspreisItem(drEinkaufspreis, Kontakte[(Guid)drEinkaufspreis["LieferantID"]],
					FirmenStammdaten.Konstanten.Alle[(Guid)drEinkaufspreis["Währung"]], FirmenStammdaten.Konstanten.Alle[(Guid)drEinkaufspreis["VerrechnungsmengeEinheit"]]));

			SqlCommand cmd = new SqlCommand(tn.ReplaceTablenames("SELECT COALESCE(SUM(Menge), 0) FROM $LAGERBEWEGUNGEN$ WHERE ArtikelID = @ID"), conn);
			cmd.Parameters.Add(new SqlParameter("@ID", ID));
			_Bestand = (double)cmd.ExecuteScalar();
		}

		/// <summary> A new article, not yet written: a new ID, empty texts, no constants chosen, quantities of 1 </summary>
		public void New()
		{
			Clear();
			FillSchema();
			_Einkaufspreistabelle = new DataTable();
			daEinkaufspreise.FillSchema(_Einkaufspreistabelle);
			_Einkaufspreise = new ArrayList();
			_Bestand = 0;
			DataRow dr = NeueZeile(DefaultTable);
			dr["Verrechnungsmenge"] = 1;
			dr["Verpackungsmenge"] = 1;
			dr["Rabatt"] = true;
			dr["Lagerartikel"] = true;
			Attach(new ArtikelItem(dr, FirmenStammdaten.Konstanten, new TextbausteinViewList(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen)));
		}

		/// <summary> True if an article other than the one with this ID already has the article number </summary>
		public bool ArtikelnummerVergeben(Guid ID, string Artikelnummer)
		{
			SqlCommand cmd = new SqlCommand(FirmenStammdaten.Tabellennamen.ReplaceTablenames("SELECT count(*) FROM $ARTIKEL$ WHERE Artikelnummer = @Nummer AND ID <> @ID"),
				FirmenStammdaten.Database.ServerConnection);
			cmd.Parameters.Add(new SqlParameter("@Nummer", Artikelnummer));
			cmd.Parameters.Add(new SqlParameter("@ID", ID));
			return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
		}

		/// <summary> Deletes the article with its purchase prices, both or neither </summary>
		public void Delete()
		{
			if(Empty)
				return;
			if(_DALItem.Row.RowState != DataRowState.Detached)
			{
				SqlCommand cmd = new SqlCommand(FirmenStammdaten.Tabellennamen.ReplaceTablenames("DELETE FROM $EINKAUFSPREISE$ WHERE ArtikelID = @ID; DELETE FROM $ARTIKEL$ WHERE ID = @ID"),
					FirmenStammdaten.Database.ServerConnection);
				cmd.Parameters.Add(new SqlParameter("@ID", _DALItem.ID));
				cmd.ExecuteNonQuery();
			}
			Clear();
			_Einkaufspreistabelle = new DataTable();
			_Einkaufspreise = new ArrayList();
		}

		public static explicit operator ArtikelItem(Artikel obj)
		{
			return (ArtikelItem)obj._DALItem;
		}

		/// <summary> Stock: the sum of the article's stock movements </summary>
		public double Bestand
		{
			get { return _Bestand; }
		}

		/// <summary>
		/// The positions of the article still open on customer orders (Kopfzeilenart.Auftrag) or
		/// on purchase orders (Kopfzeilenart.Bestellung): Nummer, Kontaktnummer, Name, Datum and
		/// the quantity not yet delivered (Menge), by number.
		/// </summary>
		public DataTable OffenePositionen(Kopfzeilenart Art)
		{
			// an order is delivered once its delivery note is printed; a purchase order has no status past printing, its backlog alone counts
			int Geliefert = Art == Kopfzeilenart.Auftrag ? FirmenStammdaten.Programmsteuerkonstanten.Lieferschein_gedruckt.Nummer : int.MaxValue;
			DataAdapterBase da = new DataAdapterBase(FirmenStammdaten.Database.ServerConnection);
			da.SelectCommand.CommandText = FirmenStammdaten.Tabellennamen.ReplaceTablenames("SELECT a.Verwaltungsnummer AS Nummer, k.Nummer AS Kontaktnummer, " +
				"k.Matchcode AS Name, a.Auftragsdatum AS Datum, p.Rückstandsmenge AS Menge FROM $AUFTRAGSPOSITIONEN$ AS p JOIN $AUFTRÄGE$ AS a ON a.ID = p.Auftrag " +
				"JOIN $ADRESSEN$ AS k ON k.ID = a.KundenID JOIN $KONSTANTEN$ AS s ON s.ID = a.Status " +
				"WHERE p.ArtikelID = @ID AND p.Rückstandsmenge > 0 AND s.Nummer < @Geliefert ORDER BY a.Verwaltungsnummer, p.Positionsnummer", Art);
			da.SelectCommand.Parameters.Add(new SqlParameter("@ID", _DALItem.ID));
			da.SelectCommand.Parameters.Add(new SqlParameter("@Geliefert", Geliefert));
			return da.Fill(new DataTable());
		}

		/// <summary> Whether the article is sold in the position made of it, else bought (a purchase order); the header that makes the position sets it </summary>
		public bool Verkauf
		{
			get { return _Verkauf; }
			set { _Verkauf = value; }
		}

		public Artikelzusatzdaten Artikelzusatzdaten
		{
			get { return new Artikelzusatzdaten((double)_DALItem["Nettopreis"]); }
		}

		/// <summary> The purchase prices per supplier </summary>
		public ArrayList Einkaufspreise
		{
			get { return _Einkaufspreise; }
		}

		/// <summary> The purchase price from this supplier; a new one if there is none yet </summary>
		public EinkaufspreisItem Einkaufspreis(KontaktItemView Lieferant)
		{
			foreach(EinkaufspreisItem Einkaufspreis in _Einkaufspreise)
				if(Einkaufspreis.Lieferant == Lieferant)
					return Einkaufspreis;

			ArtikelItem ai = (ArtikelItem)this;
			DataRow dr = _Einkaufspreistabelle.NewRow();
			dr["ArtikelID"] = ai.ID;
			dr["Lieferant_Bezeichnung"] = ai.Bezeichnung;
			dr["Lieferant_Artikelnummer"] = "";
			dr["Einkaufspreis"] = 0.0;
			dr["Einkaufsfaktor"] = 1.0;
			dr["Menge"] = 0.0;
			dr["Verrechnungsmenge"] = ai.Verrechnungsmenge;
			dr["Datum"] = DateTime.Now;
			return new EinkaufspreisItem(dr, Lieferant, ai.Währung, ai.VerrechnungsmengeEinheit);
		}

		/// <summary> The purchase price set last, or null </summary>
		public EinkaufspreisItem AktuellerEinkaufspreis
		{
			get
			{
				EinkaufspreisItem Aktuell = null;
				foreach(EinkaufspreisItem Einkaufspreis in _Einkaufspreise)
					if(Aktuell == null || (DateTime)Einkaufspreis["Datum"] > (DateTime)Aktuell["Datum"])
						Aktuell = Einkaufspreis;
				return Aktuell;
			}
		}

		public VerkaufskonditionItem AktuelleVerkaufskondition
		{
			get { DataRow[] s = Aktuell("$VERKAUFSKONDITIONEN$"); return s == null ? null : new VerkaufskonditionItem(s); }
		}

		public EinkaufskonditionItem AktuelleEinkaufskondition
		{
			get { DataRow[] s = Aktuell("$EINKAUFSKONDITIONEN$"); return s == null ? null : new EinkaufskonditionItem(s); }
		}

		public VertreterprovisionItem AktuelleVertreterprovision
		{
			get { DataRow[] s = Aktuell("$VERTRETERPROVISIONEN$"); return s == null ? null : new VertreterprovisionItem(s); }
		}

		public PreislisteItem AktuellePreisliste
		{
			get { DataRow[] s = Aktuell("$PREISLISTEN$"); return s == null ? null : new PreislisteItem(s[0]); }
		}

		/// <summary>
		/// The article's rows of a condition table that are valid now: those of the latest
		/// GültigAb that is not in the future. Null if there are none.
		/// </summary>
		private DataRow[] Aktuell(string Tabelle)
		{
			DataAdapterBase da = new DataAdapterBase(FirmenStammdaten.Database.ServerConnection);
			da.SelectCommand.CommandText = FirmenStammdaten.Tabellennamen.ReplaceTablenames("SELECT * FROM " + Tabelle + " WHERE ArtikelID = @ID AND GültigAb = " +
				"(SELECT MAX(GültigAb) FROM " + Tabelle + " WHERE ArtikelID = @ID AND GültigAb <= LOCALTIMESTAMP)");
			da.SelectCommand.Parameters.Add(new SqlParameter("@ID", _DALItem.ID));
			DataTable dt = da.Fill(new DataTable());
			if(dt.Rows.Count == 0)
				return null;
			return dt.Select("", dt.Columns.Contains("AbMenge") ? "AbMenge" : "");
		}

		/// <summary> Writes the article and its new or changed purchase prices </summary>
		public override void Update()
		{
			if(Empty)
				return;
			base.Update();
			foreach(EinkaufspreisItem Einkaufspreis in _Einkaufspreise)
				if(Einkaufspreis.Row.RowState == DataRowState.Detached)
					_Einkaufspreistabelle.Rows.Add(Einkaufspreis.Row);
			daEinkaufspreise.Update(_Einkaufspreistabelle);
			foreach(EinkaufspreisItem Einkaufspreis in _Einkaufspreise)
				Einkaufspreis.AcceptChanges();
		}
	}
}
