using System;
using System.Collections;
using DAL.Common.Reports;

namespace DAL.Auftrag
{
		/// <summary> Positionszeile (auch) für die Ansicht als Liste </summary>
		public class PositionszeileItemView
		{
				/// <summary> Artikelnummer/Textbausteinkennung </summary>
				public string Artikelnummer;
				/// <summary> Positionsnummer </summary>
				public string Positionsnummer;
				/// <summary> Beginn des langen Textes </summary>
				public string Text;
				/// <summary> Einheit </summary>
				public string Mengeneinheit;
				/// <summary> Positionswert </summary>
				public double _Positionswert;
				/// <summary> Bestellmenge */Positionsmenge </summary>
				public double _Bestellmenge;
				/// <summary> Preis pro Einheit </summary>
				public double _Preis;
				/// <summary> Warengruppe, die in der Auftragsposition gesetzt ist </summary>
				public int Warengruppe;
				/// <summary> Geändertes Datum (für Datum nach Umsatzsteuer/FIBU) </summary>
				public DateTime Datum;
				/// <summary> Positionswert </summary>
				public string Positionswert
				{
						get
						{
							// Text positions show no value.
							if(Typ == PositionszeilenTyp.Textposition) return "";
							else return MLReport.BetragString(_Positionswert);
						}
				}
				/// <summary> Bestellmenge </summary>
				public string Bestellmenge
				{
						// The quantity is shown with the decimal places of the line.
						get { return MLReport.MengenString(_Bestellmenge, Nachkommastellen); }
				}
				/// <summary> Preis pro Einheit </summary>
				public string Preis
				{
						get
						{
							if(Typ == PositionszeilenTyp.Textposition) return "";
							else return MLReport.BetragString(_Preis);
						}
				}
				/// <summary> Item-ID </summary>
				public Guid ID = Guid.Empty;
				/// <summary> Nachkommastellen, auf die bei dieser Position Rundung anzuwenden ist. </summary>
				private int Nachkommastellen = 0;
				/// <summary> Art der Position (Artikelposition/Textbausteinposition) </summary>
				private PositionszeilenTyp Typ;
				/// <summary> Item-Inhalt der vorliegenden Ansicht. </summary>
				public PositionszeileItemView(PositionszeileItem pzi)
				{
						ID					= pzi.ID;
						Positionsnummer		= pzi.Positionsnummer.ToString();
						Text				= pzi.Text;
						_Preis				= pzi.Preis;
						_Bestellmenge		= pzi.Bestellmenge;
						Datum				= pzi.Datum;
						Warengruppe			= pzi.Warengruppe.Nummer;
						Nachkommastellen	= pzi.Nachkommastellen;
						Typ					= pzi.Typ;
						// Only article and text-block lines fill Artikelnummer, Mengeneinheit and
						// _Positionswert. Other types leave them at their defaults.
						switch(pzi.Typ)
						{
								case PositionszeilenTyp.Artikelposition:
										Artikelnummer				= pzi.Artikel.ArtikelnummerView;
										Mengeneinheit				= pzi.VerrechnungsmengeEinheit.Bezeichnung;
										_Positionswert		 		= pzi.Positionswert(Berechnungsgrundlage.Bestellmenge);
										break;
								case PositionszeilenTyp.Textbausteinposition:
										Artikelnummer				= pzi.Textbaustein.Kennung;
										Mengeneinheit				= pzi.VerrechnungsmengeEinheit.Bezeichnung;
										_Positionswert		 		= pzi.Positionswert(Berechnungsgrundlage.Bestellmenge);
										break;
						}
				}
		}
		/// <summary>
		/// Accepts both view objects and items. Sorting is by Warengruppe number, then by text,
		/// then by date.
		/// </summary>
		public class MaterialerfassungPositionszeileComparer: IComparer
		{
				#region IComparer Members

				public int Compare(object x, object y)
				{
						// Any argument that is neither type makes the item branch throw a
						// NullReferenceException.
						PositionszeileItemView pov = x as PositionszeileItemView;
						PositionszeileItemView pnv = y as PositionszeileItemView;
						PositionszeileItem pzi = x as PositionszeileItem;
						PositionszeileItem pzn = y as PositionszeileItem;
						// Warengruppennummern vergleichen
						int Warengruppennummer1 = pov != null ? pov.Warengruppe : pzi.Warengruppe.Nummer;
						int Warengruppennummer2 = pnv != null ? pnv.Warengruppe : pzn.Warengruppe.Nummer;
						if(Warengruppennummer1 != Warengruppennummer2) return Warengruppennummer1 < Warengruppennummer2 ? -1 : 1;
						// Textschlüssel vergleichen
						string Text1 = pov != null ? pov.Text : pzi.Text;
						string Text2 = pnv != null ? pnv.Text : pzn.Text;
						// The text comparison depends on the culture. Only equal texts go on to
						// the date comparison.
						if(Text1 != Text2) return Text1.CompareTo(Text2);
						// Datum vergleichen
						DateTime Datum1 = pov != null ? pov.Datum : pzi.Datum;
						DateTime Datum2 = pnv != null ? pnv.Datum : pzn.Datum;
						return DateTime.Compare(Datum1, Datum2);
				}
				#endregion
		}
}
