/*
 * Lays out a business document (address, info block, line items, totals) from a DataSet as a paged
 * print report. The constructors read the header row and position rows into fields. They also
 * parse the multi-line header strings into info, VAT and gross-value arrays and work out order
 * discounts per VAT position. Print is then called once per page and returns true while another
 * page must follow. iIndex, Übertrag and the section lists carry progress between these calls and
 * are reset when page 1 is printed again. Sections opened by marker rows get subtotals, a closing
 * summary, and the VAT and total block in the footer.
 */
using System;
using System.Data;
using System.Drawing;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Konfiguration;

namespace DAL.Auftrag.Reports
{
	public class Standard_ABRELI : MLReport
	{
		/// <summary>
		/// Starts false in the DataSet-only constructor. The configuration-reading constructor then
		/// overwrites it, and the overloads with an explicit flag overwrite it again.
		/// </summary>
		protected bool FirmenLogoDrucken;
		protected bool Kundennummer_andrucken = true;

		/// <summary>
		/// Set only by constructors that take FirmenDaten. DrawReportHeader reads it only when
		/// FirmenLogoDrucken is true, which the DataSet-only constructor leaves false.
		/// </summary>
		protected FirmenDaten fd;

		/// <summary>
		/// Each blank line adds 5 units of vertical space after a position, since Print multiplies
		/// this count by 5.
		/// </summary>
		protected int LeerzeilenZwischenPositionen;
		protected string Anschrift;
		protected string Adresse;
		protected bool MitPreis;
		protected string Zusatztext;

		/// <summary>
		/// Left edge and bottom edge of the recipient address. The address block is drawn upward so
		/// that it ends at FensterkuvertMarginY.
		/// </summary>
		protected double FensterkuvertMarginX;
		protected double FensterkuvertMarginY;

		protected double AbstandVorÜberschrift;

		protected Zusatzinfo[] Zusatzinfos;

		protected string Währung;

		protected string USTBefreiungstext;
		protected double USTBetrag;
		protected USTPosition[] USTPositionen;
		/// <summary>
		/// Keys are USTPosition objects from USTPositionen; values are the order discount amount
		/// shown on that position's totals line.
		/// </summary>
		protected System.Collections.Hashtable Auftragsrabatte;
		/// <summary>
		/// Subtracted from every gross value in the totals block. With a percentage discount it is
		/// the sum of the per-position rounded amounts.
		/// </summary>
		protected double Gesamtauftragsrabatt;

		protected BruttoAuftragswert[] BruttoAuftragswerte;

		protected Positionszeile[] Positionszeilen;

		/// <summary>
		/// Keys are group names as strings, values are double sums; each entry becomes one "Summe"
		/// line in the footer.
		/// </summary>
		protected System.Collections.Hashtable WarengruppenSummierungen = new System.Collections.Hashtable();

		protected string Adressbezeichnung;
		protected string Betragbezeichnung;
		protected string Rabattbezeichnung;

		/// <summary>
		/// Running total of what the printed lines add up to: Positionspreis less both discount
		/// values plus beer tax. It is printed as "Übertrag" at the foot of a page and as "Vortrag"
		/// at the top of the next.
		/// </summary>
		protected double Übertrag = 0.0;
		protected DAL.Konfiguration.Belegart _Belegart;

		/// <summary>
		/// SummenpositionsTexte and SummenpositionsWerte are parallel lists, with one caption and
		/// one running sum per section opened by a "__POS__" row.
		/// </summary>
		protected System.Collections.ArrayList SummenpositionsTexte = new System.Collections.ArrayList();
		protected System.Collections.ArrayList SummenpositionsWerte = new System.Collections.ArrayList();
		/// <summary>
		/// Index of the open section, or -1 before the first "__POS__" row.
		/// </summary>
		protected int AktuelleSummenposition = -1;
		/// <summary>
		/// Index of the last section whose subtotal was drawn; it differs from
		/// AktuelleSummenposition while a section still awaits its subtotal.
		/// </summary>
		protected int LastSummedSummenposition = -1;
		/// <summary>
		/// -1 means the "Zusammenstellung" heading is not drawn yet; a value equal to the section
		/// count means every section has been listed.
		/// </summary>
		protected int AktuelleZusammenfassungSummenposition = -1;

