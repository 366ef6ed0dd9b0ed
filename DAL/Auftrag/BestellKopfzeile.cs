using System;
using DAL.Common;
using DAL.Konfiguration;
using DAL.Stammdaten;

namespace DAL.Auftrag
{
	/// <summary>
	/// A purchase order to a supplier (its Kunde). Its number is its Verwaltungsnummer, drawn from
	/// the purchase-order range on first save.
	/// </summary>
	public class BestellKopfzeile : Kopfzeile
	{
		public BestellKopfzeile(FirmenStammdaten FirmenStammdaten) : base(FirmenStammdaten, Kopfzeilenart.Bestellung)
		{
		}

		/// <summary> Stores the purchase-order document and moves the status on to Bestellung_gedruckt; Guid.Empty if Empty </summary>
		public Guid BestellungErstellen()
		{
			if(Empty)
				return Guid.Empty;
			KopfzeileItem ki = this;
			Guid Beleg = BelegErstellen(Belegart.Bestellung, ki.Verwaltungsnummer, "Bestell-Nummer\n" + ki.Verwaltungsnummer + "\nBestelldatum\n" +
				ki.Auftragsdatum.ToShortDateString() + "\nLiefertermin\n" + ki.Lieferdatum.ToShortDateString() + "\nLieferanten-Nummer\n" + ki.Kunde.Nummer);
			if(ki.Status.Nummer < FirmenStammdaten.Programmsteuerkonstanten.Bestellung_gedruckt.Nummer)
				ki.Status = FirmenStammdaten.Programmsteuerkonstanten.Bestellung_gedruckt;
			if(ki.ItemState != DALItemState.Insert)
				Update();
			return Beleg;
		}

		public override void Update()
		{
			if(Empty)
				return;
			KopfzeileItem ki = this;
			if(ki.Verwaltungsnummer == 0)
				ki.Verwaltungsnummer = GetBelegnummer(FirmenStammdaten, Belegart.Bestellung);
			base.Update();
		}
	}
}
