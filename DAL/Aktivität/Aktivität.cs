using System;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Aktivität
{
	/// <summary>
	/// Content of an activity record: what was done with a contact on a day, and by which user
	/// </summary>
	public class AktivitätItem : DALItemRow
	{
		public AktivitätItem(DataRow drAktivität) : base(drAktivität)
		{
		}

		public DateTime Datum
		{
			get { return (DateTime)this["Datum"]; }
			set { this["Datum"] = value; }
		}

		/// <summary> The contact the activity concerns </summary>
		public Guid KontaktID
		{
			get { return (Guid)Row["KontaktID"]; }
			set { this["KontaktID"] = value; }
		}

		/// <summary> The user's own contact who entered the activity </summary>
		public Guid BenutzerID
		{
			get { return (Guid)Row["BenutzerID"]; }
			set { this["BenutzerID"] = value; }
		}

		public string Zeichen
		{
			get { return (string)this["Zeichen"]; }
			set { this["Zeichen"] = value; }
		}

		public string Text
		{
			get { return (string)this["Text"]; }
			set { this["Text"] = value; }
		}
	}

	/// <summary>
	/// An activity: a note of what was done with a contact, entered by a user.
	/// </summary>
	public class Aktivität : DALItem
	{
		private readonly IDbConnection DbConnection;
		private readonly Tabellennamen Tabellennamen;

		public Aktivität(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(new DALItemDataAdapter(DbConnection, Tabellennamen.ReplaceTablenames("$AKTIVITÄTEN$")))
		{
			this.DbConnection = DbConnection;
			this.Tabellennamen = Tabellennamen;
		}

		/// <summary> Starts a new activity of today for the contact, entered by the user's contact BenutzerID </summary>
		public void New(Guid KontaktID, Guid BenutzerID)
		{
			Clear();
			FillSchema();
			DataRow dr = NeueZeile(DefaultTable);
			dr["Termin"] = DBNull.Value;
			dr["Datum"] = DateTime.Today;
			dr["KontaktID"] = KontaktID;
			dr["BenutzerID"] = BenutzerID;
			Attach(new AktivitätItem(dr));
		}

		/// <summary> Reads the activity with this ID; the object stays Empty if there is none </summary>
		public void Refresh(Guid ID)
		{
			DataRow dr = Load(ID);
			if(dr != null)
				Attach(new AktivitätItem(dr));
		}

		/// <summary> Deletes the activity </summary>
		public void Delete()
		{
			if(Empty)
				return;
			if(ItemState != DALItemState.Insert)
			{
				SqlCommand cmd = new SqlCommand(Tabellennamen.ReplaceTablenames("DELETE FROM $AKTIVITÄTEN$ WHERE ID = @ID"), DbConnection);
				cmd.Parameters.Add(new SqlParameter("@ID", _DALItem.ID));
				cmd.ExecuteNonQuery();
			}
			Clear();
		}

		public static explicit operator AktivitätItem(Aktivität obj)
		{
			return (AktivitätItem)obj._DALItem;
		}
	}
}
