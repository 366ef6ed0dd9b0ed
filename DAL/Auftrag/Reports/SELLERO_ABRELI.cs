/*
 * Lays out and prints an order document (invoice, quote or delivery note) from a DataSet with a
 * "Kopfzeile" table and a "Positionszeilen" table. The constructors copy the header row and the
 * lines into fields, unpack newline-delimited pair lists and spread an order discount across the
 * VAT groups. Print is called once per page: on page 1 it resets its counters, then draws the
 * report header, the page header and as many lines as fit, returning true whenever another page is
 * needed. After the lines come the group subtotals, the group summary and finally the footer with
 * VAT and totals, and each of these can push to a further page. Fields such as iIndex, Übertrag
 * and the group indexes carry state from one Print call to the next.
 */
using System;
using System.Data;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using DAL.Common.Reports;
using DAL.Konfiguration;
using DAL.Firmendaten;

namespace DAL.Auftrag.Reports
{
	public class SELLERO_ABRELI: MLReport
	{
		// Brutto Auftragswert
		protected class BruttoAuftragswert
		{
			public string Währung;
			public double Betrag;
			
			/// <summary>
			/// Holds one currency's gross total; the footer subtracts Gesamtauftragsrabatt from
			/// Betrag before printing it.
			/// </summary>
			public BruttoAuftragswert(string Währung, double Betrag)
			{
				this.Währung = Währung;
				this.Betrag = Betrag;
			}
		}
		// Zusatzinformation
		protected class Zusatzinfo
		{
			public string Bezeichnung;
			public string Wert;
			
			/// <summary>
			/// One label/value pair printed under the window address, built from two consecutive
			/// lines of the "Zusatzinformation" text.
			/// </summary>
			public Zusatzinfo(string Bezeichnung, string Wert)
			{
				this.Bezeichnung = Bezeichnung;
				this.Wert = Wert;
			}
		}
		
		// Einzelne Positionszeile
		protected class Positionszeile
		{
            public string Artikelnummer;
			public string Text;
			public double Menge;
			public int Nachkommastellen;
			public string Mengeneinheit;
			public double Preis;
			public double Positionspreis;
			public int Verrechnungsmenge;
			public string Zusatztext;			
			public double Sonderrabatt;
			public double SonderrabattWert;
			public double Konditionenrabatt;
			public double KonditionenrabattWert;
            public double BiersteuerWert;
            public string Stücklängen;
            public string Warengruppe;
			
			/// <summary>
			/// Copies one row by direct casts, so a DBNull or a column of another type throws
			/// InvalidCastException. The column "Biersteuer" feeds BiersteuerWert.
			/// </summary>
			public Positionszeile(DataRow dr)
			{
                Artikelnummer = (string)dr["Artikelnummer"];
				Text = (string)dr["Text"];
				Menge = (double)dr["Menge"];
				Nachkommastellen = (int)dr["Nachkommastellen"];
				Mengeneinheit = (string)dr["Mengeneinheit"];
				Preis = (double)dr["Preis"];
				Positionspreis = (double)dr["Positionspreis"];
				Verrechnungsmenge = (int)dr["Verrechnungsmenge"];
				Zusatztext = (string)dr["Zusatztext"];	
				Sonderrabatt = (double)dr["Sonderrabatt"];
				SonderrabattWert = (double)dr["SonderrabattWert"];
				Konditionenrabatt = (double)dr["Konditionenrabatt"];
				KonditionenrabattWert = (double)dr["KonditionenrabattWert"];
                Stücklängen = (string)dr["Stücklängen"];
                BiersteuerWert = (double)dr["Biersteuer"];
                Warengruppe = (string)dr["Warengruppe"];
			}
		}
		
		// Einschalten des Firmenlogos auf der Rechnung
		protected bool FirmenLogoDrucken = false;
		/// <summary>
		/// Set from the configuration or by the six-argument constructor; an info entry labelled
		/// "Kunden-Nummer" is printed only when this is true.
		/// </summary>
		protected bool Kundennummer_andrucken;

		// Firmendaten
		protected FirmenDaten fd = null;
		
		// Einstellungen
		protected int LeerzeilenZwischenPositionen;
				
		// Kopfzeile
		protected string Anschrift;
		protected string Adresse;
		protected bool MitPreis;
		protected string Zusatztext;
		protected double FensterkuvertMarginX;
		protected double FensterkuvertMarginY;
		protected double AbstandVorÜberschrift;
		protected Belegart _Belegart;
		protected Zusatzinfo[] Zusatzinfos;
		protected string Währung;
		protected string USTBefreiungstext;
		protected double USTBetrag;
		protected USTPosition[] USTPositionen;
		/// <summary>
		/// Discount per VAT group, keyed by the USTPosition objects in USTPositionen. It stays
		/// empty when the header's Auftragsrabatt is zero, which lets the footer use its compact
		/// one-row totals.
		/// </summary>
		protected Hashtable Auftragsrabatte;
		/// <summary>
		/// Sum of the order discounts, subtracted from every gross total in the footer.
		/// </summary>
		protected double Gesamtauftragsrabatt;
		protected BruttoAuftragswert[] BruttoAuftragswerte;
		
		// Positionszeile
		protected Positionszeile[] Positionszeilen;
		/// <summary>
		/// Amount per product group, printed above the footer; each entry adds one line of footer
		/// height.
		/// </summary>
		protected Hashtable WarengruppenSummierungen = new Hashtable();
		
		// Summenzeile
		protected string Adressbezeichnung;
		protected string Betragbezeichnung;
		protected string Rabattbezeichnung;
		/// <summary>
		/// Running total carried to the next page: line prices plus beer tax, less the line
		/// discounts. It is reset on page 1.
		/// </summary>
		protected double Übertrag = 0;

