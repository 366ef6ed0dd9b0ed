/*
 * Writes the database rows of one item type into a text file, one line per row, with a field
 * layout fixed separately for each type. The constructor registers one layout method per
 * ImportExportItemTyp. ExportItems builds a query command for the requested type and sets its
 * number range from the inherited contact or article bounds. It then reports the expected row
 * count and, for each row, wraps the reader in an ExportLine, skips its first column, lets the
 * registered method write the fields and ends the line. The file path, connection, company data
 * and ranges all come from the ImportExport base class.
 */
using System;
using System.IO;
using System.Data;
using System.Collections;
using System.Text;
using Microsoft.Win32;
using DAL.DBAccess;
using DAL.Firmendaten;
using DAL.Konstante;

namespace DAL.ImportExport
{
	/// <summary>
	/// Common signature of every per-type layout method; each receives an ExportLine already
	/// positioned on the current reader row and writes that row's fields into it.
	/// </summary>
	delegate void ExportMethod(ExportLine _ExportLine);

	public class Export : ImportExport
	{
		/// <summary>
		/// Maps each ImportExportItemTyp to its layout delegate; filled once in the constructor and
		/// read by ExportItems for every export run.
		/// </summary>
		private SortedList ExportMethods = new SortedList();
		private SortedList ExportCommands = new SortedList();

		/// <summary>
		/// Registers the layout for each item type. Every type passed to ExportItems needs an entry
		/// here, because the loop invokes the looked-up delegate without checking it.
		/// </summary>
		public Export(String Path, DAL.Firmendaten.FirmenDaten fd)
			: base(Path, fd)
		{
			ExportMethods[ImportExportItemTyp.Artikel] = new ExportMethod(Export_Artikel);
			// Internet articles reuse the plain article layout, so the two exports differ only in
			// the command that ExportItems builds from the type's resource name.
			ExportMethods[ImportExportItemTyp.Internetartikel] = new ExportMethod(Export_Artikel);
			ExportMethods[ImportExportItemTyp.Artikelzusatzdaten] = new ExportMethod(Export_ArtikelZusatzdaten);
			ExportMethods[ImportExportItemTyp.Einkaufskondition] = new ExportMethod(Export_Einkaufskondition);
			ExportMethods[ImportExportItemTyp.Einkaufspreis] = new ExportMethod(Export_ArtikelEinkaufspreis);
			ExportMethods[ImportExportItemTyp.Konstante] = new ExportMethod(Export_Konstante);
			ExportMethods[ImportExportItemTyp.Kontakt] = new ExportMethod(Export_Kontakt);
			ExportMethods[ImportExportItemTyp.Kundendaten] = new ExportMethod(Export_Kundenzusatzdaten);
			ExportMethods[ImportExportItemTyp.Lieferantendaten] = new ExportMethod(Export_Lieferantenzusatzdaten);
			ExportMethods[ImportExportItemTyp.Preisliste] = new ExportMethod(Export_ArtikelPreisliste);
			ExportMethods[ImportExportItemTyp.Verkaufskondition] = new ExportMethod(Export_Verkaufskondition);
			ExportMethods[ImportExportItemTyp.Vertreterprovision] = new ExportMethod(Export_Vertreterprovision);
			ExportMethods[ImportExportItemTyp.Textbaustein] = new ExportMethod(Export_Textbaustein);
			ExportMethods[ImportExportItemTyp.Rechnungsanschrift] = new ExportMethod(Export_Rechnungsanschrift);
			ExportMethods[ImportExportItemTyp.Aktivität] = new ExportMethod(Export_Aktivität);
			ExportMethods[ImportExportItemTyp.Kundeninfo] = new ExportMethod(Export_Kundeninfo);
		}

		/// <summary>
		/// Layout for constant entries: two text fields around an integer, then a longer text
		/// written with the extra flag. The widths here decide the file format, so any change must
		/// match the reading side.
		/// </summary>
		private void Export_Konstante(ExportLine _ExportLine)
		{
			_ExportLine.WriteString(15);
			_ExportLine.WriteInteger(4);
			_ExportLine.WriteString(50);
			_ExportLine.WriteString(200, true);
		}

