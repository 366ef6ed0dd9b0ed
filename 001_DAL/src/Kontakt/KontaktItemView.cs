using System;
using System.Data;
using DAL.Common;

namespace DAL.Kontakt
{
	/// <summary>
	/// A contact (customer, supplier, sales rep, …) as lists and references show it.
	/// </summary>
	public class KontaktItemView : DALItemView
	{
		public readonly int Nummer;
		public readonly string Matchcode;

		/// <summary> No contact </summary>
		public static readonly KontaktItemView KeineAdresse = new KontaktItemView(Guid.Empty, 0, "");
		/// <summary> Every contact, where a list is filtered by contact </summary>
		public static readonly KontaktItemView AlleAdressen = new KontaktItemView(new Guid("ffffffff-ffff-ffff-ffff-ffffffffffff"), 0, "Alle");

		private KontaktItemView(Guid ID, int Nummer, string Matchcode) : base(ID)
		{
			this.Nummer = Nummer;
			this.Matchcode = Matchcode;
		}

		public KontaktItemView(DataRow drKontakt) : base(drKontakt)
		{
			Nummer = (int)drKontakt["Nummer"];
			Matchcode = (string)drKontakt["Matchcode"];
		}

		public KontaktItemView(Kontakt Kontakt) : this(((KontaktItem)Kontakt).Row)
		{
		}

		public override string ToString()
		{
			return Matchcode;
		}
	}
}