		// Summenpositionen für Lagerort statt Addr1 Addr2 ...
		protected ArrayList SummenpositionsTexte = new ArrayList();
		/// <summary>
		/// Runs parallel to SummenpositionsTexte and holds one running amount per "__POS__" group,
		/// in the order the groups appear.
		/// </summary>
		protected ArrayList SummenpositionsWerte = new ArrayList();
		/// <summary>
		/// Index of the open group; -1 before the first "__POS__" line.
		/// </summary>
		protected int AktuelleSummenposition = -1;
		/// <summary>
		/// Index of the last group whose subtotal was printed. When it differs from
		/// AktuelleSummenposition, the open group still needs its subtotal.
		/// </summary>
		protected int LastSummedSummenposition = -1;
		/// <summary>
		/// Next group to list in the summary. -1 means the heading is still to be printed; Count
		/// means every group is listed.
		/// </summary>
		protected int AktuelleZusammenfassungSummenposition = -1;
		
		public SELLERO_ABRELI(DataSet dsBeleg, Belegart _Belegart, Drucker Drucker)
			: base(Drucker)
		{
			FirmenLogoDrucken = false;
			this._Belegart = _Belegart;

			// 
			// /Kopfzeile
			//
			DataTable dtKopfzeile = dsBeleg.Tables["Kopfzeile"];
			DataTable dtPositionszeilen = dsBeleg.Tables["Positionszeilen"];

			// Only the first header row is read; an empty Kopfzeile table throws here.
			DataRow dr = dtKopfzeile.Rows[0];
			
			Adressbezeichnung = (string)dr["Adressbezeichnung"];
			Betragbezeichnung = (string)dr["Betragbezeichnung"];
			Rabattbezeichnung = (string)dr["Rabattbezeichnung"];
			MitPreis = (bool)dr["MitPreis"];
			Werbetext = (string)dr["Werbetext"];
			FensterkuvertMarginX = (double)dr["FensterkuvertPosX"];
			FensterkuvertMarginY = (double)dr["FensterkuvertPosY"];
			AbstandVorÜberschrift = (double)dr["AbstandVorÜberschrift"];
			LeerzeilenZwischenPositionen = (int)dr["LeerzeilenZwischenPositionen"];
			Anschrift = (string)dr["Anschrift"];
			Adresse = (string)dr["Adresse"];
			Zusatztext = (string)dr["Zusatztext"];
			Überschrift = (string)dr["Überschrift"];
			Währung = (string)dr["Währung"];
			USTBefreiungstext = (string)dr["USTBefreiungstext"];
			USTBetrag = (double)dr["USTBetrag"];

			// 
			// / "Zusatzinfos" (Links unter den Anschriften)
			//
			string[] ZusatzinfoList = ((string)dr["Zusatzinformation"]).Split(new char[] {'\n', '\r'});
			// The text is split on both CR and LF and read as alternating label and value lines.
			// Integer division drops an unpaired last line, so five lines give two entries.
			Zusatzinfos = new Zusatzinfo[ZusatzinfoList.Length / 2];
			for (int i = 0; i < Zusatzinfos.Length; i++)
				Zusatzinfos[i] = new Zusatzinfo(ZusatzinfoList[2 * i], ZusatzinfoList[2 * i + 1]);
			
			// 
			// / "USTPositionen" im Fußbereich
			//
			string[] USTPosList = ((string)dr["USTPositionen"]).Split(new char[] {'\n', '\r'});
			// Built from pairs in the same way; both parts go through double.Parse, which throws
			// on text that is not a number in the current culture.
			USTPositionen = new USTPosition[USTPosList.Length / 2];
			for (int i = 0; i < USTPositionen.Length; i++)
				USTPositionen[i] = new USTPosition(double.Parse(USTPosList[2 * i]), double.Parse(USTPosList[2 * i + 1]));
			
			// 
			// / "BruttoAuftragswerte" (Bereich Fußsumme)
			//
			string[] BruttoAuftragswertList = ((string)dr["BruttoAuftragswerte"]).Split(new char[] {'\n', '\r'});
			// Pairs of currency text and amount; only the amount is parsed.
			BruttoAuftragswerte = new BruttoAuftragswert[BruttoAuftragswertList.Length / 2];
			for (int i = 0; i < BruttoAuftragswerte.Length; i++)
				BruttoAuftragswerte[i] = new BruttoAuftragswert(BruttoAuftragswertList[2 * i], double.Parse(BruttoAuftragswertList[2 * i + 1]));
			
			// 
			// /Positionszeilen auslesen aus DataTable
			//
			Positionszeilen = new Positionszeile[dtPositionszeilen.Rows.Count];
			for (int i = 0; i < dtPositionszeilen.Rows.Count; i++)
			{
				Positionszeile pz = new Positionszeile(dtPositionszeilen.Rows[i]);
				Positionszeilen[i] = pz;
			}
				// 
				// /Auftragsrabatte auf die USTPositionen anteilsmäßig verteilen
				//
			Auftragsrabatte = new Hashtable();
			// The sign picks the kind of discount: a positive value is an amount, a negative one a
			// percentage, and zero leaves Auftragsrabatte empty.
			double _Auftragsrabatt = (double)dr["Auftragsrabatt"];
			if (_Auftragsrabatt > 0d)
			{
				// A positive value is an amount and is stored as-is on the first VAT group only. The
				// assert checks the single-group case only in debug builds; with no groups, the index
				// access throws.
				System.Diagnostics.Debug.Assert(USTPositionen.Length == 1);
				Auftragsrabatte[USTPositionen[0]] = _Auftragsrabatt;
				
				Gesamtauftragsrabatt = _Auftragsrabatt;
			}
			if (_Auftragsrabatt < 0d)
			{
				// For example, -5 appends " 5%" to the discount label.
				Rabattbezeichnung += " " + (-_Auftragsrabatt).ToString() + "%";
				
				foreach (USTPosition ust in USTPositionen)
				{
					// Netto is taken as already discounted, so this restores the undiscounted
					// value. With Netto 95 and -5 percent: 95 * 100 / 95 - 95 = 5.
					double _RabattBetrag = ust.Netto * 100.0d / (100.0d + _Auftragsrabatt) - ust.Netto;
					_RabattBetrag = Betrag.Round(_RabattBetrag, 2);
					
					Auftragsrabatte[ust] = _RabattBetrag;
					Gesamtauftragsrabatt += _RabattBetrag;
				}
				
				// Recomputes the undiscounted total from the lines to catch rounding drift among
				// the per-group discounts.
				double _SummeBruttopositionswerte = 0;
				foreach (Positionszeile pz in Positionszeilen)
				{
					// Each line's value: less both line discounts, plus the beer tax.
					_SummeBruttopositionswerte += pz.Positionspreis;
					_SummeBruttopositionswerte -= pz.KonditionenrabattWert;
					_SummeBruttopositionswerte -= pz.SonderrabattWert;
					_SummeBruttopositionswerte += pz.BiersteuerWert;
				}
				double _Netto = 0;
				USTPosition _LargestUST = null;
				foreach (USTPosition ust in USTPositionen)
				{
					_Netto += ust.Netto;
					// On equal net values the first group found is kept.
					if (_LargestUST == null || ust.Netto > _LargestUST.Netto)
						_LargestUST = ust;
				}
				_Netto = Betrag.Round(_Netto);
				// For example, lines summing to 100.00 against a rounded net of 95.00 and
				// discounts of 4.99 leave 0.01, which is added to the largest group's discount.
				if (_Netto + Gesamtauftragsrabatt != _SummeBruttopositionswerte)
				{
					// Differenz wegen zu ungenauer Rundung, der größten MWST-Position zuschlagen
					double _Differenz = _SummeBruttopositionswerte -
						(_Netto + Gesamtauftragsrabatt);
					Auftragsrabatte[_LargestUST] = (double)Auftragsrabatte[_LargestUST] + _Differenz;
				}
			}
		}

