using System;
using DAL.Common;
using DAL.Konfiguration;

namespace DAL.Stammdaten
{
	/// <summary>
	/// The data of one company that every part of the program reads: its database and table
	/// names, its constants and the settings derived from them.
	/// </summary>
	public class FirmenStammdaten
	{
		public readonly global::DBAL.Database Database;
		public readonly Tabellennamen Tabellennamen;
		public readonly Konstanten Konstanten;
		public readonly Standardwerte Standardwerte;
		public readonly Programmsteuerkonstanten Programmsteuerkonstanten;
		public readonly Konfigurationen Konfigurationen;

		/// <summary> The contacts that are the company's customers </summary>
		public Kontakt.KontaktViewList KundenViewList
		{
			get { return new Kontakt.KontaktViewList(Database.ServerConnection, Tabellennamen, "$KUNDEN$"); }
		}

		/// <summary> The contacts that are the company's suppliers </summary>
		public Kontakt.KontaktViewList LieferantenViewList
		{
			get { return new Kontakt.KontaktViewList(Database.ServerConnection, Tabellennamen, "$LIEFERANTEN$"); }
		}

		public FirmenStammdaten(global::DBAL.Database Database, Tabellennamen Tabellennamen)
		{
			this.Database = Database;
			this.Tabellennamen = Tabellennamen;
			Konstanten = new Konstanten(Database.ServerConnection, Tabellennamen);
			Standardwerte = new Standardwerte(Konstanten);
			Programmsteuerkonstanten = new Programmsteuerkonstanten(Konstanten);
			Konfigurationen = new Konfigurationen(Database.ServerConnection, Tabellennamen, Konstanten);
		}
	}
}
