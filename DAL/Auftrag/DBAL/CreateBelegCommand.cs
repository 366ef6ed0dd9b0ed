/*
 * Stores a complete document with one command of two statements. The first inserts the header and
 * takes its layout fields from the best matching configuration row. The second reads the position
 * XML with XMLTABLE and inserts one row per Pos element. Both statements use the same @ID, which
 * is created once in the constructor, so each instance stores exactly one document. The SQL uses
 * PostgreSQL syntax (||, NULLS LAST, RETURNING, XMLTABLE).
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Konfiguration;
using DAL.Konstante;
using DBAL.SQL.Client;

namespace DAL.Auftrag.DBAL
{
	/// <summary>
	/// Stores a document with its positions (Pos elements under Root, as
	/// Kopfzeile.SetupPositionszeileXML writes them) and the layout its settings give its kind;
	/// ExecuteScalar returns its ID. Its heading is that of its kind with its number. The two address texts go to Adresse (RechnungsadresseText,
	/// the block under Adressbezeichnung) and Anschrift (LieferadresseText, the recipient).
	/// MwStSatz, AuftragsWert, UST_Betrag and VerwaltungsnummerText are the company's and are not
	/// stored with the document.
	/// </summary>
	public class CreateBelegCommand : SqlCommand
	{
		public CreateBelegCommand(IDbConnection DbConnection, Tabellennamen Tabellennamen, KonstanteItemView Auftragsart, Belegart Belegart,
			int Verwaltungsnummer, int Belegnummer, DateTime Belegdatum, string RechnungsadresseText, string LieferadresseText, string Zusatztext,
			string BelegDatumText, double MwStSatz, int PositionsZeilenAbstand, double AuftragsWert, double UST_Betrag, bool MitPreis,
			string VerwaltungsnummerText, double Bruttoauftragswert, double Auftragsrabatt, double USTBetrag, string Währung,
			string Umsatzsteuerbefreiungstext, string USTWerte, string BruttowerteJeWährung, string PositionszeilenXML)
		{
			Connection = DbConnection;
			// The configuration rows for this kind whose Auftragsart matches or is NULL are
			// ordered with NULLs last, so a row for the specific Auftragsart beats the general
			// one. With no matching row the SELECT gives no row and no header is inserted. FOR
			// ORDINALITY numbers the positions 1, 2, 3 in document order, and a missing attribute
			// gives NULL. The column order of p.* must match the insert list after BelegID.
			CommandText = Tabellennamen.ReplaceTablenames(@"INSERT INTO $BELEGE$ (ID, Belegart, Auftragsart, Verwaltungsnummer, Belegnummer, Belegdatum,
	Anschrift, Adresse, Zusatztext, Zusatzinformation, LeerzeilenZwischenPositionen, MitPreis, Bruttoauftragswert, Auftragsrabatt, USTBetrag,
	Währung, USTBefreiungstext, USTPositionen, BruttoAuftragswerte, Überschrift, Adressbezeichnung, Betragbezeichnung, Rabattbezeichnung,
	Werbetext, FensterkuvertPosX, FensterkuvertPosY, AbstandVorÜberschrift)
SELECT @ID, @Belegart, @Auftragsart, @Verwaltungsnummer, @Belegnummer, @Belegdatum, @Anschrift, @Adresse, @Zusatztext, @Zusatzinformation,
	@Leerzeilen, @MitPreis, @Brutto, @Auftragsrabatt, @USTBetrag, @Waehrung, @USTBefreiungstext, @USTPositionen, @Bruttowerte,
	k.Überschrift || ' Nr. ' || @Belegnummer, k.Adressbezeichnung, k.Betragbezeichnung, k.Rabattbezeichnung, k.Werbetext, k.FensterkuvertPosX, k.FensterkuvertPosY, k.AbstandVorÜberschrift
FROM $BELEGKONFIGURATION$ AS k WHERE k.Belegart = @Belegart AND (k.Auftragsart = @Auftragsart OR k.Auftragsart IS NULL)
ORDER BY k.Auftragsart NULLS LAST LIMIT 1
RETURNING ID;
INSERT INTO $BELEGPOSITIONEN$ (BelegID, Nr, Artikelnummer, Text, Menge, Nachkommastellen, Mengeneinheit, Preis, Positionspreis, Verrechnungsmenge,
	Zusatztext, Sonderrabatt, SonderrabattWert, Konditionenrabatt, KonditionenrabattWert, Stücklängen, Biersteuer, Warengruppe)
SELECT @ID, p.* FROM XMLTABLE('/Root/Pos' PASSING CAST(@Positionen AS xml) COLUMNS Nr FOR ORDINALITY, Artikelnummer text PATH '@Artikelnummer',
	Text text PATH '@Text', Menge double precision PATH '@Menge', Nachkommastellen integer PATH '@Nachkommastellen', Mengeneinheit text PATH '@Mengeneinheit',
	Preis double precision PATH '@Preis', Positionspreis double precision PATH '@Positionspreis', Verrechnungsmenge integer PATH '@Verrechnungsmenge',
	Zusatztext text PATH '@Zusatztext', Sonderrabatt double precision PATH '@Sonderrabatt', SonderrabattWert double precision PATH '@SonderrabattWert',
	Konditionenrabatt double precision PATH '@Konditionenrabatt', KonditionenrabattWert double precision PATH '@KonditionenrabattWert',
	Stücklängen text PATH '@Stücklängen', Biersteuer double precision PATH '@Biersteuer', Warengruppe text PATH '@Warengruppe') AS p");
			// The ID is created here, once per command object, and both statements use it.
			Parameters.Add(new SqlParameter("@ID", Guid.NewGuid()));
			Parameters.Add(new SqlParameter("@Belegart", (int)Belegart));
			// Auftragsart must not be null, because its ID is read here.
			Parameters.Add(new SqlParameter("@Auftragsart", Auftragsart.ID));
			Parameters.Add(new SqlParameter("@Verwaltungsnummer", Verwaltungsnummer));
			Parameters.Add(new SqlParameter("@Belegnummer", Belegnummer));
			Parameters.Add(new SqlParameter("@Belegdatum", Belegdatum));
			Parameters.Add(new SqlParameter("@Anschrift", LieferadresseText));
			Parameters.Add(new SqlParameter("@Adresse", RechnungsadresseText));
			Parameters.Add(new SqlParameter("@Zusatztext", Zusatztext));
			// The date text goes into the Zusatzinformation column.
			Parameters.Add(new SqlParameter("@Zusatzinformation", BelegDatumText));
			// The line spacing between positions is stored in LeerzeilenZwischenPositionen.
			Parameters.Add(new SqlParameter("@Leerzeilen", PositionsZeilenAbstand));
			Parameters.Add(new SqlParameter("@MitPreis", MitPreis));
			Parameters.Add(new SqlParameter("@Brutto", Bruttoauftragswert));
			Parameters.Add(new SqlParameter("@Auftragsrabatt", Auftragsrabatt));
			Parameters.Add(new SqlParameter("@USTBetrag", USTBetrag));
			// The parameter name is spelled without the umlaut, to match @Waehrung in the SQL.
			Parameters.Add(new SqlParameter("@Waehrung", Währung));
			Parameters.Add(new SqlParameter("@USTBefreiungstext", Umsatzsteuerbefreiungstext));
			Parameters.Add(new SqlParameter("@USTPositionen", USTWerte));
			Parameters.Add(new SqlParameter("@Bruttowerte", BruttowerteJeWährung));
			Parameters.Add(new SqlParameter("@Positionen", PositionszeilenXML));
		}
	}
}