		/// <summary>
		/// Runs the constructor that loads the configuration, then replaces the configured logo
		/// flag with the argument.
		/// </summary>
		public SELLERO_ABRELI(FirmenDaten fd, DataSet dsBeleg, Belegart _Belegart, Drucker Drucker, bool FirmenLogo_drucken)
			: this(fd, dsBeleg, _Belegart, Drucker)
		{
			FirmenLogoDrucken = FirmenLogo_drucken;
		}
		// Kundennummer mitdrucken konfigurierbar
		public SELLERO_ABRELI(FirmenDaten fd, DataSet dsBeleg, Belegart _Belegart, Drucker Drucker, bool FirmenLogo_drucken, bool Kundenummer_drucken)
			: this(fd, dsBeleg, _Belegart, Drucker, FirmenLogo_drucken)
		{
			// Replaces the configured customer-number flag; the logo flag was already set by the
			// chained constructor.
			Kundennummer_andrucken = Kundenummer_drucken;
		}

        /// <summary>
        /// Reads the document settings for the Belegart; any kind other than invoice, quote or
        /// delivery note uses the quote settings. The DataSet constructor runs first, so these
        /// flags replace its defaults.
        /// </summary>
        public SELLERO_ABRELI(FirmenDaten fd, DataSet dsBeleg, Belegart _Belegart, Drucker Drucker)
            : this(dsBeleg, _Belegart, Drucker)
		{
			this.fd = fd;
			// The configuration is built from the company's database connection and table names,
			// so fd must not be null.
			DAL.Konfiguration.Konfiguration _Konfiguration = new DAL.Konfiguration.Konfiguration(
				fd.Database.ServerConnection, 
				fd.Tabellennamen);
			if (_Belegart == Belegart.Rechnung)
				_Konfiguration.Refresh(KonfigurationKennung.Rechnung, 0);
			else if (_Belegart == Belegart.Angebot)
				_Konfiguration.Refresh(KonfigurationKennung.Angebot, 0);
			else if (_Belegart == Belegart.Lieferschein)
				_Konfiguration.Refresh(KonfigurationKennung.Lieferschein, 0);
			else
				_Konfiguration.Refresh(KonfigurationKennung.Angebot, 0);
			BelegKonfigurationItem bki = new BelegKonfigurationItem(_Konfiguration);
			FirmenLogoDrucken = bki[BelegKonfigId.FirmenLogoDrucken];
            // Kundennummer mitdrucken konfigurierbar
            Kundennummer_andrucken = bki[BelegKonfigId.KundennummerDrucken];
		}

		protected override void InitReport()
		{
			// Seven columns: the text first, then the figures. Columns 4 and 6 hold only the
			// sign characters for price and amount.
			Spalten = new Spalte[7];
			Spalten[0] = new Spalte("Bezeichnung", 0, true, true, sfLeftTrim);
			Spalten[1] = new Spalte("Menge", 15, false, sfRight);
			Spalten[2] = new Spalte("ME", 15, false, sfRight);
			Spalten[3] = new Spalte("Preis", 20, false, sfRight);
			Spalten[4] = new Spalte("", 2, false, sfLeftTrim);
			Spalten[5] = new Spalte("Betrag", 20, false, sfRight);
			Spalten[6] = new Spalte("", 2, false, sfLeftTrim);
		}
		