		/// <summary>
		/// The ExportLine calls take no column names, so the order of calls alone fixes which value
		/// lands in which field. Inserting or removing a call shifts every later field of the line.
		/// </summary>
		private void Export_Kontakt(ExportLine _ExportLine)
		{
			_ExportLine.WriteKontakt();
			_ExportLine.WriteString(45); //Matchcode
			_ExportLine.WriteBool(); //gesperrt
			_ExportLine.WriteString(35); //Branche
			_ExportLine.WriteString(35); //Nummer1
			_ExportLine.WriteString(35); //Nummer2
			_ExportLine.WriteString(35); //Nummer3
			_ExportLine.WriteString(35); //WaehrungISO
			_ExportLine.WriteString(3); //Land
			_ExportLine.WriteString(8); //Postleitzahl
			_ExportLine.WriteString(30); //Ort
			_ExportLine.WriteString(35); //PLZPostfach
			_ExportLine.WriteString(3); //LandPostfach
			_ExportLine.WriteString(35); //Postfach
			_ExportLine.WriteString(35); //Telefon
			_ExportLine.WriteString(35); //Telefax
			_ExportLine.WriteString(35); //Telex
			_ExportLine.WriteString(35); //email
			_ExportLine.WriteString(50); //Internet
			_ExportLine.WriteString(40); //Anrede
			_ExportLine.WriteString(20); //Name1
			_ExportLine.WriteString(20); //Name2
			// The current column holds up to five numbers separated by spaces. It is read directly
			// rather than through a Write call, so it can be split into separate fields.
			String[] s = _ExportLine.Values[_ExportLine.ColumnCounter].ToString().Split(" ".ToCharArray());
			// Writes exactly five 4-digit integers, whatever the number of tokens: "12 7 abc"
			// gives 12, 7, 0, 0, 0. Extra tokens after the fifth are dropped.
			for (int Index = 0; Index < 5; Index++)
			{
				int i = 0;
				// A token that is not a whole number makes Int32.Parse throw, and the empty catch
				// turns it into 0. An empty value splits into one empty token, which also fails to
				// parse, so that case gives five zeros.
				try
				{
					if (Index < s.Length) i = Int32.Parse(s[Index]);
				}
				catch
				{ }
				_ExportLine.WriteInteger(i, 4);
			}
		}

		/// <summary>
		/// Customer layout: a contact reference followed by the customer's classification
		/// constants, each written through WriteKonst with its own constant kind.
		/// </summary>
		private void Export_Kundenzusatzdaten(ExportLine _ExportLine)
		{
			_ExportLine.WriteKontakt();
			_ExportLine.WriteKonst(KonstanteKennung.Anredeschluesselzeile);
			_ExportLine.WriteKonst(KonstanteKennung.Zahlungsbedingung);
			_ExportLine.WriteKonst(KonstanteKennung.Adresskonditionsgruppe);
			_ExportLine.WriteKonst(KonstanteKennung.Rabattstargruppe);
			_ExportLine.WriteKonst(KonstanteKennung.Preisstargruppe);
			_ExportLine.WriteKonst(KonstanteKennung.Liefervorschrift);
			_ExportLine.WriteKonst(KonstanteKennung.Versandart);
			_ExportLine.WriteKonst(KonstanteKennung.Waehrung);
			_ExportLine.WriteInteger(2);// Preisauskunft
			_ExportLine.WriteInteger(2);// Zahlungsweise
			_ExportLine.WriteInteger(2);// Besonderezeichnungen
			_ExportLine.WriteInteger(2);// Sonstigegruppen
			// Two more contact references follow, for the customer and the supplier side, before
			// the customer number.
			_ExportLine.WriteKontakt();// Kundenkontakt
			_ExportLine.WriteKontakt();// Lieferantenkontakt
			_ExportLine.WriteInteger(6);// Kundennummer
			_ExportLine.WriteKonst(KonstanteKennung.Ansprechpartneradresse);
			_ExportLine.WriteString(15);// Ansprechpartnertelefon
			_ExportLine.WriteKonst(KonstanteKennung.Kundenkontaktart);
			_ExportLine.WriteInteger(5);// Kundenseitiger Ansprechpartner
			_ExportLine.WriteString(12);// Kundenseitige Ansprechpartnertelefon
			_ExportLine.WriteInteger(8);// Vertreter
			_ExportLine.WriteKonst(KonstanteKennung.Umsatzsteueridentifikationslaendercode);
			_ExportLine.WriteKonst(KonstanteKennung.Umsatzsteuerausweis);
			_ExportLine.WriteKonst(KonstanteKennung.Mehrwertsteuersatz);
			_ExportLine.WriteKonst(KonstanteKennung.Pauschalkunde);
		}