		public Standard_ABRELI(DataSet dsBeleg, DAL.Konfiguration.Belegart _Belegart, Drucker Drucker) : base(Drucker)
		{
			FirmenLogoDrucken = false;
			Kundennummer_andrucken = true;
			
			this._Belegart = _Belegart;

			// Both tables must exist, and the header table needs at least one row; only row 0 is
			// read.
			DataTable dtKopfzeile = dsBeleg.Tables["Kopfzeile"];
			DataTable dtPositionszeilen = dsBeleg.Tables["Positionszeilen"];

			DataRow dr = dtKopfzeile.Rows[0];
			this.Adressbezeichnung = (string) dr["Adressbezeichnung"];
			this.Betragbezeichnung = (string) dr["Betragbezeichnung"];
			this.Rabattbezeichnung = (string) dr["Rabattbezeichnung"];
			this.MitPreis = (bool) dr["MitPreis"];
			base.Werbetext = (string) dr["Werbetext"];
			this.FensterkuvertMarginX = (double) dr["FensterkuvertPosX"];
			this.FensterkuvertMarginY = (double) dr["FensterkuvertPosY"];
			this.AbstandVorÜberschrift = (double) dr["AbstandVorÜberschrift"];
			this.LeerzeilenZwischenPositionen = (int) dr["LeerzeilenZwischenPositionen"];
			this.Anschrift = (string) dr["Anschrift"];
			this.Adresse = (string) dr["Adresse"];
			this.Zusatztext = (string) dr["Zusatztext"];
			base.Überschrift = (string) dr["Überschrift"];
			this.Währung = (string) dr["Währung"];
			this.USTBefreiungstext = (string) dr["USTBefreiungstext"];
			this.USTBetrag = (double) dr["USTBetrag"];

			string Zusatzinformation = (string) dr["Zusatzinformation"];

			// Lines alternate label, value. Splitting on both '\n' and '\r' yields one element per
			// separator, so entries are paired by position. Example: "Beleg\n42\nKunden-Nummer\n7"
			// gives 4 elements and 2 Zusatzinfo objects. An odd last element is dropped by the
			// integer division.
			string[] ZusatzinfoList = Zusatzinformation.Split(new char[]{'\n', '\r'});
			Zusatzinfos = new Zusatzinfo[ZusatzinfoList.Length/2];

			for(int i=0;i<Zusatzinfos.Length;i++)
				Zusatzinfos[i] = new Zusatzinfo(ZusatzinfoList[2*i], ZusatzinfoList[2*i+1]);

			string Pos = (string) dr["USTPositionen"];
			// Parsed with double.Parse, which uses the current culture's number format, so the
			// stored numbers must match it.
			string[] USTPosList = Pos.Split(new char[]{'\n', '\r'});
			USTPositionen = new USTPosition[USTPosList.Length/2];

			for(int i=0;i<USTPositionen.Length;i++)
				USTPositionen[i] = new USTPosition(double.Parse(USTPosList[2*i]), double.Parse(USTPosList[2*i+1]));

			// Pairs of currency text and gross amount; each pair becomes one total line when the
			// totals are split.
			string Pos2 = (string) dr["BruttoAuftragswerte"];
			string[] BruttoAuftragswertList = Pos2.Split(new char[]{'\n', '\r'});
			BruttoAuftragswerte = new BruttoAuftragswert[BruttoAuftragswertList.Length/2];

			for(int i=0;i<BruttoAuftragswerte.Length;i++)
				BruttoAuftragswerte[i] = new BruttoAuftragswert(BruttoAuftragswertList[2*i], double.Parse(BruttoAuftragswertList[2*i+1]));

			// Each row is converted by Positionszeile, whose casts require every column to be
			// present and non-null.
			Positionszeilen = new Positionszeile[dtPositionszeilen.Rows.Count];
			for(int i=0;i<dtPositionszeilen.Rows.Count;i++)
			{
				Positionszeile pz = new Positionszeile(dtPositionszeilen.Rows[i]);
				Positionszeilen[i] = pz;
			}

			Auftragsrabatte = new System.Collections.Hashtable();
			double Aufragsrabatt = (double) dr["Auftragsrabatt"];

			// A positive value is an absolute amount. It is booked wholly on the single VAT
			// position that the assertion expects.
			if (Aufragsrabatt > 0.0)
			{
				// es gibt eventuell Auftragsrabatte die jedoch nicht aufgeschlüasselt werden
				System.Diagnostics.Debug.Assert(USTPositionen.Length == 1);
				Auftragsrabatte[USTPositionen[0]] = Aufragsrabatt;
				// der gesamtauftragsrabatt ist eindeutig bestimmbar
				this.Gesamtauftragsrabatt = Aufragsrabatt;
			} 
			
			// A negative value is a percentage, for example -5 for 5 %. The percentage is appended
			// to the discount caption.
			if (Aufragsrabatt < 0.0) {
				Rabattbezeichnung = Rabattbezeichnung + " " + (-Aufragsrabatt) + "%";
				foreach(USTPosition usp in USTPositionen)
				{
					// in Auftragsrabatte steht der Auftragsrabatt für den jeweiligen Nettobetrag
					double ar = usp.Netto * 100 / (100+Aufragsrabatt) - usp.Netto ;
					ar = Betrag.Round(ar, 2);
					Auftragsrabatte[usp] = ar;
					// der gesamtauftragsrabatt ist nicht eindeutig bestimmbar
					Gesamtauftragsrabatt+= ar;
				}

				// Um eventuelle Rundungsfehler des Rabatts vom Brutto zum Netto (der natürlich meist krumme Zahlen ergibt) 
				// auszugleichen machen wir folgendes:
				double poss = 0;
				// poss is the total of all lines before the order discount: Positionspreis less
				// both line discount values plus the beer tax, as each line's value is reckoned.
				foreach( Positionszeile pz in Positionszeilen)
				{
					// This sum is the same one Print accumulates into Übertrag line by line.
					poss += pz.Positionspreis;
					poss -= pz.KonditionenrabattWert;
					poss -= pz.SonderrabattWert;
					poss += pz.BiersteuerWert;
				}

				// rausfinden wieviele Netto da eigentlich in den Positionen sein sollten
				// rausfinden welchem USTPosition die Rundungdifferenz zuzuschlagen ist
				//(beim größten Eintrag es nicht sofort auffällt wenn einer fehlt)
				double sumNetto = 0;
				USTPosition largestUST = null;
				foreach (USTPosition usp in USTPositionen)
				{
					sumNetto += usp.Netto;
					// On equal net values the first position found stays the largest, because the
					// comparison is strict.
					if (largestUST == null || usp.Netto > largestUST.Netto) largestUST = usp;
				}

				// runden auf Cent wie es sein sollte
				sumNetto = Betrag.Round(sumNetto);
				
				// wir haben Rundungsfehler 
				if (sumNetto + Gesamtauftragsrabatt != poss)
				{
					// Differenz zu den rabbattierten Summen aufsplitten
					double diff = poss - (sumNetto+Gesamtauftragsrabatt);
					// The cast assumes largestUST already has an entry, which the loop above puts
					// in for every position.
					Auftragsrabatte[largestUST] = (double)Auftragsrabatte[largestUST] + diff;
				}
			}
		}

