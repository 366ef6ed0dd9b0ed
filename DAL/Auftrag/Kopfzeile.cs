using System;
using System.Collections;
using System.Data;
using System.Xml;
using DAL.Artikel;
using DAL.Auftrag.DBAL;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Konfiguration;
using DAL.Konstante;
using DAL.Kontakt;
using DAL.Lagerbuchhaltung;
using DAL.Stammdaten;
using DAL.Textbaustein;
using DBAL.SQL.Client;

namespace DAL.Auftrag
{
	/// <summary>
	/// A document header (offer, order, purchase order, material note, or one of the archived
	/// kinds) with its positions, read from and written to the tables of its Kopfzeilenart. The
	/// values of the document are worked out from the positions.
	/// </summary>
	public class Kopfzeile : DALItem
	{
		protected readonly FirmenStammdaten FirmenStammdaten;
		private readonly Kopfzeilenart _Kopfzeilenart;
		private readonly DALItemDataAdapter daPositionen;
		private DataTable _Positionen = new DataTable();
		private ArrayList _PositionszeileList = new ArrayList();
		private Kontakt.Kontakt _Kunde;

		public Kopfzeile(FirmenStammdaten FirmenStammdaten, Kopfzeilenart Kopfzeilenart)
			: base(new DALItemDataAdapter(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen.ReplaceTablenames("$AUFTRÄGE$", Kopfzeilenart)))
		{
			this.FirmenStammdaten = FirmenStammdaten;
			_Kopfzeilenart = Kopfzeilenart;
			_Kunde = new Kontakt.Kontakt(FirmenStammdaten);
			daPositionen = new DALItemDataAdapter(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen.ReplaceTablenames("$AUFTRAGSPOSITIONEN$", Kopfzeilenart));
			daPositionen.SelectCommand.CommandText = FirmenStammdaten.Tabellennamen.ReplaceTablenames("SELECT * FROM $AUFTRAGSPOSITIONEN$ WHERE Auftrag = @ID ORDER BY Positionsnummer", Kopfzeilenart);
		}

		public static implicit operator KopfzeileItem(Kopfzeile obj)
		{
			return (KopfzeileItem)obj._DALItem;
		}

		#region Anlegen, Laden, Speichern

		/// <summary> Starts a new header for the customer, with its address and the standard values </summary>
		public void New(Kontakt.Kontakt Kunde)
		{
			Clear();
			FillSchema();
			daPositionen.FillSchema(_Positionen = new DataTable());
			_PositionszeileList = new ArrayList();
			_Kunde = Kunde;

			DataRow dr = NeueZeile(DefaultTable);
			Standardwerte sw = FirmenStammdaten.Standardwerte;
			dr["Auftragsart"] = sw[KonstanteKennung.Auftragsart].ID;
			dr["Zahlungsbedingung"] = sw[KonstanteKennung.Zahlungsbedingung].ID;
			dr["Währung"] = sw.StandardWährung.ID;
			dr["Umsatzsteuerbefreiungstext"] = sw[KonstanteKennung.Umsatzsteuerbefreiungstext].ID;
			dr["Erlöskontogruppe"] = sw[KonstanteKennung.Erlöskontogruppe].ID;
			dr["Umsatzsteuergruppe"] = sw[KonstanteKennung.Umsatzsteuergruppe].ID;
			dr["AB_Drucken"] = dr["LS_Drucken"] = dr["RE_Drucken"] = true;
			dr["Anzahl_Angebote"] = dr["Anzahl_Auftragsbest"] = dr["Anzahl_Lieferscheine"] = dr["Anzahl_Rechnungen"] = 1;
			Kunde_setzen(dr, FirmenStammdaten, Kunde, _Kopfzeilenart);
			// a customer with a currency of its own is billed in it
			if(Kunde.Kundenzusatzdaten != null && Kunde.Kundenzusatzdaten.Währung != KonstanteItemView.Leer)
				dr["Währung"] = Kunde.Kundenzusatzdaten.Währung.ID;
			Attach(new KopfzeileItem(dr, FirmenStammdaten.Konstanten.Alle, new KontaktViewList(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen)));
		}

