using System;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Rechnungsanschrift
{
	/// <summary>
	/// Content of an invoice address record
	/// </summary>
	public class RechnungsanschriftItem : DALItemRow
	{
		public RechnungsanschriftItem(DataRow drRechnungsanschrift) : base(drRechnungsanschrift)
		{
		}

		public string Anrede { get { return (string)this["Anrede"]; } set { this["Anrede"] = value; } }
		public string Zuname { get { return (string)this["Zuname"]; } set { this["Zuname"] = value; } }
		public string Vorname { get { return (string)this["Vorname"]; } set { this["Vorname"] = value; } }
		public string Name2 { get { return (string)this["Name2"]; } set { this["Name2"] = value; } }
		public string Name3 { get { return (string)this["Name3"]; } set { this["Name3"] = value; } }
		public string Strasse { get { return (string)this["Strasse"]; } set { this["Strasse"] = value; } }
		public string Land { get { return (string)this["Land"]; } set { this["Land"] = value; } }
		public string PLZ { get { return (string)this["PLZ"]; } set { this["PLZ"] = value; } }
		public string Ort { get { return (string)this["Ort"]; } set { this["Ort"] = value; } }
		public string UID_Nr { get { return (string)this["UID_Nr"]; } set { this["UID_Nr"] = value; } }
	}

	/// <summary>
	/// The address an invoice goes to when it is not the customer's own, kept per recipient.
	/// </summary>
	public class Rechnungsanschrift : DALItem
	{
		public Rechnungsanschrift(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(new DALItemDataAdapter(DbConnection, Tabellennamen.ReplaceTablenames("$RECHNUNGSANSCHRIFTEN$")))
		{
		}

		/// <summary> Reads the invoice address with this ID; the object stays Empty if there is none </summary>
		public void Refresh(Guid ID)
		{
			DataRow dr = Load(ID);
			if(dr != null)
				Attach(new RechnungsanschriftItem(dr));
		}

		/// <summary> A new invoice address for the recipient with this ID, empty but for the ID </summary>
		public void New(Guid ID)
		{
			Clear();
			FillSchema();
			DataRow dr = NeueZeile(DefaultTable);
			dr["ID"] = ID;
			Attach(new RechnungsanschriftItem(dr));
		}

		/// <summary> Deletes the invoice address </summary>
		public void Delete()
		{
			if(Empty)
				return;
			_DALItem.Row.Delete();
			da.Update(DefaultTable);
			Clear();
		}

		public static explicit operator RechnungsanschriftItem(Rechnungsanschrift obj)
		{
			return (RechnungsanschriftItem)obj._DALItem;
		}
	}
}