		/// <summary>
		/// The DataSet-only constructor runs first. The configuration for the document type is then
		/// loaded and its logo and customer-number switches replace the defaults.
		/// </summary>
		public Standard_ABRELI(FirmenDaten fd, DataSet dsBeleg, DAL.Konfiguration.Belegart _Belegart, Drucker Drucker) : this(dsBeleg, _Belegart, Drucker)
		{
			this.fd = fd;
			
			DAL.Konfiguration.Konfiguration konfiguration = new DAL.Konfiguration.Konfiguration(fd.Database.ServerConnection, fd.Tabellennamen);
			// Any other document type falls back to the invoice configuration.
			if (_Belegart == DAL.Konfiguration.Belegart.Gutschrift)
				konfiguration.Refresh(KonfigurationKennung.Gutschrift, 0);
			else if (_Belegart == DAL.Konfiguration.Belegart.Rechnung)
				konfiguration.Refresh(KonfigurationKennung.Rechnung, 0);
			else if (_Belegart == DAL.Konfiguration.Belegart.Lieferschein)
				konfiguration.Refresh(KonfigurationKennung.Lieferschein, 0);
			else 
				konfiguration.Refresh(KonfigurationKennung.Rechnung, 0);

			BelegKonfigurationItem ki = new BelegKonfigurationItem(konfiguration);

			FirmenLogoDrucken = ki[BelegKonfigId.FirmenLogoDrucken];
			Kundennummer_andrucken = ki[BelegKonfigId.KundennummerDrucken];
		}

		/// <summary>
		/// Runs after the configuration was read, so the explicit logo flag wins over the
		/// configured one.
		/// </summary>
		public Standard_ABRELI(FirmenDaten fd, DataSet dsBeleg, DAL.Konfiguration.Belegart _Belegart, Drucker Drucker, 
			bool Firmenlogo_drucken) : this(fd, dsBeleg, _Belegart, Drucker)
		{
			this.FirmenLogoDrucken = Firmenlogo_drucken;
		}

		/// <summary>
		/// Likewise, the explicit customer-number flag overrides both the default and the
		/// configured value.
		/// </summary>
		public Standard_ABRELI(FirmenDaten fd, DataSet dsBeleg, DAL.Konfiguration.Belegart _Belegart, Drucker Drucker, 
			bool Firmenlogo_drucken, bool Kundennummer_drucken) : this(fd, dsBeleg, _Belegart, Drucker, Firmenlogo_drucken)
		{
			this.Kundennummer_andrucken = Kundennummer_drucken;
		}
        
		#region Funktionen
		protected override void InitReport()
		{
			// Columns 4 to 7 exist only with prices. Every other method that indexes them checks
			// MitPreis first or builds its own item arrays.
			Spalten = new Spalte[MitPreis?8:4];
			
			Spalten[0] = new Spalte("Menge",15,false,sfRight);
			Spalten[1] = new Spalte("ME",15,false, sfRight);
			Spalten[2] = new Spalte("Artikel",15,false, sfRight);
			Spalten[3] = new Spalte("Bezeichnung",0,true,true, sfLeftTrim);

			if (MitPreis)
			{
				// Each amount is split into a right-aligned absolute value and a narrow column
				// that holds "-" for negative values. All printing code here follows that pattern.
				Spalten[4] = new PreisSpalte("Preis",20,false,sfRight,false);
				Spalten[5] = new PreisSpalte("",2,false,sfLeftTrim,false);
				Spalten[6] = new PreisSpalte("Betrag",20,false,sfRight,false);
				Spalten[7] = new PreisSpalte("",2,false,sfLeftTrim,false);
			}
		}

