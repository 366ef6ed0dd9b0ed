/*
 * Wraps one company row: its name and its table prefix, plus the address, article, constants and
 * text block table names. Each column is cast directly to string, so a DBNull in any of them makes
 * construction throw.
 */
using System;
using System.Data;
using DAL.Common;

namespace DAL.Masterdaten
{
	/// <summary>
	/// A company of the master data: its name and the names of its tables.
	/// </summary>
	public class FirmaItemView : DALItemView
	{
		public readonly string Bezeichnung;
		public readonly string TabellenPräfix;
		public readonly string Adresstabelle;
		public readonly string Artikeltabelle;
		public readonly string Konstantentabelle;
		public readonly string Textbausteintabelle;

		public FirmaItemView(DataRow drFirma) : base(drFirma)
		{
			Bezeichnung = (string)drFirma["Bezeichnung"];
			TabellenPräfix = (string)drFirma["TabellenPräfix"];
			Adresstabelle = (string)drFirma["Adresstabelle"];
			Artikeltabelle = (string)drFirma["Artikeltabelle"];
			Konstantentabelle = (string)drFirma["Konstantentabelle"];
			Textbausteintabelle = (string)drFirma["Textbausteintabelle"];
		}

		/// <summary>
		/// ToString is what list and combo box controls display, so a company appears by its
		/// Bezeichnung.
		/// </summary>
		public override string ToString()
		{
			return Bezeichnung;
		}
	}
}