		/// <summary>
		/// Supplier layout: the customer layout's pattern with fewer fields, a supplier condition
		/// group instead of the address condition and discount groups, and a supplier number.
		/// </summary>
		private void Export_Lieferantenzusatzdaten(ExportLine _ExportLine)
		{
			_ExportLine.WriteKontakt();
			_ExportLine.WriteKonst(KonstanteKennung.Anredeschluesselzeile);
			_ExportLine.WriteKonst(KonstanteKennung.Zahlungsbedingung);
			_ExportLine.WriteKonst(KonstanteKennung.Lieferantenkonditionsgruppe);
			_ExportLine.WriteKonst(KonstanteKennung.Preisstargruppe);
			_ExportLine.WriteKonst(KonstanteKennung.Liefervorschrift);
			_ExportLine.WriteKonst(KonstanteKennung.Versandart);
			_ExportLine.WriteKonst(KonstanteKennung.Waehrung);
			_ExportLine.WriteInteger(6);//Lieferantennummer
			_ExportLine.WriteKonst(KonstanteKennung.Ansprechpartneradresse);
			_ExportLine.WriteInteger(2);//Zahlungsweise
			_ExportLine.WriteKonst(KonstanteKennung.Mehrwertsteuersatz);
			_ExportLine.WriteString(10);//ZusaetzlicheiInformation
			_ExportLine.WriteKonst(KonstanteKennung.BesondereZeichnungen);
		}

		/// <summary>
		/// Sales agent commission layout: two contact references, then a validity period. It ends
		/// with five 11/3 amounts followed by five 5/2 rates.
		/// </summary>
		private void Export_Vertreterprovision(ExportLine _ExportLine)
		{
			_ExportLine.WriteKontakt();
			_ExportLine.WriteKontakt();
			_ExportLine.WriteKonst(KonstanteKennung.Anredeschluesselzeile);
			_ExportLine.WriteKonst(KonstanteKennung.Artikelhauptgruppe);
			_ExportLine.WriteString(20);// Matchcode
			_ExportLine.WriteDate(); // Gueltigab
			_ExportLine.WriteDate(); // Gueltigbis
			_ExportLine.WriteDouble(11, 3);// Abschlussprovision
			_ExportLine.WriteDouble(11, 3);// Vorschlagsprovision
			_ExportLine.WriteDouble(11, 3);// Provisionsbetrag
			_ExportLine.WriteDouble(11, 3);// Provisionssatz
			_ExportLine.WriteDouble(11, 3);// Ausgleich
			_ExportLine.WriteDouble(5, 2);// Minderung
			_ExportLine.WriteDouble(5, 2);// Abschlussprovisionsatz
			_ExportLine.WriteDouble(5, 2);// Selbstfakturierung
			_ExportLine.WriteDouble(5, 2);// Vorschlagsprovisionsatz
			_ExportLine.WriteDouble(5, 2);// provisionsbasis
		}

