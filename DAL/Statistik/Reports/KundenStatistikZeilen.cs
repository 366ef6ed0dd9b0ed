using System;
using System.Collections;

namespace DAL.Statistik.Reports
{
	/// <summary>
	/// The customer statistics as rows of text, for a file: the lines the report prints, without
	/// its sums and with its column headers. One row per invoice, or per customer and goods group;
	/// with customer numbers condensed one row per customer, as the report prints its customer
	/// sums. The amounts are formatted as the report prints them.
	/// </summary>
	public class KundenStatistikZeilen : KundenStatistik
	{
		private readonly bool KdNrVerdichten;

		public KundenStatistikZeilen(DAL.Firmendaten.FirmenDaten fd, ReportRestrictions Kriterien)
			: base(fd, Kriterien)
		{
			KdNrVerdichten = Kriterien.KdNrVerdichten;
		}

		/// <summary> The report's column headers, each on one line </summary>
		public string[] Kopfzeile
		{
			get
			{
				string[] Felder = new string[Spalten.Length];
				for(int i = 0; i < Spalten.Length; i++)
					Felder[i] = Spalten[i].ToString().Replace("\n", " ");
				return Felder;
			}
		}

		/// <summary> The rows, each a string[] of the fields in the order of Kopfzeile </summary>
		public ArrayList Zeilen()
		{
			ArrayList Zeilen = new ArrayList();
			ArrayList Kunden = new ArrayList();
			foreach(StatistikreportData d in data)
			{
				if(!KdNrVerdichten)
				{
					Zeilen.Add(Felder(d, true));
					continue;
				}
				// the rows come sorted by customer; a new customer starts a new sum
				StatistikreportData Summe = Kunden.Count == 0 ? null : (StatistikreportData)Kunden[Kunden.Count - 1];
				if(Summe == null || Summe.Kundennummer != d.Kundennummer)
				{
					Summe = new StatistikreportData();
					Summe.Kundennummer = d.Kundennummer;
					Kunden.Add(Summe);
				}
				Summe.Name = d.Name;
				Summe.laufenderMonat += d.laufenderMonat;
				Summe.laufendesJahr += d.laufendesJahr;
				Summe.Vorjahresvergleich += d.Vorjahresvergleich;
				Summe.Vorjahresumsatz += d.Vorjahresumsatz;
			}
			foreach(StatistikreportData Summe in Kunden)
				Zeilen.Add(Felder(Summe, false));
			return Zeilen;
		}

		private static string[] Felder(StatistikreportData d, bool MitWarengruppe)
		{
			return new string[] {
				d.Kundennummer.ToString(), d.Name.Trim(),
				MitWarengruppe ? d.Warengruppenummer.ToString() : "", MitWarengruppe ? d.Warengruppebezeichnung : "",
				d.laufenderMonat.ToString("#,##0.00"), d.laufendesJahr.ToString("#,##0.00"),
				d.Vorjahresvergleich.ToString("#,##0.00"), d.Vorjahresumsatz.ToString("#,##0.00") };
		}
	}
}
