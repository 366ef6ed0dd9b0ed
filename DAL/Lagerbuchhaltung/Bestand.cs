/*
 * Models a single stock movement: LagerbewegungItem wraps a detached row, fills defaults and keeps
 * fields consistent with the movement kind, LagerbewegungItemView is a read-only snapshot, and
 * Lagerbewegung is the editable holder that saves it. The usual order is New, then Artikel and
 * SetLieferant in either order, then Update. Update signs the quantity by kind and blends the
 * movement's landed cost with the article's current cost into a weighted value for the insert. For
 * supplier receipts it also writes the purchase price back to the article, then clears the holder.
 */
using System;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Artikel;

namespace DAL.Lagerbuchhaltung
{
	public class LagerbewegungItem : DALItemRow
	{
		/// <summary>
		/// Cached by SetArtikel and SetLieferant respectively; whichever of the two calls runs
		/// second resolves the purchase account from the pair, so their order does not matter.
		/// </summary>
		internal	Konstante.WareneingangskontoView	_WareneingangskontoView = null;
		internal	Konstante.KonstanteItemView			_Wareneinkaufskontogruppe = null;
		/// <summary>
		/// Read by the Satzart setter, so the constructor assigns it before the first Satzart
		/// assignment; otherwise that setter would dereference null.
		/// </summary>
		private		Stammdaten.Programmsteuerkonstanten	_Programmsteuerkonstanten;
		public readonly	Konstante.KonstanteItemView	StandardWährung;

		public LagerbewegungItem(System.Data.DataRow drLagerbewegung, Stammdaten.FirmenStammdaten fsd)
			: base(drLagerbewegung)
		{
			DAL.Stammdaten.Standardwerte Standardwerte = fsd.Standardwerte;
			_Programmsteuerkonstanten = fsd.Programmsteuerkonstanten;
			StandardWährung = Standardwerte.StandardWährung;

			System.Diagnostics.Debug.Assert(drLagerbewegung.RowState == System.Data.DataRowState.Detached);

			// Runs the Satzart setter, which already zeroes dependent fields; the lines below then
			// set every default explicitly, e.g. Einkaufsfaktor ends at 1 even if the setter wrote
			// 0.
			Satzart = Standardwerte[Konstante.KonstanteKennung.Zugangsgrund];
			Datum = DateTime.Today;
			Lager = Standardwerte[Konstante.KonstanteKennung.Hauptlager];
			ZusatzID = "";
			Lagerplatz = "";
			Auftragsnummer = 0;
			
			Warengruppe = Standardwerte[Konstante.KonstanteKennung.StandardWarengruppe];
			Artikel = ArtikelItemView.KeinArtikel;
			ArtikelBezeichnung = "";
			Teilenummer = "";
			// The rate is kept as a string taken from the standard currency; Einstandspreis later
			// passes it to WährungsView.
			Währungskurs = Standardwerte.StandardWährung.Wert;
			VerrechnungsmengeEinheit = Standardwerte[Konstante.KonstanteKennung.StandardVerkaufsverpackungseinheit];
			Verrechnungsmenge = 1;

			Menge = 0;
			base["LieferantID"] = Kontakt.KontaktItemView.KeineAdresse;
			Einkaufspreis = 0;
			Einkaufsfaktor = 1;
			Nachschlag = 0;
			Zuschlag = 0;
			Wareneinkaufskonto = 0;

			Kundenauftrag = 0;

			VK_Preis = 0;
			Konditionenrabatt = 0;
			Sonderrabatt = 0;

			AcceptChanges();
		}

		public Konstante.KonstanteItemView Satzart
		{
			get { return (Konstante.KonstanteItemView)this["Satzart"]; }
			// Clears fields that do not apply to the new kind: anything but a receipt drops
			// supplier, order number and purchase values, a receipt drops sale price and
			// discounts, and anything but Fremdarbeiten drops Kundenauftrag. Example: switching to
			// Warenzugang keeps EK_Preis but zeroes VK_Preis, both discounts and Kundenauftrag.
			set
			{
				this["Satzart"] = value;
				
				if(value != _Programmsteuerkonstanten.Warenzugang)
				{
					base["LieferantID"] = Kontakt.KontaktItemView.KeineAdresse;
					Auftragsnummer = 0;
					Einkaufspreis = 0;
					Einkaufsfaktor = 0;
					Nachschlag = 0;
					Zuschlag = 0;
				}
				else
				{
					VK_Preis = 0;
					Konditionenrabatt = 0;
					Sonderrabatt = 0;
				}

				if(value != _Programmsteuerkonstanten.Fremdarbeiten)
					Kundenauftrag = 0;
			}
		}

