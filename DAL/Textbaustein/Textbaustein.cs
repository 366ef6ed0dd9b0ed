using System;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Konstante;
using DAL.Stammdaten;
using DBAL.SQL.Client;

namespace DAL.Textbaustein
{
	/// <summary>
	/// Content of a text block record
	/// </summary>
	public class TextbausteinItem : DALItemRow
	{
		private static readonly string[] KonstanteSpalten = { "Mengeneinheit", "Warengruppe", "Umsatzsteuerschlüssel", "Erlöskonto" };

		/// <summary> Loads a text block read from the database and resolves its constants </summary>
		public TextbausteinItem(DataRow drTextbaustein, Konstanten Konstanten) : base(drTextbaustein)
		{
			foreach(string Spalte in KonstanteSpalten)
				this[Spalte] = Konstanten.Alle[(Guid)this[Spalte]];
			AcceptChanges();
		}

		public string Kennung { get { return (string)this["Kennung"]; } }
		public string Text { get { return (string)this["Text"]; } }
		public KonstanteItemView Mengeneinheit { get { return (KonstanteItemView)this["Mengeneinheit"]; } }
		public KonstanteItemView Warengruppe { get { return (KonstanteItemView)this["Warengruppe"]; } }
		public KonstanteItemView Umsatzsteuerschlüssel { get { return (KonstanteItemView)this["Umsatzsteuerschlüssel"]; } }
		public KonstanteItemView Erlöskonto { get { return (KonstanteItemView)this["Erlöskonto"]; } }
	}

	/// <summary>
	/// A text block: a text with the unit, goods group, VAT key and revenue account a position
	/// made from it takes.
	/// </summary>
	public class Textbaustein : DALItem
	{
		private readonly FirmenStammdaten FirmenStammdaten;

		public Textbaustein(FirmenStammdaten FirmenStammdaten)
			: base(new DALItemDataAdapter(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen.ReplaceTablenames("$TEXTBAUSTEINE$")))
		{
			this.FirmenStammdaten = FirmenStammdaten;
		}

		/// <summary> Reads the text block with this ID; the object stays Empty if there is none </summary>
		public void Refresh(Guid ID)
		{
			DataRow dr = Load(ID);
			if(dr != null)
				Attach(new TextbausteinItem(dr, FirmenStammdaten.Konstanten));
		}

		/// <summary> True if a text block other than the one with this ID already has the Kennung </summary>
		public bool KennungVergeben(Guid ID, string Kennung)
		{
			SqlCommand cmd = new SqlCommand(FirmenStammdaten.Tabellennamen.ReplaceTablenames("SELECT count(*) FROM $TEXTBAUSTEINE$ WHERE Kennung = @K AND ID <> @ID"),
				FirmenStammdaten.Database.ServerConnection);
			cmd.Parameters.Add(new SqlParameter("@K", Kennung));
			cmd.Parameters.Add(new SqlParameter("@ID", ID));
			return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
		}

		/// <summary> Writes the text block with this ID, a new one if there is none yet, and reads it again </summary>
		public void Speichern(Guid ID, string Kennung, string Text, KonstanteItemView Mengeneinheit, KonstanteItemView Warengruppe,
			KonstanteItemView Umsatzsteuerschlüssel, KonstanteItemView Erlöskonto)
		{
			Refresh(ID);
			string sql = Empty
				? "INSERT INTO $TEXTBAUSTEINE$ (ID, Kennung, Text, Mengeneinheit, Warengruppe, Umsatzsteuerschlüssel, Erlöskonto) VALUES (@ID, @K, @T, @M, @W, @U, @E)"
				: "UPDATE $TEXTBAUSTEINE$ SET Kennung = @K, Text = @T, Mengeneinheit = @M, Warengruppe = @W, Umsatzsteuerschlüssel = @U, Erlöskonto = @E WHERE ID = @ID";
			SqlCommand cmd = new SqlCommand(FirmenStammdaten.Tabellennamen.ReplaceTablenames(sql), FirmenStammdaten.Database.ServerConnection);
			cmd.Parameters.Add(new SqlParameter("@ID", ID));
			cmd.Parameters.Add(new SqlParameter("@K", Kennung));
			cmd.Parameters.Add(new SqlParameter("@T", Text));
			cmd.Parameters.Add(new SqlParameter("@M", Mengeneinheit.ID));
			cmd.Parameters.Add(new SqlParameter("@W", Warengruppe.ID));
			cmd.Parameters.Add(new SqlParameter("@U", Umsatzsteuerschlüssel.ID));
			cmd.Parameters.Add(new SqlParameter("@E", Erlöskonto.ID));
			cmd.ExecuteNonQuery();
			Clear();
			Refresh(ID);
		}

		/// <summary> Deletes the text block </summary>
		public void Delete()
		{
			if(Empty)
				return;
			SqlCommand cmd = new SqlCommand(FirmenStammdaten.Tabellennamen.ReplaceTablenames("DELETE FROM $TEXTBAUSTEINE$ WHERE ID = @ID"),
				FirmenStammdaten.Database.ServerConnection);
			cmd.Parameters.Add(new SqlParameter("@ID", ((TextbausteinItem)this).ID));
			cmd.ExecuteNonQuery();
			Clear();
		}

		public static explicit operator TextbausteinItem(Textbaustein obj)
		{
			return (TextbausteinItem)obj._DALItem;
		}
	}
}
