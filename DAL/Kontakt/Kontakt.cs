using System;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Konstante;
using DAL.Stammdaten;
using DBAL.SQL.Client;

namespace DAL.Kontakt
{
	/// <summary>
	/// Content of an address record
	/// </summary>
	public class KontaktItem : DALItemRow
	{
		public KontaktItem(DataRow drKontakt) : base(drKontakt)
		{
		}
	}

	/// <summary> What a company keeps of a contact that is its employee </summary>
	public class MitarbeiterzusatzdatenItem : DALItemRow
	{
		public MitarbeiterzusatzdatenItem(DataRow drMitarbeiter) : base(drMitarbeiter)
		{
		}

		/// <summary> The employee's short code </summary>
		public string Kürzel
		{
			get { return (string)this["Kürzel"]; }
			set { this["Kürzel"] = value; }
		}
	}

	/// <summary> What a company keeps of a contact that is its customer </summary>
	public class Kundenzusatzdaten
	{
		public readonly KontaktItemView Vertreter1;
		public readonly KontaktItemView Vertreter2;
		public readonly KonstanteItemView Währung;
		public readonly KonstanteItemView Branche;
		public readonly KonstanteItemView Kundengruppe;
		public readonly KonstanteItemView Verkaufsgebiet;

		internal Kundenzusatzdaten(KontaktViewList Kontakte, Konstanten Konstanten, DataRow drKunde)
		{
			Vertreter1 = Kontakte[(Guid)drKunde["Vertreter1"]];
			Vertreter2 = Kontakte[(Guid)drKunde["Vertreter2"]];
			Währung = Konstante(Konstanten, drKunde["Währung"]);
			Branche = Konstante(Konstanten, drKunde["Branche"]);
			Kundengruppe = Konstante(Konstanten, drKunde["Kundengruppe"]);
			Verkaufsgebiet = Konstante(Konstanten, drKunde["Verkaufsgebiet"]);
		}

		/// <summary> The constant of the column; Leer where it names none </summary>
		private static KonstanteItemView Konstante(Konstanten Konstanten, object ID)
		{
			return ID == DBNull.Value ? KonstanteItemView.Leer : Konstanten.Alle[(Guid)ID];
		}
	}

	/// <summary> What a company keeps of a contact that is its supplier </summary>
	public class Lieferantenzusatzdaten
	{
		public readonly KonstanteItemView Wareneingangskontogruppe;

		internal Lieferantenzusatzdaten(Konstanten Konstanten, DataRow drLieferant)
		{
			Wareneingangskontogruppe = Konstanten.Alle[(Guid)drLieferant["Wareneingangskontogruppe"]];
		}
	}

	/// <summary>
	/// A contact with the customer and supplier data the company keeps of it; either is null
	/// when the contact is not the company's customer or supplier.
	/// </summary>
	public class Kontakt : DALItem
	{
		private readonly FirmenStammdaten FirmenStammdaten;
		public Kundenzusatzdaten Kundenzusatzdaten = null;
		public Lieferantenzusatzdaten Lieferantenzusatzdaten = null;
		public MitarbeiterzusatzdatenItem Mitarbeiterzusatzdaten = null;
		private DataTable Mitarbeiter;
		private DALItemDataAdapter daMitarbeiter;

		public Kontakt(FirmenStammdaten FirmenStammdaten)
			: base(new DALItemDataAdapter(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen.ReplaceTablenames("$ADRESSEN$")))
		{
			this.FirmenStammdaten = FirmenStammdaten;
			daMitarbeiter = new DALItemDataAdapter(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen.ReplaceTablenames("$MITARBEITER$"));
		}

		/// <summary> Reads the contact with this ID; the object stays Empty if there is none </summary>
		public void Refresh(Guid ID)
		{
			DataRow dr = Load(ID);
			Kundenzusatzdaten = null;
			Lieferantenzusatzdaten = null;
			Mitarbeiterzusatzdaten = null;
			if(dr == null)
				return;
			Attach(new KontaktItem(dr));

			DataRow drKunde = Zusatzdaten("$KUNDEN$", ID);
			if(drKunde != null)
				Kundenzusatzdaten = new Kundenzusatzdaten(new KontaktViewList(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen), FirmenStammdaten.Konstanten, drKunde);
			DataRow drLieferant = Zusatzdaten("$LIEFERANTEN$", ID);
			if(drLieferant != null)
				Lieferantenzusatzdaten = new Lieferantenzusatzdaten(FirmenStammdaten.Konstanten, drLieferant);
			daMitarbeiter.Fill(Mitarbeiter = new DataTable(), ID);
			if(Mitarbeiter.Rows.Count > 0)
				Mitarbeiterzusatzdaten = new MitarbeiterzusatzdatenItem(Mitarbeiter.Rows[0]);
		}

		/// <summary> Writes the contact and its employee data </summary>
		public override void Update()
		{
			base.Update();
			if(Mitarbeiterzusatzdaten != null)
				daMitarbeiter.Update(Mitarbeiter);
		}

		/// <summary> A new contact with the next free number, not yet written </summary>
		public void New()
		{
			Clear();
			FillSchema();
			DataRow dr = NeueZeile(DefaultTable);
			SqlCommand cmd = new SqlCommand(FirmenStammdaten.Tabellennamen.ReplaceTablenames("SELECT COALESCE(MAX(Nummer), 0) + 1 FROM $ADRESSEN$"), FirmenStammdaten.Database.ServerConnection);
			dr["Nummer"] = Convert.ToInt32(cmd.ExecuteScalar());
			Attach(new KontaktItem(dr));
			Kundenzusatzdaten = null;
			Lieferantenzusatzdaten = null;
			Mitarbeiterzusatzdaten = null;
		}