		/// <summary>
		/// Only printed on page 1. It returns the Y where the line items may start.
		/// </summary>
		protected override float DrawReportHeader(float Y)
		{
			if (FirmenLogoDrucken && fd.FirmenLogoDatei != "" && System.IO.File.Exists(fd.FirmenLogoDatei))
				using (Bitmap Logo = new Bitmap(fd.FirmenLogoDatei)) DrawLogo(Logo);
			
			float HeightAnschrift = TextHeight(Anschrift, StandardFontBig);
			float FensterkuvertOben = (float) FensterkuvertMarginY;
			float FensterkuvertLinks = (float) FensterkuvertMarginX;
			
			string anschriftRest;

			// The address is placed above FensterkuvertOben by its own height, so its last line
			// ends at that edge.
			DrawTextBlock(Anschrift, StandardFontBig, FensterkuvertLinks, 
				FensterkuvertOben - HeightAnschrift, 90, 0, out anschriftRest);
			
			// The height is reckoned for every entry, including a customer number that is later
			// suppressed. In that case the printed block ends one line above FensterkuvertOben.
			float HeightZusatzinfos = TextHeight(StandardFont) * Zusatzinfos.Length;
			
			// The header info block is placed so that it ends level with the bottom of the address
			// (FensterkuvertOben). If it is taller than that offset, it starts at 0.
			float YKopfbeleginfo = HeightZusatzinfos < FensterkuvertOben ? 
				FensterkuvertOben - HeightZusatzinfos : 0;

			float MaxBezeichnungBreite = 0;
			float MaxWertBreite = 0;
			foreach(Zusatzinfo zi in Zusatzinfos)
			{
				MaxBezeichnungBreite = Math.Max(MaxBezeichnungBreite, TextWidth(zi.Bezeichnung, StandardFont));
				MaxWertBreite = Math.Max(MaxWertBreite, TextWidth(zi.Wert, StandardFont));
			}

			// Three units of gap between the label column and the value column.
			MaxWertBreite+=3;

			// Values are right-aligned so that they end at the right margin, and labels start
			// MaxBezeichnungBreite further left.
			float xRechts = Margins.Right - MaxWertBreite;
			float xLinks = xRechts - MaxBezeichnungBreite;

			foreach(Zusatzinfo zi in Zusatzinfos)
				if(zi.Bezeichnung!="Kunden-Nummer" || (zi.Bezeichnung=="Kunden-Nummer" && Kundennummer_andrucken == true))
				{
					DrawTextLine(zi.Bezeichnung, StandardFont, xLinks, YKopfbeleginfo);
					YKopfbeleginfo = DrawTextLine(zi.Wert, StandardFont, xRechts, YKopfbeleginfo, MaxWertBreite, sfRight);
				}

			// The heading starts below whichever is lower: the address or the info block.
			Y = Math.Max(FensterkuvertOben, YKopfbeleginfo);

			Y+=(float) AbstandVorÜberschrift;
			Y = DrawTextLine(Überschrift, ÜberschriftFont, Y, sfCenter);

            // "Seite 1" is fixed because this header is drawn only on page 1.
            string Seitenanzahl = "Seite 1 von " + base.PageCount.ToString();
			float HeightSeitenanzahl = TextHeight(Seitenanzahl, StandardFont);
            if (base.PageCount > 1)
                DrawTextLine(Seitenanzahl, StandardFont, Y - HeightSeitenanzahl, sfRight);

			// The height of the "KOPIE" line is reserved either way, so originals and copies share
			// one layout.
			if (Kopie)
				Y = DrawTextLine("KOPIE", StandardFontBold, Y, sfRight);
			else
				Y+=TextHeight("KOPIE", StandardFontBold);

			Y+=5;
			if (Adressbezeichnung != "" && Adresse != "")
			{
				float x = TextWidth(Adressbezeichnung, StandardFont);
				DrawTextLine(Adressbezeichnung, StandardFont, Y);
				// The address text is indented past its label plus 5 units.
				Y = DrawTextBlock(Adresse, StandardFont, Margins.Left + x + 5, Y, out anschriftRest);
				Y+=5;
			}
            
			return Y;
		}

		protected override float DrawPageHeader(float Y)
		{
			// On page 1 Übertrag is still 0, so DrawÜbertrag draws nothing there.
			Y = base.DrawPageHeader(Y);
			Y = DrawÜbertrag("Vortrag", Y);
			Y+=2;
			return Y;
		}

		/// <summary>
		/// Returns true when the footer does not fit below Y, so Print asks for another page.
		/// Otherwise it draws the footer anchored to the bottom margin and returns false.
		/// </summary>
		protected override bool DrawReportFooter(float Y)
		{
			Y+=5;

			float FooterHeight = 0;

			if (MitPreis)
			{
				// AnzahlUSZeilen counts the text lines of the totals block. The simple case is one
				// header line plus one value line. Otherwise there is a line per VAT position and per
				// gross value, plus the header line.
				int AnzahlUSZeilen = 1;
				// This mirrors the row count of DrawAuftrassummen. With one VAT position, one
				// gross value and no order discount, a single combined line follows the caption
				// line. Otherwise there is one line per VAT position plus one per gross value.
				if (USTPositionen.Length == 1 && BruttoAuftragswerte.Length == 1 && Auftragsrabatte.Count == 0)
					AnzahlUSZeilen++;
				else
				{
					// für jede gesplittete Summe eine Zeile extra
					AnzahlUSZeilen+= USTPositionen.Length; 
					// je nach gesplitteten oder konsolidierten währungen xx 
					AnzahlUSZeilen+= BruttoAuftragswerte.Length; 
				}

				// The exemption text is shown only on credit notes without VAT; the same test
				// guards its drawing below.
				if (USTBetrag == 0 && (USTBefreiungstext != "" && _Belegart == Konfiguration.Belegart.Gutschrift))
					AnzahlUSZeilen++;

				FooterHeight = TextHeight(StandardFont)*AnzahlUSZeilen+5;
			}

			float ZusatztextHeight = TextHeight(Zusatztext, Margins.Width, SmallFont);
			float LizenznehmerHeight = TextHeight(Lizenznehmer, Margins.Width, StandardFont);
			FooterHeight+=ZusatztextHeight + LizenznehmerHeight;

			if (Werbetext != "")
				FooterHeight+=TextHeight(Werbetext, Margins.Width, StandardFont)+5;

			FooterHeight+=WarengruppenSummierungen.Count * TextHeight(StandardFont);
			if (WarengruppenSummierungen.Count > 0)
				FooterHeight+=5;

			if (Y+FooterHeight > Margins.Bottom)
				return true;

			// The footer is drawn top-down from a Y chosen so that it ends at the bottom margin.
			Y=Margins.Bottom - FooterHeight;

			DrawWarengruppenZusammenfassung(ref Y);

			string restText;
			if (Werbetext!= "")
			{
				Y=DrawTextBlock(Werbetext, StandardFont, Y, out restText);
				Y+=5;
			}

			if (MitPreis)
			{
				if (USTBetrag == 0 && (USTBefreiungstext != "" && _Belegart == Konfiguration.Belegart.Gutschrift))
					Y = DrawTextLine(USTBefreiungstext, StandardFont, Y);
				
				DrawAuftrassummen(Y);
			}

			// Zusatztext and Lizenznehmer are placed at the very bottom regardless of the Y
			// reached above.
			Y=Margins.Bottom - ZusatztextHeight - LizenznehmerHeight;
			Y=DrawTextBlock(Zusatztext, SmallFont, Y, out restText);
			Y=DrawTextBlock(Lizenznehmer, StandardFont, Y, sfRight, out restText);
            return false;
		}

