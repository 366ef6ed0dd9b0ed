/*
 * Builds a paged business document (invoice, delivery note, order or other Belegart) from a
 * DataSet that holds one Kopfzeile row and the Positionszeilen rows. The constructors copy
 * everything into fields up front and work out the order discount per VAT rate, including a
 * rounding correction. Stored configuration or explicit constructor flags decide whether the logo
 * and customer number are printed. Print is called once per page: page 1 resets the running state,
 * then positions are drawn from iIndex until the page is full, a page-break marker appears or a
 * group needs its subtotal, while Übertrag carries the running total to the next page. After the
 * last position come the group summary and the footer, whose totals table is anchored to the
 * bottom margin.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Konfiguration;

namespace DAL.Auftrag.Reports
{

    /// <summary>
    /// Item arrays follow the six columns from InitReport: text at 0, quantity at 1, price and its
    /// sign at 2 and 3, amount and its sign at 4 and 5.
    /// </summary>
    public class TelrirexABRELI : MLReport
    {
        /// <summary>
        /// Stays false unless a constructor taking FirmenDaten sets it, so DrawReportHeader never
        /// reads fd when the first constructor left it null.
        /// </summary>
        protected bool FirmenLogoDrucken = false;
        /// <summary>
        /// Controls only the Zusatzinfo row whose label is exactly "Kunden-Nummer"; every other row
        /// is printed regardless.
        /// </summary>
        protected bool Kundennummer_andrucken = false;
        protected FirmenDaten fd;

        /// <summary>
        /// Gap after each position in units of 5, so 2 gives 10; it is also added after items
        /// carried over to the top of a page.
        /// </summary>
        private int LeerzeilenZwischenPositionen;

        private string Anschrift;
        private string Adresse;
        private bool MitPreis;
        private string Zusatztext;
        /// <summary>
        /// Position of the address block: X is its left edge and Y is the line where the block
        /// ends, because the block is drawn upward from there.
        /// </summary>
        private double FensterkuvertMarginX;
        private double FensterkuvertMarginY;
        private double AbstandVorÜberschrift;

        private Belegart _Belegart;

        protected string Adressbezeichnung;
        protected string Betragbezeichnung;
        protected string Rabattbezeichnung;

        /// <summary>
        /// One label/value row of the header info block, built from consecutive line pairs of the
        /// Zusatzinformation column.
        /// </summary>
        private class Zusatzinfo
        {
            public string Bezeichnung;
            public string Wert;

            public Zusatzinfo(string Bezeichnung, string Wert)
            {
                this.Bezeichnung = Bezeichnung;
                this.Wert = Wert;
            }
        }
        private Zusatzinfo[] Zusatzinfos;

        /// <summary>
        /// Order discount amount per VAT position, keyed by the objects in USTPositionen. It is
        /// empty when the header discount is zero, which is one condition for the compact totals
        /// row.
        /// </summary>
        private Hashtable Auftragsrabatte;
        /// <summary>
        /// Sum of the Auftragsrabatte entries before the rounding correction; it is subtracted from
        /// every gross total in the footer.
        /// </summary>
        private double Gesamtauftragsrabatt;
        private string Währung;
        private string USTBefreiungstext;
        private double USTBetrag;
        private USTPosition[] USTPositionen;

        /// <summary>
        /// Gross order value in one currency; each entry gets its own gross line in the footer.
        /// </summary>
        private class BruttoAuftragswert
        {
            public string Währung;
            public double Betrag;

            public BruttoAuftragswert(string Währung, double Betrag)
            {
                this.Währung = Währung;
                this.Betrag = Betrag;
            }
        }
        private BruttoAuftragswert[] BruttoAuftragswerte;

        /// <summary>
        /// Copy of one Positionszeilen row. The casts unbox directly, so each column must be
        /// non-null and of exactly the cast type; a DBNull or an Int64 Nachkommastellen value
        /// throws InvalidCastException.
        /// </summary>
        private class Positionszeile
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
            public string Stücklängen;

            public Positionszeile(DataRow dr)
            {
                this.Artikelnummer = (string)dr["Artikelnummer"];
                this.Text = (string)dr["Text"];
                this.Menge = (double)dr["Menge"];
                this.Nachkommastellen = (int)dr["Nachkommastellen"];
                this.Mengeneinheit = (string)dr["Mengeneinheit"];
                this.Preis = (double)dr["Preis"];
                this.Positionspreis = (double)dr["Positionspreis"];
                this.Verrechnungsmenge = (int)dr["Verrechnungsmenge"];
                this.Zusatztext = (string)dr["Zusatztext"];
                this.Sonderrabatt = (double)dr["Sonderrabatt"];
                this.SonderrabattWert = (double)dr["SonderrabattWert"];
                this.Konditionenrabatt = (double)dr["Konditionenrabatt"];
                this.KonditionenrabattWert = (double)dr["KonditionenrabattWert"];
                this.Stücklängen = (string)dr["Stücklängen"];
            }
        }
        /// <summary>
        /// Rows with Artikelnummer "__PAGE__BREAK__" or "__POS__" are control rows that Print
        /// treats specially.
        /// </summary>
        private Positionszeile[] Positionszeilen;

        /// <summary>
        /// Reads the header row (only row 0) and all position rows into fields, then derives the
        /// discount table. fd stays null here; the overloads below add configuration.
        /// </summary>
        public TelrirexABRELI(DataSet dsBeleg, Belegart _Belegart, Drucker Drucker) :
            base(Drucker)
        {
            this._Belegart = _Belegart;

            DataTable dtKopfzeile = dsBeleg.Tables["Kopfzeile"];
            DataTable dtPositionszeilen = dsBeleg.Tables["Positionszeilen"];

            DataRow drKopfzeile = dtKopfzeile.Rows[0];

            Adressbezeichnung = (string)drKopfzeile["Adressbezeichnung"];
            Betragbezeichnung = (string)drKopfzeile["Betragbezeichnung"];
            Rabattbezeichnung = (string)drKopfzeile["Rabattbezeichnung"];
            MitPreis = (bool)drKopfzeile["MitPreis"];
            Werbetext = (string)drKopfzeile["Werbetext"];
            FensterkuvertMarginX = (double)drKopfzeile["FensterkuvertPosX"];
            FensterkuvertMarginY = (double)drKopfzeile["FensterkuvertPosY"];
            AbstandVorÜberschrift = (double)drKopfzeile["AbstandVorÜberschrift"];
            LeerzeilenZwischenPositionen = (int)drKopfzeile["LeerzeilenZwischenPositionen"];
            Anschrift = (string)drKopfzeile["Anschrift"];
            // Collapses blank lines one level at a time: "\n\n" becomes "\n", and "\n\n\n" becomes
            // "\n\n".
            Anschrift = Anschrift.Replace("\n\n", "\n");
            Adresse = (string)drKopfzeile["Adresse"];
            Zusatztext = (string)drKopfzeile["Zusatztext"];
            Überschrift = (string)drKopfzeile["Überschrift"];
            Währung = (string)drKopfzeile["Währung"];
            USTBefreiungstext = (string)drKopfzeile["USTBefreiungstext"];
            USTBetrag = (double)drKopfzeile["USTBetrag"];
            string strZusatzinformation = (string)drKopfzeile["Zusatzinformation"];

            // The pieces are paired in order as label and value. "A\nB\nC\nD" gives 4 pieces and 2
            // entries. An odd last piece is dropped, and an empty string gives one piece and no
            // entries.
            string[] sa = strZusatzinformation.Split('\n', '\r');
            Zusatzinfos = new Zusatzinfo[sa.Length / 2];
            for (int i = 0; i < Zusatzinfos.Length; i++) Zusatzinfos[i] = new Zusatzinfo(sa[2 * i], sa[(2 * i) + 1]);

            string strUSTPositionen = (string)drKopfzeile["USTPositionen"];
            // Uses the same pairing. Both pieces of each pair must parse as doubles, or the
            // constructor throws FormatException.
            sa = strUSTPositionen.Split('\n', '\r');
            USTPositionen = new USTPosition[sa.Length / 2];
            for (int i = 0; i < USTPositionen.Length; i++) USTPositionen[i] = new USTPosition(double.Parse(sa[2 * i]), double.Parse(sa[(2 * i) + 1]));

            string strBruttoAuftragwerte = (string)drKopfzeile["BruttoAuftragswerte"];
            // Pairs currency text with a gross amount; only the amount is parsed.
            sa = strBruttoAuftragwerte.Split('\n', '\r');
            BruttoAuftragswerte = new BruttoAuftragswert[sa.Length / 2];
            for (int i = 0; i < BruttoAuftragswerte.Length; i++) BruttoAuftragswerte[i] = new BruttoAuftragswert(sa[2 * i], double.Parse(sa[(2 * i) + 1]));

            Positionszeilen = new Positionszeile[dtPositionszeilen.Rows.Count];
            for (int i = 0; i < dtPositionszeilen.Rows.Count; i++) Positionszeilen[i] = new Positionszeile(dtPositionszeilen.Rows[i]);

            // Rabatte im Fuß berechnen 
            Auftragsrabatte = new Hashtable();
            // The sign decides the meaning. A positive value is an absolute amount given to the
            // single VAT rate, a negative value is a percentage spread over every VAT rate, and
            // zero leaves the table empty.
            double Auftragsrabatt = (double)drKopfzeile["Auftragsrabatt"];
            if (Auftragsrabatt > 0) // Buchhandel Extraranbatt
            {
                // Debug.Assert checks only in debug builds. Otherwise, with several rates the
                // whole amount goes to the first one, and with no rates the index throws.
                System.Diagnostics.Debug.Assert(USTPositionen.Length == 1);
                Auftragsrabatte[USTPositionen[0]] = Auftragsrabatt;
                Gesamtauftragsrabatt = Auftragsrabatt;
            }
            if (Auftragsrabatt < 0) // normaler Kundenrabatt
            {
                // An Auftragsrabatt of -10 appends " 10%" to the discount heading.
                Rabattbezeichnung += " " + (-Auftragsrabatt).ToString() + "%";

                foreach (USTPosition USTPosition in USTPositionen)
                {
                    double rb;
                    // Netto is taken as the value after the discount, so the discount is grossed
                    // back up. With Auftragsrabatt -10 and Netto 90: 90*100/90 - 90 = 10.
                    rb = (USTPosition.Netto * 100 / (100 + Auftragsrabatt)) - USTPosition.Netto;
                    rb = Betrag.Round(rb, 2);
                    Auftragsrabatte[USTPosition] = rb;
                    Gesamtauftragsrabatt += rb;
                }
            }

            // Rundungsdifferenzen ausbügeln
            if (Auftragsrabatt < 0)
            {
                // The net value before the order discount is rebuilt from the lines: the position
                // price less the condition and special discounts that were taken off it.
                double NettoSum = 0;
                foreach (Positionszeile pz in Positionszeilen)
                {
                    NettoSum += pz.Positionspreis;
                    NettoSum -= pz.KonditionenrabattWert;
                    NettoSum -= pz.SonderrabattWert;
                }

                double USTNettoSum = 0;
                // The largest net rate absorbs the rounding remainder. On equal values the first
                // one wins, because the comparison is strict.
                USTPosition BiggestNettoUSTPosition = null;
                foreach (USTPosition Position in USTPositionen)
                {
                    USTNettoSum += Position.Netto;
                    if (BiggestNettoUSTPosition == null || Position.Netto > BiggestNettoUSTPosition.Netto)
                        BiggestNettoUSTPosition = Position;
                }
                USTNettoSum = Betrag.Round(USTNettoSum);

                // The rebuilt total must equal the rounded net plus the discounts, and any gap
                // goes into one entry. With NettoSum 100.00, USTNettoSum 89.99 and discounts of
                // 10.00, ue is 0.01. Gesamtauftragsrabatt is not updated, so the gross lines use
                // the sum from before this step.
                if (USTNettoSum + Gesamtauftragsrabatt != NettoSum)
                {
                    double ue = NettoSum - (USTNettoSum + Gesamtauftragsrabatt);
                    // The entry exists here because the loop above wrote one for every VAT
                    // position.
                    Auftragsrabatte[BiggestNettoUSTPosition] = (double)Auftragsrabatte[BiggestNettoUSTPosition] + ue;
                }
            }
        }

        /// <summary>
        /// Loads the stored configuration for the Belegart and takes the logo and customer-number
        /// flags from it. Any type other than invoice, delivery note or order uses the
        /// delivery-note settings.
        /// </summary>
        public TelrirexABRELI(FirmenDaten fd, DataSet dsBeleg, Belegart _Belegart, Drucker Drucker) :
            this(dsBeleg, _Belegart, Drucker)
        {
            this.fd = fd;
            DAL.Konfiguration.Konfiguration Konfig = new DAL.Konfiguration.Konfiguration(fd.Database.ServerConnection, fd.Tabellennamen);
            if (_Belegart == Belegart.Rechnung) Konfig.Refresh(KonfigurationKennung.Rechnung, 0);
            else if (_Belegart == Belegart.Lieferschein) Konfig.Refresh(KonfigurationKennung.Lieferschein, 0);
            else if (_Belegart == Belegart.Bestellung) Konfig.Refresh(KonfigurationKennung.Bestellung, 0);
            else Konfig.Refresh(KonfigurationKennung.Lieferschein, 0);

            BelegKonfigurationItem BelegKonfiguration = new BelegKonfigurationItem(Konfig);
            this.FirmenLogoDrucken = BelegKonfiguration[BelegKonfigId.FirmenLogoDrucken];
            this.Kundennummer_andrucken = BelegKonfiguration[BelegKonfigId.KundennummerDrucken];
        }
        /// <summary>
        /// Runs the configuration constructor first, so the explicit flag overrides the configured
        /// logo setting.
        /// </summary>
        public TelrirexABRELI(
            FirmenDaten fd,
            DataSet dsBeleg,
            Belegart _Belegart,
            Drucker Drucker,
            bool FirmenLogo_drucken)
            : this(fd, dsBeleg, _Belegart, Drucker)
        {
            this.FirmenLogoDrucken = FirmenLogo_drucken;
        }
        /// <summary>
        /// Chains the same way: the explicit customer-number flag replaces the configured one.
        /// </summary>
        public TelrirexABRELI(
            FirmenDaten fd,
            DataSet dsBeleg,
            Belegart _Belegart,
            Drucker Drucker,
            bool FirmenLogo_drucken,
            bool Kundennummer_drucken)
            : this(fd, dsBeleg, _Belegart, Drucker, FirmenLogo_drucken)
        {
            this.Kundennummer_andrucken = Kundennummer_drucken;
        }

        protected override void InitReport()
        {
            // With prices there are six columns: description, quantity, price, its sign, amount,
            // its sign. Without prices only description and quantity remain. The 2-wide sign
            // columns hold "-" beside an absolute value.
            Spalten = new Spalte[MitPreis ? 6 : 2];
            Spalten[0] = new Spalte("Bezeichnung", 100, false, true, sfLeftTrim);
            Spalten[1] = new Spalte("Menge", 21, false, sfRight);
            if (MitPreis)
            {
                Spalten[2] = new Spalte("Preis", 25, false, sfRight);
                Spalten[3] = new Spalte("", 2, false, sfLeftTrim);
                Spalten[4] = new Spalte("Betrag", 30, false, sfRight);
                Spalten[5] = new Spalte("", 2, false, sfLeftTrim);
            }
        }

        protected override float DrawReportHeader(float Y)
        {
            // The logo file is read only when it is enabled, named and present; the bitmap is
            // disposed right after drawing.
            if (FirmenLogoDrucken && (fd.FirmenLogoDatei != "") && File.Exists(fd.FirmenLogoDatei)) using (Bitmap Logo = new Bitmap(fd.FirmenLogoDatei)) base.DrawLogo(Logo);

            // The address is drawn upward, so its last line ends at FensterkuvertMarginY whatever
            // its line count.
            float AnschriftHeight = base.TextHeight(Anschrift, StandardFontBig);
            float YAnschrift = (float)FensterkuvertMarginY;
            float XAnschrift = (float)FensterkuvertMarginX;
            base.DrawTextBlock(Anschrift, StandardFontBig, XAnschrift, YAnschrift - AnschriftHeight, 90, 0, out _);

            // The info block also ends at the address baseline. Its height counts every entry,
            // including a hidden customer-number row, and it starts at 0 if it is taller than the
            // space above.
            float ZusatzinfoHeight = base.TextHeight(StandardFont) * Zusatzinfos.Length;
            float YZusatzinfo = ZusatzinfoHeight < YAnschrift ? YAnschrift - ZusatzinfoHeight : 0;

            float MaxBezeichnungWidth = 0;
            float MaxWertWidth = 0;
            foreach (Zusatzinfo zi in Zusatzinfos)
            {
                MaxBezeichnungWidth = Math.Max(MaxBezeichnungWidth, TextWidth(zi.Bezeichnung, StandardFont));
                MaxWertWidth = Math.Max(MaxWertWidth, TextWidth(zi.Wert, StandardFont));
            }
            MaxWertWidth += 3;

            // Net effect of these four lines: labels start at 133 and values at 133 plus the
            // widest label. With a widest label of 40, values start at 173 and are right-aligned
            // in MaxWertWidth, which is the widest value plus 3.
            float Zusatzinfo_Margins_Right = Margins.Right - MaxWertWidth;
            float Zusatzinfo_Margins_Left = Zusatzinfo_Margins_Right - MaxBezeichnungWidth;

            Zusatzinfo_Margins_Right = Zusatzinfo_Margins_Right + 133 - Zusatzinfo_Margins_Left;
            Zusatzinfo_Margins_Left = 133;

            foreach (Zusatzinfo zi in Zusatzinfos)
            {
                if (zi.Bezeichnung != "Kunden-Nummer" || (zi.Bezeichnung == "Kunden-Nummer" && Kundennummer_andrucken))
                {
                    base.DrawTextLine(zi.Bezeichnung, StandardFont, Zusatzinfo_Margins_Left, YZusatzinfo);
                    // Only the value call advances Y, so label and value share one line.
                    YZusatzinfo = base.DrawTextLine(zi.Wert, StandardFont, Zusatzinfo_Margins_Right, YZusatzinfo, MaxWertWidth, sfRight);
                }
            }

            // The heading starts below whichever block ends lower.
            Y = Math.Max(YAnschrift, YZusatzinfo);

            Y += (float)AbstandVorÜberschrift;
            Y = base.DrawTextLine(Überschrift, StandardFont, Margins.Left, Y);

            string strPage = "Seite 1 von " + base.PageCount.ToString();
            float PageNumberHeight = TextHeight(strPage, StandardFont);
            // Drawn only when there is more than one page; subtracting its height puts it
            // right-aligned on the heading's line.
            if (base.PageCount > 1) base.DrawTextLine(strPage, StandardFont, Y - PageNumberHeight, sfRight);

            // Without the copy mark the same height is still skipped, so an original and a copy
            // lay out identically.
            if (Kopie) Y = DrawTextLine("KOPIE", StandardFontBold, Y, sfRight);
            else Y += TextHeight("KOPIE", StandardFontBold);
            Y += 5;
            return Y;
        }

        /// <summary>
        /// Later pages get the page number, a gap of 12 and the carry-forward line "Vortrag".
        /// DrawÜbertrag leaves that line out when the total is 0 or prices are off.
        /// </summary>
        protected override float DrawPageHeader(float Y)
        {
            Y = DrawPageNumber(Y);
            Y += 12;
            Y = DrawÜbertrag("Vortrag", Y);
            Y += 2;
            return Y;
        }
        /// <summary>
        /// Computes the full footer height. If it does not fit below Y, returns true, the same
        /// value Print returns for a full page. Otherwise draws the footer up from the bottom
        /// margin and returns false.
        /// </summary>
        protected override bool DrawReportFooter(float Y)
        {
            Y += 5;
            float FooterHeight = 0;
            if (MitPreis)
            {
                // Line count of the totals table: one for the headings, then either one combined
                // row or one row per VAT position plus one per gross value. Two rates and one
                // currency give 1 + 2 + 1 = 4.
                int numAuftragsummen = 1;
                if (USTPositionen.Length == 1 && BruttoAuftragswerte.Length == 1 && Auftragsrabatte.Count == 0) numAuftragsummen++;
                else
                {
                    numAuftragsummen += USTPositionen.Length;
                    numAuftragsummen += BruttoAuftragswerte.Length;
                }
                // The VAT exemption text takes a line only on an invoice whose VAT amount is 0.
                if (USTBetrag == 0 && USTBefreiungstext != "" && _Belegart == Belegart.Rechnung) numAuftragsummen++;
                FooterHeight = (TextHeight(StandardFont) * numAuftragsummen) + 5;
            }

            float sfZusatztextHeight = TextHeight(Zusatztext, Margins.Width, SmallFont);
            float LizenznehmerHeight = TextHeight(Lizenznehmer, Margins.Width, StandardFont);
            float DruckfußHeight = sfZusatztextHeight + LizenznehmerHeight;
            FooterHeight += DruckfußHeight;
            if (Werbetext != "") FooterHeight += TextHeight(Werbetext, Margins.Width, StandardFont) + 5;
            if (Y + FooterHeight > Margins.Bottom) return true;

            Y = Margins.Bottom - FooterHeight;

            if (Werbetext != "")
            {
                Y = DrawTextBlock(Werbetext, StandardFont, Y, out _);
                Y += 5;
            }

            if (MitPreis)
            {
                if (USTBetrag == 0 && USTBefreiungstext != "" && _Belegart == Belegart.Rechnung)
                    Y = base.DrawTextLine(USTBefreiungstext, StandardFont, Y);
                // The Y after the table is not kept, because the small print below is placed from
                // the bottom margin.
                DrawAuftrassummen(Y);
            }

            // Small print and licensee text end exactly at the bottom margin, matching the heights
            // reserved for them.
            Y = Margins.Bottom - sfZusatztextHeight - LizenznehmerHeight;
            Y = DrawTextBlock(Zusatztext, SmallFont, Y, out _);
            Y = DrawTextBlock(Lizenznehmer, StandardFont, Y, sfRight, out _);
            return false;
        }

        /// <summary>
        /// Draws the totals table: a headings line, the amount rows, then a double rule under the
        /// gross column. Nothing is drawn for orders or without prices.
        /// </summary>
        private float DrawAuftrassummen(float Y)
        {
            if (!MitPreis || _Belegart == Belegart.Bestellung) return Y;

            // Column indexes: 1-2 are discount and sign, 3-4 net and sign, 5 VAT rate, 6-7 VAT
            // amount and sign, 8 currency, and 9-10 gross and sign. The discount heading is blank
            // when there is no discount.
            Spalte[] Tabellierung =
            { 
				new Spalte("", 44, false, sfRight),
				new Spalte(Auftragsrabatte.Count == 0 ? "" : Rabattbezeichnung, 30, false, sfRight),
				new Spalte("", 2, false, sfRight),
				new Spalte("Nettowert", 20, false, sfRight),
				new Spalte("", 2, false, sfLeftTrim),
				new Spalte("MwSt%", 20, false, sfRight),
				new Spalte("MwSt-Betrag", 30, false, sfRight),
				new Spalte("", 2, false, sfLeftTrim),
				new Spalte("", 10, false, sfLeftTrim),
				new Spalte(Betragbezeichnung, 30, false, sfRight),
				new Spalte("", 5, false, sfLeftTrim) 
			};
            base.Scale(Tabellierung);

            // The first row is drawn from the column definitions themselves, and a 0.3 gap
            // separates it from the amounts.
            Y = base.DrawItemsLine(Tabellierung, Tabellierung, StandardFont, Y);
            Y += (float)0.3;
            // The compact case puts net, VAT and gross on one row. It requires that no discount
            // exists, so column 1 stays empty.
            if (USTPositionen.Length == 1 && BruttoAuftragswerte.Length == 1 && Auftragsrabatte.Count == 0)
            {
                object[] oo = { "", "", "", "", "", "", "", "", "", "", "" };
                oo[3] = BetragString(Math.Abs(USTPositionen[0].Netto));
                oo[4] = USTPositionen[0].Netto < 0 ? "-" : "";
                oo[5] = BetragString(USTPositionen[0].Umsatzsteuer);
                oo[6] = BetragString(Math.Abs(USTPositionen[0].Umsatzsteuerbetrag));
                oo[7] = USTPositionen[0].Umsatzsteuerbetrag < 0 ? "-" : "";
                // Gross values are reduced by the whole order discount: 119.00 with a discount
                // total of 10.00 prints 109.00.
                double brtt = BruttoAuftragswerte[0].Betrag - Gesamtauftragsrabatt;
                oo[8] = BruttoAuftragswerte[0].Währung;
                oo[9] = BetragString(Math.Abs(brtt));
                oo[10] = brtt < 0 ? "-" : "";
                Y = DrawItemsLine(Tabellierung, oo, StandardFont, Y);
            }
            else
            {
                // Otherwise there is one row per VAT rate with its discount entry if present,
                // followed by one row per currency holding only the gross value.
                for (int i = 0; i < USTPositionen.Length; i++)
                {
                    object[] oo = { "", "", "", "", "", "", "", "", "", "", "" };
                    if (Auftragsrabatte.ContainsKey(USTPositionen[i]))
                    {
                        double rb = (double)Auftragsrabatte[USTPositionen[i]];
                        oo[1] = BetragString(Math.Abs(rb));
                        oo[2] = rb < 0 ? "-" : "";
                    }
                    oo[3] = BetragString(Math.Abs(USTPositionen[i].Netto));
                    oo[4] = USTPositionen[i].Netto < 0 ? "-" : "";
                    oo[5] = BetragString(USTPositionen[i].Umsatzsteuer);
                    oo[6] = BetragString(Math.Abs(USTPositionen[i].Umsatzsteuerbetrag));
                    oo[7] = USTPositionen[i].Umsatzsteuerbetrag < 0 ? "-" : "";
                    Y = DrawItemsLine(Tabellierung, oo, StandardFont, Y);
                }
                foreach (BruttoAuftragswert bw in BruttoAuftragswerte)
                {
                    object[] oo = { "", "", "", "", "", "", "", "", "", "", "" };
                    oo[8] = bw.Währung;
                    double brtt = bw.Betrag - Gesamtauftragsrabatt;
                    oo[9] = BetragString(Math.Abs(brtt));
                    oo[10] = brtt < 0 ? "-" : "";
                    Y = DrawItemsLine(Tabellierung, oo, StandardFont, Y);
                }
            }
            // Zeile am Seitenenden ziehen
            float X = Margins.Left;
            // The rules start after the first eight columns and span currency, gross and sign.
            for (int i = 0; i < 8; i++) X += Tabellierung[i].Width;
            float BreiteSumme = Tabellierung[8].Width + Tabellierung[9].Width + Tabellierung[10].Width;
            base.DrawHorizontalLine(X, Y, BreiteSumme);
            Y += (float)0.5;
            base.DrawHorizontalLine(X, Y, BreiteSumme);
            Y += (float)0.5;

            return Y;
        }

        /// <summary>
        /// Prints the running total in the amount column under the given label. It is used below
        /// the page header and in the reserved space at the page bottom.
        /// </summary>
        protected float DrawÜbertrag(string Text, float Y)
        {
            if (Übertrag == 0 || !MitPreis) return Y;
            object[] o = { Text, "", "", "", "", "" };
            o[4] = BetragString(Übertrag < 0 ? -Übertrag : Übertrag);
            o[5] = Übertrag < 0 ? "-" : "";
            return base.DrawItemsLine(o, StandardFont, Y);
        }

        /// <summary>
        /// Running total of position prices less the printed discounts, carried from page to page.
        /// </summary>
        protected double Übertrag = 0;
        /// <summary>
        /// Parallel lists holding the text of each "__POS__" group and its summed amount; Print
        /// appends to both together.
        /// </summary>
        protected ArrayList SummenpositionsTexte = new ArrayList();
        protected ArrayList SummenpositionsWerte = new ArrayList();
        /// <summary>
        /// Index of the current group. LastSummedSummenposition lags behind it until that group's
        /// subtotal is printed, which is how Print knows a subtotal is due.
        /// </summary>
        protected int AktuelleSummenposition = -1;
        protected int LastSummedSummenposition = -1;
        /// <summary>
        /// Draws the current group's subtotal between a single rule above and a double rule below.
        /// It returns false without marking the group when there are no groups or too little room,
        /// so the next page's Print meets the same pending subtotal again.
        /// </summary>
        protected bool DrawSummenpositionSummierung(ref float CurrY)
        {
            if (SummenpositionsTexte.Count == 0) return false; // no Summenpositions wanted
            // Without prices there is no amount column, so the group counts as summed without a
            // subtotal line.
            if (!MitPreis)
            {
                LastSummedSummenposition = AktuelleSummenposition;
                return true;
            }
            float HeightNeededForNextSum = TextHeight(DAL.Common.Reports.MLReport.StandardFont) + 5;
            float HeightNeededForDrawingSum = TextHeight(DAL.Common.Reports.MLReport.StandardFont) + 2;
            if (CurrY + HeightNeededForNextSum > Margins.Bottom - HeightNeededForDrawingSum) return false;

            float X = Margins.Left;
            // X skips description, quantity, price and sign, so the rules cover only the amount
            // and its sign.
            for (int i = 0; i < 4; i++) X += Spalten[i].Width;
            float BreiteSumme = Spalten[5].Width + Spalten[4].Width;
            //Zwischensumme Linie oben am Beginn 
            base.DrawHorizontalLine(X, CurrY, BreiteSumme);
            CurrY += (float)0.5;

            object[] o = { "", "", "", "", "", "" };
            double Summe = (double)SummenpositionsWerte[AktuelleSummenposition];
            o[4] = BetragString(Math.Abs(Summe));
            o[5] = Summe < 0 ? "-" : "";
            CurrY = base.DrawItemsLine(o, StandardFont, CurrY, HeightNeededForDrawingSum);

            // Summenlinie Unten 
            base.DrawHorizontalLine(X, CurrY, BreiteSumme);
            CurrY += (float)0.5;
            base.DrawHorizontalLine(X, CurrY, BreiteSumme);

            LastSummedSummenposition = AktuelleSummenposition;
            return true;
        }

        /// <summary>
        /// Next group to list in the summary; -1 means the heading has not been printed yet.
        /// </summary>
        protected int AktuelleZusammenfassungSummenposition = -1;
        /// <summary>
        /// Lists every group with its sum under "Zusammenstellung", continuing on later pages.
        /// Returns true when the page fills with groups left, and false once all are listed or
        /// there are none.
        /// </summary>
        protected bool DrawSummenpositionZusammenfassung(ref float CurrY)
        {
            // Once every group is listed, a further page for the footer lists nothing again.
            if (SummenpositionsWerte.Count == 0 || AktuelleZusammenfassungSummenposition == SummenpositionsWerte.Count) return false;
            object[] o = { "", "", "", "", "", "" };
            // The heading is printed once, in the big font, on the page where the summary starts.
            if (AktuelleZusammenfassungSummenposition == -1)
            {
                o[0] = "Zusammenstellung";
                CurrY = base.DrawItemsLine(Spalten, o, StandardFontBig, CurrY);
                AktuelleZusammenfassungSummenposition = 0;
            }

            CurrY += 5;
            // Keeps one standard line plus 1 more unit free above the bottom margin.
            while (CurrY + TextHeight(DAL.Common.Reports.MLReport.StandardFont) < Margins.Bottom - 1)
            {
                double Summe = (double)SummenpositionsWerte[AktuelleZusammenfassungSummenposition];
                o[0] = (string)SummenpositionsTexte[AktuelleZusammenfassungSummenposition];
                o[4] = BetragString(Math.Abs(Summe));
                o[5] = Summe < 0 ? "-" : "";

                CurrY = base.DrawItemsLine(Spalten, o, StandardFont, CurrY);
                AktuelleZusammenfassungSummenposition++;
                // Returning false right after the last group lets Print go on to the footer on the
                // same page.
                if (AktuelleZusammenfassungSummenposition == SummenpositionsTexte.Count) return false;
            }
            return true;
        }

        /// <summary>
        /// Draws one page and returns true when another page must follow. Progress lives in fields,
        /// so each call continues from iIndex and the group counters; page 1 resets them, which
        /// lets the document be printed again from the start.
        /// </summary>
        protected override bool Print(int Pagenumber)
        {
            if (Pagenumber == 1)
            {
                iIndex = 0;
                Übertrag = 0;
                SummenpositionsTexte = new ArrayList();
                SummenpositionsWerte = new ArrayList();
                AktuelleSummenposition = -1;
                LastSummedSummenposition = -1;
                AktuelleZusammenfassungSummenposition = -1;
            }
            float Y = base.Margins.Top;

            if (Pagenumber == 1) Y = DrawReportHeader(Y);
            else Y = DrawPageHeader(Y);

            // Items carried from the previous page are drawn first, and the position gap follows
            // them only if any were drawn.
            float YCutItems = base.DrawCutItems(DAL.Common.Reports.MLReport.StandardFont, Y);
            if (YCutItems > Y) Y = YCutItems + LeerzeilenZwischenPositionen * 5;

            // Every fit check keeps this much free at the bottom, so the carry-forward line drawn
            // in finally has room.
            float HeightNeededForAnotherSumLine = base.TextHeight(DAL.Common.Reports.MLReport.StandardFont) + 2;
            try
            {
                while (iIndex < Positionszeilen.Length)
                {
                    Positionszeile pz = Positionszeilen[iIndex];
                    // The marker row is consumed and ends the page; it is never drawn.
                    if (pz.Artikelnummer == "__PAGE__BREAK__")
                    {
                        iIndex++;
                        return true;
                    }
                    if (pz.Artikelnummer == "__POS__")
                    {
                        // The previous group is still unsummed. Its subtotal is drawn and the page
                        // ends without consuming this row, so each later group starts on a fresh
                        // page and comes back here with the counters equal.
                        if (LastSummedSummenposition != AktuelleSummenposition) // vorhandene Summen mit Vortrag
                        {
                            DrawSummenpositionSummierung(ref Y);
                            return true;
                        }
                        // The group row is then drawn below as an ordinary line showing its text.
                        SummenpositionsTexte.Add(pz.Text);
                        SummenpositionsWerte.Add((double)0);
                        AktuelleSummenposition++;
                    }

                    // The height of description, discount lines and piece lengths is checked
                    // before any of it is drawn, so these stay together. When they do not fit,
                    // iIndex is unchanged and the next page retries the same position.
                    float NextLineNeeds = base.TextHeight(pz.Text, Spalten[0].Width, DAL.Common.Reports.MLReport.StandardFont);
                    if (pz.KonditionenrabattWert != 0 && MitPreis) NextLineNeeds += base.TextHeight(StandardFont);
                    if (pz.SonderrabattWert != 0 && MitPreis) NextLineNeeds += base.TextHeight(StandardFont);
                    if (pz.Stücklängen != "") NextLineNeeds += base.TextHeight("\n" + pz.Stücklängen + "\n", Spalten[0].Width, SmallFont);
                    if (Y + NextLineNeeds > Margins.Bottom - HeightNeededForAnotherSumLine) return true;

                    // ZeilenInhalt
                    else
                    {
                        object[] o = { "", "", "", "", "", "" };
                        o[0] = pz.Text;
                        // Quantity is left blank when it is zero or when the unit is the literal
                        // "Leer".
                        if (pz.Menge != 0 && pz.Mengeneinheit != "Leer") o[1] = MengenString(pz.Menge, pz.Nachkommastellen);
                        if (pz.Preis != 0)
                        {
                            o[2] = PreisString(Math.Abs(pz.Preis), pz.Verrechnungsmenge);
                            o[3] = pz.Preis < 0 ? "-" : "";
                        }
                        if (pz.Positionspreis != 0)
                        {
                            o[4] = BetragString(Math.Abs(pz.Positionspreis));
                            o[5] = pz.Positionspreis < 0 ? "-" : "";
                        }
                        Y = base.DrawItemsLine(o, StandardFont, Y, HeightNeededForAnotherSumLine);
                        // The carry total grows by the position price even when prices are hidden;
                        // discounts reduce it only when their lines are printed.
                        Übertrag += pz.Positionspreis;

                        if (pz.Stücklängen != "")
                        {
                            object[] oStück = { "\n" + pz.Stücklängen + "\n", "", "", "", "", "" };
                            Y = base.DrawItemsLine(oStück, SmallFont, Y);
                        }

                        if (pz.KonditionenrabattWert != 0 && MitPreis)
                        {
                            object[] oKonditionenrabatt = { pz.Konditionenrabatt.ToString() + "% Konditionenrabatt", "", "", "", "", "" };
                            oKonditionenrabatt[4] = BetragString(pz.KonditionenrabattWert);
                            // A positive discount value is a deduction and gets the "-", the
                            // reverse of the price columns' sign logic.
                            oKonditionenrabatt[5] = pz.KonditionenrabattWert < 0 ? "" : "-";
                            Übertrag -= pz.KonditionenrabattWert;
                            Y = base.DrawItemsLine(oKonditionenrabatt, StandardFont, Y);
                        }

                        if (pz.SonderrabattWert != 0 && MitPreis)
                        {
                            object[] oSonderrabatt = { pz.Sonderrabatt.ToString() + "% Sonderrabatt", "", "", "", "", "" };
                            oSonderrabatt[4] = BetragString(pz.SonderrabattWert);
                            oSonderrabatt[5] = pz.SonderrabattWert < 0 ? "" : "-";
                            Übertrag -= pz.SonderrabattWert;
                            Y = base.DrawItemsLine(oSonderrabatt, StandardFont, Y);
                        }

                        // Group sums subtract both discounts whether or not they are printed. The
                        // last list entry is the current group, because texts and values are
                        // appended together.
                        if (AktuelleSummenposition >= 0)
                        {
                            double sum = (double)SummenpositionsWerte[AktuelleSummenposition];
                            sum += pz.Positionspreis;
                            sum -= pz.KonditionenrabattWert;
                            sum -= pz.SonderrabattWert;
                            SummenpositionsWerte[SummenpositionsWerte.Count - 1] = sum;
                        }
                        // The extra text is drawn as its own line after the discounts, reusing the
                        // item array.
                        o[0] = pz.Zusatztext;
                        o[1] = "";
                        o[2] = "";
                        o[3] = "";
                        o[4] = "";
                        o[5] = "";
                        Y = base.DrawItemsLine(o, StandardFont, Y, HeightNeededForAnotherSumLine);
                        iIndex++;
                        Y += LeerzeilenZwischenPositionen * 5;
                    }
                }
                // After the last position a pending group subtotal still ends the page. The next
                // call skips the loop and goes on to the summary.
                if (LastSummedSummenposition != AktuelleSummenposition) // vorhandene Summen mit Vortrag
                {
                    DrawSummenpositionSummierung(ref Y);
                    return true;
                }
            }
            finally
            {
                // Runs on every exit from the try, so each page before the last ends with the
                // running total labelled "Übertrag" in the reserved space, unless that total is 0
                // or prices are off.
                if (base.PageNumber < base.PageCount) DrawÜbertrag("Übertrag", Margins.Bottom - HeightNeededForAnotherSumLine);
            }
            // Summen-Zusammenarstellung
            if (DrawSummenpositionZusammenfassung(ref Y)) return true;

            return DrawReportFooter(Y);
        }

    }
}