		//
		// / Sonstige Draw-Funktionen
		//
		protected void DrawWarengruppenZusammenfassung(ref float CurrY)
		{
			// Only the text column 0 is filled. Group order follows Hashtable enumeration, which
			// is not insertion order.
			object[] _Elemente = {"", "", "", "", "", "", "", ""};
			
			// Each group prints as "Summe <group> = ", then a minus sign for a negative sum, then
			// the unsigned amount.
			foreach (DictionaryEntry de in WarengruppenSummierungen)
			{
				string _Warengruppe = (string)de.Key;
				double _Summe = (double)de.Value;
				
				_Elemente[0] = "Summe " + _Warengruppe + " = "
					+ (_Summe < 0d ? "-" : "") + BetragString(Math.Abs(_Summe)); 
				CurrY = DrawItemsLine(Spalten, _Elemente, StandardFont, CurrY);
			}
			// This 5-unit gap matches the 5 units DrawReportFooter adds when any group exists.
			CurrY += 5;
		}
		//
		// / Überschreibungen der Draw-Funktionen
		//		
		protected override float DrawReportHeader(float Y)
		{
			float CurrY;
			
			//
			// / Firmenlogo oben links
			//
			if (FirmenLogoDrucken && fd.FirmenLogoDatei != "" && System.IO.File.Exists(fd.FirmenLogoDatei))
				using (Bitmap Logo = new Bitmap(fd.FirmenLogoDatei)) DrawLogo(Logo);

			//
			// / DOPA-konformer Text im Sichtfenster
			//
			float AdresseHeight = TextHeight(Anschrift, 90, StandardFontBig);
			float DrawY = (float)FensterkuvertMarginY;
			float DrawX = (float)FensterkuvertMarginX;
			string outstring;
			// The address is drawn starting AdresseHeight above FensterkuvertMarginY, in a block
			// 90 units wide, so its bottom edge sits at that offset.
			DrawTextBlock(Anschrift, StandardFontBig, DrawX, DrawY - AdresseHeight,
				90, 0, out outstring);
			
			//
			// / "Zusatzinfos" (Links unter den Anschriften)
			//
			float ZusatzinfoshHeight = TextHeight(StandardFont) * Zusatzinfos.Length;
			// The info block likewise ends at the window offset. If it is taller than the offset,
			// it starts at 0 and runs lower. Its height counts every entry, including a customer
			// number that is not printed.
			DrawY = ZusatzinfoshHeight < DrawY ? DrawY - ZusatzinfoshHeight
				: 0; 
			
			float MaxBezeichnungWidth = 0;
			float MaxWertWidth = 0;
			foreach (Zusatzinfo zi in Zusatzinfos)
			{
				MaxBezeichnungWidth = Math.Max(MaxBezeichnungWidth, TextWidth(zi.Bezeichnung, StandardFont));
				MaxWertWidth = Math.Max(MaxWertWidth, TextWidth(zi.Wert, StandardFont));
			}
			MaxWertWidth += 3;
			// The block sits against the right margin: labels are left-aligned, values right-aligned
			// at the margin. The extra 3 units are a gap between the labels and the widest value.
			float DrawWertX = Margins.Right - MaxWertWidth;
			float DrawBezeichnungX = DrawWertX - MaxBezeichnungWidth;
			
			foreach (Zusatzinfo zi in Zusatzinfos)
			// Kundennummer mitdrucken konfigurierbar
				if (zi.Bezeichnung != "Kunden-Nummer"
					|| (zi.Bezeichnung == "Kunden-Nummer" &&
						Kundennummer_andrucken))
				{
					// The label is drawn without moving down; the value line returns the next Y.
					DrawTextLine(zi.Bezeichnung, StandardFont, DrawBezeichnungX, DrawY);
					DrawY = DrawTextLine(zi.Wert, StandardFont, DrawWertX, DrawY,
						MaxWertWidth, sfRight);
				}
			
			//
			// / Überschrift
			//
			CurrY = Math.Max((float)FensterkuvertMarginY, DrawY);
			CurrY += (float)AbstandVorÜberschrift;
			CurrY = DrawTextLine(Überschrift, ÜberschriftFont, CurrY, sfCenter);

			// Seitennummerierung
			string _PageString = "Seite 1 von " + this.PageCount;
			// "Seite 1 von N" is printed only when there are several pages. It is right-aligned on
			// the heading's last line, because it is drawn one text height above the Y returned
			// after the heading.
			float _PageStringHeight = TextHeight(_PageString, StandardFont);
			if (this.PageCount > 1)
				DrawTextLine(_PageString, StandardFont, CurrY - _PageStringHeight, sfRight);
			
			//
			// / Kennzeichnung Kopie
			//
			if (Kopie)
				CurrY = DrawTextLine("KOPIE", StandardFontBold, CurrY, sfRight);
			else
				CurrY += TextHeight("KOPIE", StandardFontBold);
			// The KOPIE height has been used whether or not the mark was drawn, so copies and
			// originals lay out the same from here.
			CurrY += 5;
			
			//
			// / Adresse oben links
			//
			if (Adressbezeichnung != "" && Adresse != "")
			{
				// The address value is indented past the label by the label's width plus 5 units.
				// Both are skipped if either text is empty.
				float _AdressbezeichnungWidth = TextWidth(Adressbezeichnung, StandardFont);
				DrawTextLine(Adressbezeichnung, StandardFont, CurrY);
				CurrY = DrawTextBlock(Adresse, StandardFont,
					Margins.Left + _AdressbezeichnungWidth + 5, CurrY, out outstring);
				
				CurrY += 5;
			}
			
			return CurrY;
		}

		protected override float DrawPageHeader(float Y)
		{
			// On page 1, Übertrag is still zero from the reset in Print, so the "Vortrag" line
			// appears only on later pages.
			float CurrY = base.DrawPageHeader(Y);
			CurrY = DrawÜbertrag("Vortrag", CurrY);
			CurrY += 2;			
			return CurrY;
		}
				