		private float DrawAuftrassummen(float Y)
		{
			// Delivery notes get no totals block even when MitPreis is set.
			if (!MitPreis || _Belegart == DAL.Konfiguration.Belegart.Lieferschein) return Y;

			// These 11 columns are independent of Spalten. Indexes 1–2 hold the discount, 3–4 the
			// net, 5 the rate, 6–7 the VAT amount, 8 the currency, and 9–10 the gross.
			Spalte[] spalten = new Spalte[]{
											   new Spalte("",0,true, sfRight),
											   new Spalte(Auftragsrabatte.Count != 0 ? Rabattbezeichnung : "",30,false,sfRight),
											   new Spalte("",2,false, sfRight),
											   new Spalte("Nettowert",20,false, sfRight),
											   new Spalte("",2,false, sfRight), //Leertext
											   new Spalte("MwSt%",20,false, sfRight),
											   new Spalte("MwSt-Betrag",30,false, sfRight),
											   new Spalte("",2,false, sfRight), //Leertext
											   new Spalte("",10,false, sfLeftTrim),
											   new Spalte(Betragbezeichnung,30,false, sfRight),
											   new Spalte("",2,false, sfRight)  //Leertext
										   };

			Scale(spalten);

			// The column objects themselves are passed as the items of the first line.
			Y = DrawItemsLine(spalten, spalten, StandardFont, Y);
			Y+=0.3f;

			
			if (USTPositionen.Length == 1 && BruttoAuftragswerte.Length == 1 && Auftragsrabatte.Count == 0)
			{
				object[] items = new object[]{"", "", "", "", "", "", "", "", "", "", ""};
				
				items[3] = BetragString(Math.Abs(USTPositionen[0].Netto));
				items[4] = USTPositionen[0].Netto < 0 ? "-" : "";

				items[5] = BetragString(USTPositionen[0].Umsatzsteuer);

				items[6] = BetragString(Math.Abs(USTPositionen[0].Umsatzsteuerbetrag));
				items[7] = USTPositionen[0].Umsatzsteuerbetrag < 0 ? "-" : "";

				// Example: gross 119.00 less Gesamtauftragsrabatt 5.95 prints 113.05.
				double betrag = BruttoAuftragswerte[0].Betrag - Gesamtauftragsrabatt;

				items[8] = BruttoAuftragswerte[0].Währung;

				items[9] = BetragString(Math.Abs(betrag));
				items[10] = betrag < 0 ? "-" : "";

				Y = DrawItemsLine(spalten, items, StandardFont, Y);
			}
			else 
			{
				for(int i=0;i<USTPositionen.Length;i++)
				{
					object[] items = new object[]{"", "", "", "", "", "", "", "", "", "", ""};
					
					// Only positions with a stored order discount show an amount in the discount
					// column.
					if (Auftragsrabatte.ContainsKey(USTPositionen[i]))
					{
						double ar = (double) Auftragsrabatte[USTPositionen[i]];
						items[1] = BetragString(Math.Abs(ar));
						items[2] = ar < 0 ? "-" : "";
					}

					items[3] = BetragString(Math.Abs(USTPositionen[i].Netto));
					items[4] = USTPositionen[i].Netto < 0 ? "-" : "";
					
					items[5] = BetragString(USTPositionen[i].Umsatzsteuer);
					items[6] = BetragString(Math.Abs(USTPositionen[i].Umsatzsteuerbetrag));
					items[7] = USTPositionen[i].Umsatzsteuerbetrag < 0 ? "-" : "";

					Y = DrawItemsLine(spalten, items, StandardFont, Y);
				}
				
				foreach(BruttoAuftragswert brar in BruttoAuftragswerte)
				{
					object[] items = new object[]{"", "", "", "", "", "", "", "", "", "", ""};
					
					items[8] = brar.Währung;
					// Every gross value is reduced by the same Gesamtauftragsrabatt, whatever its
					// currency.
					double betrag = brar.Betrag - Gesamtauftragsrabatt;

					items[9] = BetragString(Math.Abs(betrag));
					items[10] = betrag < 0 ? "-" : "";

					Y = DrawItemsLine(spalten, items, StandardFont, Y);
				}
			}

			float leftBorder = Margins.Left;
			// The double rule starts after the first 8 columns and spans currency, gross and sign.
			for(int i=0;i<8;i++)
				leftBorder+=spalten[i].Width;

			float lineWidth = spalten[8].Width + spalten[9].Width + spalten[10].Width;

			DrawHorizontalLine(leftBorder,Y, lineWidth);
			Y+=0.5f;
			DrawHorizontalLine(leftBorder,Y, lineWidth);

			Y+=0.5f;

			return Y;
		}