		/// <summary> Puts the customer, its address and the first status of the kind into a new header row </summary>
		private static void Kunde_setzen(DataRow dr, FirmenStammdaten fsd, Kontakt.Kontakt Kunde, Kopfzeilenart Kopfzeilenart)
		{
			KontaktItem k = Kunde;
			foreach(string Spalte in new string[] { "Anrede", "Zuname", "Vorname", "Name2", "Name3", "Strasse", "Land", "PLZ", "Ort", "UID_Nr" })
				dr[Spalte] = k.Row[Spalte];
			dr["KundenID"] = k.ID;
			// A customer with a separate invoice address (kept under the customer's ID) is its own invoice recipient
			Rechnungsanschrift.Rechnungsanschrift ra = new Rechnungsanschrift.Rechnungsanschrift(fsd.Database.ServerConnection, fsd.Tabellennamen);
			ra.Refresh(k.ID);
			if(!ra.Empty)
				dr["Rechnungsempfänger"] = k.ID;
			if(Kopfzeilenart == Kopfzeilenart.Angebot)
				dr["Status"] = fsd.Programmsteuerkonstanten.Angebot_erfasst.ID;
			else if(Kopfzeilenart == Kopfzeilenart.Bestellung)
				dr["Status"] = fsd.Programmsteuerkonstanten.Bestellung_erfasst.ID;
			else
				dr["Status"] = fsd.Programmsteuerkonstanten.Auftrag_erfasst.ID;
		}

		/// <summary> Adds a position for the article, bought in a purchase order, else sold </summary>
		public PositionszeileItem NewPositionszeile(Artikel.Artikel Artikel)
		{
			Artikel.Verkauf = _Kopfzeilenart != Kopfzeilenart.Bestellung;
			DataRow dr = NeuePositionszeile();
			PositionszeileItem pzi = new PositionszeileItem(dr, NächstePositionsnummer(), _Kunde, this, Artikel, DateTime.Today);
			_PositionszeileList.Add(pzi);
			return pzi;
		}

		/// <summary> Adds a position for the text block </summary>
		public PositionszeileItem NewPositionszeile(Textbaustein.Textbaustein Textbaustein)
		{
			DataRow dr = NeuePositionszeile();
			PositionszeileItem pzi = new PositionszeileItem(dr, NächstePositionsnummer(), _Kunde, this, Textbaustein, FirmenStammdaten.Standardwerte, DateTime.Today);
			_PositionszeileList.Add(pzi);
			return pzi;
		}

		private DataRow NeuePositionszeile()
		{
			DataRow dr = NeueZeile(_Positionen);
			_Positionen.Rows.Add(dr);
			return dr;
		}

		private int NächstePositionsnummer()
		{
			int Nummer = 0;
			foreach(PositionszeileItem pzi in _PositionszeileList)
				Nummer = Math.Max(Nummer, pzi.Positionsnummer);
			return Nummer + 1;
		}

		/// <summary> Reads the header with this Verwaltungsnummer; the object stays Empty if there is none </summary>
		public void Refresh(int Verwaltungsnummer, Konstanten Konstanten)
		{
			SqlCommand cmd = new SqlCommand(FirmenStammdaten.Tabellennamen.ReplaceTablenames("SELECT ID FROM $AUFTRÄGE$ WHERE Verwaltungsnummer = @Nummer", _Kopfzeilenart), FirmenStammdaten.Database.ServerConnection);
			cmd.Parameters.Add(new SqlParameter("@Nummer", Verwaltungsnummer));
			object ID = cmd.ExecuteScalar();
			Laden(ID == null ? Guid.Empty : (Guid)ID, Konstanten);
		}

		public void Refresh(KopfzeileItemView Kopfzeile, Konstanten Konstanten)
		{
			Laden(Kopfzeile.ID, Konstanten);
		}

