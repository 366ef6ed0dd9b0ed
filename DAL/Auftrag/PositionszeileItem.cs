using System;
using System.Data;
using System.Diagnostics;
using DAL.Artikel;
using DAL.Common;
using DAL.Common.Reports;
using DAL.Einkaufskondition;
using DAL.Konstante;
using DAL.Kontakt;
using DAL.Lagerbuchhaltung;
using DAL.Textbaustein;
using DAL.Verkaufskondition;
using DAL.Vertreterprovision;

namespace DAL.Auftrag
{
	/// <summary>
	/// Content of Auftragsbearbeitung_Positionszeile
	/// </summary>
	public class PositionszeileItem: DALItemRow, IComparable
	{
		/// <summary>
		/// Loads a line that already exists in the database. The lookup lists resolve the stored
		/// Guids into display items, and AcceptChanges at the end stops that work from marking the
		/// row as modified.
		/// </summary>
		public PositionszeileItem(DataRow drPositionszeileItem, KontaktItemView Vertreter1, KontaktItemView Vertreter2,
		                          KontaktItemView Lieferant, KonstanteViewList Konstanten, ArtikelViewList Artikel,
		                          TextbausteinViewList Textbausteine, StücklängenItemView Stücklängen): base(drPositionszeileItem)
		{
			// Parameter überprüfen
			Debug.Assert(drPositionszeileItem.RowState != DataRowState.Added);
			// Only Unchanged or Modified rows are allowed here. New rows must go through the other
			// constructors.
			Debug.Assert(drPositionszeileItem.RowState != DataRowState.Deleted);
			Debug.Assert(drPositionszeileItem.RowState != DataRowState.Detached);
			
			// Items ausfüllen
			this.LKZ              = Konstanten[(Guid)base["LKZ"]];
			// This falls back to KonstanteItemView.Leer instead of doing a Guid lookup. Rows
			// without a unit still load.
			if((Guid)base["VerrechnungsmengeEinheit"] != Guid.Empty)		// Eigentlich ist "VerrechnungsmengeEinheit" NOT NULL, aber bei Items, die vor dem Update 1.28.0 erstellt wurden ist "VerrechnungsmengeEinheit" trotzdem NULL --> Ausnahmebehandlung ist nötig:
				this.VerrechnungsmengeEinheit = Konstanten[(Guid)base["VerrechnungsmengeEinheit"]];
			else
				this.VerrechnungsmengeEinheit = KonstanteItemView.Leer;
			this.Warengruppe      = Konstanten[(Guid)base["Warengruppe"]];
			this.Preiscode        = Konstanten[(Guid)base["Preiscode"]];
			
			this.Textbaustein     = Textbausteine[(Guid)base["Textbaustein"]];
			this.Artikel          = Artikel[(Guid)base["ArtikelID"]];
			this.Vertreter1       = Vertreter1;
			this.Vertreter2       = Vertreter2;
			this.Lieferant        = Lieferant;
			this.Stücklängen      = Stücklängen;
			
			// All assignments above go through the indexer. Without this the freshly loaded row
			// would count as changed.
			base.AcceptChanges();
		}
		