		public DateTime Datum
		{
			get { return (DateTime)this["Datum"]; }
			set { this["Datum"] = value; }
		}

		public Konstante.KonstanteItemView Lager
		{
			get { return (Konstante.KonstanteItemView)this["Lager"]; }
			set { this["Lager"] = value; }
		}

		public string ZusatzID
		{
			get { return this["ZusatzID"].ToString(); }
			set { this["ZusatzID"] = value; }
		}

		public string Lagerplatz
		{
			get { return this["Lagerplatz"].ToString(); }
			set { this["Lagerplatz"] = value; }
		}

		/// <summary>
		/// Read-only; the supplier changes only through SetLieferant or a reset to KeineAdresse.
		/// </summary>
		public Kontakt.KontaktItemView LieferantView
		{
			get { return (Kontakt.KontaktItemView)this["LieferantID"]; }
		}

		public double Menge
		{
			get { return (double)this["Menge"]; }
			set { this["Menge"] = value; }
		}

		public double Einkaufspreis
		{
			get { return (double)this["EK_Preis"]; }
			set { this["EK_Preis"] = value; }
		}

		public double Einkaufsfaktor
		{
			get { return (double)this["EK_Faktor"]; }
			set { this["EK_Faktor"] = value; }
		}

		public double Nachschlag
		{
			get { return (double)this["Nachschlag"]; }
			set { this["Nachschlag"] = value; }
		}

		public double Zuschlag
		{
			get { return (double)this["Zuschlag"]; }
			set { this["Zuschlag"] = value; }
		}

		public int Wareneinkaufskonto
		{
			get { return (int)this["Wareneinkaufskonto"]; }
			set { this["Wareneinkaufskonto"] = value; }
		}

		public double VK_Preis
		{
			get { return (double)this["VK_Preis"]; }
			set { this["VK_Preis"] = value; }
		}

		public double Konditionenrabatt
		{
			get { return (double)this["Konditionenrabatt"]; }
			set { this["Konditionenrabatt"] = value; }
		}

		public double Sonderrabatt
		{
			get { return (double)this["Sonderrabatt"]; }
			set { this["Sonderrabatt"] = value; }
		}

		public int Kundenauftrag
		{
			get { return (int)this["Kundenauftrag"]; }
			set { this["Kundenauftrag"] = value; }
		}

		public int Auftragsnummer
		{
			get { return (int)this["Auftragsnummer"]; }
			set { this["Auftragsnummer"] = value; }
		}

		public Konstante.KonstanteItemView Warengruppe
		{
			get { return (Konstante.KonstanteItemView)this["Warengruppe"]; }
			set { this["Warengruppe"] = value; }
		}

		public ArtikelItemView Artikel
		{
			get { return (ArtikelItemView)this["ArtikelID"]; }
			set { this["ArtikelID"] = value; }
		}

		public string ArtikelBezeichnung
		{
			get { return (string)this["ArtikelBezeichnung"]; }
		    set { this["ArtikelBezeichnung"] = value; }
		}

		public string Teilenummer
		{
			get { return (string)this["Teilenummer"]; }
			set { this["Teilenummer"] = value; }
		}

		public string Währungskurs
		{
			get { return (string)this["Währungskurs"]; }
			set { this["Währungskurs"] = value; }
		}

		public Konstante.KonstanteItemView VerrechnungsmengeEinheit
		{
			get { return (Konstante.KonstanteItemView)this["VerrechnungsmengeEinheit"]; }
			set { this["VerrechnungsmengeEinheit"] = value; }
		}

		public int Verrechnungsmenge
		{
			get { return (int)this["Verrechnungsmenge"]; }
			set { this["Verrechnungsmenge"] = value; }
		}

