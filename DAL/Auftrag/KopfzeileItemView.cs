/*
 * Turns an order header into read-only fields for the lists. It can be built from a database row
 * or from a live KopfzeileItem. Both constructors fill the same fields, so a view built from an
 * unsaved header looks like one read from the database.
 */
using System;
using System.Data;
using DAL.Common;

namespace DAL.Auftrag
{
	/// <summary>
	/// A document header as the lists show it.
	/// </summary>
	public class KopfzeileItemView : DALItemView
	{
		public readonly int Verwaltungsnummer;
		public readonly int Rechnungsnummer;
		public readonly int Kundennummer;
		public readonly string Auftragsart;
		public readonly string Zuname;
		public readonly string Vorname;
		public readonly DateTime Auftragsdatum;
		/// <summary> The status's Bezeichnung </summary>
		public readonly string Status;
		public readonly string Preisliste;
		public readonly DateTime Lieferdatum;
		public readonly string PLZ;
		public readonly double Auftragswert;
		public readonly DateTime Rechnungsdatum;
		public readonly DateTime Valutadatum;

		/// <summary>
		/// Each field is read by column name with a direct cast, so a DBNull or a column of another
		/// type throws InvalidCastException rather than leaving a default.
		/// </summary>
		public KopfzeileItemView(DataRow drKopfzeile) : base(drKopfzeile)
		{
			Verwaltungsnummer = (int)drKopfzeile["Verwaltungsnummer"];
			Rechnungsnummer = (int)drKopfzeile["Rechnungsnummer"];
			// The customer number comes from the column named Kontaktnummer, not Kundennummer.
			Kundennummer = (int)drKopfzeile["Kontaktnummer"];
			Auftragsart = (string)drKopfzeile["Auftragsart"];
			Zuname = (string)drKopfzeile["Zuname"];
			Vorname = (string)drKopfzeile["Vorname"];
			Auftragsdatum = (DateTime)drKopfzeile["Auftragsdatum"];
			Status = (string)drKopfzeile["Status"];
			Preisliste = (string)drKopfzeile["Preisliste"];
			Lieferdatum = (DateTime)drKopfzeile["Lieferdatum"];
			PLZ = (string)drKopfzeile["PLZ"];
			Auftragswert = (double)drKopfzeile["Auftragswert"];
			Rechnungsdatum = (DateTime)drKopfzeile["Rechnungsdatum"];
			Valutadatum = (DateTime)drKopfzeile["Valutadatum"];
		}

		/// <summary> The header as it is now, also before it is saved </summary>
		public KopfzeileItemView(KopfzeileItem Kopfzeile) : base(Kopfzeile.ID)
		{
			Verwaltungsnummer = Kopfzeile.Verwaltungsnummer;
			Rechnungsnummer = Kopfzeile.Rechnungsnummer;
			// Kunde must be set, because its Nummer is read without a null check.
			Kundennummer = Kopfzeile.Kunde.Nummer;
			// Auftragsart and Status take the Bezeichnung of their objects, which gives the same
			// strings the row constructor reads from its columns.
			Auftragsart = Kopfzeile.Auftragsart.Bezeichnung;
			Zuname = Kopfzeile.Zuname;
			Vorname = Kopfzeile.Vorname;
			Auftragsdatum = Kopfzeile.Auftragsdatum;
			Status = Kopfzeile.Status.Bezeichnung;
			// Preisliste and Auftragswert are read through the item's indexer and cast, just as
			// the row constructor reads its columns.
			Preisliste = (string)Kopfzeile["Preisliste"];
			Lieferdatum = Kopfzeile.Lieferdatum;
			PLZ = Kopfzeile.PLZ;
			Auftragswert = (double)Kopfzeile["Auftragswert"];
			Rechnungsdatum = Kopfzeile.Rechnungsdatum;
			Valutadatum = Kopfzeile.Valutadatum;
		}
	}
}
