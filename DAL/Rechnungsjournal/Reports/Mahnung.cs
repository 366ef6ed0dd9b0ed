/*
 * Builds reminder letters from a list of open items, one page per customer account. The
 * constructor groups the items by op.Konto in a SortedList, so the pages come out in ascending
 * account order. For each account it also looks up the contact with that number once and keeps its
 * address block. Print(Pagenumber) takes the account at index Pagenumber - 1, works out the
 * reminder level, and draws the address, the items and their open total. It then tells whether
 * another account follows.
 */
using System;
using System.Collections;
using DAL.Auftrag;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Kontakt;

namespace DAL.Rechnungsjournal.Reports
{
	/// <summary>
	/// The reminders for overdue open items: one page per customer with the customer's address,
	/// the reminder level (the highest reminder count of the items plus one), the overdue items
	/// and what is open of them in total.
	/// </summary>
	public class Mahnung : MLReportInterne
	{
		/// <summary> Per customer number the customer's overdue items </summary>
		private readonly SortedList Kunden = new SortedList();
		/// <summary> Per customer number the address block of the customer's contact </summary>
		private readonly Hashtable Anschriften = new Hashtable();
		private readonly DateTime Stichtag;

		public Mahnung(FirmenDaten fd, ArrayList OffenePosten, DateTime Stichtag) : base(Drucker.Laser)
		{
			this.Stichtag = Stichtag;
			Überschrift = "Mahnung";
			KontaktViewList Kontakte = fd.KontaktViewList;
			foreach(OffenePostenItemView op in OffenePosten)
			{
				// The contact is looked up only for an account's first item; later items are only
				// added to its group.
				if(!Kunden.ContainsKey(op.Konto))
				{
					Kunden.Add(op.Konto, new ArrayList());
					Kontakt.Kontakt k = new Kontakt.Kontakt(fd);
					// The contact is searched by a number equal to the account. When none matches,
					// i is negative and k is never refreshed.
					int i = Kontakte.IndexOf(KontaktViewListSortColumns.Nummer, op.Konto);
					if(i >= 0)
						k.Refresh(((KontaktItemView)Kontakte[i]).ID);
					// Every account gets an address entry, blank unless a non-empty contact was
					// found.
					Anschriften[op.Konto] = "";
					if(!k.Empty)
					{
						KontaktItem ki = k;
						Anschriften[op.Konto] = Kopfzeile.SetupAnschrift(fd, "", (string)ki["Anrede"], (string)ki["Zuname"], (string)ki["Vorname"],
							(string)ki["Name2"], (string)ki["Name3"], (string)ki["Strasse"], (string)ki["Land"], (string)ki["PLZ"], (string)ki["Ort"]);
					}
				}
				((ArrayList)Kunden[op.Konto]).Add(op);
			}
			// There are seven columns. Each DrawItemsLine below passes seven values in this order,
			// with an empty string for the unnamed fourth column.
			Spalten = new Spalte[] {
				new Spalte("Rechnung", 20, false, sfRight), new Spalte("Datum", 25, false, sfRight), new Spalte("Fällig", 25, false, sfRight),
				new Spalte("", 0, true, sfLeftTrim), new Spalte("Betrag", 30, false, sfRight), new Spalte("Bezahlt", 30, false, sfRight),
				new Spalte("Offen", 30, false, sfRight) };
		}

		protected override bool Print(int Pagenumber)
		{
			// Pages are counted from 1, so page n prints the n-th account in key order; GetKey
			// with the same index gives its address.
			ArrayList Posten = (ArrayList)Kunden.GetByIndex(Pagenumber - 1);
			// The level is one more than the highest reminder count of the items. For example,
			// items with Mahnzahl 0 and 2 give a 3rd reminder.
			int Mahnstufe = 0;
			foreach(OffenePostenItemView op in Posten)
				Mahnstufe = Math.Max(Mahnstufe, op.Mahnzahl + 1);
			float Y = Margins.Top;
			Y = DrawTextLine(Firmenbezeichnung, StandardFontBold, Y);
			Y += TextHeight(StandardFont);
			string Rest;
			Y = DrawTextBlock((string)Anschriften[Kunden.GetKey(Pagenumber - 1)], StandardFont, Y, out Rest);
			Y += TextHeight(StandardFont) * 2;
			Y = DrawTextLine(Mahnstufe + ". Mahnung", ÜberschriftFont, Y);
			Y = DrawTextLine("Folgende Rechnungen sind am " + Stichtag.ToShortDateString() + " überfällig:", StandardFont, Y + 4);
			Y = DrawPageHeader(Y + 4);
			double Summe = 0;
			foreach(OffenePostenItemView op in Posten)
			{
				Y = DrawItemsLine(new object[] { op.Beleg_Nummer, op.Beleg_Datum.ToShortDateString(), op.Fällig.ToShortDateString(), "",
					BetragString(op.Soll), BetragString(op.Zahlung), BetragString(op.Soll - op.Zahlung) }, StandardFont, Y);
				// Each item's open amount is Soll minus Zahlung. For example, Soll 100 with
				// Zahlung 40 leaves 60 open.
				Summe += op.Soll - op.Zahlung;
			}
			Y = DrawHorizontalLine(Y);
			// Y is not advanced, so the label and the total share one line.
			DrawTextLine("Offen insgesamt:", StandardFontBold, Y);
			Y = DrawItemsLine(new object[] { "", "", "", "", "", "", BetragString(Summe) }, StandardFontBold, Y);
			DrawReportFooter(Y);
			// With three accounts, pages 1 and 2 return true and page 3 returns false.
			return Pagenumber < Kunden.Count;
		}
	}
}
