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
		public readonly string MatchCode;
		public readonly string Gruppe;
		public readonly string Vorname;
		public readonly string Zuname;
		public readonly string PLZ;
		public readonly string Ort;
		public readonly bool Gelöscht;

		/// <summary> No contact </summary>
		public static readonly KontaktItemView KeineAdresse = new KontaktItemView(Guid.Empty, "");
		/// <summary> Every contact, where a list is filtered by contact </summary>
		public static readonly KontaktItemView AlleAdressen = new KontaktItemView(new Guid("ffffffff-ffff-ffff-ffff-ffffffffffff"), "Alle");

		private KontaktItemView(Guid ID, string MatchCode) : base(ID)
		{
			this.MatchCode = MatchCode;
			Gruppe = Vorname = Zuname = PLZ = Ort = "";
		}

		public KontaktItemView(DataRow drKontakt) : base(drKontakt)
		{
			Nummer = (int)drKontakt["Nummer"];
			MatchCode = (string)drKontakt["Matchcode"];
			Gruppe = (string)drKontakt["Gruppe"];
			Vorname = (string)drKontakt["Vorname"];
			Zuname = (string)drKontakt["Zuname"];
			PLZ = (string)drKontakt["PLZ"];
			Ort = (string)drKontakt["Ort"];
			Gelöscht = (bool)drKontakt["Gelöscht"];
		}

		public KontaktItemView(Kontakt Kontakt) : this(((KontaktItem)Kontakt).Row)
		{
		}

		/// <summary> The value of the column, as lists search it </summary>
		public object Wert(KontaktViewListSortColumns Spalte)
		{
			switch(Spalte)
			{
				case KontaktViewListSortColumns.Nummer: return Nummer;
				case KontaktViewListSortColumns.KontaktGruppe: return Gruppe;
				case KontaktViewListSortColumns.PLZ: return PLZ;
				case KontaktViewListSortColumns.Ort: return Ort;
				case KontaktViewListSortColumns.PersonVorname: return Vorname;
				case KontaktViewListSortColumns.PersonZuname: return Zuname;
				default: return MatchCode;
			}
		}

		public override string ToString()
		{
			return (MatchCode + "\n" + (Vorname + " " + Zuname).Trim() + "\n" + (PLZ + " " + Ort).Trim()).Trim();
		}
	}
}
