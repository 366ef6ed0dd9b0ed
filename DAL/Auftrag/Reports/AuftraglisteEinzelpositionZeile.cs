using System;
using System.Data;
using DAL.Common;
using DAL.Common.Reports;

namespace DAL.Auftrag.Reports
{
	/// <summary>
	/// Die Klasse hält alle Daten, die in einer Positionszeile der 
	/// Auftragsliste benötigt werden
	/// </summary>
	public class AuftraglisteEinzelpositionZeile : AuftraglistenZeile
	{
		// Gesetzt wenn kein Positionsdatensatz vorhanden ist
		public readonly bool Empty;

		public readonly double Bestellmenge;
		public readonly int Nachkommastellen;
		public readonly string Mengeneinheit;
		public readonly string Bezeichnung;
		public readonly double Preis;
		public readonly int Verrechnungsmenge;
		public readonly double Konditionenrabatt;
		public readonly double Sonderrabatt;
		public readonly string Zusatztext;
		public readonly string Artikelnummer;
		public readonly double Biersteuer;
		public readonly PositionszeilenTyp Typ;

		/// <summary>
		/// Inhalt des aktuellen Datensatz hinzufügen
		/// </summary>
		public AuftraglisteEinzelpositionZeile(IDataReader rd, Sortierdatum sd):base(rd, sd)
		{
			// Columns 0 to 11 are read by the base constructor; position columns start at 12.
			int i=12;
			object o = rd.GetValue(i++);
			// A null in the first position column marks an order without positions; all position
			// fields then keep their defaults.
			if (o == System.DBNull.Value)
			{
				Empty = true;
				return;
			}
			Empty = false;
				
			// The cast needs the column to come back as a double; any other numeric type throws.
			Bestellmenge = (double) o;
			Nachkommastellen = rd.GetInt32(i++);
			Mengeneinheit = rd.GetString(i++);
			Bezeichnung = rd.GetString(i++);
			Preis = rd.GetDouble(i++);
			Verrechnungsmenge = rd.GetInt32(i++);
			Konditionenrabatt = rd.GetDouble(i++);
			Sonderrabatt = rd.GetDouble(i++);
			Zusatztext = rd.GetString(i++);
			Artikelnummer = rd.GetString(i++);
			Guid GuidArtikel = rd.GetGuid(i++);
			Typ = Position.Typ(GuidArtikel, rd.GetGuid(i++));
			// Biersteuer is read from fixed column 24, not from the running index.
			Biersteuer = rd.GetDouble(24);
		}

		/// <summary>
		/// Der Positionsendbetrag nach Anwendung von Konditionenrabatt und Sonderrabatt
		/// </summary>
		public double Bestellwert
		{
			get
			{
				return Position.Positionswert(Preis, Bestellmenge, Verrechnungsmenge, Konditionenrabatt, Sonderrabatt, Biersteuer);
			}
		}

		/// <summary>
		/// Der in der Liste anzuzeigende Text
		/// </summary>
		public string Text
		{
			get
			{
				// The additional text goes on its own line under the description.
				if (Zusatztext != "")
					return Bezeichnung + "\n" + Zusatztext;
				return Bezeichnung;
			}
		}
	}
}