		private void Laden(Guid ID, Konstanten Konstanten)
		{
			DataRow dr = Load(ID);
			_Positionen = new DataTable();
			_PositionszeileList = new ArrayList();
			if(dr == null)
				return;
			IDbConnection conn = FirmenStammdaten.Database.ServerConnection;
			Tabellennamen tn = FirmenStammdaten.Tabellennamen;
			KontaktViewList Kontakte = new KontaktViewList(conn, tn);
			Attach(new KopfzeileItem(dr, Konstanten.Alle, Kontakte));
			_Kunde.Refresh((Guid)dr["KundenID"]);

			daPositionen.Fill(_Positionen, ID);
			ArtikelViewList Artikel = new ArtikelViewList(conn, tn);
			TextbausteinViewList Textbausteine = new TextbausteinViewList(conn, tn);
			DALItemViewList Stücklängen = new DALItemViewList(new DALItemViewReader(new Lagerbuchhaltung.DBAL.StücklängenViewDataAdapter(conn, tn, Guid.Empty, false)), typeof(StücklängenItemView));
			foreach(DataRow drPosition in _Positionen.Rows)
			{
				StücklängenItemView sl = StücklängenItemView.Empty;
				foreach(StücklängenItemView v in Stücklängen)
					if(v.ID == (Guid)drPosition["Stücklängen"])
						sl = v;
				_PositionszeileList.Add(new PositionszeileItem(drPosition, Kontakte[(Guid)drPosition["Vertreter1"]], Kontakte[(Guid)drPosition["Vertreter2"]],
					Kontakte[(Guid)drPosition["LieferantID"]], Konstanten.Alle, Artikel, Textbausteine, sl));
			}
		}

		/// <summary> Writes the header with its value, then its new and changed positions </summary>
		public override void Update()
		{
			if(Empty)
				return;
			KopfzeileItem ki = this;
			double Auftragswert = NettoAuftragswert(Berechnungsgrundlage.Bestellmenge);
			if((double)ki["Auftragswert"] != Auftragswert)
				ki["Auftragswert"] = Auftragswert;
			base.Update();
			daPositionen.Update(_Positionen);
			foreach(PositionszeileItem pzi in _PositionszeileList)
				pzi.AcceptChanges();
		}

		/// <summary> Deletes the header and its positions </summary>
		public void Delete()
		{
			if(Empty)
				return;
			SqlCommand cmd = new SqlCommand(FirmenStammdaten.Tabellennamen.ReplaceTablenames(
				"DELETE FROM $AUFTRAGSPOSITIONEN$ WHERE Auftrag = @ID; DELETE FROM $AUFTRÄGE$ WHERE ID = @ID", _Kopfzeilenart), FirmenStammdaten.Database.ServerConnection);
			cmd.Parameters.Add(new SqlParameter("@ID", _DALItem.ID));
			cmd.ExecuteNonQuery();
			Clear();
		}

		/// <summary> Draws the next number of the kind of document from its number range </summary>
		public static int GetBelegnummer(FirmenStammdaten FirmenStammdaten, Belegart Belegart)
		{
			SqlCommand cmd = new SqlCommand(FirmenStammdaten.Tabellennamen.ReplaceTablenames(
				"INSERT INTO $BELEGNUMMERN$ (Belegart, Nummer) VALUES (@Belegart, 1) ON CONFLICT (Belegart) DO UPDATE SET Nummer = $BELEGNUMMERN$.Nummer + 1 RETURNING Nummer"),
				FirmenStammdaten.Database.ServerConnection);
			cmd.Parameters.Add(new SqlParameter("@Belegart", (int)Belegart));
			return (int)cmd.ExecuteScalar();
		}

		/// <summary> The number the next document of the kind gets </summary>
		public static int NächsteBelegnummer(FirmenStammdaten FirmenStammdaten, Belegart Belegart)
		{
			SqlCommand cmd = new SqlCommand(FirmenStammdaten.Tabellennamen.ReplaceTablenames(
				"SELECT COALESCE(MAX(Nummer), 0) + 1 FROM $BELEGNUMMERN$ WHERE Belegart = @Belegart"), FirmenStammdaten.Database.ServerConnection);
			cmd.Parameters.Add(new SqlParameter("@Belegart", (int)Belegart));
			return (int)cmd.ExecuteScalar();
		}