		/// <summary> Makes the written contact a customer, supplier or employee (if it is not one yet) and reads it again </summary>
		public void ZusatzdatenAnlegen(bool Kunde, bool Lieferant, bool Mitarbeiter = false)
		{
			Guid ID = ((KontaktItem)this).ID;
			if(Mitarbeiter && Mitarbeiterzusatzdaten == null)
				Ausführen("INSERT INTO $MITARBEITER$ (ID) VALUES (@ID)", ID);
			if(Kunde && Kundenzusatzdaten == null)
				Ausführen("INSERT INTO $KUNDEN$ (ID) VALUES (@ID)", ID);
			if(Lieferant && Lieferantenzusatzdaten == null)
				Ausführen("INSERT INTO $LIEFERANTEN$ (ID, Wareneingangskontogruppe) SELECT @ID, ID FROM $KONSTANTEN$ WHERE Kennung = " + (int)KonstanteKennung.Wareneingangskontogruppe + " ORDER BY Nummer LIMIT 1", ID);
			Refresh(ID);
		}

		/// <summary> Writes the customer data of the written contact (a constant Leer as none) and reads it again </summary>
		public void KundenzusatzdatenSpeichern(KontaktItemView Vertreter1, KontaktItemView Vertreter2, KonstanteItemView Währung, KonstanteItemView Branche,
			KonstanteItemView Kundengruppe, KonstanteItemView Verkaufsgebiet)
		{
			Guid ID = ((KontaktItem)this).ID;
			SqlCommand cmd = new SqlCommand(FirmenStammdaten.Tabellennamen.ReplaceTablenames("UPDATE $KUNDEN$ SET Vertreter1 = @V1, Vertreter2 = @V2, " +
				"Währung = @W, Branche = @B, Kundengruppe = @G, Verkaufsgebiet = @V WHERE ID = @ID"), FirmenStammdaten.Database.ServerConnection);
			cmd.Parameters.Add(new SqlParameter("@ID", ID));
			cmd.Parameters.Add(new SqlParameter("@V1", Vertreter1.ID));
			cmd.Parameters.Add(new SqlParameter("@V2", Vertreter2.ID));
			cmd.Parameters.Add(new SqlParameter("@W", Währung == KonstanteItemView.Leer ? null : (object)Währung.ID));
			cmd.Parameters.Add(new SqlParameter("@B", Branche == KonstanteItemView.Leer ? null : (object)Branche.ID));
			cmd.Parameters.Add(new SqlParameter("@G", Kundengruppe == KonstanteItemView.Leer ? null : (object)Kundengruppe.ID));
			cmd.Parameters.Add(new SqlParameter("@V", Verkaufsgebiet == KonstanteItemView.Leer ? null : (object)Verkaufsgebiet.ID));
			cmd.ExecuteNonQuery();
			Refresh(ID);
		}

		/// <summary> Writes the supplier's goods-receipt account group and reads the contact again </summary>
		public void LieferantenzusatzdatenSpeichern(KonstanteItemView Wareneingangskontogruppe)
		{
			Guid ID = ((KontaktItem)this).ID;
			SqlCommand cmd = new SqlCommand(FirmenStammdaten.Tabellennamen.ReplaceTablenames("UPDATE $LIEFERANTEN$ SET Wareneingangskontogruppe = @W WHERE ID = @ID"),
				FirmenStammdaten.Database.ServerConnection);
			cmd.Parameters.Add(new SqlParameter("@ID", ID));
			cmd.Parameters.Add(new SqlParameter("@W", Wareneingangskontogruppe.ID));
			cmd.ExecuteNonQuery();
			Refresh(ID);
		}

		/// <summary> Deletes the contact with its customer, supplier and employee data </summary>
		public void Delete()
		{
			if(Empty)
				return;
			Guid ID = ((KontaktItem)this).ID;
			Ausführen("DELETE FROM $KUNDEN$ WHERE ID = @ID", ID);
			Ausführen("DELETE FROM $LIEFERANTEN$ WHERE ID = @ID", ID);
			Ausführen("DELETE FROM $MITARBEITER$ WHERE ID = @ID", ID);
			Ausführen("DELETE FROM $ADRESSEN$ WHERE ID = @ID", ID);
			Clear();
			Kundenzusatzdaten = null;
			Lieferantenzusatzdaten = null;
			Mitarbeiterzusatzdaten = null;
		}

		private void Ausführen(string sql, Guid ID)
		{
			SqlCommand cmd = new SqlCommand(FirmenStammdaten.Tabellennamen.ReplaceTablenames(sql), FirmenStammdaten.Database.ServerConnection);
			cmd.Parameters.Add(new SqlParameter("@ID", ID));
			cmd.ExecuteNonQuery();
		}

		private DataRow Zusatzdaten(string Tabelle, Guid ID)
		{
			DataAdapterBase da = new DataAdapterBase(FirmenStammdaten.Database.ServerConnection);
			da.SelectCommand.CommandText = FirmenStammdaten.Tabellennamen.ReplaceTablenames("SELECT * FROM " + Tabelle + " WHERE ID = @ID");
			da.SelectCommand.Parameters.Add(new SqlParameter("@ID", ID));
			DataTable dt = da.Fill(new DataTable());
			return dt.Rows.Count == 0 ? null : dt.Rows[0];
		}

		public static implicit operator KontaktItem(Kontakt obj)
		{
			return (KontaktItem)obj._DALItem;
		}
	}
}