		/// <summary>
		/// Article layout, shared by plain and internet articles. The field order here is the
		/// article record format of the file.
		/// </summary>
		private void Export_Artikel(ExportLine _ExportLine)
		{
			_ExportLine.WriteString(20); // ArtikelNummer
			_ExportLine.WriteString(45); // ArtikelBezeichnung
			_ExportLine.WriteBool(); // Gesperrt
			_ExportLine.WriteString(15); // Suchbegriff
			_ExportLine.WriteString(15); // EANNummer
			_ExportLine.WriteString(4, 45); // Kurzbezeichnung
			_ExportLine.WriteString(20); // Gewicht
			_ExportLine.WriteKonst(KonstanteKennung.Artikelhauptgruppe); // Hauptgruppe
			_ExportLine.WriteKonst(KonstanteKennung.Artikelgruppe); // Artikelgruppe
			_ExportLine.WriteString(6); // ChargeKZ
			_ExportLine.WriteInteger(8); // Mindestbestellmenge
			_ExportLine.WriteKonst(KonstanteKennung.ArtikelausweisMWSt); // Warennummer
			_ExportLine.WriteInteger(2); // Fibu1
			_ExportLine.WriteBool(); // SNrPflicht
			_ExportLine.WriteDouble(11, 2); // EKPreis
			_ExportLine.WriteDate(); // EKPreisStichtag
			_ExportLine.WriteInteger(8); // Lieferantenreferenz
			_ExportLine.WriteKonst(KonstanteKennung.ArtikelausweisMWSt); // MWSatz
			_ExportLine.WriteKonst(KonstanteKennung.ArtikelausweisStatistikcode); // Statistikcode
			_ExportLine.WriteKonst(KonstanteKennung.ArtikelausweisKennzeichen);
			// Six separate ABC flags, each written as its own boolean field in the order A to F.
			_ExportLine.WriteBool(); // ABC_A
			_ExportLine.WriteBool(); // ABC_B
			_ExportLine.WriteBool(); // ABC_C
			_ExportLine.WriteBool(); // ABC_D
			_ExportLine.WriteBool(); // ABC_E
			_ExportLine.WriteBool(); // ABC_F
			_ExportLine.WriteKonst(KonstanteKennung.Artikelherstellerschluesselzeile); // Hersteller
			_ExportLine.WriteBool(); // AngebotohnePreis
			_ExportLine.WriteBool(); // AktionswarenKZ
			_ExportLine.WriteDouble(11, 2); // Listenverkaufspreis
			_ExportLine.WriteKonst(KonstanteKennung.Waehrung); // Bruttopreisstergruppe
			_ExportLine.WriteDouble(7, 3); // Bruttopreis1
			_ExportLine.WriteBool(); // InternetArtikel
			_ExportLine.WriteKonst(KonstanteKennung.BesondereZeichnungen); // WaehrungISO
			_ExportLine.WriteDouble(11, 2); // Listeneinkspreis
			_ExportLine.WriteKonst(KonstanteKennung.ArtikelausweisArtikelart); // Artikelart
			_ExportLine.WriteInteger(4); // MonatErscheinung
			_ExportLine.WriteBool(); // Shopshow
			_ExportLine.WriteBool(); // Provsionsfrei
			_ExportLine.WriteString(20); // Internbestellnummer
			_ExportLine.WriteString(15); // UmsatzgruppenartikelKZ
			_ExportLine.WriteInteger(4); // InvStamp
			_ExportLine.WriteBool(); // Loeschung
		}

		/// <summary>
		/// Extra article data keyed by the article number, the same 20-character number that opens
		/// the article line.
		/// </summary>
		private void Export_ArtikelZusatzdaten(ExportLine _ExportLine)
		{
			_ExportLine.WriteString(20); // ArtikelNummer
			_ExportLine.WriteDouble(7, 2); // Kenngroesse_1_Gewicht
			_ExportLine.WriteDouble(11, 2); // Preiseinheit_1_Liter
			_ExportLine.WriteDouble(11, 2); // Nettogewicht
			_ExportLine.WriteInteger(2); // DECPlaces_1_Gewicht
			_ExportLine.WriteString(15); // AusweisKz191
			_ExportLine.WriteString(15); // UStNr_Hersteller_191
			_ExportLine.WriteDouble(6, 2); // Mindestmarge
			_ExportLine.WriteDouble(11, 2); // Verpackungsheiten
			_ExportLine.WriteDouble(11, 2); // SchlagwortwarenkorbID
		}

		/// <summary>
		/// Purchase price per article and supplier: article number, supplier contact, the
		/// supplier's own article number and text, then price, currency and weights.
		/// </summary>
		private void Export_ArtikelEinkaufspreis(ExportLine _ExportLine)
		{
			_ExportLine.WriteString(20); // ArtikelNummer
			_ExportLine.WriteKontakt(); // Lieferantennummer
			_ExportLine.WriteString(20); // LieferantenartikelNummer
			_ExportLine.WriteString(4, 45); // Lieferantenartikelbez
			_ExportLine.WriteString(30); // Zusatz_editor
			_ExportLine.WriteDouble(11, 2); // Einkaufpreis
			_ExportLine.WriteKonst(KonstanteKennung.Waehrung); // WaehrungISO
			_ExportLine.WriteInteger(7); // Lieferantenartikelnummer
			_ExportLine.WriteKonst(KonstanteKennung.ArtikelausweisMWSt); // MWStatz
			_ExportLine.WriteInteger(7); // HerstellerlieferantenID
			_ExportLine.WriteDouble(7, 3); // Gewicht
			_ExportLine.WriteDouble(7, 3); // Gewicht
			_ExportLine.WriteDouble(12, 3); // GewichtEE
			_ExportLine.WriteDouble(12, 3); // GewichtBE
		}