		/// <summary> Sets the number the next document of the kind gets </summary>
		public static void SetBelegnummer(FirmenStammdaten FirmenStammdaten, Belegart Belegart, int Nächste)
		{
			SqlCommand cmd = new SqlCommand(FirmenStammdaten.Tabellennamen.ReplaceTablenames(
				"INSERT INTO $BELEGNUMMERN$ (Belegart, Nummer) VALUES (@Belegart, @Nummer) ON CONFLICT (Belegart) DO UPDATE SET Nummer = @Nummer"),
				FirmenStammdaten.Database.ServerConnection);
			cmd.Parameters.Add(new SqlParameter("@Belegart", (int)Belegart));
			cmd.Parameters.Add(new SqlParameter("@Nummer", Nächste - 1));
			cmd.ExecuteNonQuery();
		}

		#endregion

		#region Kopieren, Archivieren

		/// <summary>
		/// Copies the header with its positions to a new header of kind Ziel for the customer,
		/// which gets the next number of that kind. With CompressPositions, positions of the same
		/// article, text and price become one. Returns the new header, or null if this one is Empty.
		/// </summary>
		public KopfzeileItemView Copy(KontaktItemView Kunde, Kopfzeilenart Ziel, bool CompressPositions, FirmenStammdaten FirmenStammdaten)
		{
			if(Empty)
				return null;
			IDbConnection conn = FirmenStammdaten.Database.ServerConnection;
			Tabellennamen tn = FirmenStammdaten.Tabellennamen;
			Kontakt.Kontakt k = new Kontakt.Kontakt(FirmenStammdaten);
			k.Refresh(Kunde.ID);

			DALItemDataAdapter daKopf = new DALItemDataAdapter(conn, tn.ReplaceTablenames("$AUFTRÄGE$", Ziel));
			DataTable dtKopf = new DataTable();
			daKopf.FillSchema(dtKopf);
			DataRow drKopf = dtKopf.NewRow();
			drKopf.ItemArray = _DALItem.Row.ItemArray;
			Guid ID = Guid.NewGuid();
			drKopf["ID"] = ID;
			drKopf["Verwaltungsnummer"] = GetBelegnummer(FirmenStammdaten, Ziel == Kopfzeilenart.Angebot ? Belegart.Angebot : Ziel == Kopfzeilenart.Bestellung ? Belegart.Bestellung :
				Ziel == Kopfzeilenart.Materialschein ? Belegart.Materialerfassung : Belegart.Auftrag);
			drKopf["Auftragsbestätigungsnummer"] = drKopf["Lieferscheinnummer"] = drKopf["Rechnungsnummer"] = 0;
			drKopf["Auftragsdatum"] = drKopf["Lieferdatum"] = drKopf["Rechnungsdatum"] = drKopf["Valutadatum"] = DateTime.Today;
			Kunde_setzen(drKopf, FirmenStammdaten, k, Ziel);
			dtKopf.Rows.Add(drKopf);
			daKopf.Update(dtKopf);

			DALItemDataAdapter daPos = new DALItemDataAdapter(conn, tn.ReplaceTablenames("$AUFTRAGSPOSITIONEN$", Ziel));
			DataTable dtPos = new DataTable();
			daPos.FillSchema(dtPos);
			Hashtable Zusammengefasst = new Hashtable();
			foreach(PositionszeileItem pzi in _PositionszeileList)
			{
				string Schlüssel = pzi.Artikel.ID + "|" + pzi.Textbaustein.ID + "|" + pzi.Text + "|" + pzi.Preis;
				DataRow drPos = (DataRow)Zusammengefasst[Schlüssel];
				if(CompressPositions && drPos != null)
				{
					foreach(string Spalte in new string[] { "Bestellmenge", "Liefermenge", "Rückstandsmenge" })
						drPos[Spalte] = (double)drPos[Spalte] + (double)pzi.Row["Bestellmenge"];
					continue;
				}
				drPos = dtPos.NewRow();
				drPos.ItemArray = pzi.Row.ItemArray;
				drPos["ID"] = Guid.NewGuid();
				drPos["Auftrag"] = ID;
				drPos["LKZ"] = drKopf["Status"];
				drPos["Liefermenge"] = drPos["Rückstandsmenge"] = drPos["Bestellmenge"];
				drPos["Rechnungsnummer"] = 0;
				drPos["Erfassungsdatum"] = DateTime.Now;
				dtPos.Rows.Add(drPos);
				Zusammengefasst[Schlüssel] = drPos;
			}
			daPos.Update(dtPos);

			Kopfzeile Kopie = new Kopfzeile(FirmenStammdaten, Ziel);
			Kopie.Laden(ID, FirmenStammdaten.Konstanten);
			return new KopfzeileItemView((KopfzeileItem)Kopie);
		}

