/*
 * Gives named access to fixed constants through Konstanten.Konstante with a kind and a number. The
 * order states use numbers 1 to 5, offers 11 and 12, and purchase orders 21 and 22. The stock
 * movements use numbers 1 to 4 of Zugangsgrund. Every property looks its constant up again on each
 * read; nothing is kept here.
 */
using System;
using DAL.Konstante;

namespace DAL.Stammdaten
{
	/// <summary>
	/// The constants the program itself acts on, each fixed by its kind and number: the order
	/// statuses, which rise in this order, and the kinds of stock movement.
	/// </summary>
	public class Programmsteuerkonstanten
	{
		/// <summary>
		/// All lookups go through this store, which is passed in once and kept.
		/// </summary>
		private readonly Konstanten _Konstanten;

		public Programmsteuerkonstanten(Konstanten Konstanten)
		{
			_Konstanten = Konstanten;
		}

		/// <summary>
		/// The number alone chooses the stored constant, so changing a number here points the
		/// property at another record.
		/// </summary>
		public KonstanteItemView Auftrag_erfasst { get { return _Konstanten.Konstante(KonstanteKennung.Status, 1); } }
		public KonstanteItemView Auftragsbestätigung_gedruckt { get { return _Konstanten.Konstante(KonstanteKennung.Status, 2); } }
		public KonstanteItemView Lieferschein_gedruckt { get { return _Konstanten.Konstante(KonstanteKennung.Status, 3); } }
		public KonstanteItemView Rechnung_gedruckt { get { return _Konstanten.Konstante(KonstanteKennung.Status, 4); } }
		public KonstanteItemView RechnungsJournalsatz_erstellt { get { return _Konstanten.Konstante(KonstanteKennung.Status, 5); } }
		public KonstanteItemView Angebot_erfasst { get { return _Konstanten.Konstante(KonstanteKennung.Status, 11); } }
		public KonstanteItemView Angebot_gedruckt { get { return _Konstanten.Konstante(KonstanteKennung.Status, 12); } }
		public KonstanteItemView Bestellung_erfasst { get { return _Konstanten.Konstante(KonstanteKennung.Status, 21); } }
		public KonstanteItemView Bestellung_gedruckt { get { return _Konstanten.Konstante(KonstanteKennung.Status, 22); } }

		/// <summary>
		/// These four use the kind Zugangsgrund, whose numbers are separate from the Status numbers
		/// above.
		/// </summary>
		public KonstanteItemView Warenzugang { get { return _Konstanten.Konstante(KonstanteKennung.Zugangsgrund, 1); } }
		public KonstanteItemView Warenabgang { get { return _Konstanten.Konstante(KonstanteKennung.Zugangsgrund, 2); } }
		public KonstanteItemView Wareneinsatz { get { return _Konstanten.Konstante(KonstanteKennung.Zugangsgrund, 3); } }
		public KonstanteItemView Fremdarbeiten { get { return _Konstanten.Konstante(KonstanteKennung.Zugangsgrund, 4); } }
	}
}
