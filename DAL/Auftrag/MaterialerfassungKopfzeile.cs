/*
 * Header for material records of kind Materialschein; when saved without a Verwaltungsnummer, it
 * draws one from the Materialerfassung number series before the base save, and an empty header is
 * not saved.
 */
using DAL.Auftrag.DBAL;
using DAL.Stammdaten;
using DAL.Konstante;
using DAL.Konfiguration;
using DAL.Rechnungsanschrift;
using DAL.Common;
using DAL.Kontakt;

namespace DAL.Auftrag
{
	/// <summary>
	/// Zusammenfassende Beschreibung für MaterialerfassungKopfzeile.
	/// </summary>  
	public class MaterialerfassungKopfzeile:Kopfzeile
	{
		public MaterialerfassungKopfzeile(FirmenStammdaten FirmenStammdaten): base(FirmenStammdaten, Kopfzeilenart.Materialschein)
		{
		}
		public override void Update()
		{
			if(this.Empty)
				return;
			
			KopfzeileItem aItem				= (KopfzeileItem)this;

			if(aItem.Verwaltungsnummer == 0)
				aItem.Verwaltungsnummer = Kopfzeile.GetBelegnummer(FirmenStammdaten, Belegart.Materialerfassung);
			base.Update();
		}
	}
}