		/// <summary> Copies the header Quelle of kind Von, as the instance Copy does; null if there is no such header </summary>
		public static KopfzeileItemView Copy(FirmenStammdaten FirmenStammdaten, KopfzeileItemView Quelle, Kopfzeilenart Von, KontaktItemView Kunde, Kopfzeilenart Ziel, bool CompressPositions)
		{
			Kopfzeile kz = new Kopfzeile(FirmenStammdaten, Von);
			kz.Laden(Quelle.ID, FirmenStammdaten.Konstanten);
			return kz.Copy(Kunde, Ziel, CompressPositions, FirmenStammdaten);
		}

		/// <summary> Moves an offer or order with its positions into the archive; returns the number of headers moved </summary>
		public static int Archivieren(IDbConnection DbConnection, Tabellennamen Tabellennamen, KopfzeileItemView Kopfzeile, Kopfzeilenart Kopfzeilenart)
		{
			Kopfzeilenart Archiv = Kopfzeilenart == Kopfzeilenart.Angebot ? Kopfzeilenart.ArchivAngebot : Kopfzeilenart.ArchivAuftrag;
			SqlCommand cmd = new SqlCommand("INSERT INTO " + Tabellennamen.ReplaceTablenames("$AUFTRÄGE$", Archiv) +
				Tabellennamen.ReplaceTablenames(" SELECT * FROM $AUFTRÄGE$ WHERE ID = @ID", Kopfzeilenart), DbConnection);
			cmd.Parameters.Add(new SqlParameter("@ID", Kopfzeile.ID));
			int Anzahl = cmd.ExecuteNonQuery();
			cmd.CommandText = "INSERT INTO " + Tabellennamen.ReplaceTablenames("$AUFTRAGSPOSITIONEN$", Archiv) + Tabellennamen.ReplaceTablenames(
				" SELECT * FROM $AUFTRAGSPOSITIONEN$ WHERE Auftrag = @ID; DELETE FROM $AUFTRAGSPOSITIONEN$ WHERE Auftrag = @ID; DELETE FROM $AUFTRÄGE$ WHERE ID = @ID", Kopfzeilenart);
			cmd.ExecuteNonQuery();
			return Anzahl;
		}

		#endregion

		#region Werte

		public ArrayList PositionszeileList
		{
			get { return _PositionszeileList; }
		}

		public KontaktItemView Kunde
		{
			get { return ((KopfzeileItem)this).Kunde; }
		}

		public KonstanteItemView Währung
		{
			get { return ((KopfzeileItem)this).Währung; }
		}

		public KonstanteItemView Status
		{
			get { return ((KopfzeileItem)this).Status; }
			set { ((KopfzeileItem)this).Status = value; }
		}