		/// <summary>
		/// Builds a new line from an article. _Artikel and _Währung must be set before
		/// UpdatePreisKondition, because pricing reads both and returns early while _Artikel is
		/// null.
		/// </summary>
		public PositionszeileItem(DataRow drPositionszeileItem, int Positionsnummer, DAL.Kontakt.Kontakt Kunde,
		                          KopfzeileItem Auftrag, Artikel.Artikel Artikel, DateTime Datum): this(drPositionszeileItem, Positionsnummer,
		                                                                                                Kunde, Auftrag, Datum)
		{
			// Parameter überprüfen
			Debug.Assert(drPositionszeileItem.RowState == DataRowState.Added);
			
			// Zusätzliche Variablen intern setzen
			this._Artikel              = Artikel;
			// The currency of the order. In UpdatePreisKondition the article price is only taken
			// over when the article currency has the same ID.
			this._Währung              = Auftrag.Währung;
			
			// Daten ausfüllen
			this.Artikel               = new ArtikelItemView((ArtikelItem)(Artikel));
			// The billing unit comes from the article. The three quantities below are set to 1
			// afterwards, so their rounding uses the article's Verrechnungsmenge.
			this.VerrechnungsmengeEinheit = ((ArtikelItem)(Artikel)).VerrechnungsmengeEinheit;
			this.Warengruppe           = ((ArtikelItem)(Artikel)).Warengruppe;
			this.Preiscode             = ((ArtikelItem)(Artikel)).Preiscode;
			
			UmsatzsteuerschlüsselView ustsView = new UmsatzsteuerschlüsselView(((ArtikelItem)(Artikel)).Umsatzsteuerschlüssel);
			this.Umsatzsteuer          = ustsView[Auftrag.Umsatzsteuergruppe.Wert];
			
			this.Rabattfähig           = ((ArtikelItem)(Artikel)).Rabatt;
			this.Nachkommastellen      = ((ArtikelItem)(Artikel)).Nachkommastellen;
			this.Lagerartikel          = ((ArtikelItem)(Artikel)).Lagerartikel;
			// Verrechnungsmenge is set before Bestellmenge because the Bestellmenge setter rounds
			// down to a multiple of it. With Verrechnungsmenge 5, the assignment of 1 below turns
			// into 0.
			this.Verrechnungsmenge     = ((ArtikelItem)(Artikel)).Verrechnungsmenge;
			this.Rückstandsmenge       = 1;
			this.Liefermenge           = 1;
			// The setter also copies the value into Rückstandsmenge and Liefermenge. It then runs
			// UpdatePreisKondition, although _Artikel is already set at this point.
			this.Bestellmenge          = 1;
			this.Biersteuer            = ((ArtikelItem)(Artikel)).Biersteuer;
			this.Lagerplatz            = ((ArtikelItem)(Artikel)).Lagerplatz;
			// Set after Rabattfähig. The discount setters drop non-zero values on lines that
			// cannot take a discount.
			this.Sonderrabatt          = 0;
			
			// Preis/Konditionen aktualisieren
			UpdatePreisKondition();
			
			// Nettopreis and Einstandspreis are taken from the article data directly, not from the
			// conditions. Preis is only filled by UpdatePreisKondition.
			this.Nettopreis            = Artikel.Artikelzusatzdaten.Nettopreis;
			this.Einstandspreis        = ((ArtikelItem)(Artikel)).Einstandspreis;
			
			// A sales article gets its text, commission and revenue account from the sales side.
			// For a purchase article these come from the supplier price and the goods-receipt
			// account.
			if(Artikel.Verkauf)
			{
				this.Textbaustein       = ((ArtikelItem)(Artikel)).Text;
				this.Text               = ((ArtikelItem)(Artikel)).Bezeichnung;
				UpdateProvision();
				
				ErlöskontoView eka      = new ErlöskontoView(((ArtikelItem)(Artikel)).Erlöskonto);
				this.Erlöskonto         = eka[Auftrag.Erlöskontogruppe.Wert];
			}
			else
			{
				this.Textbaustein       = Stammdaten.Standardwerte.KeinText;
				this.Provision          = 0;
				
				WareneingangskontoView wka = new WareneingangskontoView(((ArtikelItem)(Artikel)).Wareneinkaufskonto);
				// Unlike the sales branch, this passes the Erlöskontogruppe item itself and not
				// its Wert.
				this.Erlöskonto            = wka[Auftrag.Erlöskontogruppe];
				
				EinkaufspreisItem eaPreisItem = _Artikel.AktuellerEinkaufspreis;
				if(eaPreisItem != null)
				{
					this.Text               = eaPreisItem.Lieferant_Bezeichnung;
					// The supplier's article number is added on a second line only when it is
					// non-empty.
					if(eaPreisItem.Lieferant_Artikelnummer != "") this.Text += "\nIhre Artikel-Nr.: " + eaPreisItem.Lieferant_Artikelnummer;
				}
				else this.Text          = ((ArtikelItem)(Artikel)).Bezeichnung;
			}
			
			// The row stays in the Added state. AcceptChanges is applied to the filled-in values,
			// so the defaults do not count as user edits.
			this.AcceptChanges();
		}
		
