/*
 * A report class extending Standard_ABRELI that, once the base constructor has run, adds two extra
 * group totals, "Gebinde" and "Getränke", built from the position lines. The overload taking
 * company data then reads logo and customer-number printing from the configuration for the
 * document type. The two longer overloads chain to it and then overwrite those flags with explicit
 * arguments, so an argument always wins over configuration.
 */
using System;
using System.Data;
using DAL.Konfiguration;
using DAL.Common.Reports;

namespace DAL.Auftrag.Reports
{
	public class Selsatro_ABRELI : Standard_ABRELI
	{
		public Selsatro_ABRELI( DataSet dsBeleg, Belegart _Belegart, Drucker Drucker):base(  dsBeleg,  _Belegart,  Drucker)
		{
			// Both keys are seeded with 0.00 so the reads in the loop below find an existing
			// entry.
			this.WarengruppenSummierungen.Add("Gebinde", 0.00);
			this.WarengruppenSummierungen.Add("Getränke", 0.00);
			
			double dValNew;
			int iValue;
			double dValueNew;
			foreach (Positionszeile Position in this.Positionszeilen)
			{
				//Gebinde
				if (Position.Warengruppe.StartsWith("500"))
				{
					dValNew = (double)this.WarengruppenSummierungen["Gebinde"];
					// Net amount adds beer tax after both discounts, e.g. 10.00 - 1.00 - 0.50 +
					// 0.20 = 8.70.
					dValNew += (Position.Positionspreis - Position.KonditionenrabattWert - Position.SonderrabattWert + Position.BiersteuerWert) ;
					this.WarengruppenSummierungen["Gebinde"] = dValNew;
					// Skips the article-number check, so a position counted under Gebinde is never
					// also counted under Getränke.
					continue;
				}
				//Getränke
				try
				{
					// A non-numeric article number throws and the empty catch skips it, so it
					// joins no total; "0750" parses to 750 and counts, "850" does not.
					iValue = int.Parse(Position.Artikelnummer);
					if (iValue < 800)
					{
						dValueNew = (double)this.WarengruppenSummierungen["Getränke"];
						dValueNew += (Position.Positionspreis - Position.KonditionenrabattWert - Position.SonderrabattWert + Position.BiersteuerWert);
						this.WarengruppenSummierungen["Getränke"] = dValueNew;
						continue;
					}
				}
				catch
				{
				}
			}
		}

		public Selsatro_ABRELI( Firmendaten.FirmenDaten fd, DataSet dsBeleg, Belegart _Belegart, Drucker Drucker):this(  dsBeleg,  _Belegart,  Drucker)
		{
			this.fd = fd;

			DAL.Konfiguration.Konfiguration Konfiguration  = new DAL.Konfiguration.Konfiguration( this.fd.Database.ServerConnection, this.fd.Tabellennamen );

			// Any document type not matched here falls back to the Auftragsbestätigung
			// configuration.
			if (_Belegart == Belegart.Lieferschein)
				Konfiguration.Refresh(KonfigurationKennung.Lieferschein, 0);
			else if (_Belegart== Belegart.Auftragsbestätigung)
				Konfiguration.Refresh(KonfigurationKennung.Auftragsbestätigung, 0);
			else if (_Belegart== Belegart.Rechnung)
				Konfiguration.Refresh(KonfigurationKennung.Rechnung, 0);
			else
				Konfiguration.Refresh(KonfigurationKennung.Auftragsbestätigung, 0);

			BelegKonfigurationItem item = new BelegKonfigurationItem(Konfiguration);

			FirmenLogoDrucken				= item[BelegKonfigId.FirmenLogoDrucken];
			Kundennummer_andrucken			= item[BelegKonfigId.KundennummerDrucken];
		}

		public Selsatro_ABRELI(Firmendaten.FirmenDaten fd, DataSet dsBeleg, Belegart _Belegart, Drucker Drucker, bool FirmenLogo_drucken): this(fd, dsBeleg,  _Belegart,  Drucker)
		{
			this.FirmenLogoDrucken				= FirmenLogo_drucken;
		}

		public Selsatro_ABRELI(Firmendaten.FirmenDaten fd, DataSet dsBeleg, Belegart _Belegart, Drucker Drucker, bool FirmenLogo_drucken, bool Kundennummer_drucken): this(fd, dsBeleg,  _Belegart,  Drucker, FirmenLogo_drucken)
		{
			this.Kundennummer_andrucken			= Kundennummer_drucken;
		}
	}
}