		protected float DrawÜbertrag(string Text, float Y)
		{
			// Nothing is drawn for a zero carry-over or without price columns, and Y is returned
			// unchanged.
			if (Übertrag == 0.0 || !MitPreis) return Y;

			// Eight items match Spalten with prices: the caption goes in the description column
			// and the amount in columns 6 and 7.
			object[] items = new object[]{"", "", "", Text, "", "", "", ""};
			items[6] = BetragString(Math.Abs(Übertrag));
			items[7] = Übertrag < 0 ? "-" : "";

			return DrawItemsLine(items, StandardFont, Y);
		}

		/// <summary>
		/// Draws the subtotal of the open section under the amount column and marks that section as
		/// summed. If there is no room, it returns false and marks nothing, so the next Print call
		/// meets the same unsummed section and tries again on a fresh page.
		/// </summary>
		protected bool DrawSummenpositionSummierung(ref float CurrY)
		{

			if (SummenpositionsTexte.Count == 0) return false;

			// Without prices there is no amount column, so the section counts as summed
			// without a subtotal line.
			if (!MitPreis)
			{
				LastSummedSummenposition = AktuelleSummenposition;
				return true;
			}

			float HeightAbsplit = TextHeight(StandardFont) + 5f;
			float HeightSummand = TextHeight(StandardFont) + 2f;

			// The subtotal must fit above the space reserved for the carry-over line at the page
			// foot.
			if (CurrY+HeightAbsplit > Margins.Bottom-HeightSummand) return false;

			float LeftSummenposition = Margins.Left;
			for(int i=0;i<6;i++)
				LeftSummenposition+=Spalten[i].Width;

			float widthSummand = Spalten[7].Width + Spalten[6].Width;

			DrawHorizontalLine(LeftSummenposition, CurrY, widthSummand);
			CurrY+=0.5f;

			object[] items = new object[]{"", "", "", "", "", "", "", ""};
			double val = (double) SummenpositionsWerte[AktuelleSummenposition];
			items[6] = BetragString(Math.Abs(val));
			items[7] = val < 0 ? "-" : "";

			CurrY = DrawItemsLine(items, StandardFont, CurrY, HeightSummand);
			DrawHorizontalLine(LeftSummenposition, CurrY, widthSummand);
			CurrY+=0.5f;
			DrawHorizontalLine(LeftSummenposition, CurrY, widthSummand);

			LastSummedSummenposition = AktuelleSummenposition;

			return true;
		}
	
