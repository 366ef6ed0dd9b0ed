using System;
using System.Collections;
using System.IO;
using System.Text;
using DAL.Artikel;
using DAL.Konstante;
using DAL.Kontakt;
using DBAL.SQL.Client;

namespace DAL.ImportExport
{
	delegate void ImportMethod(ImportLine _ImportLine);

	/// <summary>
	/// Reads the files the export writes into the company's tables, one line per item, reporting
	/// count and progress through the base class events. An item the company already has (same
	/// constant kind and number, contact number, article number) is updated, else created; a
	/// present text that the export cut to its field stays whole. The fields the export writes
	/// blank because the program keeps no such data are skipped.
	/// </summary>
	public class Import : ImportExport
	{
		/// <summary>
		/// The item types that are imported, in the order they are to be read: the constants
		/// before the contacts and articles that name them, the contacts before their customer and
		/// supplier data. The other types have no table here that their layout fills plainly.
		/// </summary>
		public static readonly ImportExportItemTyp[] ItemTypen = { ImportExportItemTyp.Konstante, ImportExportItemTyp.Kontakt,
			ImportExportItemTyp.Kundendaten, ImportExportItemTyp.Lieferantendaten, ImportExportItemTyp.Artikel };

		/// <summary> The article's constant columns and the kinds a new article takes their standard value of, as the articles screen </summary>
		private static readonly string[] ArtikelKonstanten = { "Lager", "Warengruppe", "Preiscode", "Umsatzsteuerschlüssel", "Erlöskonto",
			"Wareneinkaufskonto", "Währung", "VerrechnungsmengeEinheit", "VerpackungsmengeEinheit" };
		private static readonly KonstanteKennung[] ArtikelKonstantenarten = { KonstanteKennung.Hauptlager, KonstanteKennung.StandardWarengruppe,
			KonstanteKennung.Preiscode1, KonstanteKennung.Umsatzsteuerschlüssel, KonstanteKennung.Erlöskonto, KonstanteKennung.Wareneinkaufskonto,
			KonstanteKennung.Waehrung, KonstanteKennung.StandardVerkaufsverpackungseinheit, KonstanteKennung.StandardVerkaufsverpackungseinheit };

		private SortedList ImportMethods = new SortedList();

		public Import(String Path, DAL.Firmendaten.FirmenDaten fd)
			: base(Path, fd)
		{
			ImportMethods[ImportExportItemTyp.Konstante] = new ImportMethod(Import_Konstante);
			ImportMethods[ImportExportItemTyp.Kontakt] = new ImportMethod(Import_Kontakt);
			ImportMethods[ImportExportItemTyp.Kundendaten] = new ImportMethod(Import_Kundenzusatzdaten);
			ImportMethods[ImportExportItemTyp.Lieferantendaten] = new ImportMethod(Import_Lieferantenzusatzdaten);
			ImportMethods[ImportExportItemTyp.Artikel] = new ImportMethod(Import_Artikel);
		}

		/// <summary> Layout of a constant: kind (as a number), number, short text, long text </summary>
		private void Import_Konstante(ImportLine _ImportLine)
		{
			KonstanteKennung Kennung = (KonstanteKennung)Int32.Parse(_ImportLine.ReadString(15));
			int Nummer = _ImportLine.ReadInteger(4);
			KonstanteItemView Vorhanden = FirmenDaten.Konstanten.Konstante(Kennung, Nummer);
			string Bezeichnung = _ImportLine.ReadString(50, Vorhanden.Bezeichnung);
			string Wert = _ImportLine.ReadString(200, Vorhanden.Wert);
			new DAL.Konstante.Konstante(FirmenDaten).Speichern(Vorhanden == KonstanteItemView.Leer ? Guid.NewGuid() : Vorhanden.ID, Kennung, Nummer, Bezeichnung, Wert);
		}