		// prüft ab, ob noch die Summenzeilen auf diese Seite passen.
		// Falls ja, werden die Summenzeilen gedruckt und es wird false geliefert.
		// Sonst wird true ohne Ausgabe geliefert (und der Aufrufer muß eine neue Seite starten)
		protected override bool DrawReportFooter(float Y)
		{
			Y += 5;

			// FooterHeight has to match what is drawn below, because the block is placed by
			// subtracting it from Margins.Bottom.
			float FooterHeight = 0;
			// Umsatzsteuerbeträge nur drucken, falls dies gewünscht wurde
			if (MitPreis)
			{
				int _AnzahlUSZeilen = 1;
				// The row count mirrors DrawAuftrassummen: one header row, plus either one compact
				// row or one row per VAT group and one per currency. Two VAT groups and one
				// currency give 1 + 2 + 1 = 4 rows.
				if (USTPositionen.Length == 1 && BruttoAuftragswerte.Length == 1 && Auftragsrabatte.Count == 0)
					_AnzahlUSZeilen++;
				else
				{
					_AnzahlUSZeilen += USTPositionen.Length;
					_AnzahlUSZeilen += BruttoAuftragswerte.Length;
				}
				if (USTBetrag == 0 && USTBefreiungstext != "" && _Belegart == Belegart.Rechnung)
					_AnzahlUSZeilen++;
				FooterHeight = TextHeight(StandardFont) * _AnzahlUSZeilen + 5;
			}
			
			//
			// / Berechnung der Höhe des kompletten Footers (einseitig) inkl. Lizenznehmer etc.
			//
			float ZusatztextHeight = TextHeight(Zusatztext, Margins.Width, SmallFont);
			float LizenznehmerHeight = TextHeight(Lizenznehmer, Margins.Width, StandardFont);
			FooterHeight += ZusatztextHeight + LizenznehmerHeight;
			// Höhe des Werbetextes wird hier auch noch einberechnet
			if (Werbetext != "")
				FooterHeight += TextHeight(Werbetext, Margins.Width, StandardFont) + 5;

			// Wichtig, da bei Warengruppensummierung die Seite ansonsten zu voll wird
			FooterHeight += WarengruppenSummierungen.Count * TextHeight(StandardFont);
			if (WarengruppenSummierungen.Count > 0)
				FooterHeight += 5;
			
			// For example, Y 200 with FooterHeight 80 and a bottom of 270 overflows, so true is
			// returned and nothing is drawn; the next page calls this again from a higher Y.
			if (Y + FooterHeight > Margins.Bottom)
				return true;
			else
			{
				// The footer is anchored to the bottom of the page rather than following the last
				// line, so any free space stays between the lines and the totals.
				Y = Margins.Bottom - FooterHeight;
				DrawWarengruppenZusammenfassung(ref Y);
				string _Outstring;
				if (Werbetext != "")
				{
					Y = DrawTextBlock(Werbetext, StandardFont, Y, out _Outstring);
					Y += 5;
				}

				if (MitPreis)
				{
					//
					// / Umsatzsteuerbefreiungstext drucken
					//
					if (USTBetrag == 0 && USTBefreiungstext != ""
						&& _Belegart == Belegart.Rechnung)
						Y = DrawTextLine(USTBefreiungstext, StandardFont, Y);
					
					// The returned Y is not used; the Zusatztext position below is computed again
					// from the bottom.
					DrawAuftrassummen(Y);
				}

				Y = Margins.Bottom - ZusatztextHeight - LizenznehmerHeight;
				Y = this.DrawTextBlock(Zusatztext, SmallFont, Y, out _Outstring);
				Y = this.DrawTextBlock(Lizenznehmer, StandardFont, Y, sfRight, out _Outstring);

				return false;
			}
		}