		/// <summary>
		/// Builds a new line from a text block. _Artikel stays null, so UpdatePreisKondition does
		/// nothing here and Preis stays at the 0 set below.
		/// </summary>
		public PositionszeileItem(DataRow drPositionszeileItem, int Positionsnummer, DAL.Kontakt.Kontakt Kunde,
		                          KopfzeileItem Auftrag, Textbaustein.Textbaustein Textbaustein, Stammdaten.Standardwerte Standardwerte,
		                          DateTime Datum): this(drPositionszeileItem, Positionsnummer, Kunde, Auftrag, Datum)
		{
			// Parameter überprüfen
			Debug.Assert(drPositionszeileItem.RowState == DataRowState.Added);
			
			// Felder ausfüllen
			TextbausteinItem tbi      = (TextbausteinItem)Textbaustein;
			this.Textbaustein         = new TextbausteinItemView(tbi);
			this.Artikel              = ArtikelItemView.KeinArtikel;
			this.VerrechnungsmengeEinheit = tbi.Mengeneinheit;
			this.Warengruppe          = tbi.Warengruppe;
			this.Preiscode            = Standardwerte[KonstanteKennung.Preiscode1];
			this.Biersteuer           = 0;
			UmsatzsteuerschlüsselView ustsView = new UmsatzsteuerschlüsselView(tbi.Umsatzsteuerschlüssel);
			this.Umsatzsteuer         = ustsView[Auftrag.Umsatzsteuergruppe.Wert];
			this.Rabattfähig          = true;
			this.Lagerartikel         = false;
			// Text-block lines always round quantities to 2 decimal places.
			this.Nachkommastellen     = 2;       // Festlegen, mit Nachkommastellen gerundet werden soll
			// Verrechnungsmenge 1 is set before Bestellmenge. The setter then keeps the quantity
			// without rounding it to a multiple.
			this.Verrechnungsmenge    = 1;
			this.Rückstandsmenge      = 1;
			this.Liefermenge          = 1;
			this.Bestellmenge         = 1;
			this.Preis                = 0;
			this.Nettopreis           = 0;
			this.Einstandspreis       = 0;
			this.Text                 = tbi.Text;
			this.Lagerplatz           = "";
			this.Konditionenrabatt    = 0;
			this.Sonderrabatt         = 0;
			this.Provision            = 0;
			ErlöskontoView ekView     = new ErlöskontoView(tbi.Erlöskonto);
			this.Erlöskonto           = ekView[Auftrag.Erlöskontogruppe.Wert];
		}
		