		private void Import_Kontakt(ImportLine _ImportLine)
		{
			int Nummer = _ImportLine.ReadKontakt();
			if(Nummer < KontaktVon || Nummer > KontaktBis)
				return;
			Kontakt.Kontakt k = KontaktMitNummer(Nummer);
			if(k.Empty)
			{
				k.New();
				((KontaktItem)k)["Nummer"] = Nummer;
			}
			KontaktItem ki = k;
			ki["Matchcode"] = _ImportLine.ReadString(45, ki["Matchcode"]);
			ki["Gelöscht"] = _ImportLine.ReadBool(); //gesperrt
			string Branche = _ImportLine.ReadString(35);
			ki["UID_Nr"] = _ImportLine.ReadString(35, ki["UID_Nr"]); //Nummer1
			_ImportLine.ReadString(35); //Nummer2
			_ImportLine.ReadString(35); //Nummer3
			string Währung = _ImportLine.ReadString(35); //WaehrungISO
			ki["Land"] = _ImportLine.ReadString(3, ki["Land"]);
			ki["PLZ"] = _ImportLine.ReadString(8, ki["PLZ"]);
			ki["Ort"] = _ImportLine.ReadString(30, ki["Ort"]);
			_ImportLine.ReadString(35); //PLZPostfach
			_ImportLine.ReadString(3); //LandPostfach
			ki["Postfach"] = _ImportLine.ReadString(35, ki["Postfach"]);
			ki["Telefon"] = _ImportLine.ReadString(35, ki["Telefon"]);
			ki["Telefax"] = _ImportLine.ReadString(35, ki["Telefax"]);
			_ImportLine.ReadString(35); //Telex
			ki["Email"] = _ImportLine.ReadString(35, ki["Email"]);
			ki["Internet"] = _ImportLine.ReadString(50, ki["Internet"]);
			ki["Anrede"] = _ImportLine.ReadString(40, ki["Anrede"]);
			ki["Zuname"] = _ImportLine.ReadString(20, ki["Zuname"]); //Name1
			ki["Vorname"] = _ImportLine.ReadString(20, ki["Vorname"]); //Name2
			// The contact groups, five numbers; those not 0 become the space-separated list again.
			string Gruppe = "";
			for(int Index = 0; Index < 5; Index++)
			{
				int i = _ImportLine.ReadInteger(4);
				if(i != 0)
					Gruppe += (Gruppe == "" ? "" : " ") + i;
			}
			ki["Gruppe"] = Gruppe;
			k.Update();

			// Industry and currency, written by name, are data of a customer: a contact that has
			// them is one.
			if(Branche != "" || Währung != "")
			{
				k.ZusatzdatenAnlegen(true, false);
				Kundenzusatzdaten kz = k.Kundenzusatzdaten;
				k.KundenzusatzdatenSpeichern(kz.Vertreter1, kz.Vertreter2, Konstante(FirmenDaten.Konstanten.Währung, Währung),
					Konstante(FirmenDaten.Konstanten.Branche, Branche), kz.Kundengruppe, kz.Verkaufsgebiet);
			}
		}

		/// <summary>
		/// Customer layout: of its fields the program keeps the currency and the first sales rep
		/// (by his contact number); the contact is made a customer
		/// </summary>
		private void Import_Kundenzusatzdaten(ImportLine _ImportLine)
		{
			int Nummer = _ImportLine.ReadKontakt();
			if(Nummer < KontaktVon || Nummer > KontaktBis)
				return;
			_ImportLine.ReadKonst(KonstanteKennung.Anredeschluesselzeile);
			_ImportLine.ReadKonst(KonstanteKennung.Zahlungsbedingung);
			_ImportLine.ReadKonst(KonstanteKennung.Adresskonditionsgruppe);
			_ImportLine.ReadKonst(KonstanteKennung.Rabattstargruppe);
			_ImportLine.ReadKonst(KonstanteKennung.Preisstargruppe);
			_ImportLine.ReadKonst(KonstanteKennung.Liefervorschrift);
			_ImportLine.ReadKonst(KonstanteKennung.Versandart);
			KonstanteItemView Währung = _ImportLine.ReadKonst(KonstanteKennung.Waehrung);
			_ImportLine.ReadInteger(2);// Preisauskunft
			_ImportLine.ReadInteger(2);// Zahlungsweise
			_ImportLine.ReadInteger(2);// Besonderezeichnungen
			_ImportLine.ReadInteger(2);// Sonstigegruppen
			_ImportLine.ReadKontakt();// Kundenkontakt
			_ImportLine.ReadKontakt();// Lieferantenkontakt
			_ImportLine.ReadInteger(6);// Kundennummer
			_ImportLine.ReadKonst(KonstanteKennung.Ansprechpartneradresse);
			_ImportLine.ReadString(15);// Ansprechpartnertelefon
			_ImportLine.ReadKonst(KonstanteKennung.Kundenkontaktart);
			_ImportLine.ReadInteger(5);// Kundenseitiger Ansprechpartner
			_ImportLine.ReadString(12);// Kundenseitige Ansprechpartnertelefon
			Kontakt.Kontakt Vertreter = KontaktMitNummer(_ImportLine.ReadInteger(8));
			// the remaining fields are blank

			Kontakt.Kontakt k = VorhandenerKontakt(Nummer);
			k.ZusatzdatenAnlegen(true, false);
			Kundenzusatzdaten kz = k.Kundenzusatzdaten;
			k.KundenzusatzdatenSpeichern(Vertreter.Empty ? KontaktItemView.KeineAdresse : new KontaktItemView(Vertreter), kz.Vertreter2, Währung,
				kz.Branche, kz.Kundengruppe, kz.Verkaufsgebiet);
		}