		/// <summary>
		/// The argument must be convertible to ArtikelItem. Copies storage, grouping and packaging
		/// data from the article and resolves the purchase account only if a supplier group is
		/// already cached.
		/// </summary>
		public void SetArtikel(Artikel.Artikel a)
		{
			ArtikelItem ai = (ArtikelItem)a;
			Artikel = new ArtikelItemView(ai);
			Lager = ai.Lager;
			Lagerplatz = ai.Lagerplatz;
			Warengruppe = ai.Warengruppe;
			ArtikelBezeichnung = ai.Bezeichnung;
			Teilenummer = ai.Teilenummer;
			VerrechnungsmengeEinheit = ai.VerpackungsmengeEinheit;
			Verrechnungsmenge = ai.Verpackungsmenge;
			_WareneingangskontoView = new Konstante.WareneingangskontoView(ai.Wareneinkaufskonto);
			if(_Wareneinkaufskontogruppe != null)
				Wareneinkaufskonto = _WareneingangskontoView[_Wareneinkaufskontogruppe];

			// Picks the purchase price for the current supplier and falls back to the entry with
			// no supplier; if several entries match, the last one wins, and with neither found the
			// current prices stay. Example: with supplier A set and entries for A and for no
			// supplier, A's price is taken.
			Artikel.EinkaufspreisItem AusgewaehlterEinkaufspreis = null;
			Artikel.EinkaufspreisItem KeinLieferantenEinkaufspreis = null;
			foreach (Artikel.EinkaufspreisItem ItemEinkaufspreis in a.Einkaufspreise)
			{
				if (ItemEinkaufspreis.Lieferant == LieferantView)
					AusgewaehlterEinkaufspreis = ItemEinkaufspreis;

				if (ItemEinkaufspreis.Lieferant == Kontakt.KontaktItemView.KeineAdresse)
					KeinLieferantenEinkaufspreis = ItemEinkaufspreis;
			}
			if (AusgewaehlterEinkaufspreis != null)
			{
				Einkaufspreis = AusgewaehlterEinkaufspreis.Einkaufspreis;
				Einkaufsfaktor = AusgewaehlterEinkaufspreis.Einkaufsfaktor;
			}
			if (AusgewaehlterEinkaufspreis == null && KeinLieferantenEinkaufspreis != null)
			{
				Einkaufspreis = KeinLieferantenEinkaufspreis.Einkaufspreis;
				Einkaufsfaktor = KeinLieferantenEinkaufspreis.Einkaufsfaktor;
			}
		}

		/// <summary>
		/// Lieferantenzusatzdaten must be present on the contact. The account is resolved here only
		/// if SetArtikel ran first; otherwise SetArtikel resolves it later.
		/// </summary>
		public void SetLieferant(Kontakt.Kontakt Lieferant)
		{
			base["LieferantID"] = new Kontakt.KontaktItemView(Lieferant);

			_Wareneinkaufskontogruppe = Lieferant.Lieferantenzusatzdaten.Wareneingangskontogruppe;
			if(_WareneingangskontoView != null)
				Wareneinkaufskonto = _WareneingangskontoView[_Wareneinkaufskontogruppe];
		}

		public double Einstandpreis
		{
			get { return Einstandspreis(StandardWährung, Währungskurs, Einkaufspreis, Einkaufsfaktor, Nachschlag, Zuschlag, Menge); }
		}

        public string EinstandpreisWährung
        {
            get { return Einstandpreis.ToString("#0.00") + " " + StandardWährung.Bezeichnung; }
        }
		
		/// <summary>
		/// Converts the purchase price to the standard currency, applies the factor, deducts
		/// Nachschlag as a percentage, adds Zuschlag as a fixed amount to the total, then divides
		/// by Menge unless it is 0. Example with a rate that leaves the price unchanged: 10 × 1.2 =
		/// 12, minus 5 % = 11.4, plus 2 = 13.4, over 4 pieces = 3.35.
		/// </summary>
		internal static double Einstandspreis(Konstante.KonstanteItemView StandardWährung, string Währungskurs, double EK_Preis, double EK_Faktor, double Nachschlag, double Zuschlag, double Menge)
		{
			double Einstandpreis;

			Konstante.WährungsView	wv = new Konstante.WährungsView(Währungskurs);

			Einstandpreis = wv.Umrechnen(EK_Preis, StandardWährung.Bezeichnung);
			Einstandpreis *= EK_Faktor;	//Faktor auf dem Preis
			Einstandpreis = Einstandpreis * (100-Nachschlag)/100;	//Nachlass
			Einstandpreis += Zuschlag;
			if(Menge != 0)
				Einstandpreis = Einstandpreis / Menge;

			return Auftrag.Betrag.Round(Einstandpreis, 2);
		}
	}