		/// <summary>
		/// Shared start for both new-line constructors. It fills the header link and the neutral
		/// defaults, and the calling constructor fills the rest.
		/// </summary>
		private PositionszeileItem(DataRow drPositionszeileItem, int Positionsnummer, DAL.Kontakt.Kontakt Kunde,
		                           KopfzeileItem Auftrag, DateTime Datum): base(drPositionszeileItem)
		{
			// Parameter überprüfen
			Debug.Assert(drPositionszeileItem.RowState == DataRowState.Added);
			
			// Felder ausfüllen
			this["Auftrag"]          = new KopfzeileItemView(Auftrag); // Muss immer neue Referenz sein, weil der Datatable-Index sonst nicht verwaltet wird
			// The position number is also the sort key used by CompareTo.
			this.Positionsnummer     = Positionsnummer;
			// A new line takes over the current status of the order.
			this.LKZ                 = Auftrag.Status;
			// Without customer extra data, both agents fall back to KeineAdresse instead of null.
			this.Vertreter1          = Kunde.Kundenzusatzdaten == null ? KontaktItemView.KeineAdresse : Kunde.Kundenzusatzdaten.Vertreter1;
			this.Vertreter2          = Kunde.Kundenzusatzdaten == null ? KontaktItemView.KeineAdresse : Kunde.Kundenzusatzdaten.Vertreter2;
			this.Lieferant           = KontaktItemView.KeineAdresse;
			// Empty piece lengths mean that the Bestellmenge setter will reset nothing until
			// lengths are assigned.
			this.Stücklängen         = StücklängenItemView.Empty;
			this.Konditionenrabatt   = 0;
			this.MWST_BETR           = 0;
			this.RÜCK_ST             = false;
			// The capture time is the moment of creation. Datum is the validity date passed in by
			// the caller.
			this.Erfassungsdatum     = DateTime.Now;
			this.Datum               = Datum;
			this.Rechnungsnummer     = 0;
			this.Batchnummer         = 0;
			this.Teilprojekt         = "";
			this.Regieleistung       = false;
			this.Bemerkung           = "";
		}
        /// <summary> Erhält den Artikel in der Position bzw. null, falls der Typ der Position nicht artikelbasiert ist </summary>
        public ArtikelItemView Artikel
        {
            get
            {
                return (ArtikelItemView)this["ArtikelID"];
            }
            set
            {
                this["ArtikelID"] = value;
            }
		}
        /// <summary> Paßt Preis und Rabatt an den Auftragstyp (Verkauf/Einkauf) an. </summary>
		private void UpdatePreisKondition()
		{
			// Text-block lines have no article, so they keep the price they already have.
			if(_Artikel == null) return;	// Textbausteinposition
			ArtikelItem art = (ArtikelItem)_Artikel;
			
			if(_Artikel.Verkauf)
			{
				VerkaufskonditionItem vkond = _Artikel.AktuelleVerkaufskondition;
				PreislisteItem pl = _Artikel.AktuellePreisliste;
				
				// Priority from lowest to highest: article data, then the price list, then a fixed
				// price from the conditions for this quantity. A fixed price of 0 counts as no
				// fixed price.
				VERKAUFS_PREISINFO_POSITION pip = VERKAUFS_PREISINFO_POSITION.Artikeldaten;	// Preis ist standardänzeige, wenn keine andere Info vorhanden ist
				if(pl != null)											pip = VERKAUFS_PREISINFO_POSITION.Preislisteneintrag;
				if(vkond != null && vkond.Verkaufspreis(Bestellmenge) != 0) pip = VERKAUFS_PREISINFO_POSITION.Verkaufskonditionen_Fixpreis;
				
				switch(pip)
				{
					case VERKAUFS_PREISINFO_POSITION.Verkaufskonditionen_Fixpreis:
						// With a fixed price the condition discount is 0, so it is not applied on
						// top of the fixed price.
						this.Preis             = vkond.Verkaufspreis(Bestellmenge);
						this.Konditionenrabatt = 0;
						break;
					case VERKAUFS_PREISINFO_POSITION.Preislisteneintrag:
						this.Preis             = pl.Verkaufspreis;
						this.Konditionenrabatt = vkond != null ? vkond.Rabatt(Bestellmenge) : 0;
						break;
					case VERKAUFS_PREISINFO_POSITION.Artikeldaten:
						// The article's own price is only used in the order currency. With any
						// other currency, price and discount are 0.
						if(art.Währung.ID == _Währung.ID)
						{
							this.Preis             = art.Verkaufspreis;
							this.Konditionenrabatt = vkond != null ? vkond.Rabatt(Bestellmenge) : 0;
						}
						else
						{
							this.Preis             = 0;
							this.Konditionenrabatt = 0;
						}
						break;
				}
			}
			else
			{
				EinkaufskonditionItem ekond = _Artikel.AktuelleEinkaufskondition;
				EinkaufspreisItem pl        = _Artikel.AktuellerEinkaufspreis;
				
				// The same priority as for sales, using purchase conditions and supplier prices.
				EINKAUFS_PREISINFO_POSITION pip = EINKAUFS_PREISINFO_POSITION.Artikeldaten;	// Preis ist standardänzeige, wenn keine andere Info vorhanden ist
				if(pl != null)											pip = EINKAUFS_PREISINFO_POSITION.Einkaufspreiseintrag;
				if(ekond != null && ekond.Einkaufspreis(Bestellmenge) != 0) pip = EINKAUFS_PREISINFO_POSITION.Einkaufskonditionen_Fixpreis;

				switch(pip)
				{
					case EINKAUFS_PREISINFO_POSITION.Einkaufskonditionen_Fixpreis:
						this.Preis             = ekond.Einkaufspreis(Bestellmenge);
						this.Konditionenrabatt = 0;
						break;
					case EINKAUFS_PREISINFO_POSITION.Einkaufspreiseintrag:
						this.Preis             = pl.Einkaufspreis;
						this.Konditionenrabatt = ekond != null ? ekond.Rabatt(Bestellmenge) : 0;
						break;
					case EINKAUFS_PREISINFO_POSITION.Artikeldaten:
						// The article's purchase price is likewise only used when the currency
						// matches the order.
						if(art.Währung.ID == _Währung.ID)
						{
							this.Preis             = art.Einkaufspreis;
							this.Konditionenrabatt = ekond != null ? ekond.Rabatt(Bestellmenge) : 0;
						}
						else
						{
							this.Preis             = 0;
							this.Konditionenrabatt = 0;
						}
						break;
				}
			}
			// This clears the condition discount on lines that cannot take a discount, whichever
			// branch set it.
			if(!Rabattfähig) Konditionenrabatt = 0;
		}
		/// <summary> Sets the commission of a sold article for the quantity, as its tiers give it </summary>
		private void UpdateProvision()
		{
			if(_Artikel == null || !_Artikel.Verkauf) return;	// Textbaustein- oder Einkaufsposition
			VertreterprovisionItem vpi = _Artikel.AktuelleVertreterprovision;
			// Commission is only paid when there is a current commission entry and Vertreter1
			// has a non-zero number. Otherwise it is 0.
			if(vpi != null && Vertreter1 != null && Vertreter1.Nummer != 0)
				this.Provision          = vpi.Provision(this.Bestellmenge);
			else
				this.Provision          = 0;
		}
		/// <summary> Setzt die Artikeldaten (Verkaufspreis, Einstandspreis) aktuell. </summary>
        public void UpdateArtikelzusatzdaten()
        {
            // Only article lines with a non-empty article can write back.
            if (_Artikel == null || _Artikel.Empty) return;
            ArtikelItem art = (ArtikelItem)_Artikel;
            // Nothing is saved when the values are already the same. Otherwise the line's Preis
            // and Einstandspreis are written into the article and saved.
            if (art.Verkaufspreis == this.Preis && art.Einstandspreis == this.Einstandspreis) return;
            art.Verkaufspreis = this.Preis;
            art.Einstandspreis = this.Einstandspreis;
            _Artikel.Update();
		}
		