		/// <summary>
		/// Price list entry: article number, price group constant, start date, list number, VAT
		/// constant and sales price.
		/// </summary>
		private void Export_ArtikelPreisliste(ExportLine _ExportLine)
		{
			_ExportLine.WriteString(20); // ArtikelNummer
			_ExportLine.WriteKonst(KonstanteKennung.Anredeschluesselzeile); // PreisstergruppeKZ
			_ExportLine.WriteDate(); // GueltigVon
			_ExportLine.WriteInteger(8);// PreislistenNummer
			_ExportLine.WriteKonst(KonstanteKennung.ArtikelausweisMWSt);// MWSSatz
			_ExportLine.WriteDouble(11, 2); // VKPreis
		}

		/// <summary>
		/// Purchase conditions use the same field sequence as the sales conditions below, apart
		/// from the contact being a supplier. They are still two separate methods, so a change to
		/// one layout does not carry over to the other.
		/// </summary>
		private void Export_Einkaufskondition(ExportLine _ExportLine)
		{
			_ExportLine.WriteKontakt(); // Lieferantennummer
			_ExportLine.WriteKonst(KonstanteKennung.Anredeschluesselzeile); // Artikelgruppe
			_ExportLine.WriteKonst(KonstanteKennung.Artikelhauptgruppe);// Hersteller
			_ExportLine.WriteString(20); // Matchcode
			_ExportLine.WriteDate(); // Gueltigab
			_ExportLine.WriteDate(); // Gueltigbis
			// The commission block matches the one in the commission layout, followed by five 11/2
			// discount fields.
			_ExportLine.WriteDouble(11, 3); // Abschlussprovision
			_ExportLine.WriteDouble(11, 3); // Vorschlagsprovision
			_ExportLine.WriteDouble(11, 3); // Provisionsbetrag
			_ExportLine.WriteDouble(11, 3); // Provisionssatz
			_ExportLine.WriteDouble(11, 3); // Ausgleich
			_ExportLine.WriteDouble(5, 2); // Minderung
			_ExportLine.WriteDouble(5, 2); // Abschlussprovisionsatz
			_ExportLine.WriteDouble(5, 2); // Selbstfakturierung
			_ExportLine.WriteDouble(5, 2); // Vorschlagsprovisionsatz
			_ExportLine.WriteDouble(5, 2); // provisionsbasis
			_ExportLine.WriteDouble(11, 2); // Abschlussrabatt
			_ExportLine.WriteDouble(11, 2); // Ausgleichsrabatt
			_ExportLine.WriteDouble(11, 2); // Sonderrabatt
			_ExportLine.WriteDouble(11, 2); // Staffelrabatt
			_ExportLine.WriteDouble(11, 2); // Treuerabatt
		}

		/// <summary>
		/// Sales conditions: identical sequence to the purchase conditions, keyed by a customer
		/// contact.
		/// </summary>
		private void Export_Verkaufskondition(ExportLine _ExportLine)
		{
			_ExportLine.WriteKontakt(); // Kundennummer
			_ExportLine.WriteKonst(KonstanteKennung.Anredeschluesselzeile); // Artikelgruppe
			_ExportLine.WriteKonst(KonstanteKennung.Artikelhauptgruppe);// Hersteller
			_ExportLine.WriteString(20); // Matchcode
			_ExportLine.WriteDate(); // Gueltigab
			_ExportLine.WriteDate(); // Gueltigbis
			_ExportLine.WriteDouble(11, 3); // Abschlussprovision
			_ExportLine.WriteDouble(11, 3); // Vorschlagsprovision
			_ExportLine.WriteDouble(11, 3); // Provisionsbetrag
			_ExportLine.WriteDouble(11, 3); // Provisionssatz
			_ExportLine.WriteDouble(11, 3); // Ausgleich
			_ExportLine.WriteDouble(5, 2); // Minderung
			_ExportLine.WriteDouble(5, 2); // Abschlussprovisionsatz
			_ExportLine.WriteDouble(5, 2); // Selbstfakturierung
			_ExportLine.WriteDouble(5, 2); // Vorschlagsprovisionsatz
			_ExportLine.WriteDouble(5, 2); // provisionsbasis
			_ExportLine.WriteDouble(11, 2); // Abschlussrabatt
			_ExportLine.WriteDouble(11, 2); // Ausgleichsrabatt
			_ExportLine.WriteDouble(11, 2); // Sonderrabatt
			_ExportLine.WriteDouble(11, 2); // Staffelrabatt
			_ExportLine.WriteDouble(11, 2); // Treuerabatt
		}

