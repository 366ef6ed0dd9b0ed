using System;
using System.IO;
using System.Text;
using DBAL.SQL.Client;
using System.Data;
using DAL.Common;
using DAL.Stammdaten;
using DAL.Auftrag.DBAL;


namespace DAL.Auftrag
{
	public class FIBU
	{
		/// <summary>
		/// Writes one field followed by a tab, so every line ends with a trailing tab after its
		/// last field.
		/// </summary>
		private static void WriteValue(object Value, StreamWriter sw)
		{
			string val = Value != null ? Value.ToString() : "";
			// Dates and doubles use the current culture's separators; the fixed "0,00" literals
			// elsewhere assume a comma decimal separator.
			if (Value is DateTime) val = ((DateTime)Value).ToString("dd.MM.yyyy");
			if (Value is double) val = ((double)Value).ToString("#,##0.00");
			// Embedded line breaks (\r\n or \n) are replaced by the literal text \r\n so that one
			// record stays on one line of the file.
			val = val.Replace("\r\n", "\n").Replace("\n", "\\r\\n");
			sw.Write(val);
			sw.Write("\t");
		}



		/// <summary>
		/// Writes one tab-separated line per customer to a fixed path, overwriting any earlier
		/// file.
		/// </summary>
		public static void ExportAdressen_Orlando(IDbConnection DbConnection, Tabellennamen Tabellennamen, DateTime DatumBis, Konstanten Konstanten)
		{
			SqlDataReader reader = null;
			StreamWriter sw = null;
			try
			{
				ExportAdressen_OrlandoCommand cmd = new ExportAdressen_OrlandoCommand(DbConnection, Tabellennamen, DatumBis);
				reader = (SqlDataReader)cmd.ExecuteReader();

				sw = new StreamWriter(@"c:\kunden1.txt", false, System.Text.Encoding.Default);
				// pos must advance in the exact column order of the export command's result set;
				// inserting or reordering a reader column shifts every later field.
				int pos = 0;
				while (reader.Read())
				{
					WriteValue(reader.GetValue(pos++), sw);		// Verwaltungsnummer
					WriteValue("D", sw);						// ImAufbauhandeldebitor
					WriteValue(reader.GetValue(pos++), sw);		// Kundennummer
					WriteValue(0, sw);							// Kundentyp
					WriteValue(1, sw);							// Mandantennummer
					WriteValue(reader.GetValue(pos++), sw);		// Name1
					WriteValue(reader.GetValue(pos++), sw);		// Name2
					WriteValue(reader.GetValue(pos++), sw);		// Suchname
					WriteValue(reader.GetValue(pos++), sw);		// Strasse
					WriteValue(reader.GetValue(pos++), sw);		// Postfach
					WriteValue(reader.GetValue(pos++), sw);		// Land
					WriteValue(reader.GetValue(pos++), sw);		// Postleitzahl
					WriteValue("", sw);							// Postfachort
					WriteValue(reader.GetValue(pos++), sw);		// Ort
					WriteValue(reader.GetValue(pos++), sw);		// Telefon
					WriteValue(reader.GetValue(pos++), sw);		// Telefax
					WriteValue("", sw);							// Telex
					WriteValue(reader.GetValue(pos++), sw);		// Email
					WriteValue(reader.GetValue(pos++), sw);		// Web
					WriteValue(reader.GetValue(pos++), sw);		// Dauerauftrag
					WriteValue("", sw);							// Vertreternummer
					WriteValue("", sw);							// Kundengruppenummer
					WriteValue("", sw);							// PreisGruppenummer
					WriteValue(0, sw);							// Währungsnummer
					// A null currency ID yields an empty currency name; a non-null ID is looked up
					// in Konstanten.Währung.
					object val = reader.GetValue(pos++);
					string bezeichnung = val != System.DBNull.Value ? Konstanten.Währung[(Guid)val].Bezeichnung : "";
					WriteValue(bezeichnung, sw);				// Preiswährung
					WriteValue("", sw);							// Familienmitglied
					WriteValue("N", sw);						// kunde_rechnung
					WriteValue(0, sw);							// Steuernummer
					WriteValue("O", sw);						// Lieferbedingungnummer
					WriteValue("", sw);							// GIILN
					WriteValue("N", sw);						// Preisinbrutto
					WriteValue("", sw);							// Bruttopreisteuercode
					WriteValue("", sw);							// zusätzlichekennung
					WriteValue(0, sw);							// visibel
					WriteValue(1, sw);							// hold_nummer
					WriteValue("0,00", sw);						// Provision
					WriteValue("0,00", sw);						// Fracht
					WriteValue("0,00", sw);						// frei_haus
					WriteValue(0, sw);							// status
					WriteValue(0, sw);							// Dispoeinzelteil
					WriteValue(0, sw);							// avisoacht
					WriteValue(0, sw);							// aviso
					WriteValue(0, sw);							// Kommission
					WriteValue(0, sw);							// kostensatz
					WriteValue("0,00", sw);						// instandhaltung
					WriteValue(0, sw);							// Objekteinzelteil
					WriteValue("0,00", sw);						// rabatt1
					WriteValue("", sw);							// telefonmiet
					WriteValue("", sw);							// telefonmietsumme
					WriteValue("", sw);							// exweglokal
					WriteValue("", sw);							// Texnr
					WriteValue("", sw);							// sonderrabattdatum
					WriteValue(reader.GetValue(pos++), sw);		// sonderrabattsatz
					WriteValue("", sw);							// sonderrabatt
					WriteValue(0, sw);							// Produktionsstufe
					WriteValue("BL", sw);						// Orlandoblockung
					WriteValue(reader.GetValue(pos++), sw);		// BLZ
					WriteValue("", sw);							// Kontonummer
					WriteValue("", sw);							// Kreditkartennummer
					WriteValue("", sw);							// Prüfziffer
					WriteValue("", sw);							// Gültigkeitsdaum
					WriteValue("", sw);							// Ablaufdatum
					WriteValue("", sw);							// Transaktionscode
					WriteValue("", sw);							// EuropäischeUmsatzsteuerIdentifikationsnummer
					WriteValue("", sw);							// Banknummer
					// This empty field adds one more tab at the end of each record.
					WriteValue("", sw);
					sw.WriteLine();
					// pos is reset so the next row is read from column 0 again.
					pos = 0;
				}
				sw.Flush();
				sw.Close();
			}
			finally
			{
				try
				{
					// reader is still null if the command failed, so this inner catch also
					// swallows that case.
					reader.Close();
				}
				catch
				{

				}
				// An error goes to the caller; the file keeps the lines written before it.
				if (sw != null)
					sw.Close();
			}
		}


