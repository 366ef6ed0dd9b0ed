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

		public string Anrede { get { return (string)this["Anrede"]; } }
		public string Zuname { get { return (string)this["Zuname"]; } }
		public string Vorname { get { return (string)this["Vorname"]; } }
		public string Name2 { get { return (string)this["Name2"]; } }
		public string Name3 { get { return (string)this["Name3"]; } }
		public string Strasse { get { return (string)this["Strasse"]; } }
		public string Land { get { return (string)this["Land"]; } }
		public string PLZ { get { return (string)this["PLZ"]; } }
		public string Ort { get { return (string)this["Ort"]; } }
		public string UID_Nr { get { return (string)this["UID_Nr"]; } }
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

		public static explicit operator RechnungsanschriftItem(Rechnungsanschrift obj)
		{
			return (RechnungsanschriftItem)obj._DALItem;
		}
	}
}
