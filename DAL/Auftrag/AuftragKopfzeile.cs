/*
 * Turns an order header into printed documents: order confirmation, delivery note, single invoice
 * and collective invoice. Each public create method returns Guid.Empty when the header is empty or
 * its status is already at or past the matching "printed" status. Otherwise it assigns a document
 * number when none is set and calls a private Create_ method, which builds address text, a
 * label/value date block, VAT and per-currency gross strings and the position XML, then runs
 * CreateBelegCommand and returns the Guid from ExecuteScalar. Afterwards the print flag is
 * cleared, the status advances and the header is saved. Invoicing also runs AuftragAbschluss,
 * which writes a customer info record.
 */
using System;
using System.Xml;
using System.Collections;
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
	/// Zusammenfassende Beschreibung für AuftragKopfzeile.
	/// </summary>  
	public class AuftragKopfzeile:Kopfzeile
	{
		/// <summary>
		/// VomArchiv picks Kopfzeilenart.ArchivAuftrag instead of Kopfzeilenart.Auftrag as the
		/// header kind passed to the base.
		/// </summary>
		public AuftragKopfzeile(FirmenStammdaten FirmenStammdaten, bool VomArchiv):base(FirmenStammdaten, (VomArchiv? Kopfzeilenart.ArchivAuftrag : Kopfzeilenart.Auftrag))
		{
		}
		/// <summary>
		/// Returns the Guid of the created confirmation, or Guid.Empty when the header is empty or
		/// the confirmation is already printed; bMitPreis is handed on to the document command.
		/// </summary>
		public Guid AuftragsbestätigungErstellen(bool bMitPreis)
		{
			if(this.Empty)
				return Guid.Empty;
			
			KopfzeileItem aItem				= (KopfzeileItem)this;
			
			// Status numbers form an ordered scale, so any status equal to or above
			// Auftragsbestätigung_gedruckt, including later invoice states, blocks a new
			// confirmation.
			if(aItem.Status.Nummer >= FirmenStammdaten.Programmsteuerkonstanten.Auftragsbestätigung_gedruckt.Nummer)
				return Guid.Empty;

			// A number of 0 means none is assigned yet; a number set earlier is kept and reused.
			// This must run before Create_Auftragsbestätigung, which reads
			// Auftragsbestätigungsnummer.
			if(aItem.Auftragsbestätigungsnummer == 0)
				aItem.Auftragsbestätigungsnummer 	= Kopfzeile.GetBelegnummer(FirmenStammdaten, Belegart.Auftragsbestätigung);

			Guid ret							= Create_Auftragsbestätigung(bMitPreis);
			
			aItem.AB_Drucken						= false;
			
			// The status only ever moves forward here and is never lowered.
			if(aItem.Status.Nummer < FirmenStammdaten.Programmsteuerkonstanten.Auftragsbestätigung_gedruckt.Nummer)
				aItem.Status					= FirmenStammdaten.Programmsteuerkonstanten.Auftragsbestätigung_gedruckt;
			
			// For an item still in Insert state this method does not call Update, so the new
			// number, cleared flag and status are not written by this method.
			if(aItem.ItemState != DALItemState.Insert)
				Update();

			return ret;
		}
		/// <summary>
		/// Same flow as the confirmation, keyed to Lieferschein_gedruckt and the Lieferschein
		/// number series; returns Guid.Empty when empty or already printed.
		/// </summary>
		public Guid LieferscheinErstellen(bool bMitPreis)
		{
			if(this.Empty)
				return Guid.Empty;
			
			KopfzeileItem aItem				= (KopfzeileItem)this;
			if(aItem.Status.Nummer >= FirmenStammdaten.Programmsteuerkonstanten.Lieferschein_gedruckt.Nummer)
				return Guid.Empty;

			// Must precede Create_Lieferschein, which reads Lieferscheinnummer; an existing
			// nonzero number is reused.
			if(aItem.Lieferscheinnummer == 0)
				aItem.Lieferscheinnummer 		= Kopfzeile.GetBelegnummer(FirmenStammdaten, Belegart.Lieferschein);

			Guid ret							= Create_Lieferschein(bMitPreis);
			aItem.LS_Drucken						= false;
			
			if(aItem.Status.Nummer < FirmenStammdaten.Programmsteuerkonstanten.Lieferschein_gedruckt.Nummer)
				aItem.Status					= FirmenStammdaten.Programmsteuerkonstanten.Lieferschein_gedruckt;

			if(aItem.ItemState != DALItemState.Insert)
				Update();

			return ret;
		}
		/// <summary>
		/// Creates one invoice for this header; orders whose Auftragsart number is 5 and headers at
		/// or past Rechnung_gedruckt return Guid.Empty without changes.
		/// </summary>
		public Guid EinzelRechnungErstellen(DateTime Rechnungsdatum)
		{
			if(this.Empty)
				return Guid.Empty;
			
			KopfzeileItem aItem				= (KopfzeileItem)this;
			
			if(aItem.Auftragsart.Nummer == 5)
				return Guid.Empty;

			if(aItem.Status.Nummer >= FirmenStammdaten.Programmsteuerkonstanten.Rechnung_gedruckt.Nummer)
				return Guid.Empty;

			// Set before Create_Rechnung because its date block prints Rechnungsdatum and
			// AuftragAbschluss derives the due date from it.
			aItem.Rechnungsdatum					= Rechnungsdatum;
			// The number travels by ref: a stored 0 makes Create_Rechnung draw a fresh number from
			// the invoice series and hand it back, so it is stored in aItem.Rechnungsnummer; a
			// nonzero number is passed through unchanged.
			int i								= aItem.Rechnungsnummer;
			Guid ret							= Create_Rechnung(ref i);
			aItem.Rechnungsnummer					= i;
			aItem.RE_Drucken						= false;
			aItem.Status							= FirmenStammdaten.Programmsteuerkonstanten.Rechnung_gedruckt;

			// Needs Rechnungsnummer and Rechnungsdatum already set, since both go into the
			// customer info record. AuftragAbschluss calls Update itself regardless of ItemState,
			// and leaves the status at RechnungsJournalsatz_erstellt.
			AuftragAbschluss();

			if(aItem.ItemState != DALItemState.Insert)
				Update();
			
			return ret;
		}
		/// <summary>
		/// Bills several headers with one invoice. Kopfzeilen must hold at least one element and
		/// only AuftragKopfzeile objects, otherwise the index access or the casts throw. No empty
		/// or status checks are made here.
		/// </summary>
		public static Guid SammelrechnungErstellen(FirmenStammdaten FirmenStammdaten, DateTime Rechnungsdatum, ArrayList Kopfzeilen, int Rechnungart)
		{
			int i								= 0;
			// i starts at 0, so Create_Sammelrechnung always draws a new invoice number; that
			// single number is then written into every header below.
			Guid ret							= Create_Sammelrechnung(ref i, Kopfzeilen, Rechnungart);

			KopfzeileItem aItem;

			// Each header gets the same date and number, a cleared print flag and
			// Rechnung_gedruckt, then is closed by AuftragAbschluss, which moves it on to
			// RechnungsJournalsatz_erstellt.
			foreach(AuftragKopfzeile aKopfzeile in Kopfzeilen)	
			{
				aItem							= (KopfzeileItem)aKopfzeile;
				aItem.Rechnungsdatum				= Rechnungsdatum;
				aItem.Rechnungsnummer				= i;
				aItem.RE_Drucken					= false;
				aItem.Status						= FirmenStammdaten.Programmsteuerkonstanten.Rechnung_gedruckt;
				aKopfzeile.AuftragAbschluss();

				if(aItem.ItemState != DALItemState.Insert)
					aKopfzeile.Update();
			}

			return ret;
		}
		/// <summary>
		/// Closes an invoiced order: collects each position's delivered value, computes totals on
		/// delivered quantity, saves the header, writes a customer info record through
		/// CreateKundeninfoCommand and advances the status. Does nothing on an empty header.
		/// </summary>
		public void AuftragAbschluss()
		{
			if(this.Empty)
				return;
			
			KopfzeileItem aItem				= (KopfzeileItem)this;

			// Builds XML of the form <Root><Pos ID=".." Lieferwert=".."/>...</Root>, one Pos
			// element per position; with no positions it stays <Root/>.
			XmlDocument xmlDocPosition					= new XmlDocument();
			xmlDocPosition.LoadXml("<Root/>");
			XmlElement xmlPosition;

			foreach(PositionszeileItem aPosition in PositionszeileList)
			{
				xmlPosition						= xmlDocPosition.CreateElement("Pos");
				xmlPosition.SetAttribute("ID", aPosition.ID.ToString());
				xmlPosition.SetAttribute("Lieferwert", aPosition.Lieferwert.ToString());
				xmlDocPosition.DocumentElement.AppendChild(xmlPosition);
			}
			
			double NettoWert				= NettoAuftragswert(Berechnungsgrundlage.Liefermenge);
			double UST_Betrag				= USTBetrag(Berechnungsgrundlage.Liefermenge);
			double BruttoWert				= BruttoAuftragswert(Berechnungsgrundlage.Liefermenge);

			DAL.Auftrag.DBAL.CreateKundeninfoCommand	cmdCreateKundeninfo	= new CreateKundeninfoCommand(this.FirmenStammdaten.Database.ServerConnection, this.FirmenStammdaten.Tabellennamen);
			// Due date is Valutadatum when ValutadatumJN is set, else Rechnungsdatum, plus Tage1
			// days of the payment terms; for example, an invoice date plus Tage1 = 14 gives a due
			// date two weeks later.
			DateTime Faelligkeit			= (aItem.ValutadatumJN ? aItem.Valutadatum : aItem.Rechnungsdatum);
			Faelligkeit						= Faelligkeit.AddDays(new ZahlungsbedingungItemView(aItem.Zahlungsbedingung).Tage1);
			DateTime Wertstellung;
			double Wert;

			// Auftragsart number 4 books the gross total on the invoice date; every other kind
			// books a value of 0 dated one day before the invoice date.
			if(aItem.Auftragsart.Nummer == 4)
			{
				Wertstellung					= aItem.Rechnungsdatum;
				Wert							= BruttoWert;
			}
			else
			{
				Wertstellung					= aItem.Rechnungsdatum - new TimeSpan(1, 0, 0, 0);
				Wert							= 0;
			}

			// The header is stored before the customer info record is written with its ID and
			// invoice number.
			Update();

			cmdCreateKundeninfo.CreateKundeninfo(this._DALItem.ID, aItem.Rechnungsnummer, UST_Betrag, BruttoWert, Wertstellung, Faelligkeit, xmlDocPosition.InnerXml, Wert);

			// Overwrites the Rechnung_gedruckt status set by the invoice methods; the second
			// Update stores it.
			aItem.Status					= FirmenStammdaten.Programmsteuerkonstanten.RechnungsJournalsatz_erstellt;

			Update();
		}
		/// <summary>
		/// Builds and stores the order confirmation document and returns its Guid; it reads the
		/// number assigned by AuftragsbestätigungErstellen and computes all values on delivered
		/// quantity.
		/// </summary>
		private Guid Create_Auftragsbestätigung(bool MitPreis)
		{
			KopfzeileItem aItem							= (KopfzeileItem)this;
			int Belegnummer								= aItem.Auftragsbestätigungsnummer;
			BelegKonfigurationItemView konfAB			= this.FirmenStammdaten.Konfigurationen.Auftragsbestätigung(aItem.Auftragsart);
			int PositionsZeilenAbstand					= konfAB.LeerzeilenZwischenPositionen;
			string PositionszeilenXML					= GetPositionszeilenXML(Belegart.Auftragsbestätigung, Berechnungsgrundlage.Liefermenge);
			string USTWerte								= "";
			string BrutowerteJeWährung					= "";
			SortedList slBrutowerteJeWährung;
			string BelegDatum							= "";
			string Formulartext;

			// Each VAT position adds two lines, net then tax, with signs dropped; for example
			// Netto -100 and Umsatzsteuer -19 give "100\n19\n".
			foreach(USTPosition aUSTPos in USTPositionen(Berechnungsgrundlage.Liefermenge))
			{	
				USTWerte				= USTWerte + Math.Abs(aUSTPos.Netto).ToString() + "\n" +
										  Math.Abs(aUSTPos.Umsatzsteuer).ToString() + "\n";
			}
			
			// Per-currency gross totals become alternating lines of currency key and absolute
			// amount, in the SortedList's key order.
			slBrutowerteJeWährung		= BruttoAuftragswerte(Berechnungsgrundlage.Liefermenge);
			
			foreach(string sKey in slBrutowerteJeWährung.Keys)
			{
				BrutowerteJeWährung		= BrutowerteJeWährung + sKey + "\n" +
											Math.Abs((double)slBrutowerteJeWährung[sKey]).ToString() + "\n";
			}

			string Verwaltungsnummer;
			double MwStSatz, AuftragsWert, UST_Betrag;

			GetCommonBelegInfo(this.FirmenStammdaten, out Verwaltungsnummer, out MwStSatz, out AuftragsWert, out UST_Betrag);

			string RechnungsadresseText		= "";
			string LieferadresseText		= "";
			
			DAL.Rechnungsanschrift.Rechnungsanschrift raRe			= new DAL.Rechnungsanschrift.Rechnungsanschrift(this.FirmenStammdaten.Database.ServerConnection, this.FirmenStammdaten.Tabellennamen);

			// The invoice recipient is loaded only when an ID is set; the branch below decides by
			// raRe.Empty.
			if(aItem.Rechnungsempfänger.ID != Guid.Empty)
				raRe.Refresh(aItem.Rechnungsempfänger.ID);

			// Without a separate recipient, the header's address goes into LieferadresseText and
			// RechnungsadresseText stays "". With one, the recipient's address goes into
			// LieferadresseText and the header's into RechnungsadresseText. No UID number is
			// printed on a confirmation.
			if(raRe.Empty)
				LieferadresseText			= SetupAnschrift(this.FirmenStammdaten, "", aItem.Anrede, aItem.Zuname, aItem.Vorname, aItem.Name2, aItem.Name3, 
													aItem.Strasse, 
													aItem.Land, 
													aItem.PLZ, 
													aItem.Ort);
			else
			{
				RechnungsanschriftItem raItem	= (RechnungsanschriftItem)raRe;

				LieferadresseText				= SetupAnschrift(this.FirmenStammdaten, "", raItem.Anrede, raItem.Zuname, raItem.Vorname, raItem.Name2, raItem.Name3, 
																	raItem.Strasse, 
																	raItem.Land, 
																	raItem.PLZ, 
																	raItem.Ort);
				RechnungsadresseText			= SetupAnschrift(this.FirmenStammdaten, "", aItem.Anrede, aItem.Zuname, aItem.Vorname, aItem.Name2, aItem.Name3, 
																	aItem.Strasse, 
																	aItem.Land, 
																	aItem.PLZ, 
																	aItem.Ort);
			}

			// BelegDatum is a sequence of label line and value line: optional order number,
			// today's date, Valutadatum when set, and the customer number last without a trailing
			// newline.
			if(konfAB[BelegKonfigId.AuftragsnummerJN])
				BelegDatum						= "Auftrags-Nummer\n" + aItem.Verwaltungsnummer.ToString() + "\n";

			BelegDatum							= BelegDatum + "Belegdatum\n" + DateTime.Today.ToShortDateString() + "\n";
			
			if(aItem.ValutadatumJN)
				BelegDatum						= BelegDatum + "Valutadatum\n" + aItem.Valutadatum.ToShortDateString() + "\n";
				
			BelegDatum							= BelegDatum + "Kunden-Nummer\n" + aItem.Kunde.Nummer.ToString();

			Formulartext						= this.FirmenStammdaten.Konfigurationen.Formulartext(Belegart.Auftragsbestätigung).Wert;
			string Zusatztext					= GetCommonZusatztext(konfAB, Formulartext);

			// MitPreis is passed as given; totals and VAT are recomputed on delivered quantity for
			// the command.
			CreateBelegCommand	cmdCreateBeleg	= new CreateBelegCommand(this.FirmenStammdaten.Database.ServerConnection, 
																			this.FirmenStammdaten.Tabellennamen, 
																			aItem.Auftragsart,
																			Belegart.Auftragsbestätigung, 
																			aItem.Verwaltungsnummer, 
																			Belegnummer, 
																			DateTime.Today, 
																			RechnungsadresseText, 
																			LieferadresseText, 
																			Zusatztext, 
																			BelegDatum, 
																			MwStSatz, 
																			PositionsZeilenAbstand, 
																			AuftragsWert, 
																			UST_Betrag, 
																			MitPreis, 
																			Verwaltungsnummer, 
																			BruttoAuftragswert(Berechnungsgrundlage.Liefermenge),
																			aItem.Auftragsrabatt,
																			USTBetrag(Berechnungsgrundlage.Liefermenge),
																			new WährungsView(aItem.Währung).Hauptwährung,
																			aItem.Umsatzsteuerbefreiungstext.Wert, 
																			USTWerte, 
																			BrutowerteJeWährung, 
																			PositionszeilenXML
																			);
			
			// The unboxing cast throws when the command's scalar is not a Guid.
			return (Guid)cmdCreateBeleg.ExecuteScalar();
		}
		/// <summary>
		/// Builds and stores the delivery note and returns its Guid; unlike the confirmation, the
		/// delivery address always comes from the header.
		/// </summary>
		private Guid Create_Lieferschein(bool MitPreis)
		{
			KopfzeileItem aItem							= (KopfzeileItem)this;
			int Belegnummer								= aItem.Lieferscheinnummer;
			BelegKonfigurationItemView konfLS			= this.FirmenStammdaten.Konfigurationen.Lieferschein(aItem.Auftragsart);
			int PositionsZeilenAbstand					= konfLS.LeerzeilenZwischenPositionen;
			string PositionszeilenXML					= GetPositionszeilenXML(Belegart.Lieferschein, Berechnungsgrundlage.Liefermenge);
			string USTWerte								= "";
			string BrutowerteJeWährung					= "";
			SortedList slBrutowerteJeWährung;
			string BelegDatum							= "";
			string Formulartext;

			foreach(USTPosition aUSTPos in USTPositionen(Berechnungsgrundlage.Liefermenge))
			{	
				USTWerte					= USTWerte + Math.Abs(aUSTPos.Netto).ToString() + "\n" +
												Math.Abs(aUSTPos.Umsatzsteuer).ToString() + "\n";
			}
			
			slBrutowerteJeWährung			= BruttoAuftragswerte(Berechnungsgrundlage.Liefermenge);
			
			foreach(string sKey in slBrutowerteJeWährung.Keys)
			{
				BrutowerteJeWährung			= BrutowerteJeWährung + sKey + "\n" +
													Math.Abs((double)slBrutowerteJeWährung[sKey]).ToString() + "\n";
			}

			string Verwaltungsnummer;
			double MwStSatz, AuftragsWert, UST_Betrag;

			GetCommonBelegInfo(this.FirmenStammdaten, out Verwaltungsnummer, out MwStSatz, out AuftragsWert, out UST_Betrag);

			string RechnungsadresseText		= "";
			string LieferadresseText		= "";
			
			LieferadresseText				= SetupAnschrift(this.FirmenStammdaten, "", aItem.Anrede, aItem.Zuname, aItem.Vorname, aItem.Name2, aItem.Name3, 
																aItem.Strasse, 
																aItem.Land, 
																aItem.PLZ, 
																aItem.Ort);

			DAL.Rechnungsanschrift.Rechnungsanschrift raRe			= new DAL.Rechnungsanschrift.Rechnungsanschrift(this.FirmenStammdaten.Database.ServerConnection, this.FirmenStammdaten.Tabellennamen);

			if(aItem.Rechnungsempfänger.ID != Guid.Empty)
				raRe.Refresh(aItem.Rechnungsempfänger.ID);

			// A separate invoice recipient only fills RechnungsadresseText; without one it stays
			// "".
			if(!raRe.Empty)
			{
				RechnungsanschriftItem raItem	= (RechnungsanschriftItem)raRe;

				RechnungsadresseText			= SetupAnschrift(this.FirmenStammdaten, "", raItem.Anrede, raItem.Zuname, raItem.Vorname, raItem.Name2, raItem.Name3, 
																	raItem.Strasse, 
																	raItem.Land, 
																	raItem.PLZ, 
																	raItem.Ort);
			}
				
			if(konfLS[BelegKonfigId.AuftragsnummerJN])
				BelegDatum						= "Auftrags-Nummer\n" + aItem.Verwaltungsnummer.ToString() + "\n";

			// Order date appears only when the configuration enables it; no Valutadatum line
			// appears on a delivery note.
			if(konfLS[BelegKonfigId.AuftragsdatumJN])
				BelegDatum						= BelegDatum + "Auftragsdatum\n" + aItem.Auftragsdatum.ToShortDateString() + "\n";

			BelegDatum							= BelegDatum + "Belegdatum\n" + DateTime.Today.ToShortDateString() + "\n";
				
			BelegDatum							= BelegDatum + "Kunden-Nummer\n" + aItem.Kunde.Nummer.ToString();

			Formulartext						= this.FirmenStammdaten.Konfigurationen.Formulartext(Belegart.Lieferschein).Wert;
			string Zusatztext					= GetCommonZusatztext(konfLS, Formulartext);

			CreateBelegCommand	cmdCreateBeleg	= new CreateBelegCommand(this.FirmenStammdaten.Database.ServerConnection, 
				this.FirmenStammdaten.Tabellennamen, 
				aItem.Auftragsart,
				Belegart.Lieferschein, 
				aItem.Verwaltungsnummer, 
				Belegnummer, 
				DateTime.Today, 
				RechnungsadresseText, 
				LieferadresseText, 
				Zusatztext, 
				BelegDatum, 
				MwStSatz, 
				PositionsZeilenAbstand, 
				AuftragsWert, 
				UST_Betrag, 
				MitPreis, 
				Verwaltungsnummer, 
				BruttoAuftragswert(Berechnungsgrundlage.Liefermenge),
				aItem.Auftragsrabatt,
				USTBetrag(Berechnungsgrundlage.Liefermenge),
				new WährungsView(aItem.Währung).Hauptwährung,
				aItem.Umsatzsteuerbefreiungstext.Wert, 
				USTWerte, 
				BrutowerteJeWährung, 
				PositionszeilenXML
				);
			
			return (Guid)cmdCreateBeleg.ExecuteScalar();
		}
		/// <summary>
		/// Builds and stores one invoice; when Belegnummer is 0 a new invoice number is drawn and
		/// returned through the ref parameter.
		/// </summary>
		private Guid Create_Rechnung(ref int Belegnummer)
		{
			KopfzeileItem aItem							= (KopfzeileItem)this;

			if(Belegnummer == 0)
				Belegnummer							= Kopfzeile.GetBelegnummer(this.FirmenStammdaten, Belegart.Rechnung);

			BelegKonfigurationItemView konfRE			= this.FirmenStammdaten.Konfigurationen.Rechnung(aItem.Auftragsart);
			int PositionsZeilenAbstand					= konfRE.LeerzeilenZwischenPositionen;
			string PositionszeilenXML					= GetPositionszeilenXML(Belegart.Rechnung, Berechnungsgrundlage.Liefermenge);
			string USTWerte								= "";
			string BrutowerteJeWährung					= "";
			string BelegDatum							= "";
			string Formulartext;

			string RechnungsadresseText		= "";
			string LieferadresseText		= "";
			
			DAL.Rechnungsanschrift.Rechnungsanschrift raRe			= new DAL.Rechnungsanschrift.Rechnungsanschrift(this.FirmenStammdaten.Database.ServerConnection, this.FirmenStammdaten.Tabellennamen);

			if(aItem.Rechnungsempfänger.ID != Guid.Empty)
				raRe.Refresh(aItem.Rechnungsempfänger.ID);

			if(raRe.Empty)
			{
				string UID_Nr;

				// Erlöskontogruppe number 1 prints no UID number; any other group prints the
				// header's UID_Nr. With a separate recipient, the recipient's UID_Nr is used
				// regardless of the group.
				if(aItem.Erlöskontogruppe.Nummer == 1)
					UID_Nr			= "";
				else
					UID_Nr			= aItem.UID_Nr;

				LieferadresseText		= SetupAnschrift(this.FirmenStammdaten, UID_Nr, aItem.Anrede, aItem.Zuname, aItem.Vorname, aItem.Name2, aItem.Name3, 
					aItem.Strasse, 
					aItem.Land, 
					aItem.PLZ, 
					aItem.Ort);
			}
			else
			{
				RechnungsanschriftItem raItem	= (RechnungsanschriftItem)raRe;

				LieferadresseText				= SetupAnschrift(this.FirmenStammdaten, raItem.UID_Nr, raItem.Anrede, raItem.Zuname, raItem.Vorname, raItem.Name2, raItem.Name3, 
					raItem.Strasse, 
					raItem.Land, 
					raItem.PLZ, 
					raItem.Ort);
				RechnungsadresseText			= SetupAnschrift(this.FirmenStammdaten, "", aItem.Anrede, aItem.Zuname, aItem.Vorname, aItem.Name2, aItem.Name3, 
					aItem.Strasse, 
					aItem.Land, 
					aItem.PLZ, 
					aItem.Ort);
			}

			// Date block order: optional order date labelled Bestelldatum, Valutadatum when set,
			// optional delivery date, invoice date, customer number.
			if(konfRE[BelegKonfigId.BestelldatumJN])
				BelegDatum				= "Bestelldatum\n" + aItem.Auftragsdatum.ToShortDateString() + "\n";

			if(aItem.ValutadatumJN)
				BelegDatum				= BelegDatum + "Valutadatum\n" + aItem.Valutadatum.ToShortDateString() + "\n";

			if(konfRE[BelegKonfigId.LieferdatumJN])
				BelegDatum				= BelegDatum + "Lieferdatum\n" + aItem.Lieferdatum.ToShortDateString() + "\n";

			BelegDatum					= BelegDatum + "Rechnungsdatum\n" + aItem.Rechnungsdatum.ToShortDateString() + "\n";
				
			BelegDatum					= BelegDatum + "Kunden-Nummer\n" + aItem.Kunde.Nummer.ToString();

			string Zusatztext				= "";

			// A positive gross total uses the invoice form text with the common additions; zero or
			// a negative total uses the Rechnungsnachweis form text as it is.
			if(BruttoAuftragswert(Berechnungsgrundlage.Liefermenge) > 0)
			{
				Formulartext				= this.FirmenStammdaten.Konfigurationen.Formulartext(Belegart.Rechnung).Wert;
				Zusatztext					= GetCommonZusatztext(konfRE, Formulartext);
			}
			else
				Zusatztext					= this.FirmenStammdaten.Konfigurationen.Formulartext(Belegart.Rechnungsnachweis).Wert;

			foreach(USTPosition aUSTPos in USTPositionen(Berechnungsgrundlage.Liefermenge))
			{	
				USTWerte					= USTWerte + Math.Abs(aUSTPos.Netto).ToString() + "\n" +
												Math.Abs(aUSTPos.Umsatzsteuer).ToString() + "\n";
			}
			
			SortedList slBrutowerteJeWährung	= BruttoAuftragswerte(Berechnungsgrundlage.Liefermenge);
			
			foreach(string sKey in slBrutowerteJeWährung.Keys)
			{
				BrutowerteJeWährung		= BrutowerteJeWährung + sKey + "\n" +
										Math.Abs((double)slBrutowerteJeWährung[sKey]).ToString() + "\n";
			}

			string Verwaltungsnummer;
			double MwStSatz, AuftragsWert, UST_Betrag;

			GetCommonBelegInfo(this.FirmenStammdaten, out Verwaltungsnummer, out MwStSatz, out AuftragsWert, out UST_Betrag);
			
			// The price flag is always true for invoices.
			CreateBelegCommand	cmdCreateBeleg	= new CreateBelegCommand(this.FirmenStammdaten.Database.ServerConnection, 
																			this.FirmenStammdaten.Tabellennamen, 
				aItem.Auftragsart,
																			Belegart.Rechnung, 
																			aItem.Verwaltungsnummer, 
																			Belegnummer, 
																			DateTime.Today, 
																			RechnungsadresseText, 
																			LieferadresseText, 
																			Zusatztext, 
																			BelegDatum, 
																			MwStSatz, 
																			PositionsZeilenAbstand, 
																			AuftragsWert, 
																			UST_Betrag, 
																			true, 
																			Verwaltungsnummer,
				BruttoAuftragswert(Berechnungsgrundlage.Liefermenge),
				aItem.Auftragsrabatt,
				USTBetrag(Berechnungsgrundlage.Liefermenge),
				new WährungsView(aItem.Währung).Hauptwährung,
				aItem.Umsatzsteuerbefreiungstext.Wert, 
				USTWerte, 
				BrutowerteJeWährung, 
				PositionszeilenXML
																			);

			return (Guid)cmdCreateBeleg.ExecuteScalar();
		}
		/// <summary>
		/// Builds one invoice over several headers. The first header supplies configuration,
		/// addresses, date block, customer, currency, order discount and order number, while gross,
		/// VAT and positions are summed over all headers.
		/// </summary>
		private static Guid Create_Sammelrechnung(ref int Belegnummer, ArrayList Kopfzeilen, int Rechnungsart)
		{
			AuftragKopfzeile ak1						= (AuftragKopfzeile)Kopfzeilen[0];
			KopfzeileItem ai1							= (KopfzeileItem)ak1;
			FirmenStammdaten fs1						= ak1.FirmenStammdaten;

			if(Belegnummer == 0)
				Belegnummer							= Kopfzeile.GetBelegnummer(fs1, Belegart.Rechnung);

			BelegKonfigurationItemView konfRE			= fs1.Konfigurationen.Rechnung(ai1.Auftragsart);

			string RechnungsadresseText		= "";
			string LieferadresseText		= "";
			
			DAL.Rechnungsanschrift.Rechnungsanschrift raRe					= new DAL.Rechnungsanschrift.Rechnungsanschrift(fs1.Database.ServerConnection, fs1.Tabellennamen);

			if(ai1.Rechnungsempfänger.ID != Guid.Empty)
				raRe.Refresh(ai1.Rechnungsempfänger.ID);

			if(raRe.Empty)
			{
				string UID_Nr;

				if(ai1.Erlöskontogruppe.Nummer == 1)
					UID_Nr								= "";
				else
					UID_Nr								= ai1.UID_Nr;

				LieferadresseText						= SetupAnschrift(fs1, UID_Nr, ai1.Anrede, ai1.Zuname, ai1.Vorname, ai1.Name2, ai1.Name3, 
															ai1.Strasse, 
															ai1.Land, 
															ai1.PLZ, 
															ai1.Ort);
			}
			else
			{
				RechnungsanschriftItem raItem			= (RechnungsanschriftItem)raRe;

				LieferadresseText						= SetupAnschrift(fs1, raItem.UID_Nr, raItem.Anrede, raItem.Zuname, raItem.Vorname, raItem.Name2, raItem.Name3, 
															raItem.Strasse, 
															raItem.Land, 
															raItem.PLZ, 
															raItem.Ort);
				RechnungsadresseText					= SetupAnschrift(fs1, "", ai1.Anrede, ai1.Zuname, ai1.Vorname, ai1.Name2, ai1.Name3, 
															ai1.Strasse, 
															ai1.Land, 
															ai1.PLZ, 
															ai1.Ort);
			}

			string BelegDatum							= "";

			// The collective date block carries only the invoice date and customer number, taken
			// from the first header.
			BelegDatum									= "Rechnungsdatum\n" + ai1.Rechnungsdatum.ToShortDateString() + "\n";
				
			BelegDatum									= BelegDatum + "Kunden-Nummer\n" + ai1.Kunde.Nummer.ToString();

			bool bBruttowert							= true;
			double AuftragsWert							= 0;
			double UST_Betrag							= 0;
			double MwStSatz								= 0;
			string Verwaltungsnummer					= "";

			// Fed only with the first header's FirmenStammdaten; the summed gross and VAT below
			// are passed as separate arguments.
			GetCommonBelegInfo(fs1, out Verwaltungsnummer, out MwStSatz, out AuftragsWert, out UST_Betrag);

			// Running totals over all headers, computed on delivered quantity.
			double nAB_BruttoWert						= 0;
			double nAB_UST_Betrag						= 0;
			Hashtable htMwStSummen						= new Hashtable();
			SortedList slBrutowerteJeWährung			= new SortedList();
			ArrayList alPositionszeilen					= new ArrayList();

			foreach(AuftragKopfzeile aKopfzeile in Kopfzeilen)
			{
				nAB_BruttoWert							+= aKopfzeile.BruttoAuftragswert(Berechnungsgrundlage.Liefermenge);
				nAB_UST_Betrag							+= aKopfzeile.USTBetrag(Berechnungsgrundlage.Liefermenge);

				foreach(USTPosition aUSTPos in aKopfzeile.USTPositionen(Berechnungsgrundlage.Liefermenge))
				{
					// VAT positions are grouped by their Umsatzsteuer value and their Netto
					// summed; for example, two positions with equal Umsatzsteuer and Netto 100 and
					// 50 merge into one entry of 150.
					if(htMwStSummen.ContainsKey(aUSTPos.Umsatzsteuer) == false)
						htMwStSummen.Add(aUSTPos.Umsatzsteuer, 0.0);
					htMwStSummen[aUSTPos.Umsatzsteuer]	= (double)htMwStSummen[aUSTPos.Umsatzsteuer] + aUSTPos.Netto;
				}

				foreach(DictionaryEntry	de in aKopfzeile.BruttoAuftragswerte(Berechnungsgrundlage.Liefermenge))
				{
					// Per-currency gross is summed by key; for example 100 and 50 under the same
					// currency give 150. The SortedList keeps keys in sorted order.
					if(slBrutowerteJeWährung.ContainsKey(de.Key) == false)
						slBrutowerteJeWährung.Add(de.Key, 0.0);
					slBrutowerteJeWährung[de.Key]		= (double)slBrutowerteJeWährung[de.Key] + (double)de.Value;
				}

				// Positions of all headers are collected in list order and rendered into a single
				// XML document below.
				foreach(PositionszeileItem	piItem in aKopfzeile.PositionszeileList)
					alPositionszeilen.Add(piItem);
			}

			XmlDocument PositionszeilenXML				= new XmlDocument();
			PositionszeilenXML.LoadXml("<Root/>");
			
			foreach(PositionszeileItem	piItem in alPositionszeilen)
				SetupPositionszeileXML(PositionszeilenXML, piItem, Belegart.Rechnung, Berechnungsgrundlage.Liefermenge, fs1);
			
			string USTWerte								= "";
			string BrutoWerte							= "";

			// Hashtable enumeration order is not defined, so the VAT pairs may appear in any
			// order; each pair prints the summed net first, then the key.
			foreach(DictionaryEntry	de in htMwStSummen)
			{	
				USTWerte								= USTWerte + Math.Abs((double)de.Value).ToString() + "\n" +
														  Math.Abs((double)de.Key).ToString() + "\n";
			}
			
			foreach(DictionaryEntry	de in slBrutowerteJeWährung)
			{
				BrutoWerte								= BrutoWerte + (string)de.Key + "\n" +
									 						Math.Abs((double)de.Value).ToString() + "\n";
			}
			int PositionsZeilenAbstand					= konfRE.LeerzeilenZwischenPositionen;

			string XMLPositionszeilen					= PositionszeilenXML.InnerXml;
			

			string Formulartext;
			string Zusatztext							= "";

			// Same rule as a single invoice, applied to the summed gross of all headers.
			if(nAB_BruttoWert > 0)
			{
				Formulartext							= fs1.Konfigurationen.Formulartext(Belegart.Rechnung).Wert;
				Zusatztext								= ak1.GetCommonZusatztext(konfRE, Formulartext);
			}
			else
				Zusatztext								= fs1.Konfigurationen.Formulartext(Belegart.Rechnungsnachweis).Wert;

			CreateBelegCommand	cmdCreateBeleg			= new CreateBelegCommand(fs1.Database.ServerConnection, 
															fs1.Tabellennamen, 
				ai1.Auftragsart,
															Belegart.Rechnung, 
															ai1.Verwaltungsnummer, 
				Belegnummer, 
															DateTime.Today, 
															RechnungsadresseText, 
															LieferadresseText, 
															Zusatztext, 
															BelegDatum, 
															MwStSatz, 
															PositionsZeilenAbstand, 
															AuftragsWert, 
															UST_Betrag, 
															bBruttowert, 
															Verwaltungsnummer,
				nAB_BruttoWert,
				ai1.Auftragsrabatt,
				nAB_UST_Betrag,
				new WährungsView(ai1.Währung).Hauptwährung,
				ai1.Umsatzsteuerbefreiungstext.Wert, 
				USTWerte, 
				BrutoWerte, 
				XMLPositionszeilen
				);

			return (Guid)cmdCreateBeleg.ExecuteScalar();
		}
		/// <summary>
		/// Clears this header first, so it stays empty when kz is empty. Otherwise it copies kz as
		/// an order for kz's customer, optionally compressing positions, and reloads this object
		/// from the copy's Verwaltungsnummer.
		/// </summary>
		public void New(Kopfzeile kz, bool CompressPositions, FirmenStammdaten FirmenStammdaten)
		{
			base.Clear();

			if(kz.Empty) return;

			KontaktItemView			k			= ((KopfzeileItem)kz).Kunde;
			KopfzeileItemView		kzo			= kz.Copy(k, Kopfzeilenart.Auftrag, CompressPositions, FirmenStammdaten);

			this.Refresh(kzo.Verwaltungsnummer, FirmenStammdaten.Konstanten);
		}
		/// <summary>
		/// Draws a Verwaltungsnummer from the order number series on the first save where it is
		/// still 0, then runs the base save; an empty header is not saved.
		/// </summary>
		public override void Update()
		{
			if(this.Empty)
				return;
			
			KopfzeileItem aItem				= (KopfzeileItem)this;

			if(aItem.Verwaltungsnummer == 0)
				aItem.Verwaltungsnummer = Kopfzeile.GetBelegnummer(FirmenStammdaten, Belegart.Auftrag);
			base.Update();
		}
	}
}
