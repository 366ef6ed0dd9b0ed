using System;
using System.Data;
using DAL.Common;
using DAL.Common.Reports;

namespace DAL.Auftrag.Reports
{
	/// <summary>
	/// Die Klasse hält alle Daten, die in einer Zeile der 
	/// Angebots-/Auftragsliste benötigt werden
	/// </summary>
	public class AuftraglistenZeile
	{
		public DateTime Datum;
		public DateTime Angebotsdatum;
		public DateTime Auftragsdatum;
		public DateTime Lieferdatum;
		public int Auftragsnummer;
		public string Status;
		public int Adressnummer;
		public string Name;
		public string PLZ;
		public string Ort;
		public string Währung;
		public double Auftragswert;

		/// <summary>
		/// Inhalt des aktuellen Datensatz hinzufügen
		/// </summary>
		public AuftraglistenZeile(IDataReader rd, Sortierdatum sd)
		{
			// Columns are read by position in this order, so the query must return them in exactly
			// this order; the subclass continues at index 12.
			int i=0;
			Auftragsnummer = rd.GetInt32(i++);
			Angebotsdatum = rd.GetDateTime(i++);
			Lieferdatum = rd.GetDateTime(i++);
			Auftragsdatum = rd.GetDateTime(i++);
			Status = rd.GetString(i++);
			Adressnummer = rd.GetInt32(i++);
			string Vorname = rd.GetString(i++);
			string Zuname = rd.GetString(i++);
			// With an empty Vorname only Zuname is used, so no trailing space is left; otherwise
			// Vorname is appended after Zuname.
			Name = (Vorname == "") ? Zuname : Zuname + " " + Vorname;
			PLZ = rd.GetString(i++);
			Ort = rd.GetString(i++);
			Auftragswert = rd.GetDouble(i++);
			Währung = rd.GetString(i++);

			// Datum is the date used for sorting and day groups; with an unlisted Sortierdatum it
			// stays DateTime.MinValue.
			switch (sd)
			{
				case Sortierdatum.Angebotsdatum: Datum = Angebotsdatum; break;
				case Sortierdatum.Auftragsdatum: Datum = Auftragsdatum; break;
				case Sortierdatum.Lieferdatum: Datum = Lieferdatum; break;
			}
		}

	}
}
