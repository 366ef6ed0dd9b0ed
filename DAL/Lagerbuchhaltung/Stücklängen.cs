using System;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Lagerbuchhaltung
{
	/// <summary>
	/// Content of a cut lengths record: pairs of pieces and length (Stueck1/Menge1 to
	/// Stueck15/Menge15) of an article, with a name and a weight
	/// </summary>
	public class StücklängenItem : DALItemRow
	{
		/// <summary> The number of pairs of pieces and length a record holds </summary>
		public const int Paare = 15;

		public StücklängenItem(DataRow drStücklängen) : base(drStücklängen)
		{
		}

		public Guid ArtikelID { get { return (Guid)this["ArtikelID"]; } }
		public int Nummer { get { return (int)this["Nummer"]; } }
		public string Bezeichnung { get { return (string)this["Bezeichnung"]; } set { this["Bezeichnung"] = value; } }
		public double Gewicht { get { return (double)this["Gewicht"]; } set { this["Gewicht"] = value; } }

		/// <summary> The pieces of pair Nr (1 to Paare) </summary>
		public int Stück(int Nr)
		{
			return (int)this["Stueck" + Nr];
		}

		/// <summary> The length of pair Nr (1 to Paare) </summary>
		public double Menge(int Nr)
		{
			return (double)this["Menge" + Nr];
		}

		/// <summary> Sets pieces and length of pair Nr (1 to Paare) </summary>
		public void Setzen(int Nr, int Stück, double Menge)
		{
			this["Stueck" + Nr] = Stück;
			this["Menge" + Nr] = Menge;
		}
	}

	/// <summary>
	/// A cut lengths record of an article, which an order position takes by its number; the
	/// lists read them through StücklängenViewDataAdapter.
	/// </summary>
	public class Stücklängen : DALItem
	{
		private readonly IDbConnection DbConnection;
		private readonly Tabellennamen Tabellennamen;

		public Stücklängen(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(new DALItemDataAdapter(DbConnection, Tabellennamen.ReplaceTablenames("$STÜCKLÄNGEN$")))
		{
			this.DbConnection = DbConnection;
			this.Tabellennamen = Tabellennamen;
		}

		/// <summary> Reads the record with this ID; the object stays Empty if there is none </summary>
		public void Refresh(Guid ID)
		{
			DataRow dr = Load(ID);
			if(dr != null)
				Attach(new StücklängenItem(dr));
		}

		/// <summary> A new empty record of the article, with the article's next number; written by Update </summary>
		public void New(Guid ArtikelID)
		{
			SqlCommand cmd = new SqlCommand(Tabellennamen.ReplaceTablenames("SELECT coalesce(max(Nummer), 0) + 1 FROM $STÜCKLÄNGEN$ WHERE ArtikelID = @A"), DbConnection);
			cmd.Parameters.Add(new SqlParameter("@A", ArtikelID));
			int Nummer = Convert.ToInt32(cmd.ExecuteScalar());
			Clear();
			FillSchema();
			DataRow dr = NeueZeile(DefaultTable);
			dr["ArtikelID"] = ArtikelID;
			dr["Nummer"] = Nummer;
			Attach(new StücklängenItem(dr));
		}

		/// <summary> Deletes the record </summary>
		public void Delete()
		{
			if(Empty)
				return;
			_DALItem.Row.Delete();
			da.Update(DefaultTable);
			Clear();
		}

		public static explicit operator StücklängenItem(Stücklängen obj)
		{
			return (StücklängenItem)obj._DALItem;
		}
	}
}
