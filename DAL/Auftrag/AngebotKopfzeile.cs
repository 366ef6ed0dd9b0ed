using System;
using DAL.Common;
using DAL.Konfiguration;
using DAL.Stammdaten;

namespace DAL.Auftrag
{
	/// <summary>
	/// An offer. Its number is its Verwaltungsnummer, drawn from the offer range on first save.
	/// </summary>
	public class AngebotKopfzeile : Kopfzeile
	{
		public AngebotKopfzeile(FirmenStammdaten FirmenStammdaten, bool VomArchiv)
			: base(FirmenStammdaten, VomArchiv ? Kopfzeilenart.ArchivAngebot : Kopfzeilenart.Angebot)
		{
		}

		/// <summary> Stores the offer document and moves the status on to Angebot_gedruckt; Guid.Empty if Empty </summary>
		public Guid AngebotErstellen()
		{
			if(Empty)
				return Guid.Empty;
			KopfzeileItem ki = this;
			Guid Beleg = BelegErstellen(Belegart.Angebot, ki.Verwaltungsnummer, "Angebots-Nummer\n" + ki.Verwaltungsnummer + "\nAngebotsdatum\n" +
				ki.Auftragsdatum.ToShortDateString() + "\nKunden-Nummer\n" + ki.Kunde.Nummer);
			if(ki.Status.Nummer < FirmenStammdaten.Programmsteuerkonstanten.Angebot_gedruckt.Nummer)
				ki.Status = FirmenStammdaten.Programmsteuerkonstanten.Angebot_gedruckt;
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
				ki.Verwaltungsnummer = GetBelegnummer(FirmenStammdaten, Belegart.Angebot);
			base.Update();
		}
	}
}