		/// <summary>
		/// The net amounts per VAT rate, after the order discount (Auftragsrabatt: an amount if
		/// positive, a percentage if negative). Positions without a value are left out.
		/// </summary>
		public ArrayList USTPositionen(Berechnungsgrundlage b)
		{
			SortedList Netto = new SortedList();
			double Summe = 0;
			foreach(PositionszeileItem pzi in _PositionszeileList)
			{
				double Wert = pzi.Positionswert(b);
				if(Wert == 0)
					continue;
				Netto[pzi.Umsatzsteuer] = (Netto.ContainsKey(pzi.Umsatzsteuer) ? (double)Netto[pzi.Umsatzsteuer] : 0) + Wert;
				Summe += Wert;
			}
			double Auftragsrabatt = ((KopfzeileItem)this).Auftragsrabatt;
			double Faktor = 1;
			if(Auftragsrabatt < 0)
				Faktor = (100 + Auftragsrabatt) / 100;
			else if(Auftragsrabatt > 0 && Summe != 0)
				Faktor = (Summe - Auftragsrabatt) / Summe;
			ArrayList Positionen = new ArrayList();
			foreach(DictionaryEntry e in Netto)
				Positionen.Add(new USTPosition(Betrag.Round((double)e.Value * Faktor), (double)e.Key));
			return Positionen;
		}

		public double NettoAuftragswert(Berechnungsgrundlage b)
		{
			double Netto = 0;
			foreach(USTPosition p in USTPositionen(b))
				Netto += p.Netto;
			return Betrag.Round(Netto);
		}

		public double USTBetrag(Berechnungsgrundlage b)
		{
			double UST = 0;
			foreach(USTPosition p in USTPositionen(b))
				UST += p.Umsatzsteuerbetrag;
			return Betrag.Round(UST);
		}

		public double BruttoAuftragswert(Berechnungsgrundlage b)
		{
			return Betrag.Round(NettoAuftragswert(b) + USTBetrag(b));
		}

		/// <summary> The gross value per currency as the documents take it: with the order discount, which they take off, added back </summary>
		public SortedList BruttoAuftragswerte(Berechnungsgrundlage b)
		{
			double Netto = 0;
			foreach(PositionszeileItem pzi in _PositionszeileList)
				Netto += pzi.Positionswert(b);
			SortedList Werte = new SortedList();
			Werte.Add(new WährungsView(Währung).Hauptwährung, Betrag.Round(BruttoAuftragswert(b) + Betrag.Round(Netto) - NettoAuftragswert(b)));
			return Werte;
		}

		public bool VerschiedeneUSTSätze()
		{
			return USTPositionen(Berechnungsgrundlage.Bestellmenge).Count > 1;
		}

		/// <summary> The positions as the lists show them; Sortiert orders them by goods group, text and date </summary>
		public ArrayList PositionszeileItemViewList(bool Sortiert)
		{
			ArrayList Liste = new ArrayList();
			foreach(PositionszeileItem pzi in _PositionszeileList)
				Liste.Add(new PositionszeileItemView(pzi));
			if(Sortiert)
				Liste.Sort(new MaterialerfassungPositionszeileComparer());
			return Liste;
		}

		/// <summary> As PositionszeileItemViewList, with the positions of the same article or text block and text in one line </summary>
		public ArrayList CompressedPositionszeileItemViewList(bool Sortiert)
		{
			ArrayList Liste = new ArrayList();
			Hashtable Zeilen = new Hashtable();
			foreach(PositionszeileItemView v in PositionszeileItemViewList(Sortiert))
			{
				string Schlüssel = v.Artikelnummer + "|" + v.Text;
				PositionszeileItemView Zeile = (PositionszeileItemView)Zeilen[Schlüssel];
				if(Zeile == null)
				{
					Zeilen[Schlüssel] = v;
					Liste.Add(v);
				}
				else
				{
					Zeile._Bestellmenge += v._Bestellmenge;
					Zeile._Positionswert += v._Positionswert;
				}
			}
			return Liste;
		}

		#endregion

		#region Belege

		/// <summary> The positions as the document stores them (see SetupPositionszeileXML) </summary>
		public string GetPositionszeilenXML(Belegart Belegart, Berechnungsgrundlage b)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<Root/>");
			ArrayList Positionen = new ArrayList(_PositionszeileList);
			Positionen.Sort();
			foreach(PositionszeileItem pzi in Positionen)
				SetupPositionszeileXML(doc, pzi, Belegart, b, FirmenStammdaten);
			return doc.InnerXml;
		}