		private float DrawAuftrassummen(float Y)
		{
			// Delivery notes and documents without prices get no totals block.
			if (!MitPreis || _Belegart == Belegart.Lieferschein)
				return Y;
			
			//
			// / "Auftragssummen"
			//
			Spalte[] _Spalte = new Spalte[11];
			// Eleven columns: discount, net, VAT rate, VAT amount and total. Each signed amount is
			// followed by a 2-wide sign column, and column 8 holds the currency.
			_Spalte[0] = new Spalte("", 0, true, sfRight);
			_Spalte[1] = new Spalte(Auftragsrabatte.Count != 0 ? Rabattbezeichnung : "", 30, false, sfRight);
			_Spalte[2] = new Spalte("", 2, false, sfRight);
			_Spalte[3] = new Spalte("Nettowert", 20, false, sfRight);
			_Spalte[4] = new Spalte("", 2, false, sfRight);
			_Spalte[5] = new Spalte("MwSt%", 20, false, sfRight);
			_Spalte[6] = new Spalte("MwSt-Betrag", 30, false, sfRight);
			_Spalte[7] = new Spalte("", 2, false, sfRight);
			_Spalte[8] = new Spalte("", 10, false, sfLeftTrim);
			_Spalte[9] = new Spalte(Betragbezeichnung, 30, false, sfRight);
			_Spalte[10] = new Spalte("", 2, false, sfRight);
			Scale(_Spalte);
			// The column array itself is passed as the item list, which draws the header row from
			// the columns.
			Y = DrawItemsLine(_Spalte, _Spalte, StandardFont, Y);
			Y += 0.3f;
			
			// Compact layout: one VAT group, one currency and no order discount fit on a single
			// row.
			if (USTPositionen.Length == 1 && BruttoAuftragswerte.Length == 1
				&& Auftragsrabatte.Count == 0)
			{
				object[] _Element = {"", "", "", "", "", "", "", "", "", "", ""};

				_Element[3] = BetragString(Math.Abs(USTPositionen[0].Netto));
				_Element[4] = USTPositionen[0].Netto < 0d ? "-": "";
				_Element[5] = BetragString(USTPositionen[0].Umsatzsteuer);
				_Element[6] = BetragString(Math.Abs(USTPositionen[0].Umsatzsteuerbetrag));
				_Element[7] = USTPositionen[0].Umsatzsteuerbetrag < 0d ? "-": "";
				// Gesamtauftragsrabatt is zero here, because Auftragsrabatte is empty; a gross
				// total of 119 prints as 119.
				double _Auftragssumme = BruttoAuftragswerte[0].Betrag - Gesamtauftragsrabatt;
				_Element[8] = BruttoAuftragswerte[0].Währung;
				_Element[9] = BetragString(Math.Abs(_Auftragssumme));
				_Element[10] = _Auftragssumme < 0d ? "-" : "";
				Y = DrawItemsLine(_Spalte, _Element, StandardFont, Y);
			}
			else
			{
				for (int i = 0; i < USTPositionen.Length; i++)
				{
					object[] _Element = {"", "", "", "", "", "", "", "", "", "", ""};
				
					// Only groups that have a discount fill columns 1 and 2; with a positive order
					// discount, that is the first group alone.
					if (Auftragsrabatte.ContainsKey(USTPositionen[i]))
					{
						double _Auftragsrabatt = (double)Auftragsrabatte[USTPositionen[i]];
						_Element[1] = BetragString(Math.Abs(_Auftragsrabatt));
						_Element[2] = _Auftragsrabatt < 0d ? "-": "";
					}
					_Element[3] = BetragString(Math.Abs(USTPositionen[i].Netto));
					_Element[4] = USTPositionen[i].Netto < 0d ? "-": "";
					_Element[5] = BetragString(USTPositionen[i].Umsatzsteuer); 
					_Element[6] = BetragString(Math.Abs(USTPositionen[i].Umsatzsteuerbetrag));
					_Element[7] = USTPositionen[i].Umsatzsteuerbetrag < 0d ? "-": "";

					Y = DrawItemsLine(_Spalte, _Element, StandardFont, Y);
				}

				foreach(BruttoAuftragswert bar in BruttoAuftragswerte)
				{
					object[] _Element = {"", "", "", "", "", "", "", "", "", "", ""};
					
					_Element[8] = bar.Währung;
					// Every currency's total is reduced by the same Gesamtauftragsrabatt.
					double _Auftragssumme = bar.Betrag - Gesamtauftragsrabatt;
					_Element[9] = BetragString(Math.Abs(_Auftragssumme));
					_Element[10] = _Auftragssumme < 0d ? "-" : "";
					Y = DrawItemsLine(_Spalte, _Element, StandardFont, Y);
				}
			}
			
			// The double rule runs under the currency, total and sign columns; its x is the left
			// margin plus the widths of columns 0 to 7.
			float MasterX = Margins.Left;
			for (int i = 0; i < 8; i++)
				MasterX += _Spalte[i].Width;
			float MasterWidth = _Spalte[8].Width + _Spalte[9].Width + _Spalte[10].Width;
			
			DrawHorizontalLine(MasterX, Y, MasterWidth);
			Y += 0.5f;
			DrawHorizontalLine(MasterX, Y, MasterWidth);
			
			Y += 0.5f;			
			return Y;
		}
		
		protected float DrawÜbertrag(string Text, float Y)
		{
			if (Übertrag == 0 || !MitPreis)
				return Y;
			
			// Nothing is drawn when the carry is zero or prices are hidden. The amount goes
			// unsigned into column 5 and its sign into column 6.
			object[] _Element = {Text, "", "", "", "", "", "", ""};
			_Element[5] = BetragString(Übertrag < 0 ? - Übertrag : Übertrag);
			_Element[6] = Übertrag < 0 ? "-" : "";
			return DrawItemsLine(_Element, StandardFont, Y);
		}

		// Zeichne die Summe der letzten noch nicht summierten Summenposition
		// true, falls Summierung durchgeführt wurde
		protected bool DrawSummenpositionSummierung(ref float CurrY)
		{
			// Returns false without drawing when there are no groups or too little room. The room
			// check keeps one line free at the bottom for the carry line.
			if (SummenpositionsTexte.Count == 0)
				return false;
			
			float _SummenHeight = TextHeight(StandardFont) + 5;
			float _SummenLineHeight = TextHeight(StandardFont) + 2;
			
			if (CurrY + _SummenHeight > Margins.Bottom - _SummenLineHeight)
				return false;

			// The rules span the Betrag column and its sign column; x is the margin plus the
			// widths of columns 0 to 4.
			float _DrawX = Margins.Left;
			for (int i = 0; i < 5; i++)
				_DrawX += Spalten[i].Width;
			float _DrawWidth = Spalten[6].Width + Spalten[5].Width;

			DrawHorizontalLine(_DrawX, CurrY, _DrawWidth);

			CurrY += 0.5f;
			object[] _Element = {"", "", "", "", "", "", "", ""};
			
			double _Summe = (double)SummenpositionsWerte[AktuelleSummenposition];
			_Element[5] = DAL.Common.Reports.MLReport.BetragString(Math.Abs(_Summe));
			_Element[6] = _Summe < 0 ? "-" : "";
			CurrY = DrawItemsLine(_Element, StandardFont, CurrY, _SummenLineHeight);

			DrawHorizontalLine(_DrawX, CurrY, _DrawWidth);
			CurrY += 0.5f;
			DrawHorizontalLine(_DrawX, CurrY, _DrawWidth);
			
			// Marks the open group as done, which lets Print go on past its next "__POS__" line.
			LastSummedSummenposition = AktuelleSummenposition;
			
			return true;
		}
		