	/// <summary>
	/// Immutable snapshot of a movement for lists, built either from a live item or from a query
	/// row.
	/// </summary>
	public class LagerbewegungItemView : DALItemView
	{
		public readonly string Artikelnummer;
		public readonly string ArtikelBezeichnung;
		public readonly double Menge;
		public readonly double EK_Preis;
		public readonly double EK_Faktor;
		public readonly double Einstandspreis;
		public readonly double Konditionenrabatt;
		public readonly double Sonderrabatt;
		public readonly double Zuschlag;
		public readonly double Nachschlag;
		public readonly int Auftragsnummer;
		public readonly DateTime Datum;
		public readonly string Satzart;
		public readonly string Währungskurs;

		public LagerbewegungItemView(LagerbewegungItem obj)
            : base(obj.ID)
		{
			Artikelnummer = obj.Artikel.ArtikelnummerView;
			ArtikelBezeichnung = obj.ArtikelBezeichnung;
			Menge = obj.Menge;
			EK_Preis = obj.Einkaufspreis;
			EK_Faktor = obj.Einkaufsfaktor;
			Einstandspreis = obj.Einstandpreis;
			Konditionenrabatt = obj.Konditionenrabatt;
			Sonderrabatt = obj.Sonderrabatt;
			Zuschlag = obj.Zuschlag;
			Nachschlag = obj.Nachschlag;
			Auftragsnummer = obj.Auftragsnummer;
			Datum = obj.Datum;
			Satzart = obj.Satzart.Bezeichnung;
			Währungskurs = obj.Währungskurs;
		}

		public LagerbewegungItemView(System.Data.DataRow drLagerbewegung)
            : base(drLagerbewegung)
		{
			Artikelnummer = Artikel.ArtikelnummerConverter.ToView((string)drLagerbewegung["Artikelnummer"]);
			ArtikelBezeichnung = (string)drLagerbewegung["ArtikelBezeichnung"];
			Menge = (double)drLagerbewegung["Menge"];
			EK_Preis = (double)drLagerbewegung["EK_Preis"];
			EK_Faktor = (double)drLagerbewegung["EK_Faktor"];
			Nachschlag = (double)drLagerbewegung["Nachschlag"];
			Konditionenrabatt = (double)drLagerbewegung["Konditionenrabatt"];
			Sonderrabatt = (double)drLagerbewegung["Sonderrabatt"];
			Zuschlag = (double)drLagerbewegung["Zuschlag"];
			Auftragsnummer = (int)drLagerbewegung["Auftragsnummer"];
			Datum = (DateTime)drLagerbewegung["Datum"];
			Satzart = (string)drLagerbewegung["Satzart"];
			Währungskurs = (string)drLagerbewegung["Währungskurs"];
			// This constructor does not compute the landed cost, so views built from rows report
			// 0.
			Einstandspreis = 0;
        }
    }

    public class LagerbewegungViewList : DALItemViewList
    {
        public LagerbewegungViewList(DBAL.LagerbewegungViewDataAdapter da)
            : base(new DALItemViewReader(da), typeof(LagerbewegungItemView))
        {
            Description = "Lagerbewegungen - Alle Einträge";
		}
	}

    public class Lagerbewegung : DALItem
    {
        private Stammdaten.FirmenStammdaten FirmenStammdaten;

		public Lagerbewegung(Stammdaten.FirmenStammdaten FirmenStammdaten)
			: base(new DBAL.LagerbewegungDataAdapter(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen))
		{
			this.FirmenStammdaten = FirmenStammdaten;
		}

        /// <summary>
        /// Must be set before Update, which reads stock, cost and packaging quantity from it.
        /// </summary>
        private Artikel.Artikel _Artikel = null;

