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
			"LAGERBEWEGUNGEN", "STÜCKLÄNGEN", "INVENTUR", "AUFTRAGSPOSITIONEN", "EINKAUFSPREISE", "KUNDEN", "LIEFERANTEN",
			"BELEGKONFIGURATION", "VERKAUFSKONDITIONEN", "EINKAUFSKONDITIONEN", "VERTRETERPROVISIONEN",
			"PREISLISTEN", "RECHNUNGSANSCHRIFTEN", "BELEGNUMMERN", "BELEGE", "BELEGPOSITIONEN", "KUNDENINFO", "OFFENEPOSTEN",
			"KUNDENKONTEN", "RECHNUNGSJOURNAL", "PROVISIONEN", "MITARBEITER", "AKTIVITÄTEN",
			"AUFTRÄGE", "ANGEBOTE", "BESTELLUNGEN", "MATERIALSCHEINE", "ARCHIVAUFTRÄGE", "ARCHIVANGEBOTE",
			"ANGEBOTSPOSITIONEN", "BESTELLPOSITIONEN", "MATERIALPOSITIONEN", "ARCHIVAUFTRAGSPOSITIONEN", "ARCHIVANGEBOTSPOSITIONEN"
		};

		/// <summary> Per Kopfzeilenart: the placeholders of its header and position tables </summary>
		private static readonly string[,] Kopfzeilentabellen = {
			{ "ANGEBOTE", "ANGEBOTSPOSITIONEN" }, { "AUFTRÄGE", "AUFTRAGSPOSITIONEN" }, { "BESTELLUNGEN", "BESTELLPOSITIONEN" },
			{ "MATERIALSCHEINE", "MATERIALPOSITIONEN" }, { "ARCHIVANGEBOTE", "ARCHIVANGEBOTSPOSITIONEN" }, { "ARCHIVAUFTRÄGE", "ARCHIVAUFTRAGSPOSITIONEN" }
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

		/// <summary>
		/// Replaces $AUFTRÄGE$ and $AUFTRAGSPOSITIONEN$ by the header and position tables of the
		/// kind, then the other table placeholders
		/// </summary>
		public string ReplaceTablenames(string sql, Kopfzeilenart Kopfzeilenart)
		{
			sql = sql.Replace("$AUFTRÄGE$", "$" + Kopfzeilentabellen[(int)Kopfzeilenart, 0] + "$");
			sql = sql.Replace("$AUFTRAGSPOSITIONEN$", "$" + Kopfzeilentabellen[(int)Kopfzeilenart, 1] + "$");
			return ReplaceTablenames(sql);
		}

		public string Angebote { get { return (string)_Tabellen["ANGEBOTE"]; } }
		public string Aufträge { get { return (string)_Tabellen["AUFTRÄGE"]; } }
		public string Bestellungen { get { return (string)_Tabellen["BESTELLUNGEN"]; } }
		public string Material { get { return (string)_Tabellen["MATERIALSCHEINE"]; } }
		public string ArchivAngebote { get { return (string)_Tabellen["ARCHIVANGEBOTE"]; } }
		public string ArchivAufträge { get { return (string)_Tabellen["ARCHIVAUFTRÄGE"]; } }

		public string Stücklängen
		{
			get { return (string)_Tabellen["STÜCKLÄNGEN"]; }
		}
	}
}