		// Zeichne die Zusammenfassung der bisherigen Summenpositionen
		// false, falls alle Zusammenfassungen gezeichnet wurden
		// true, falls Textende nicht mehr auf diese Seite paßt
		protected bool DrawSummenpositionZusammenfassung(ref float CurrY)
		{
			// Once every group is listed, a further page for the footer lists nothing again.
			if (SummenpositionsTexte.Count == 0 || AktuelleZusammenfassungSummenposition == SummenpositionsTexte.Count)
				return false;
			
			object[] _Element = {"", "", "", "", "", "", "", ""};
			// The "Zusammenstellung" heading is drawn on the first call only; later pages go on
			// with the next group not yet listed.
			if (AktuelleZusammenfassungSummenposition == -1)
			{
				_Element[0] = "Zusammenstellung";
				CurrY = DrawItemsLine(Spalten, _Element, StandardFontBig, CurrY);
				AktuelleZusammenfassungSummenposition = 0;
			}
			CurrY += 5;
			
			// Groups are listed while one more line fits above Margins.Bottom - 1. Leaving the
			// loop here means groups remain, so true asks for another page.
			while (CurrY + TextHeight(StandardFont) < Margins.Bottom - 1)
			{
				double _Summe = (double)SummenpositionsWerte[AktuelleZusammenfassungSummenposition];
				_Element[0] = (string)SummenpositionsTexte[AktuelleZusammenfassungSummenposition];
				_Element[5] = DAL.Common.Reports.MLReport.BetragString(Math.Abs(_Summe));
				_Element[6] = _Summe < 0 ? "-" : "";
				CurrY = DrawItemsLine(Spalten, _Element, StandardFont, CurrY);

				AktuelleZusammenfassungSummenposition++;
				if (AktuelleZusammenfassungSummenposition == SummenpositionsTexte.Count)
					return false;
			}
			
			return true;
		}

