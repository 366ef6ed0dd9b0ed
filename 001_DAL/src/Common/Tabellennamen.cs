using System;
using System.Collections;

namespace DAL.Common
{
	/// <summary>
	/// The table names of one company. SQL names its tables with placeholders such as $ARTIKEL$;
	/// the address, article, constant and text block tables are named by the company's master
	/// data, every other table is the company's prefix followed by the placeholder's name.
	/// </summary>
	public class Tabellennamen
	{
		/// <summary> The placeholders of the tables every company has under its prefix </summary>
		private static readonly string[] Firmentabellen = {
			"LAGERBEWEGUNGEN", "STÜCKLÄNGEN", "AUFTRAGSPOSITIONEN", "EINKAUFSPREISE", "KUNDEN", "LIEFERANTEN",
			"BELEGKONFIGURATION", "VERKAUFSKONDITIONEN", "EINKAUFSKONDITIONEN", "VERTRETERPROVISIONEN",
			"PREISLISTEN", "RECHNUNGSANSCHRIFTEN"
		};

		private readonly Hashtable _Tabellen = new Hashtable();

		public Tabellennamen(string TabellenPräfix, string Adresstabelle, string Artikeltabelle, string Konstantentabelle, string Textbausteintabelle)
		{
			_Tabellen["ADRESSEN"] = Adresstabelle;
			_Tabellen["ARTIKEL"] = Artikeltabelle;
			_Tabellen["KONSTANTEN"] = Konstantentabelle;
			_Tabellen["TEXTBAUSTEINE"] = Textbausteintabelle;
			foreach(string Tabelle in Firmentabellen)
				_Tabellen[Tabelle] = TabellenPräfix + Tabelle.ToLowerInvariant();
		}

		/// <summary> Replaces each table placeholder in sql by its table; other placeholders stay </summary>
		public string ReplaceTablenames(string sql)
		{
			foreach(DictionaryEntry e in _Tabellen)
				sql = sql.Replace("$" + e.Key + "$", (string)e.Value);
			return sql;
		}

		public string Stücklängen
		{
			get { return (string)_Tabellen["STÜCKLÄNGEN"]; }
		}
	}
}