        public override void Update()
		{
            if(Empty)
				return;	//kein Datensatz

			LagerbewegungItem lb = this;	//implizite Konvertierung
			//Vorzeichen setzen
			double AbsMenge = Math.Abs(lb.Menge);
			// Receipts become positive; Warenabgang, Wareneinsatz and Fremdarbeiten become
			// negative, e.g. 5 entered as an issue is stored as -5; other kinds keep the sign as
			// entered.
			if(lb.Satzart == FirmenStammdaten.Programmsteuerkonstanten.Warenzugang)
				lb.Menge = AbsMenge;

			if(lb.Satzart == FirmenStammdaten.Programmsteuerkonstanten.Warenabgang)
				lb.Menge = -AbsMenge;

			if(lb.Satzart == FirmenStammdaten.Programmsteuerkonstanten.Wareneinsatz)
				lb.Menge = -AbsMenge;

			if(lb.Satzart == FirmenStammdaten.Programmsteuerkonstanten.Fremdarbeiten)
				lb.Menge = -AbsMenge;

			//gewichteten Einstandspreis ermitteln

			double Restwert = 0;
			// If any step throws, for example because no article is set, the error goes to the
			// caller and no movement is written.
			double Bestand = _Artikel.Bestand;
			double Einstandspreis = ((ArtikelItem)_Artikel).Einstandspreis;
			int Verpackungsmenge = ((ArtikelItem)_Artikel).Verpackungsmenge;
			// Scales the movement's landed cost to the article's packaging unit: 3.35 with
			// Verpackungsmenge 10 and Verrechnungsmenge 1 gives 33.50.
			Restwert = lb.Einstandpreis * Verpackungsmenge/lb.Verrechnungsmenge;

			// Weighted average over absolute quantities, so issues weigh like receipts. Example:
			// stock 20 at 5.00 plus a movement of 10 at 8.00 gives (100 + 80) / 30 = 6.00; with
			// both quantities 0 the movement value stands.
			Bestand = Math.Abs(Bestand);
			double Menge = Math.Abs(lb.Menge);
			if((Bestand+Menge) != 0)
				Restwert = (Bestand*Einstandspreis + Menge*Restwert) / (Bestand + Menge);

			//Lagerbewegung eintragen
			DBAL.LagerbewegungDataAdapter da1 = (DBAL.LagerbewegungDataAdapter)this.da;
			// The weighted value goes to the adapter before base.Update writes the row.
			da1.SetupInsert(Restwert);
			base.Update();

			// Only receipts with a nonzero supplier number update the article; the quantity is
			// positive here because of the sign step above.
			if(lb.Satzart == FirmenStammdaten.Programmsteuerkonstanten.Warenzugang && lb.LieferantView.Nummer != 0)
			{
				//Einkaufspreis im Artikel nacharbeiten
				Artikel.EinkaufspreisItem Einkaufspreis = _Artikel.Einkaufspreis(lb.LieferantView);
				Einkaufspreis.Einkaufspreis = lb.Einkaufspreis;
				Einkaufspreis.Währung = lb.StandardWährung;
				Einkaufspreis.Menge = lb.Menge;
				Einkaufspreis.VerrechnungsmengeEinheit = lb.VerrechnungsmengeEinheit;
				Einkaufspreis.Verrechnungsmenge = lb.Verrechnungsmenge;
				Einkaufspreis.Einkaufsfaktor = lb.Einkaufsfaktor;

				_Artikel.Einkaufspreise.Add(Einkaufspreis);

				_Artikel.Update();
			}

            // Leaves the holder empty, so a second Update returns at once and the next movement
            // starts with New.
            Clear();
		}

		public void New()
		{
			Clear();
			// Loads the schema so NewRow yields a row with all columns; the row is still detached,
			// as the item constructor expects.
			FillSchema();
			Attach(new LagerbewegungItem(DefaultTable.NewRow(), FirmenStammdaten));
		}

		/// <summary>
		/// Lets the holder be used where its item is needed, as Update and the setters below do.
		/// </summary>
		public static implicit operator LagerbewegungItem(Lagerbewegung obj)
		{
			return (LagerbewegungItem)obj._DALItem;
		}

		public Artikel.Artikel Artikel
		{
			get { return _Artikel; }
			set
			{
				_Artikel = value;
				// With no item attached the article is only stored and nothing is copied, so set
				// it after New.
				if(!Empty)
				{
					LagerbewegungItem lbitem = this;
					lbitem.SetArtikel(_Artikel);
				}
			}
		}

		public void SetLieferant(Kontakt.Kontakt Lieferant)
		{
			// Ignored when no item is attached; unlike Artikel, the supplier is not kept for
			// later.
			if(!Empty)
			{
				LagerbewegungItem lagerbewegungItem = this;
				lagerbewegungItem.SetLieferant(Lieferant);
			}
		}
    }
}