		/// <summary>
		/// Writes one tab-separated booking line per reader row to a fixed path, overwriting any
		/// earlier file.
		/// </summary>
		public static void ExportBuchungssätze_Orlando(IDbConnection DbConnection, Tabellennamen Tabellennamen, DateTime DatumBis)
		{
			SqlDataReader reader = null;
			StreamWriter sw = null;
			try
			{
				ExportBuchungssätze_OrlandoCommand cmd = new ExportBuchungssätze_OrlandoCommand(DbConnection, Tabellennamen, DatumBis);
				reader = (SqlDataReader)cmd.ExecuteReader();

				sw = new StreamWriter(@"c:\journal1.txt", false, System.Text.Encoding.Default);
				int pos = 0;
				while (reader.Read())
				{
					WriteValue("J", sw);						// DATENSATZTYP
					WriteValue("", sw);							// MCID
					WriteValue(reader.GetValue(pos++), sw);		// DATUM
					WriteValue(reader.GetValue(pos++), sw);		// RECHNUNGNR
					WriteValue("XX", sw);						// KONTO
					WriteValue("", sw);							// GEGENKONTO
					string bezeichnung = reader.GetString(pos++);
					// Only the first four characters are exported; a shorter or null value throws
					// and ends the whole export.
					WriteValue(bezeichnung.Substring(0, 4), sw);// WKNR
					WriteValue("", sw);							// Text
					WriteValue("", sw);							// MAN
					// These Get calls need non-null values of exactly these types; a null or
					// mismatched column throws and ends the whole export.
					double menge = reader.GetDouble(pos++);
					double preis = reader.GetDouble(pos++);
					int preiseinheit = reader.GetInt32(pos++);
					double rabatt1 = reader.GetDouble(pos++);
					double rabatt2 = reader.GetDouble(pos++);
					double mwstsatz = reader.GetDouble(pos++);
					double rabatt3 = reader.GetDouble(pos++);
					// The rabatt arguments are passed in the order 2, 1, 3, which differs from the
					// order in which they are read.
					double netto = Position.Positionswert(preis, menge, preiseinheit, rabatt2, rabatt1, rabatt3);
					// VAT is rounded separately before being added, so brutto equals rounded netto
					// plus rounded VAT; e.g. netto 100.00 at 19 gives mwst 19.00 and brutto
					// 119.00.
					double mwst = Betrag.Round(netto * mwstsatz / 100d);
					double brutto = netto + mwst;
					WriteValue(brutto, sw);						// BUCHUNGSSATZ
					WriteValue("", sw);							// HABEN_NETTO
					WriteValue(mwst, sw);						// HABEN_MWST
					WriteValue("", sw);							// HABEN_BRUTTO
					WriteValue(mwstsatz, sw);					// MWSTSATZ
					WriteValue(reader.GetString(pos++), sw);	// KUNDENMATCHC
					WriteValue("", sw);							// EIGENSCHAFT1
					WriteValue("", sw);							// EIGENSCHAFT2
					WriteValue("", sw);							// MENGE
					WriteValue("", sw);							// PREIS
					WriteValue("", sw);							// PREIS_EINHEIT
					WriteValue("", sw);							// EINZELRABATT_1
					WriteValue("", sw);							// EINZELRABATT_2
					WriteValue("", sw);							// GESAMTPREIS
					WriteValue("", sw);							// PROVSATZ
					WriteValue("", sw);							// PROVWERT
					WriteValue("", sw);							// ABTRAG
					WriteValue("", sw);							// GESRABATT
					WriteValue("", sw);							// WARENWERT
					WriteValue("", sw);							// FRACHTANTEIL
					WriteValue("", sw);							// ALLESUMME
					WriteValue("", sw);							// BELEGART
					WriteValue("", sw);							// ARTIKELNUMMER
					WriteValue("", sw);							// ARTIKELNUMMERVM
					WriteValue("", sw);							// LGEREINHEIT
					WriteValue("", sw);							// ALTERNATIVMENGE
					WriteValue("", sw);							// ALTERNATIVEINHEIT
					WriteValue("", sw);							// LAGERMENGE
					WriteValue("", sw);							// AUFTRAGSNUMMER
					WriteValue("", sw);							// AUFTRAGSKZ
					WriteValue("", sw);							// KOSTEN
					WriteValue("", sw);							// ERLOES
					WriteValue("", sw);							// MENGENGSTAFFELUNG
					WriteValue("", sw);							// PROJEKTCODE
					WriteValue("", sw);							// KALBEZUG1
					WriteValue("", sw);							// KALBEZUG2
					WriteValue("", sw);							// BUCHUNGSLISTE
					WriteValue("", sw);							// KSVAPOS
					WriteValue("", sw);							// VALUTADATUM
					WriteValue("", sw);							// SKONTO1
					WriteValue("", sw);							// FZGKENNZ
					WriteValue("", sw);							// KOSTENSTELLE
					WriteValue("", sw);							// UST
					WriteValue("", sw);							// PROJEKTTB
					sw.WriteLine("");

					// pos is reset so the next row is read from column 0 again.
					pos = 0;
				}
				sw.Flush();
				sw.Close();
			}
			finally
			{
				try
				{
					reader.Close();
				}
				catch
				{

				}
				// An error goes to the caller; the file keeps the lines written before it.
				if (sw != null)
					sw.Close();
			}
		}
	}
}
