namespace DAL.Konstante
{
	/// <summary>
	/// Kind of a constant. The constant of a kind with the lowest number is its standard value
	/// (Standardwerte). The values are stored in the constants table, so they must not change.
	/// </summary>
	public enum KonstanteKennung
	{
		Waehrung = 1,
		Status = 2,
		Zugangsgrund = 3,
		Hauptlager = 4,
		StandardWarengruppe = 5,
		StandardVerkaufsverpackungseinheit = 6,
		Preiscode1 = 7,
		Formulartext = 8,
		Wareneinkaufskonto = 9,
		Wareneingangskontogruppe = 10,
		Umsatzsteuerschlüssel = 11,
		Auftragsart = 12,
		Zahlungsbedingung = 13,
		Erlöskontogruppe = 14,
		Umsatzsteuergruppe = 15,
		Umsatzsteuerbefreiungstext = 16,
		Erlöskonto = 17,
		Branche = 18,
		Kundengruppe = 19,
		Verkaufsgebiet = 20,
		// The kinds that the layouts of the export (DAL.ImportExport.Export) name
		Anredeschluesselzeile = 21,
		Adresskonditionsgruppe = 22,
		Rabattstargruppe = 23,
		Preisstargruppe = 24,
		Liefervorschrift = 25,
		Versandart = 26,
		Ansprechpartneradresse = 27,
		Kundenkontaktart = 28,
		Umsatzsteueridentifikationslaendercode = 29,
		Umsatzsteuerausweis = 30,
		Mehrwertsteuersatz = 31,
		Pauschalkunde = 32,
		Lieferantenkonditionsgruppe = 33,
		BesondereZeichnungen = 34,
		Artikelhauptgruppe = 35,
		Artikelgruppe = 36,
		ArtikelausweisMWSt = 37,
		ArtikelausweisStatistikcode = 38,
		ArtikelausweisKennzeichen = 39,
		Artikelherstellerschluesselzeile = 40,
		ArtikelausweisArtikelart = 41,
		/// <summary> A company's switch of a program feature: Nummer is the ProjektschalterID, Wert "1" is on </summary>
		Projektschalter = 42
	}
}
