using System;
using DAL.Common.Reports;
using DAL.Auftrag.Reports.DBAL;
using DAL.Firmendaten;

namespace DAL.Auftrag.Reports
{
	/// <summary>
	/// Total list of material slips or purchase orders: the order list by Auftragsdatum, one line
	/// per header, under the labels of the kind
	/// </summary>
	public abstract class KopfzeilenlisteGesamt : AUAGListeGesamt
	{
		protected KopfzeilenlisteGesamt(string Liste, string Kopfzeile, string Datum, string Kontakt, string Wert,
			int VerwaltungsnummerVon, int VerwaltungsnummerBis, int KontaktnummerVon, int KontaktnummerBis, DateTime DatumVon, DateTime DatumBis)
			: base(VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis, Sortierdatum.Auftragsdatum)
		{
			Überschrift = Liste + " gesamt vom " + DateTime.Today.ToLongDateString();
			Listenbeschreibung = Datum + " vom " + DatumVon.ToShortDateString() + " bis " + DatumBis.ToShortDateString() +
				"\n" + Kontakt + " von " + KontaktnummerVon.ToString() + " bis " + KontaktnummerBis.ToString();
			// the base labelled the columns and the total for orders
			KopfzeilewertBezeichnung = Wert;
			Spalten[0] = new Spalte(Kopfzeile, 25, false, sfLeftTrim);
			Spalten[1] = new Spalte(Datum, 25, false, sfRight);
			Spalten[7] = new Spalte(Wert, 25, false, sfRight);
		}
	}

	/// <summary>
	/// Materialscheinliste mit einer Zeile pro Materialschein
	/// </summary>
	public class MaterialscheinlisteGesamt : KopfzeilenlisteGesamt
	{
		public MaterialscheinlisteGesamt(FirmenDaten fd, int VerwaltungsnummerVon, int VerwaltungsnummerBis, int KontaktnummerVon, int KontaktnummerBis, DateTime DatumVon, DateTime DatumBis)
			: base("Materialscheinliste", "Materialschein", "Datum", "Kunde", "Materialwert", VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis)
		{
			ReadKopfzeilen(new MaterialscheinlisteSQLCommand(fd.Database.ServerConnection, fd.Tabellennamen, VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis).ExecuteReader());
		}
	}

	/// <summary>
	/// Bestellliste mit einer Zeile pro Bestellung
	/// </summary>
	public class BestelllisteGesamt : KopfzeilenlisteGesamt
	{
		public BestelllisteGesamt(FirmenDaten fd, int VerwaltungsnummerVon, int VerwaltungsnummerBis, int KontaktnummerVon, int KontaktnummerBis, DateTime DatumVon, DateTime DatumBis)
			: base("Bestellliste", "Bestellung", "Bestelldatum", "Lieferant", "Bestellwert", VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis)
		{
			ReadKopfzeilen(new BestelllisteSQLCommand(fd.Database.ServerConnection, fd.Tabellennamen, VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis).ExecuteReader());
		}
	}
}