		//
		// / Hauptteil des Berichts: Schleife durch die Positionszeilenelemente
		//	
		protected override bool Print(int Pagenumber)
		{
			//
			// / Für die erste Seite werden die Zähler und Summenpositionen zurückgesetzt
			//
			if (Pagenumber == 1)
			{
				// The reset lets the same object print again from the first line.
				iIndex = 0;
				Übertrag = 0;
				
				SummenpositionsTexte = new ArrayList();
				SummenpositionsWerte = new ArrayList();
				AktuelleSummenposition = -1;
				LastSummedSummenposition = -1;
				AktuelleZusammenfassungSummenposition = -1;
			}
			
			float CurrY = Margins.Top;
			
			// Falls Kopfelemente, drucke diese für die erste Seite
			if (Pagenumber == 1)
				CurrY = DrawReportHeader(CurrY);
			
			// und Seiten- bzw. Spaltenkopf
			CurrY = DrawPageHeader(CurrY);
			
			// drucke eventuell verbliebene Reste des letzten, umbrochenen Items
			float _CurrY = DrawCutItems(StandardFont, CurrY);
			// Something was left over from a wrapped line on the previous page, so the usual gap
			// between lines follows it.
			if (_CurrY > CurrY)
				CurrY = _CurrY + LeerzeilenZwischenPositionen * 5;

			// Höhe einer Zeile, zuzüglich 2
			float LineHeight= TextHeight(StandardFont) + 2;

			//
			// / Einzelne Positionsfelder einzeln drucken
			//
			try
			{
				// iIndex keeps its value between calls, so each page continues with the first line
				// that did not fit.
				while (iIndex < Positionszeilen.Length)
				{
					Positionszeile pz = Positionszeilen[iIndex];

                    //
                    // / Seitenumbruch
                    //
                    if (pz.Artikelnummer == "__PAGE__BREAK__")
                    {
                        // The marker line is consumed and prints nothing; returning true starts
                        // the next page.
                        iIndex++;
                        return true;
                    }

					//
					// / Summenpositionen
					//
					if (pz.Artikelnummer == "__POS__")
					{
						// wurden seit der letzten Summenposition noch Elemente ausgedruckt?
						if (LastSummedSummenposition != AktuelleSummenposition)
						{
							// Aufsummierung noch drucken
							DrawSummenpositionSummierung(ref CurrY);

							// True is returned even when the subtotal fits, so each new group
							// starts on a new page. iIndex is not advanced: the next page meets
							// this "__POS__" line again with the subtotal done and opens the
							// group, or retries the subtotal if it did not fit.
							return true;
						}
						
						// The group marker line is also printed below as an ordinary line showing
						// its Text.
						SummenpositionsTexte.Add(pz.Text);
						SummenpositionsWerte.Add(0.0d);
						AktuelleSummenposition++;
					}
									
					// Prüfe, ob das nächste Element noch auf diese Seite paßt
					// Addiere dazu zur Textbetraghöhe das Stücklängenelement sowie die Höhen
					// der Konditionenrabatt- / Sonderrabatt- / Biersteuer-Zeilen
					float _TextHeight = this.TextHeight(pz.Text, Spalten[0].Width, StandardFont);
					if (pz.KonditionenrabattWert != 0.0d && MitPreis)
						_TextHeight += this.TextHeight(StandardFont);
					if (pz.SonderrabattWert != 0.0d && MitPreis)
						_TextHeight += this.TextHeight(StandardFont);
					if (pz.BiersteuerWert != 0.0d && MitPreis)
						_TextHeight += this.TextHeight(StandardFont);
					if (pz.Stücklängen != "")
						_TextHeight += this.TextHeight("\n" + pz.Stücklängen + "\n", Spalten[0].Width,
							SmallFont);
						
					// One LineHeight stays free at the bottom, where the finally block prints the
					// carry line. A line that does not fit waits for the next page, because iIndex
					// is unchanged.
					if (CurrY + _TextHeight > Margins.Bottom - LineHeight)
						return true;
					
					object[] _Element = {"", "", "", "", "", "", "", ""};

					// Umbruch nur nach neuer Zeile umbrechen, wegen Stücklängen
					_Element[0] = pz.Text;

					// The quantity stays blank when it is zero or the unit is "Leer"; an empty
					// unit prints as "X".
					if (pz.Menge != 0 && pz.Mengeneinheit != "Leer")
					{
						_Element[1] = MengenString(pz.Menge, pz.Nachkommastellen);
						_Element[2] = pz.Mengeneinheit == "" ? "X" : pz.Mengeneinheit;
					
					}
					if (pz.Preis != 0)
					{
						// PreisString gets the unsigned price and Verrechnungsmenge; the sign goes
						// to column 4.
						_Element[3] = PreisString(Math.Abs(pz.Preis), pz.Verrechnungsmenge);
						_Element[4] = pz.Preis < 0 ? "-": "";
					}
					if (pz.Positionspreis != 0)
					{
						_Element[5] = BetragString(Math.Abs(pz.Positionspreis));
						_Element[6] = pz.Positionspreis < 0 ? "-": "";
					}
					CurrY = DrawItemsLine(_Element, StandardFont, CurrY, LineHeight);
					// This is added even when MitPreis is false; in that case DrawÜbertrag prints
					// nothing.
					Übertrag += pz.Positionspreis;
					
					// Stücklängentext drucken, falls vorhanden
					if (pz.Stücklängen != "")
					{
						object[] _Elementx = {"\n" + pz.Stücklängen + "\n", "", "", "", "", "", "", ""};

						CurrY = DrawItemsLine(_Elementx, SmallFont, CurrY);
					}

					// Mengenabhängige Rabatte
					if (pz.KonditionenrabattWert != 0.0d && MitPreis)
					{
						object[] _Element2 = {pz.Konditionenrabatt.ToString() + "% Konditionenrabatt", "", "", "", "", "", "", ""};
						_Element2[5] = BetragString(pz.KonditionenrabattWert);
						// A positive discount prints with "-" because it lowers the amount; a
						// negative one prints without a sign, and BetragString gets the value as
						// it is.
						_Element2[6] = pz.KonditionenrabattWert < 0 ? "" : "-";
						Übertrag -= pz.KonditionenrabattWert;
						CurrY = DrawItemsLine(_Element2, StandardFont, CurrY);
					}

					// Sonderrabatt
					if (pz.SonderrabattWert != 0.0d && MitPreis)
					{
						object[] _Element2 = {pz.Sonderrabatt.ToString() + "% Sonderrabatt", "", "", "", "", "", "", ""};
						_Element2[5] = BetragString(pz.SonderrabattWert);
						_Element2[6] = pz.SonderrabattWert < 0 ? "" : "-";
						Übertrag -= pz.SonderrabattWert;
						CurrY = DrawItemsLine(_Element2, StandardFont, CurrY);
					}
					
					// Biersteuer
					if (pz.BiersteuerWert != 0.0d && MitPreis)
					{
						object[] _Element2 = {"+ Biersteuer", "", "", "", "", "", "", ""};
						_Element2[5] = BetragString(pz.BiersteuerWert);
						_Element2[6] = pz.BiersteuerWert < 0 ? "-" : "";
						// Beer tax raises the carry, as its plus label says, but is not included
						// in the group subtotal below.
						Übertrag += pz.BiersteuerWert;
						CurrY = DrawItemsLine(_Element2, StandardFont, CurrY);
					}

					// Positionsgruppen
					if (AktuelleSummenposition >= 0)
					{
						// The group total takes the price less both discounts, without beer tax.
						// The index Count - 1 is the open group, since groups are only ever
						// appended.
						double _Summe = (double)SummenpositionsWerte[AktuelleSummenposition];
						_Summe += pz.Positionspreis;
						_Summe -= pz.KonditionenrabattWert;
						_Summe -= pz.SonderrabattWert;
						SummenpositionsWerte[SummenpositionsWerte.Count - 1] = _Summe;
					}
					
					// Zusatztext
					_Element[0] = pz.Zusatztext;
					_Element[1] = "";
					_Element[2] = "";
					_Element[3] = "";
					_Element[4] = "";
					_Element[5] = "";
					_Element[6] = "";
					_Element[7] = "";
					CurrY = DrawItemsLine(_Element, StandardFont, CurrY, LineHeight);
					
					// Leerrzeilen zwischen den Postionen einfügen
					iIndex++;
					// For example, LeerzeilenZwischenPositionen 2 adds 10 units.
					CurrY += LeerzeilenZwischenPositionen * 5;
				}
				
				// letzte Summierung noch drucken, wenn noch nicht erfolgt
				if (LastSummedSummenposition != AktuelleSummenposition)
				{
					// The last group gets its subtotal after the final line. On the next page the
					// loop is empty and Print goes on to the summary and then the footer, or
					// retries the subtotal if it did not fit.
					DrawSummenpositionSummierung(ref CurrY);
					
					// Every exit from the try block, this one included, runs the finally block,
					// which prints the carry line at the bottom whenever PageNumber is below
					// PageCount.
					return true;
				}
			}
			finally
			{
				// falls zusätzlicher seitenübergreifender Betrag angesammelt wurde,
				// diesen nochmal auf der nächsten Seite drucken 
				if (PageNumber < PageCount)
					DrawÜbertrag("Übertrag", Margins.Bottom - LineHeight);
			}
			
			// falls die Zusammenfassung nicht auf diese Seite paßt, signalisiere, daß
			// noch eine neue Seite begonnen werden muß
			if (DrawSummenpositionZusammenfassung(ref CurrY))
				return true;

			// und Schlußblock mit Umsatzsteuer, Gesamtsumme und drgl.
			return DrawReportFooter(CurrY);
		}
	}
}
