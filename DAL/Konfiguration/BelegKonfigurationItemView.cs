using System;
using System.Data;
using DAL.Common;

namespace DAL.Konfiguration
{
	/// <summary>
	/// The settings of one kind of document for one order type: which details it prints and how
	/// many blank lines it leaves between positions.
	/// </summary>
	public class BelegKonfigurationItemView : DALItemView
	{
		private readonly DataRow _Row;

		public BelegKonfigurationItemView(DataRow drBelegKonfiguration) : base(drBelegKonfiguration)
		{
			_Row = drBelegKonfiguration;
		}

		public int LeerzeilenZwischenPositionen
		{
			get { return (int)_Row["LeerzeilenZwischenPositionen"]; }
		}

		/// <summary> The document layout: Standard, Selsatro, SELLERO or Telrirex </summary>
		public string Layout
		{
			get { return (string)_Row["Layout"]; }
		}

		public bool this[BelegKonfigId Id]
		{
			get { return (bool)_Row[Spalte(Id)]; }
		}

		/// <summary> The column of the switch: PostgreSQL keeps the first 63 characters of a longer column name </summary>
		internal static string Spalte(BelegKonfigId Id)
		{
			return Id.ToString().Length > 63 ? Id.ToString().Substring(0, 63) : Id.ToString();
		}
	}
}
