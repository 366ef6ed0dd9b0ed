using System;
using System.Data;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Konfiguration;

namespace DAL.Auftrag.Reports
{
	/// <summary>
	/// Makes the report of a stored document (Kopfzeile.Beleg) in the layout its settings name
	/// for its kind and order type: Selsatro, SELLERO, Telrirex, else Standard. The screen's
	/// project switch does not change the document.
	/// </summary>
	public class ABRELI
	{
		public static MLReport Create(FirmenDaten fd, DataSet Beleg, Belegart Belegart, Drucker Drucker, bool Projektschalter, bool FirmenLogo_drucken)
		{
			Guid Auftragsart = (Guid)Beleg.Tables["Kopfzeile"].Rows[0]["Auftragsart"];
			switch(fd.Konfigurationen.Belegkonfiguration(Belegart, fd.Konstanten.Alle[Auftragsart]).Layout)
			{
				case "Selsatro":
					return new Selsatro_ABRELI(fd, Beleg, Belegart, Drucker, FirmenLogo_drucken);
				case "SELLERO":
					return new SELLERO_ABRELI(fd, Beleg, Belegart, Drucker, FirmenLogo_drucken);
				case "Telrirex":
					return new TelrirexABRELI(fd, Beleg, Belegart, Drucker, FirmenLogo_drucken);
				default:
					return new Standard_ABRELI(fd, Beleg, Belegart, Drucker, FirmenLogo_drucken);
			}
		}
	}
}
