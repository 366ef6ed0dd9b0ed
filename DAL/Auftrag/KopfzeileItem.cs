/*
 * Wraps one document header row as typed properties over the base class's column indexer. The
 * constructor first swaps the Guid held in each constant column for the entry of that Guid in the
 * constant list. It does the same for the KundenID column with the contact list, and only then
 * calls AcceptChanges. After construction those columns hold view objects rather than Guids, so
 * the Kunde and constant getters cast to view types. The remaining properties unbox the raw column
 * values directly.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Konstante;
using DAL.Kontakt;

namespace DAL.Auftrag
{
	/// <summary>
	/// Content of a document header (offer, order, purchase order, material note)
	/// </summary>
	public class KopfzeileItem : DALItemRow
	{
		/// <summary>
		/// Columns whose stored Guid the constructor replaces with a constant view. Any name added
		/// here must be a column holding a Guid, since the loop unboxes it with a Guid cast that
		/// fails on anything else. Its getter must also expect a KonstanteItemView.
		/// </summary>
		private static readonly string[] KonstanteSpalten = { "Status", "Auftragsart", "Zahlungsbedingung", "Währung", "Umsatzsteuerbefreiungstext", "Erlöskontogruppe", "Umsatzsteuergruppe" };

		/// <summary> Takes a header row and resolves its constants and its customer </summary>
		public KopfzeileItem(DataRow drKopfzeile, KonstanteViewList Konstanten, KontaktViewList Kontakte) : base(drKopfzeile)
		{
			// Each column is read and then overwritten in place. Running the loop twice on the
			// same row would unbox a view object as a Guid and fail.
			foreach(string Spalte in KonstanteSpalten)
				this[Spalte] = Konstanten[(Guid)this[Spalte]];
			// The customer column is resolved against the contact list, not the constant list.
			// This is what lets the Kunde getter cast the value to KontaktItemView.
			this["KundenID"] = Kontakte[(Guid)this["KundenID"]];
			// AcceptChanges is called only after all swaps, so the replacements are the state it
			// is applied to.
			AcceptChanges();
		}

		public KontaktItemView Kunde
		{
			get { return (KontaktItemView)this["KundenID"]; }
		}

		/// <summary> The separate invoice address (Rechnungsanschrift), if any </summary>
		public DALItemView Rechnungsempfänger
		{
			// Unlike the resolved columns, this one is not swapped in the constructor. The getter
			// builds a new DALItemView from the stored Guid on every call, so two reads return two
			// distinct objects.
			get { return new DALItemView((Guid)this["Rechnungsempfänger"]); }
			set { this["Rechnungsempfänger"] = value; }
		}

		/// <summary>
		/// The setter stores the view object itself, matching what the constructor leaves in the
		/// column, so the getter's cast still holds.
		/// </summary>
		public KonstanteItemView Status
		{
			get { return (KonstanteItemView)this["Status"]; }
			set { this["Status"] = value; }
		}
		public KonstanteItemView Auftragsart
		{
			get { return (KonstanteItemView)this["Auftragsart"]; }
			set { this["Auftragsart"] = value; }
		}
		public KonstanteItemView Zahlungsbedingung
		{
			get { return (KonstanteItemView)this["Zahlungsbedingung"]; }
			set { this["Zahlungsbedingung"] = value; }
		}
		public KonstanteItemView Währung
		{
			get { return (KonstanteItemView)this["Währung"]; }
			set { this["Währung"] = value; }
		}
		public KonstanteItemView Umsatzsteuerbefreiungstext
		{
			get { return (KonstanteItemView)this["Umsatzsteuerbefreiungstext"]; }
			set { this["Umsatzsteuerbefreiungstext"] = value; }
		}
		public KonstanteItemView Erlöskontogruppe
		{
			get { return (KonstanteItemView)this["Erlöskontogruppe"]; }
			set { this["Erlöskontogruppe"] = value; }
		}
		public KonstanteItemView Umsatzsteuergruppe
		{
			get { return (KonstanteItemView)this["Umsatzsteuergruppe"]; }
			set { this["Umsatzsteuergruppe"] = value; }
		}
		public string Anrede
		{
			get { return (string)this["Anrede"]; }
			set { this["Anrede"] = value; }
		}
		public string Zuname
		{
			get { return (string)this["Zuname"]; }
			set { this["Zuname"] = value; }
		}
		public string Vorname
		{
			get { return (string)this["Vorname"]; }
			set { this["Vorname"] = value; }
		}
		public string Name2
		{
			get { return (string)this["Name2"]; }
			set { this["Name2"] = value; }
		}
		public string Name3
		{
			get { return (string)this["Name3"]; }
			set { this["Name3"] = value; }
		}
		public string Strasse
		{
			get { return (string)this["Strasse"]; }
			set { this["Strasse"] = value; }
		}
		public string Land
		{
			get { return (string)this["Land"]; }
			set { this["Land"] = value; }
		}
		public string PLZ
		{
			get { return (string)this["PLZ"]; }
			set { this["PLZ"] = value; }
		}
		public string Ort
		{
			get { return (string)this["Ort"]; }
			set { this["Ort"] = value; }
		}
		public string UID_Nr
		{
			get { return (string)this["UID_Nr"]; }
			set { this["UID_Nr"] = value; }
		}
		/// <summary>
		/// Value-type getters unbox directly, so the column must hold exactly an int. A DBNull or a
		/// different numeric type in the row makes the cast throw.
		/// </summary>
		public int Verwaltungsnummer
		{
			get { return (int)this["Verwaltungsnummer"]; }
			set { this["Verwaltungsnummer"] = value; }
		}
		public int Auftragsbestätigungsnummer
		{
			get { return (int)this["Auftragsbestätigungsnummer"]; }
			set { this["Auftragsbestätigungsnummer"] = value; }
		}
		public int Lieferscheinnummer
		{
			get { return (int)this["Lieferscheinnummer"]; }
			set { this["Lieferscheinnummer"] = value; }
		}
		public int Rechnungsnummer
		{
			get { return (int)this["Rechnungsnummer"]; }
			set { this["Rechnungsnummer"] = value; }
		}
		public int Anzahl_Angebote
		{
			get { return (int)this["Anzahl_Angebote"]; }
			set { this["Anzahl_Angebote"] = value; }
		}
		public int Anzahl_Auftragsbest
		{
			get { return (int)this["Anzahl_Auftragsbest"]; }
			set { this["Anzahl_Auftragsbest"] = value; }
		}
		public int Anzahl_Lieferscheine
		{
			get { return (int)this["Anzahl_Lieferscheine"]; }
			set { this["Anzahl_Lieferscheine"] = value; }
		}
		public int Anzahl_Rechnungen
		{
			get { return (int)this["Anzahl_Rechnungen"]; }
			set { this["Anzahl_Rechnungen"] = value; }
		}
		public bool AB_Drucken
		{
			get { return (bool)this["AB_Drucken"]; }
			set { this["AB_Drucken"] = value; }
		}
		public bool LS_Drucken
		{
			get { return (bool)this["LS_Drucken"]; }
			set { this["LS_Drucken"] = value; }
		}
		public bool RE_Drucken
		{
			get { return (bool)this["RE_Drucken"]; }
			set { this["RE_Drucken"] = value; }
		}
		public bool ValutadatumJN
		{
			get { return (bool)this["ValutadatumJN"]; }
			set { this["ValutadatumJN"] = value; }
		}
		/// <summary>
		/// Date getters likewise require a DateTime in the column. An empty date would throw here
		/// rather than return a default.
		/// </summary>
		public DateTime Auftragsdatum
		{
			get { return (DateTime)this["Auftragsdatum"]; }
			set { this["Auftragsdatum"] = value; }
		}
		public DateTime Lieferdatum
		{
			get { return (DateTime)this["Lieferdatum"]; }
			set { this["Lieferdatum"] = value; }
		}
		public DateTime Rechnungsdatum
		{
			get { return (DateTime)this["Rechnungsdatum"]; }
			set { this["Rechnungsdatum"] = value; }
		}
		public DateTime Valutadatum
		{
			get { return (DateTime)this["Valutadatum"]; }
			set { this["Valutadatum"] = value; }
		}
		/// <summary>
		/// The discount is unboxed as double, so a column stored as decimal or float would fail
		/// this cast.
		/// </summary>
		public double Auftragsrabatt
		{
			get { return (double)this["Auftragsrabatt"]; }
			set { this["Auftragsrabatt"] = value; }
		}
	}
}
