using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using DAL.Konstante;

namespace DAL.ImportExport
{
	/// <summary>
	/// One line of an export file, built from the current row of a reader. Each Write call
	/// reads the next column and appends it as a field of fixed width: text left-aligned,
	/// numbers right-aligned with a decimal point, flags as J or N, dates as dd.MM.yyyy.
	/// A NULL column gives an empty text, 0, N or a blank date.
	/// </summary>
	public class ExportLine
	{
		public readonly object[] Values;
		public int ColumnCounter = 0;

		private readonly StreamWriter _Writer;
		private readonly DAL.Firmendaten.FirmenDaten _FirmenDaten;
		private readonly StringBuilder _Line = new StringBuilder();

		public ExportLine(StreamWriter w, DAL.Firmendaten.FirmenDaten fd, IDataReader rdr)
		{
			_Writer = w;
			_FirmenDaten = fd;
			Values = new object[rdr.FieldCount];
			rdr.GetValues(Values);
		}

		public void SkipColumn()
		{
			ColumnCounter++;
		}

		private object NextValue()
		{
			return Values[ColumnCounter++];
		}

		private void Append(string Text, int Breite, bool Rechtsbündig)
		{
			Text = Text.Replace("\r", "").Replace('\n', ' ');
			if(Text.Length > Breite)
				Text = Text.Substring(0, Breite);
			_Line.Append(Rechtsbündig ? Text.PadLeft(Breite) : Text.PadRight(Breite));
		}

		public void WriteString(int Breite)
		{
			WriteString(Breite, false);
		}

		/// <summary> The last field of a line is not filled up with blanks </summary>
		public void WriteString(int Breite, bool Last)
		{
			WriteString(Convert.ToString(NextValue()), Breite, Last);
		}

		/// <summary> A text of several lines, each line a field of the width </summary>
		public void WriteString(int Zeilen, int Breite)
		{
			string[] Text = Convert.ToString(NextValue()).Replace("\r", "").Split('\n');
			for(int Zeile = 0; Zeile < Zeilen; Zeile++)
				Append(Zeile < Text.Length ? Text[Zeile] : "", Breite, false);
		}

		public void WriteString(string Value, int Breite, bool Last)
		{
			if(Last)
				Append(Value.TrimEnd(), Math.Min(Breite, Value.TrimEnd().Length), false);
			else
				Append(Value, Breite, false);
		}

		public void WriteInteger(int Breite)
		{
			object Value = NextValue();
			WriteInteger(Value == DBNull.Value ? 0 : Convert.ToInt64(Value), Breite);
		}

		public void WriteInteger(long Value, int Breite)
		{
			Append(Value.ToString(CultureInfo.InvariantCulture), Breite, true);
		}

		public void WriteBool()
		{
			object Value = NextValue();
			Append(Value != DBNull.Value && Convert.ToBoolean(Value) ? "J" : "N", 1, false);
		}

		public void WriteDate()
		{
			object Value = NextValue();
			Append(Value == DBNull.Value ? "" : ((DateTime)Value).ToString("dd.MM.yyyy"), 10, false);
		}

		public void WriteDouble(int Breite, int Nachkommastellen)
		{
			object Value = NextValue();
			double d = Value == DBNull.Value ? 0 : Convert.ToDouble(Value);
			Append(d.ToString("F" + Nachkommastellen, CultureInfo.InvariantCulture), Breite, true);
		}

		/// <summary> A contact reference; the query gives the contact's number </summary>
		public void WriteKontakt()
		{
			WriteInteger(8);
		}

		/// <summary>
		/// A constant reference: the number of the constant the column's ID names, or 0 where
		/// there is none of this kind
		/// </summary>
		public void WriteKonst(KonstanteKennung Kennung)
		{
			object Value = NextValue();
			KonstanteItemView Konstante = Value == DBNull.Value ? KonstanteItemView.Leer : _FirmenDaten.Konstanten.Alle[(Guid)Value];
			WriteInteger(Konstante.Kennung == Kennung ? Konstante.Nummer : 0, 4);
		}

		public void WriteLn()
		{
			_Writer.WriteLine(_Line.ToString());
		}
	}
}
