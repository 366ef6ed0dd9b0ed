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
		Verkaufsgebiet = 20
	}
}