		/// <summary>
		/// Supplier layout: but for the contact number its fields are blank; the contact is made a
		/// supplier with the company's standard goods-receipt account group
		/// </summary>
		private void Import_Lieferantenzusatzdaten(ImportLine _ImportLine)
		{
			int Nummer = _ImportLine.ReadKontakt();
			if(Nummer < KontaktVon || Nummer > KontaktBis)
				return;
			VorhandenerKontakt(Nummer).ZusatzdatenAnlegen(false, true);
		}

		private void Import_Artikel(ImportLine _ImportLine)
		{
			string Nummer = _ImportLine.ReadString(20); // ArtikelNummer
			long n;
			// as the export, only articles with a number of digits in the range
			if(!Int64.TryParse(Nummer, out n) || n < ArtikelVon || n > ArtikelBis)
				return;
			Artikel.Artikel a = new Artikel.Artikel(FirmenDaten);
			SqlCommand cmd = new SqlCommand(FirmenDaten.Tabellennamen.ReplaceTablenames("SELECT ID FROM $ARTIKEL$ WHERE Artikelnummer = @Nummer"),
				FirmenDaten.Database.ServerConnection);
			cmd.Parameters.Add(new SqlParameter("@Nummer", Nummer));
			object ID = cmd.ExecuteScalar();
			if(ID != null)
				a.Refresh((Guid)ID);
			else
			{
				a.New();
				for(int i = 0; i < ArtikelKonstanten.Length; i++)
					((ArtikelItem)a)[ArtikelKonstanten[i]] = FirmenDaten.Standardwerte[ArtikelKonstantenarten[i]];
			}
			ArtikelItem ai = (ArtikelItem)a;
			ai["Artikelnummer"] = Nummer;
			ai["Bezeichnung"] = _ImportLine.ReadString(45, ai["Bezeichnung"]); // ArtikelBezeichnung
			_ImportLine.ReadBool(); // Gesperrt
			ai["MatchCode"] = _ImportLine.ReadString(15, ai["MatchCode"]); // Suchbegriff
			_ImportLine.ReadString(15); // EANNummer
			// The text of the article's text block; the block itself is not named, so it is not kept.
			_ImportLine.ReadString(4, 45); // Kurzbezeichnung
			_ImportLine.ReadString(20); // Gewicht
			_ImportLine.ReadKonst(KonstanteKennung.Artikelhauptgruppe); // Hauptgruppe
			_ImportLine.ReadKonst(KonstanteKennung.Artikelgruppe); // Artikelgruppe
			_ImportLine.ReadString(6); // ChargeKZ
			ai["Mindestbestellmenge"] = _ImportLine.ReadInteger(8); // Mindestbestellmenge
			_ImportLine.ReadKonst(KonstanteKennung.ArtikelausweisMWSt); // Warennummer
			_ImportLine.ReadInteger(2); // Fibu1
			_ImportLine.ReadBool(); // SNrPflicht
			ai["Einkaufspreis"] = _ImportLine.ReadDouble(11, 2); // EKPreis
			_ImportLine.ReadDate(); // EKPreisStichtag
			_ImportLine.ReadInteger(8); // Lieferantenreferenz
			_ImportLine.ReadKonst(KonstanteKennung.ArtikelausweisMWSt); // MWSatz
			_ImportLine.ReadKonst(KonstanteKennung.ArtikelausweisStatistikcode); // Statistikcode
			_ImportLine.ReadKonst(KonstanteKennung.ArtikelausweisKennzeichen);
			_ImportLine.ReadBool(); // ABC_A
			_ImportLine.ReadBool(); // ABC_B
			_ImportLine.ReadBool(); // ABC_C
			_ImportLine.ReadBool(); // ABC_D
			_ImportLine.ReadBool(); // ABC_E
			_ImportLine.ReadBool(); // ABC_F
			_ImportLine.ReadKonst(KonstanteKennung.Artikelherstellerschluesselzeile); // Hersteller
			_ImportLine.ReadBool(); // AngebotohnePreis
			_ImportLine.ReadBool(); // AktionswarenKZ
			ai["Verkaufspreis"] = _ImportLine.ReadDouble(11, 2); // Listenverkaufspreis
			KonstanteItemView Währung = _ImportLine.ReadKonst(KonstanteKennung.Waehrung); // Bruttopreisstergruppe
			if(Währung != KonstanteItemView.Leer)
				ai["Währung"] = Währung;
			_ImportLine.ReadDouble(7, 3); // Bruttopreis1
			_ImportLine.ReadBool(); // InternetArtikel
			_ImportLine.ReadKonst(KonstanteKennung.BesondereZeichnungen); // WaehrungISO
			_ImportLine.ReadDouble(11, 2); // Listeneinkspreis: the purchase price again
			_ImportLine.ReadKonst(KonstanteKennung.ArtikelausweisArtikelart); // Artikelart
			_ImportLine.ReadInteger(4); // MonatErscheinung
			_ImportLine.ReadBool(); // Shopshow
			_ImportLine.ReadBool(); // Provsionsfrei
			ai["Teilenummer"] = _ImportLine.ReadString(20, ai["Teilenummer"]); // Internbestellnummer
			// the remaining fields are blank
			a.Update();
		}