		/// <summary>
		/// Text block layout: an identifier with a continuation number, four classification
		/// constants, a match code and the text content in a 3000-wide field.
		/// </summary>
		private void Export_Textbaustein(ExportLine _ExportLine)
		{
			_ExportLine.WriteString(15); // Kennung
			_ExportLine.WriteInteger(4); // Fortfuehrung
			_ExportLine.WriteKonst(KonstanteKennung.Artikelhauptgruppe);
			_ExportLine.WriteKonst(KonstanteKennung.ArtikelausweisStatistikcode);
			_ExportLine.WriteKonst(KonstanteKennung.ArtikelausweisKennzeichen);
			_ExportLine.WriteKonst(KonstanteKennung.ArtikelausweisMWSt);
			_ExportLine.WriteString(50); // Matchcode
			_ExportLine.WriteString(3000); // Inhalt
		}

		/// <summary>
		/// Billing address layout: two contact references followed by the name, street and post box
		/// lines, then country, postal code, city and email.
		/// </summary>
		private void Export_Rechnungsanschrift(ExportLine _ExportLine)
		{
			_ExportLine.WriteKontakt(); //Shopkundennummer
			_ExportLine.WriteKontakt(); //kunde
			_ExportLine.WriteString(35);//Nachname
			_ExportLine.WriteString(35);//Vorname
			_ExportLine.WriteString(35);//Strasse
			_ExportLine.WriteString(35);//POBox
			_ExportLine.WriteString(35);//Strasse
			_ExportLine.WriteString(35);//POBox
			_ExportLine.WriteString(3); //Land
			_ExportLine.WriteString(8);
			_ExportLine.WriteString(30);//Ort
			_ExportLine.WriteString(15);//EMail
		}

		/// <summary>
		/// Activity layout: dates, numbers and a step counter, then the free text content in a
		/// 3000-wide field.
		/// </summary>
		private void Export_Aktivität(ExportLine _ExportLine)
		{
			_ExportLine.WriteDate();//Aktivitaetdatum
			_ExportLine.WriteInteger(8);//Kontaktkennzeichen
			_ExportLine.WriteString(35);//Zeichen
			_ExportLine.WriteDate();//Termindatum
			_ExportLine.WriteInteger(8);//Nummer_1
			_ExportLine.WriteInteger(8);//Nummer_2 Org_Nr_Auftrag
			_ExportLine.WriteInteger(4);//Arbeitsschritt
			_ExportLine.WriteString(3000);//Inhalt
		}

		/// <summary>
		/// Customer info layout, one line per customer and article with dates, counts, last prices
		/// and the info text.
		/// </summary>
		private void Export_Kundeninfo(ExportLine _ExportLine)
		{
			_ExportLine.WriteInteger(8); //kunde Nummer
			_ExportLine.WriteInteger(8); //Artikelnummer
			_ExportLine.WriteDate(); //erstesDatum
			_ExportLine.WriteInteger(8); //Forfuehrung
			_ExportLine.WriteInteger(4); //Anzahl
			_ExportLine.WriteString(20); //lastEinzel
			// Uses the overload that takes the text itself as its first argument, here an empty
			// string, for the lastHinweis field.
			_ExportLine.WriteString("", 200, false); //lastHinweis
			_ExportLine.WriteDouble(11, 3); //lastEinzelpreis
			_ExportLine.WriteDouble(11, 2); //lastbetrag
			_ExportLine.WriteKonst(KonstanteKennung.Waehrung); //waehrungISO
			_ExportLine.WriteBool(); // isangebot
			_ExportLine.WriteString(3000); //Info
			_ExportLine.WriteDouble(5, 2); //SummeMenge
			_ExportLine.WriteDouble(5, 2); //LetztePreissteigerung
			_ExportLine.WriteDouble(11, 2); //SummeBetrag
		}

