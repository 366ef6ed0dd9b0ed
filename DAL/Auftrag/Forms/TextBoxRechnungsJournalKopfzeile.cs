using System;
using DAL.Rechnungsjournal;
using DAL.Common.Forms;
using DAL.Rechnungsjournal.Forms;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// A box for an invoice number, looked up in the invoice journal as TextBoxKopfzeile looks
	/// up a document header.
	/// </summary>
	public class TextBoxRechnungsJournalKopfzeile : TextBoxKopfzeile
	{
		public RechnungsjournalViewListSortColumns SearchColumn = RechnungsjournalViewListSortColumns.Rechnungsnummer;

		public TextBoxRechnungsJournalKopfzeile() : base(typeof(RechnungsjournalItemListView), typeof(RechnungsjournalItemView), "Rechnungsnummer")
		{
		}

		public new RechnungsjournalViewList KopfzeileViewList
		{
			set { SetListe(value); }
		}

		public new RechnungsjournalItemView KopfzeileItemView
		{
			get { return (RechnungsjournalItemView)View; }
			set { Setzen(value); }
		}

		public int Rechnungsnummer
		{
			set { Verwaltungsnummer = value; }
		}
	}
}