		/// <summary> The contact with this number; Empty if the company has none </summary>
		private Kontakt.Kontakt KontaktMitNummer(int Nummer)
		{
			Kontakt.Kontakt k = new Kontakt.Kontakt(FirmenDaten);
			SqlCommand cmd = new SqlCommand(FirmenDaten.Tabellennamen.ReplaceTablenames("SELECT ID FROM $ADRESSEN$ WHERE Nummer = @Nummer"),
				FirmenDaten.Database.ServerConnection);
			cmd.Parameters.Add(new SqlParameter("@Nummer", Nummer));
			object ID = cmd.ExecuteScalar();
			if(ID != null)
				k.Refresh((Guid)ID);
			return k;
		}

		/// <summary> The contact with this number, which the customer and supplier data need </summary>
		private Kontakt.Kontakt VorhandenerKontakt(int Nummer)
		{
			Kontakt.Kontakt k = KontaktMitNummer(Nummer);
			if(k.Empty)
				throw new InvalidOperationException("Der Kontakt " + Nummer + " fehlt; bitte zuerst die Kontakte importieren.");
			return k;
		}

		/// <summary> The constant of the list with this name, or KonstanteItemView.Leer </summary>
		private static KonstanteItemView Konstante(KonstanteViewList Liste, string Bezeichnung)
		{
			foreach(KonstanteItemView kiv in Liste)
				if(kiv.Bezeichnung == Bezeichnung)
					return kiv;
			return KonstanteItemView.Leer;
		}

		/// <summary>
		/// Reads the file of the item type into the company's tables. Each line that cannot be
		/// taken is reported with Ok false, and the import goes on with the next.
		/// </summary>
		public void ImportItems(ImportExportItemTyp ItemTyp)
		{
			ImportMethod aImportMethod = (ImportMethod)ImportMethods[ItemTyp];
			if(aImportMethod == null)
				throw new NotSupportedException("Der Import von " + ItemTyp + " ist nicht vorgesehen: das Programm hat keine Tabelle, die diese Daten aufnimmt.");
			if(!File.Exists((String)Paths[ItemTyp]))
				throw new FileNotFoundException("Die Datei " + Paths[ItemTyp] + " fehlt.", (String)Paths[ItemTyp]);

			// read as the export writes, in the Windows ANSI code page
			string[] Zeilen = File.ReadAllLines((String)Paths[ItemTyp], Encoding.GetEncoding(1252));
			FireImportExportItemCount(ItemTyp, Zeilen.Length);
			foreach(string Zeile in Zeilen)
			{
				bool Ok = true;
				try
				{
					aImportMethod(new ImportLine(Zeile, FirmenDaten));
				}
				catch(Exception)
				{
					Ok = false;
				}
				FireImportExportStatus(ItemTyp, Ok);
			}
		}
	}
}