		/// <summary>
		/// Exports all rows of one item type into the file registered for that type in Paths. It
		/// raises one count event before the loop and one status event per written row.
		/// </summary>
		public void ExportItems(ImportExportItemTyp ItemTyp)
		{
			// The command is built from the inherited connection, the company's table names and
			// the resource name registered for this type.
			ExportCommand ExportCmd = new ExportCommand(ImportExportServerConnection, FirmenDaten.Tabellennamen, (String)ImportExport.ResourceNames[ItemTyp]);
			// Chooses the number range the command selects. Types that are not listed keep
			// ExportCommand's own Von and Bis values.
			switch (ItemTyp)
			{
				case ImportExportItemTyp.Konstante:
					// Constants are always exported over the fixed range 0 to 999999, independent
					// of the contact and article bounds.
					ExportCmd.Von = 0;
					ExportCmd.Bis = 999999;
					break;
				case ImportExportItemTyp.Kontakt:
				case ImportExportItemTyp.Kundendaten:
				case ImportExportItemTyp.Lieferantendaten:
				case ImportExportItemTyp.Vertreterprovision:
				case ImportExportItemTyp.Rechnungsanschrift:
				case ImportExportItemTyp.Kundeninfo:
					// The contact lower bound is raised to at least 1: KontaktVon 0 or -5 becomes
					// 1, and 20 stays 20. The upper bound is passed through unchanged.
					ExportCmd.Von = KontaktVon < 1 ? 1 : KontaktVon;
					ExportCmd.Bis = KontaktBis;
					break;
				case ImportExportItemTyp.Artikel:
				case ImportExportItemTyp.Internetartikel:
				case ImportExportItemTyp.Artikelzusatzdaten:
				case ImportExportItemTyp.Einkaufskondition:
				case ImportExportItemTyp.Einkaufspreis:
				case ImportExportItemTyp.Preisliste:
				case ImportExportItemTyp.Verkaufskondition:
					// Article-based types use the article bounds exactly as set, with no clamping.
					ExportCmd.Von = ArtikelVon;
					ExportCmd.Bis = ArtikelBis;
					break;
			}

			// The total comes from the command before any row is read, so listeners can size their
			// progress display before the per-row status events arrive.
			FireImportExportItemCount(ItemTyp, ExportCmd.RowCount);

			// Looked up once per run; the same delegate writes every row of this export.
			ExportMethod aExportMethod = (ExportMethod)ExportMethods[ItemTyp];
			// Both start as null so that the cleanup in finally can run whether or not the file
			// and the reader were opened.
			StreamWriter fs = null;
			IDataReader rdr = null;
			// Any failure while opening, reading or writing ends the loop and goes to the caller;
			// rows already written stay in the file.
			try
			{
				// The file is overwritten, not appended, and written in the Windows ANSI code page
				// (Mono's default encoding follows the locale and may be ASCII).
				fs = new StreamWriter((String)Paths[ItemTyp], false, Encoding.GetEncoding(1252));
				// Rows are read in the order the command returns them, and the file lines follow
				// that order.
				rdr = ExportCmd.ExecuteReader();
				while (rdr.Read())
				{
					// A fresh ExportLine is created for each row over the shared writer, so its
					// column position starts anew on every line.
					ExportLine aExportLine = new ExportLine(fs, FirmenDaten, rdr);
					// The first column of each row is passed over before the layout method runs,
					// so every layout begins at the second column.
					aExportLine.SkipColumn();

					aExportMethod(aExportLine);
					// Ends the record only after the layout has written all of its fields, so each
					// row becomes exactly one line.
					aExportLine.WriteLn();
					FireImportExportStatus(ItemTyp, true);
				}
			}
			finally
			{
				// Closing the reader is wrapped on its own, so a failure there, including a reader
				// that was never created, does not keep the writer from being flushed and closed.
				try
				{
					rdr.Close();
				}
				catch (Exception)
				{ }
				// The writer is null only if opening the file failed, and in that case there is
				// nothing to flush.
				if (fs != null)
				{
					fs.Flush();
					fs.Close();
				}
			}
		}
	}
}