		/// <summary> Sortierkriterium ist die Positionsnummer der Position </summary>
        public int CompareTo(object obj)
        {
            // Ordered by position number. The subtraction gives a negative, zero or positive
            // result.
            return this.Positionsnummer - ((PositionszeileItem)obj).Positionsnummer;
		}
		
		/// <summary> Im Fall einer Artikelposition muss der Verweis auf den Artikel gesetzt werden </summary>
        private readonly DAL.Artikel.Artikel _Artikel = null;
		/// <summary> Im Fall einer Artikelposition muss der Verweip auf die Auftragswährung gesetzt werden </summary>
		private KonstanteItemView _Währung = null;
        /// <summary> Erhält den Status der Position </summary>
        public KonstanteItemView LKZ
        {
            get
            {
                return (KonstanteItemView)this["LKZ"];
            }
            set
            {
                this["LKZ"] = value;
            }
		}
        /// <summary> Erhält die Positionsnummer der Position </summary>
        public int Positionsnummer
        {
            get
            {
                return (int)this["Positionsnummer"];
            }
            set
            {
                this["Positionsnummer"] = value;
            }
		}
        /// <summary> Erhält den Textbaustein in der Position bzw. null, falls Typ der Position nicht textbausteinbasiert ist </summary>
        public TextbausteinItemView Textbaustein
        {
            get
            {
                return (TextbausteinItemView)this["Textbaustein"];
            }
            set
            {
                this["Textbaustein"] = value;
            }
		}
        /// <summary> Erhält die Aussagekraft der Position: Artikelposition, Textbausteinposition, Kommentarposition </summary>
        public PositionszeilenTyp Typ
        {
            get
            {
                // The type is worked out from the article ID and the text block ID. It is not
                // stored in the row.
                return Position.Typ(this.Artikel.ID,this.Textbaustein.ID);
            }
		}
        /// <summary> Gibt true zurück, falls der Artikel lagerbasiert ist. </summary>
        public bool Lagerartikel
        {
            get
            {
                return (bool)this["Lagerartikel"];
            }
            set
            {
                this["Lagerartikel"] = value;
            }
		}
        /// <summary> Erhält die Bestellmenge zurück </summary>
        public double Bestellmenge
        {
            get
            {
                return (double)this["Bestellmenge"];
            }
            set
            {
				// Reading can throw while the column does not hold a double yet, for example on a
				// new row. In that case the value is set anyway.
				try
				{
                    if (this.Bestellmenge == value) return;
				}
				catch{}
				// Change events are held back while the quantity, the dependent quantities and the
				// price are updated. Exactly one event is raised at the end.
				SuspendEventStateChanged = true;
				int Vorzeichen = Math.Sign(value);
                double Bestellmenge;
				// The quantity is rounded down to whole billing units, and the sign is kept.
				// Example: Verrechnungsmenge 6 and -14 give Floor(14/6)=2, so -12.
				if(Verrechnungsmenge != 1)		// 26.09.05: Die Bestellmenge muß ein vielfaches der Verrechnungsmenge sein
				{
					int Gebindemenge = (int)Math.Floor(Math.Abs(value) / Verrechnungsmenge);
					value = Verrechnungsmenge * Gebindemenge;
					Bestellmenge = value * Vorzeichen;
				}
				else Bestellmenge = value;
                // Rounding uses the line's decimal places. A new quantity resets the backlog and
                // the delivery quantity to the full amount.
                this["Bestellmenge"] = Betrag.Round(Bestellmenge, Nachkommastellen);
                this.Rückstandsmenge = this.Bestellmenge;
                this.Liefermenge     = this.Bestellmenge;
				// Piece lengths that no longer add up to the quantity are dropped.
				if(this.Bestellmenge != Stücklängen.GesamtMenge) Stücklängen = StücklängenItemView.Empty;
				// The price depends on the quantity, because conditions can have quantity scales.
				UpdatePreisKondition();
				UpdateProvision();
				SuspendEventStateChanged = false;
				base.RaiseEventStateChanged();
			}
		}
        /// <summary> Erhält die zu liefernde Menge einer Position zurück </summary>
        public double Liefermenge
        {
            get
            {
                return (double)this["Liefermenge"];
            }
            set
            {
                // The delivery quantity is capped at the backlog, so at most what is still open
                // can be delivered.
                if(value > Rückstandsmenge) value = Rückstandsmenge;
                this["Liefermenge"] = value;
            }
		}
        /// <summary> Erhält die Menge, die noch zu ausgeliefert werden muß </summary>
        public double Rückstandsmenge
        {
            get
            {
                return (double)this["Rückstandsmenge"];
            }
            set
            {
                this["Rückstandsmenge"] = value;
            }
		}
        /// <summary> Erhält die bereits gelieferte Menge </summary>
        public double GelieferteMenge
        {
            get
            {
                // Delivered so far is the order quantity minus the backlog. Example: 10 ordered, 3
                // open gives 7.
                return this.Bestellmenge - this.Rückstandsmenge;
			}
		}
        /// <summary> Erhält den Bruttorumpreis der Position </summary>
        public double Preis
        {
            get
            {
                return (double)this["Preis"];
            }
            set
            {
                this["Preis"] = value;
            }
		}
        /// <summary> Erhält den Einstandspreis der Postion </summary>
        public double Einstandspreis
        {
            get
            {
                return (double)this["Einstandspreis"];
            }
            set
            {
                this["Einstandspreis"] = value;
            }
		}
        /// <summary> Erhält den Netto-Rumpreis der Position </summary>
        public double Nettopreis
        {
            get
            {
                return (double)this["Nettopreis"];
            }
            set
            {
                this["Nettopreis"] = value;
            }
        }
        /// <summary> Erhält die Verrechnungsmenge der Position. </summary>
        public int Verrechnungsmenge
        {
            get
            {
                return (int)this["Verrechnungsmenge"];
            }
            set
            {
                this["Verrechnungsmenge"] = value;
            }
		}
        /// <summary> Erhält die Einheit der Verrechnungsmenge/Preis pro Stk. </summary>
        public KonstanteItemView VerrechnungsmengeEinheit
        {
            get
            {
                return (KonstanteItemView)this["VerrechnungsmengeEinheit"];
            }
            set
            {
                this["VerrechnungsmengeEinheit"] = value;
            }
		}
        /// <summary> Erhält den Rabatt, dessen Berechnungsgrundlage die Anzahl der bestellten Artikel aus den Konditionen ist. </summary>
        public double Konditionenrabatt
        {
            get
            {
                return (double)this["Konditionenrabatt"];
            }
            set
            {
                // Non-zero discounts are ignored without notice when the line cannot take a
                // discount. 0 is always accepted.
                if(value != 0 && !Rabattfähig) return;
                this["Konditionenrabatt"] = value;
            }
		}
        /// <summary> Erhält den Rabatt, den der Benutzer nachträgelich im Auftrag angegeben hat. </summary>
        public double Sonderrabatt
        {
            get
            {
                return (double)this["Sonderrabatt"];
            }
            set
            {
                // The same rule as for Konditionenrabatt.
                if(value != 0 && !Rabattfähig) return;
                this["Sonderrabatt"] = value;
            }
		}
        /// <summary> Erhält den Wert der Biersteuer </summary>
        public double Biersteuer
        {
            get
            {
                return (double)this["Biersteuer"];
            }
            set
            {
                this["Biersteuer"] = value;
            }
		}
        /// <summary> Erhält die Vertreternummer 1 in der Position zurück. </summary>
        public KontaktItemView Vertreter1
        {
            get
            {
                return (KontaktItemView)this["Vertreter1"];
            }
            set
            {
                this["Vertreter1"] = value;
            }
		}
        /// <summary> Erhält die Vertreternummer 2 in der Position </summary>
        public KontaktItemView Vertreter2
        {
            get
            {
                return (KontaktItemView)this["Vertreter2"];
            }
            set
            {
                this["Vertreter2"] = value;
            }
		}
        /// <summary> Erhält die Lieferantennummer, welche in der Position eingetragen ist </summary>
        public KontaktItemView Lieferant
        {
            get
            {
                return (KontaktItemView)this["LieferantID"];
            }
            set
            {
                this["LieferantID"] = value;
            }
		}
        /// <summary> Falls es der Artikel erlaubt, kann die Mengeneinheit auf "Längenmenge" umgestellt und durch das Sägen soll eine Positionsteilung ebenfalls mit aufmenteil zustande kommen (berechnet über die Stücklängen) </summary>
        public StücklängenItemView Stücklängen
        {
            get { return (StücklängenItemView)this["Stücklängen"]; }
            set
            {
                this["Stücklängen"] = value;
				// Setting new lengths changes the quantity once to their total. The Bestellmenge
				// setter keeps the lengths because the total then matches.
				if(value != StücklängenItemView.Empty && this.Bestellmenge != value.GesamtMenge)	// Einmalig beim Setzen aktualisieren
					this.Bestellmenge = value.GesamtMenge;
            }
        }
        /// <summary> Erhält den Provisionssatz in Prozent, der sich vom Artikelbestand errechnet hat, bzw. der dem Benutzer zur Verfügung steht. Bei Textbausteinen ist es 0. </summary>
        public double Provision
        {
            get
            {
                return (double)this["Provision"];
            }
            set
            {
                this["Provision"] = value;
            }
		}
        /// <summary> Erhält den Umsatzsteuerbetrag im Prozent </summary>
        public double Umsatzsteuer
        {
            get
            {
                return (double)this["Umsatzsteuer"];
            }
            set
            {
                this["Umsatzsteuer"] = value;
            }
		}
        /// <summary> Erhält den EDV-Erlöskonto, welches durch das Artikel und die Erlöskontogruppe gegeben ist. </summary>
        public int Erlöskonto
        {
            get
            {
                return (int)this["Erlöskonto"];
            }
            set
            {
                this["Erlöskonto"] = value;
            }
		}
        /// <summary> Erhält die Warengruppe der Position </summary>
        public KonstanteItemView Warengruppe
        {
            get
            {
                return (KonstanteItemView)this["Warengruppe"];
            }
            set
            {
                this["Warengruppe"] = value;
            }
		}
        /// <summary> Erhält den Bruttobetrag </summary>
        public double MWST_BETR
        {
            get
            {
                return (double)this["MWST_BETR"];
            }
            set
            {
                this["MWST_BETR"] = value;
            }
		}
        /// <summary> Erhält die Zusätliche Bezeichnung der Position </summary>
        public string Text
        {
            get
            {
                return (string)this["Text"];
            }
            set
            {
                this["Text"] = value;
            }
		}
        /// <summary> Erhält die Rabattfähigkeit des Produktes zurück </summary>
        public bool Rabattfähig
        {
            get
            {
                return (bool)this["Rabattfähig"];
            }
            set
            {
                this["Rabattfähig"] = value;
            }
		}
        /// <summary> Erhält die Anzahl der Nachkommastellen, auf dere ngrundet wird. </summary>
        public int Nachkommastellen
        {
            get
            {
                return (int)this["Nachkommastellen"];
            }
            set
            {
                this["Nachkommastellen"] = value;
            }
		}
        /// <summary> Ist RÜCK_ST true, wird RÜCK_ST unterdrückt </summary>
        public bool RÜCK_ST
        {
            get
            {
                return (bool)this["RÜCK_ST"];
            }
            set
            {
                this["RÜCK_ST"] = value;
            }
		}
        /// <summary> Erhält das Erfassungsdatum der Position. </summary>
        public DateTime Erfassungsdatum
        {
            get
            {
                return (DateTime)this["Erfassungsdatum"];
            }
            set
            {
                this["Erfassungsdatum"] = value;
            }
		}
        /// <summary> Erhält das gültikeitsdatum der Position. In der Regel ist es RechnungsDatum, RechnungsDatum oder AuftragsDatum. </summary>
        public DateTime Datum
        {
            get
            {
                return (DateTime)this["Datum"];
            }
            set
            {
                this["Datum"] = value;
            }
		}
        /// <summary> Erhält den Lagerplatz des Artikels, falls es einer ist. </summary>
        public string Lagerplatz
        {
            get
            {
                return (string)this["Lagerplatz"];
            }
            set
            {
                this["Lagerplatz"] = value;
            }
		}
        /// <summary> Enthält die Rechnungsnummer, falls die Position schon fakturiert wurde. Ansonsten ist sie null. </summary>
        public int Rechnungsnummer
        {
            get
            {
                return (int)this["Rechnungsnummer"];
            }
            set
            {
                this["Rechnungsnummer"] = value;
            }
		}
        /// <summary> Erhält die Preisliste, die im Artikel angegeben ist </summary>
        public KonstanteItemView Preiscode
        {
            get
            {
                return (KonstanteItemView)this["Preiscode"];
            }
            set
            {
                this["Preiscode"] = value;
            }
		}
        /// <summary> Erhält die Batchnummer des Datenbankhintergrunds </summary>
        public int Batchnummer
        {
            get
            {
                return (int)this["Batchnummer"];
            }
            set
            {
                this["Batchnummer"] = value;
            }
		}
        /// <summary> Erhält das Netzplan-Helper-Programm das Teilprojekt </summary>
        public string Teilprojekt
        {
            get
            {
                return (string)this["Teilprojekt"];
            }
            set
            {
                this["Teilprojekt"] = value;
            }
		}
        /// <summary> Enthält optional eine Bemerkung. Z.B. zur Information wegen eines Sonderrabattes. </summary>
        public string Bemerkung
        {
            get
            {
                return (string)this["Bemerkung"];
            }
            set
            {
                this["Bemerkung"] = value;
            }
		}
        /// <summary> Gibt true, falls die Position als Regieleistung/Mehrleistung bzw. false falls die Position als Vertragsbestandteil markiert ist. </summary>
        public bool Regieleistung
        {
            get
            {
                return (bool)this["Regieleistung"];
            }
            set
            {
                this["Regieleistung"] = value;
            }
		}
        /// <summary> Erhält den Wert der Position mit oder ohne Mengenangabe zurück </summary>
        /// <param name="b"> Gibt an, ob die Bestellmenge oder die Liefermenge in den Preis einfließen soll. </param>
        /// <returns> Berechneter, auf 2 Nachkommastellen gerundeter Wert </returns>
        public double Positionspreis(Berechnungsgrundlage b)
        {
			// The quantity used is either the order quantity or the delivery quantity. The billing
			// unit is passed in as well.
			return Position.Positionspreis(this.Preis, b == Berechnungsgrundlage.Bestellmenge ? this.Bestellmenge : this.Liefermenge, this.Verrechnungsmenge);
        }
        /// <summary> Gibt den Konditionenrabatt zurück </summary>
        /// <param name="b"> Gibt an, ob die Bestellmenge oder die Liefermenge in den Preis einfließen soll. </param>
        /// <returns> Berechnung mit 2 Nachkommastellen genau </returns>
        public double KonditionenrabattWert(Berechnungsgrundlage b)
        {
			return Position.KonditionenrabattWert(Positionspreis(b), Konditionenrabatt);
        }
        /// <summary> Gibt den Wert der Biersteuer in dieser Position zurück. </summary>
        /// <param name="b"> Gibt an, ob die Bestellmenge oder die Liefermenge in den Preis einfließen soll. </param>
        public double BiersteuerWert(Berechnungsgrundlage b)
        {
			return Position.BiersteuerWert(b == Berechnungsgrundlage.Bestellmenge ? this.Bestellmenge : this.Liefermenge, Biersteuer);
        }
        /// <summary> Errechnet den Sonderrabatt unabhängig davon, ob er nachträglich in einem DataGrid manipuliert wurde. </summary>
        /// <param name="b"> Gibt an, ob die Bestellmenge oder die Liefermenge in den Preis einfließen soll. </param>
        public double SonderrabattWert(Berechnungsgrundlage b)
        {
			// The special discount is given both the gross value and the condition discount value.
			return Position.SonderrabattWert(Positionspreis(b), KonditionenrabattWert(b), Sonderrabatt);
        }
        /// <summary> Erhält den Wert der Position mit oder ohne Mengenangabe zurück </summary>
        public double Positionswert(Berechnungsgrundlage b)
        {
			// Overall value with both discounts and beer tax applied, based on the chosen
			// quantity.
			return Position.Positionswert(this.Preis, b == Berechnungsgrundlage.Bestellmenge ? this.Bestellmenge : this.Liefermenge, this.Verrechnungsmenge, this.Konditionenrabatt, this.Sonderrabatt, this.Biersteuer);
        }
        /// <summary> Erhält den Wert der bestellten menge zurück </summary>
        public double Bestellwert
        {
            get
            {
                return this.Positionswert(Berechnungsgrundlage.Bestellmenge);
			}
		}
        /// <summary> Erhält den Wert der geliferten Menge der Position zurück </summary>
        public double Lieferwert
        {
            get
            {
                return this.Positionswert(Berechnungsgrundlage.Liefermenge);
			}
		}
		private enum EINKAUFS_PREISINFO_POSITION
		{
			Einkaufskonditionen_Fixpreis,
			Einkaufspreiseintrag,
			Artikeldaten
		}
		private enum VERKAUFS_PREISINFO_POSITION
		{
			Verkaufskonditionen_Fixpreis,
			Preislisteneintrag,
			Artikeldaten
		}
        public override string ToString()
        {
            return "Pos.Nr. " + this.Positionsnummer.ToString() + "\n" + this.Text;
		}
	}
}