		/// <summary>
		/// Appends the position as a Pos element, with the quantity of b and its values, to the
		/// document's positions. Numbers are written in XML form.
		/// </summary>
		public static void SetupPositionszeileXML(XmlDocument doc, PositionszeileItem pzi, Belegart Belegart, Berechnungsgrundlage b, FirmenStammdaten FirmenStammdaten)
		{
			double Menge = b == Berechnungsgrundlage.Bestellmenge ? pzi.Bestellmenge : pzi.Liefermenge;
			XmlElement Pos = doc.CreateElement("Pos");
			Pos.SetAttribute("Artikelnummer", pzi.Typ == PositionszeilenTyp.Artikelposition ? pzi.Artikel.Artikelnummer : pzi.Typ == PositionszeilenTyp.Textbausteinposition ? pzi.Textbaustein.Kennung : "");
			Pos.SetAttribute("Text", pzi.Text);
			Pos.SetAttribute("Menge", XmlConvert.ToString(Menge));
			Pos.SetAttribute("Nachkommastellen", XmlConvert.ToString(pzi.Nachkommastellen));
			Pos.SetAttribute("Mengeneinheit", pzi.VerrechnungsmengeEinheit.Bezeichnung);
			Pos.SetAttribute("Preis", XmlConvert.ToString(pzi.Preis));
			Pos.SetAttribute("Positionspreis", XmlConvert.ToString(pzi.Positionspreis(b)));
			Pos.SetAttribute("Verrechnungsmenge", XmlConvert.ToString(pzi.Verrechnungsmenge));
			Pos.SetAttribute("Zusatztext", pzi.Bemerkung);
			Pos.SetAttribute("Sonderrabatt", XmlConvert.ToString(pzi.Sonderrabatt));
			Pos.SetAttribute("SonderrabattWert", XmlConvert.ToString(pzi.SonderrabattWert(b)));
			Pos.SetAttribute("Konditionenrabatt", XmlConvert.ToString(pzi.Konditionenrabatt));
			Pos.SetAttribute("KonditionenrabattWert", XmlConvert.ToString(pzi.KonditionenrabattWert(b)));
			Pos.SetAttribute("Stücklängen", pzi.Stücklängen == StücklängenItemView.Empty ? "" : pzi.Stücklängen.Bezeichnung);
			Pos.SetAttribute("Biersteuer", XmlConvert.ToString(pzi.BiersteuerWert(b)));
			Pos.SetAttribute("Warengruppe", pzi.Warengruppe.Nummer.ToString());
			doc.DocumentElement.AppendChild(Pos);
		}

		/// <summary>
		/// Values every document of the company shares: it has no administrative number of its
		/// own, its VAT rate is that of the standard VAT key and group, and it carries no totals
		/// beyond those of the document.
		/// </summary>
		public static void GetCommonBelegInfo(FirmenStammdaten FirmenStammdaten, out string Verwaltungsnummer, out double MwStSatz, out double AuftragsWert, out double UST_Betrag)
		{
			Standardwerte sw = FirmenStammdaten.Standardwerte;
			Verwaltungsnummer = "";
			MwStSatz = new UmsatzsteuerschlüsselView(sw[KonstanteKennung.Umsatzsteuerschlüssel])[sw[KonstanteKennung.Umsatzsteuergruppe].Wert];
			AuftragsWert = 0;
			UST_Betrag = 0;
		}

		/// <summary> An address block, one line each for what is given, the VAT ID last </summary>
		public static string SetupAnschrift(FirmenStammdaten FirmenStammdaten, string UID_Nr, string Anrede, string Zuname, string Vorname, string Name2, string Name3,
			string Strasse, string Land, string PLZ, string Ort)
		{
			string Anschrift = "";
			foreach(string Zeile in new string[] { Anrede, (Vorname + " " + Zuname).Trim(), Name2, Name3, Strasse,
				((Land != "" ? Land + "-" : "") + PLZ + " " + Ort).Trim(), UID_Nr != "" ? "UID-Nr.: " + UID_Nr : "" })
				if(Zeile != "")
					Anschrift += (Anschrift == "" ? "" : "\n") + Zeile;
			return Anschrift;
		}