		/// <summary>
		/// Lists every section caption with its sum under a "Zusammenstellung" heading. It returns
		/// true when the page is full and more sections remain, and false once all are listed or
		/// there are none.
		/// </summary>
		protected bool DrawSummenpositionZusammenfassung(ref float CurrY)
		{
			// Once every section is listed, a further page for the footer lists nothing again.
			if (SummenpositionsTexte.Count == 0 || AktuelleZusammenfassungSummenposition == SummenpositionsTexte.Count) return false;

			object[] items = new object[]{"", "", "", "", "", "", "", ""};

			if (AktuelleZusammenfassungSummenposition == -1)
			{
				items[3] = "Zusammenstellung";
				CurrY = DrawItemsLine(Spalten, items, StandardFontBig, CurrY);
				AktuelleZusammenfassungSummenposition = 0;
			}

			CurrY+=5;

			// The loop stops when another line would not fit with one unit to spare above the
			// bottom margin; the remaining sections continue on the next page.
			while(CurrY + TextHeight(StandardFont) < Margins.Bottom - 1) //irgendwas wegzieht bringt was durcheinander
			{
				double val = (double) SummenpositionsWerte[AktuelleZusammenfassungSummenposition];
				items[3] = (string) SummenpositionsTexte[AktuelleZusammenfassungSummenposition];
				items[6] = BetragString(Math.Abs(val));
				items[7] = val >= 0 ? "" : "-";

				CurrY = DrawItemsLine(Spalten, items, StandardFont, CurrY);
				AktuelleZusammenfassungSummenposition++;

				if (AktuelleZusammenfassungSummenposition == SummenpositionsTexte.Count)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Iterates a Hashtable, whose enumeration order is not defined, so the group lines may
		/// appear in any order. The 5-unit gap is added even when there are no entries.
		/// </summary>
		protected void DrawWarengruppenZusammenfassung(ref float CurrY)
		{
			object[] items = new object[]{"", "", "", "", "", "", "", ""};
			foreach(System.Collections.DictionaryEntry de in WarengruppenSummierungen)
			{
				string Warengruppe = (string) de.Key;
				double Betrag = (double) de.Value;

				items[3] = "Summe " + Warengruppe + " = " + (Betrag < 0 ? "-" : "") +BetragString(Math.Abs(Betrag));
				CurrY = DrawItemsLine(Spalten, items, StandardFont, CurrY);
			}
			CurrY+=5;
		}

		#endregion

		#region Druckfunktion

		/// <summary>
		/// Each call fills one page. Order of work: line items, the last section's subtotal, the
		/// section summary, then the footer. True means another page follows.
		/// </summary>
		protected override bool Print(int Pagenumber)
		{
			if (Pagenumber == 1)
			{
				// Resetting on page 1 lets the same report be printed again from the start.
				iIndex = 0;
				Übertrag = 0;
				SummenpositionsTexte = new System.Collections.ArrayList();
				SummenpositionsWerte = new System.Collections.ArrayList();
				AktuelleSummenposition = -1;
				LastSummedSummenposition = -1;
				AktuelleZusammenfassungSummenposition = -1;
			}

			float CurrY = Margins.Top;
			if (Pagenumber == 1) CurrY = DrawReportHeader(CurrY);
            
			CurrY = DrawPageHeader(CurrY);

			float CutY = DrawCutItems(StandardFont, CurrY);
			// If DrawCutItems advanced Y, the usual gap between positions follows it.
			if (CutY > CurrY) CurrY = CutY + LeerzeilenZwischenPositionen*5;

			float HeightSummand = TextHeight(StandardFont) + 2f;
            
			try
			{
				while(iIndex < Positionszeilen.Length)
				{
					Positionszeile pz = Positionszeilen[iIndex];

					// A page-break marker row is consumed and ends the page without printing
					// anything.
					if (pz.Artikelnummer == "__PAGE__BREAK__")
					{
						iIndex++;
						return true;
					}

					if (pz.Artikelnummer == "__POS__")
					{
						// A new section first closes the previous one. Its subtotal is drawn and
						// the page ends without consuming the marker row. On the next page the two
						// indexes match, so the section opens there. As a result each section
						// after the first starts on a new page.
						if (LastSummedSummenposition != AktuelleSummenposition)
						{
							DrawSummenpositionSummierung(ref CurrY);
							return true;
						}

						SummenpositionsTexte.Add(pz.Text);
						SummenpositionsWerte.Add(0.0);
						AktuelleSummenposition++;
					}

					// The height includes every extra line the position will print with prices and
					// its piece-length block. If it does not fit above the carry-over reserve, the
					// page ends and the row is printed on the next one.
					float requiredHeight = TextHeight(pz.Text, Spalten[3].Width, StandardFont);

					if (pz.KonditionenrabattWert != 0.0 && MitPreis)
						requiredHeight+=TextHeight(StandardFont);

					if (pz.SonderrabattWert != 0.0 && MitPreis)
						requiredHeight+=TextHeight(StandardFont);

					if (pz.BiersteuerWert != 0.0 && MitPreis)
						requiredHeight+=TextHeight(StandardFont);

					if (pz.Stücklängen != "")
						requiredHeight+=TextHeight("\n"+pz.Stücklängen+"\n", Spalten[3].Width, SmallFont);

					if (CurrY+requiredHeight > Margins.Bottom - HeightSummand)
						return true;

					object[] items = new object[]{"", "", "", "", "", "", "", ""};

					// Quantity and unit stay blank for a zero quantity or the unit "Leer"; an
					// empty unit prints as "X".
					if (pz.Menge != 0.0 && pz.Mengeneinheit != "Leer")
					{
						items[0] = MengenString(pz.Menge, pz.Nachkommastellen);
						items[1] = (pz.Mengeneinheit != "") ? pz.Mengeneinheit : "X";
					}
					
					if (pz.Artikelnummer != "" && pz.Artikelnummer != "__POS__")
						items[2] = DAL.Artikel.ArtikelnummerConverter.ToView(pz.Artikelnummer);
				
					if (pz.Preis != 0.0)
					{
						items[4] = PreisString(Math.Abs(pz.Preis), pz.Verrechnungsmenge);
						items[5] = pz.Preis < 0 ? "-" : "";
					}

					if (pz.Positionspreis != 0.0)
					{
						items[6] = BetragString(Math.Abs(pz.Positionspreis));
						items[7] = pz.Positionspreis < 0 ? "-" : "";						
					}

					items[3] = pz.Text;

					CurrY = DrawItemsLine(items, StandardFont, CurrY, HeightSummand);
					Übertrag+=pz.Positionspreis;

					if (pz.Stücklängen != "")
					{
						object[] items2 = new object[]{"", "", "", "\n"+pz.Stücklängen+"\n", "", "", "", ""};
						CurrY = DrawItemsLine(items2, SmallFont, CurrY);
					}

					// Discounts reduce the amount, so a positive discount value gets "-" in the
					// sign column.
					if (pz.KonditionenrabattWert != 0.0 && MitPreis)
					{
						object[] items2 = new object[]{"", "", "", pz.Konditionenrabatt + "% Konditionenrabatt", "", "", "", ""};
						items2[6] = (BetragString(pz.KonditionenrabattWert));
						items2[7] = pz.KonditionenrabattWert < 0 ? "" : "-";
						Übertrag-=pz.KonditionenrabattWert;
						CurrY = DrawItemsLine(items2, StandardFont, CurrY);
					}

					if (pz.SonderrabattWert != 0.0 && MitPreis)
					{
						object[] items2 = new object[]{"", "", "", pz.Sonderrabatt + "% Sonderrabatt", "", "", "", ""};
						items2[6] = (BetragString(pz.SonderrabattWert));
						items2[7] = pz.SonderrabattWert < 0 ? "" : "-";
						Übertrag-=pz.SonderrabattWert;
						CurrY = DrawItemsLine(items2, StandardFont, CurrY);
					}

					if (pz.BiersteuerWert != 0.0 && MitPreis)
					{
						object[] items2 = new object[]{"", "", "", "+ Biersteuer", "", "", "", ""};
						items2[6] = (BetragString(pz.BiersteuerWert));
						items2[7] = pz.BiersteuerWert < 0 ? "-" : "";
						// The beer tax line is printed as "+" and added to the carry-over, but it
						// is not added to the section sum.
						Übertrag+=pz.BiersteuerWert;
						CurrY = DrawItemsLine(items2, StandardFont, CurrY);
					}

					// The open section is always the last list entry, because sections are
					// appended as AktuelleSummenposition grows, so both indexes address the same
					// sum.
					if (AktuelleSummenposition >= 0)
					{
						double PreSumme = (double) SummenpositionsWerte[AktuelleSummenposition];
						PreSumme+=pz.Positionspreis;
						PreSumme-=pz.KonditionenrabattWert;
						PreSumme-=pz.SonderrabattWert;
						SummenpositionsWerte[SummenpositionsWerte.Count-1] = PreSumme;
					}

					items[0] = "";
					items[1] = "";
					items[2] = "";
					// The position's Zusatztext is drawn as a further line even when it is empty.
					items[3] = pz.Zusatztext;
					items[4] = "";
					items[5] = "";
					items[6] = "";
					items[7] = "";
					
					CurrY = DrawItemsLine(items, StandardFont, CurrY, HeightSummand);
					iIndex++;

					CurrY += LeerzeilenZwischenPositionen*5;
				}

				// After the last row, a section still lacking its subtotal gets it, and the
				// summary and footer wait for the next page.
				if (LastSummedSummenposition != AktuelleSummenposition)
				{
					DrawSummenpositionSummierung(ref CurrY);
					return true;
				}
			}
			finally
			{
				// Runs on every exit from the loop, including the early page-ending returns. Every
				// page before the last gets the carry-over at its foot, in the space kept free by
				// HeightSummand.
				if (PageNumber < PageCount)
					DrawÜbertrag("Übertrag", Margins.Bottom - HeightSummand);
			}

			// The footer is attempted only once every section has been listed.
			if (DrawSummenpositionZusammenfassung(ref CurrY)) return true;

			return DrawReportFooter(CurrY);
		}
		#endregion

		/// <summary>
		/// One gross total in one currency, read from a pair of lines in the header's
		/// BruttoAuftragswerte text.
		/// </summary>
		protected class BruttoAuftragswert
		{
			public string Währung;
			public double Betrag;

			public BruttoAuftragswert(string Währung, double Betrag)
			{
				this.Währung = Währung;
				this.Betrag = Betrag;
			}
		}

		/// <summary>
		/// One label/value pair of the header info block; a label of exactly "Kunden-Nummer" can be
		/// hidden.
		/// </summary>
		protected class Zusatzinfo
		{
			public string Bezeichnung;
			public string Wert;

			public Zusatzinfo(string Bezeichnung, string Wert)
			{
				this.Bezeichnung = Bezeichnung;
				this.Wert = Wert;
			}
		}

		/// <summary>
		/// One position row. Its marker values "__POS__" and "__PAGE__BREAK__" in Artikelnummer
		/// steer sectioning and page breaks in Print.
		/// </summary>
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
			/// Each cast requires the column to hold exactly that type. A null or differently typed
			/// value throws when the report is built. The "Biersteuer" column feeds BiersteuerWert.
			/// </summary>
			public Positionszeile(DataRow dr)
			{
				this.Artikelnummer = (string) dr["Artikelnummer"];
				this.Text = (string) dr["Text"];
				this.Menge = (double) dr["Menge"];
				this.Nachkommastellen = (int) dr["Nachkommastellen"];
				this.Mengeneinheit = (string) dr["Mengeneinheit"];
				this.Preis = (double) dr["Preis"];
				this.Positionspreis = (double) dr["Positionspreis"];
				this.Verrechnungsmenge = (int) dr["Verrechnungsmenge"];
				this.Zusatztext = (string) dr["Zusatztext"];
				this.Sonderrabatt = (double) dr["Sonderrabatt"];
				this.SonderrabattWert = (double) dr["SonderrabattWert"];
				this.Konditionenrabatt = (double) dr["Konditionenrabatt"];
				this.KonditionenrabattWert = (double) dr["KonditionenrabattWert"];
				this.Stücklängen = (string) dr["Stücklängen"];
				this.BiersteuerWert = (double) dr["Biersteuer"];
				this.Warengruppe = (string) dr["Warengruppe"]; 
			}
		}
	}
}