		/// <summary> The additional text of a document: its form text </summary>
		protected internal string GetCommonZusatztext(BelegKonfigurationItemView Konfiguration, string Formulartext)
		{
			return Formulartext;
		}

		/// <summary>
		/// Stores the document of kind Belegart with the quantities ordered, the header's address
		/// and the given date block (offer, purchase order); returns its ID.
		/// </summary>
		protected Guid BelegErstellen(Belegart Belegart, int Belegnummer, string BelegDatum)
		{
			KopfzeileItem ki = this;
			BelegKonfigurationItemView konf = FirmenStammdaten.Konfigurationen.Belegkonfiguration(Belegart, ki.Auftragsart);
			string USTWerte = "";
			foreach(USTPosition p in USTPositionen(Berechnungsgrundlage.Bestellmenge))
				USTWerte += Math.Abs(p.Netto).ToString() + "\n" + Math.Abs(p.Umsatzsteuer).ToString() + "\n";
			string Bruttowerte = "";
			foreach(DictionaryEntry e in BruttoAuftragswerte(Berechnungsgrundlage.Bestellmenge))
				Bruttowerte += e.Key + "\n" + Math.Abs((double)e.Value).ToString() + "\n";
			string Verwaltungsnummer;
			double MwStSatz, AuftragsWert, UST_Betrag;
			GetCommonBelegInfo(FirmenStammdaten, out Verwaltungsnummer, out MwStSatz, out AuftragsWert, out UST_Betrag);

			CreateBelegCommand cmd = new CreateBelegCommand(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen, ki.Auftragsart, Belegart,
				ki.Verwaltungsnummer, Belegnummer, DateTime.Today, "",
				SetupAnschrift(FirmenStammdaten, "", ki.Anrede, ki.Zuname, ki.Vorname, ki.Name2, ki.Name3, ki.Strasse, ki.Land, ki.PLZ, ki.Ort),
				GetCommonZusatztext(konf, FirmenStammdaten.Konfigurationen.Formulartext(Belegart).Wert), BelegDatum, MwStSatz, konf.LeerzeilenZwischenPositionen,
				AuftragsWert, UST_Betrag, true, Verwaltungsnummer, BruttoAuftragswert(Berechnungsgrundlage.Bestellmenge), ki.Auftragsrabatt,
				USTBetrag(Berechnungsgrundlage.Bestellmenge), new WährungsView(ki.Währung).Hauptwährung, ki.Umsatzsteuerbefreiungstext.Wert, USTWerte, Bruttowerte,
				GetPositionszeilenXML(Belegart, Berechnungsgrundlage.Bestellmenge));
			return (Guid)cmd.ExecuteScalar();
		}

		/// <summary> The stored document as the document reports read it: tables Kopfzeile and Positionszeilen </summary>
		public static DataSet Beleg(IDbConnection DbConnection, Tabellennamen Tabellennamen, Guid BelegID, Belegart Belegart)
		{
			DataSet ds = new DataSet();
			foreach(string[] Tabelle in new string[][] { new string[] { "Kopfzeile", "SELECT * FROM $BELEGE$ WHERE ID = @ID" },
				new string[] { "Positionszeilen", "SELECT * FROM $BELEGPOSITIONEN$ WHERE BelegID = @ID ORDER BY Nr" } })
			{
				DataAdapterBase da = new DataAdapterBase(DbConnection);
				da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(Tabelle[1]);
				da.SelectCommand.Parameters.Add(new SqlParameter("@ID", BelegID));
				ds.Tables.Add(da.Fill(new DataTable(Tabelle[0])));
			}
			return ds;
		}

		#endregion
	}
}
