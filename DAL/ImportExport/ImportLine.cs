using System;
using System.Globalization;
using DAL.Konstante;

namespace DAL.ImportExport
{
	/// <summary>
	/// One line of an export file, read back field by field: each Read call takes the next field
	/// of the width ExportLine wrote it with. Texts lose the blanks they were filled up with,
	/// blank numbers are 0, J is true, a blank date is DBNull. A line may end early where its last
	/// text was not filled up; the missing fields are blank.
	/// </summary>
	public class ImportLine
	{
		private readonly string _Line;
		private readonly DAL.Firmendaten.FirmenDaten _FirmenDaten;
		private int _Position = 0;

		public ImportLine(string Line, DAL.Firmendaten.FirmenDaten fd)
		{
			_Line = Line;
			_FirmenDaten = fd;
		}

		/// <summary> The next field as written, blanks and all </summary>
		private string Next(int Breite)
		{
			string Text = _Position >= _Line.Length ? "" : _Line.Substring(_Position, Math.Min(Breite, _Line.Length - _Position));
			_Position += Breite;
			return Text;
		}

		public string ReadString(int Breite)
		{
			return Next(Breite).TrimEnd();
		}

		/// <summary>
		/// The text of the field, or the present value where that is longer than the field and
		/// begins with the text: the export cut it, and the import keeps it whole
		/// </summary>
		public string ReadString(int Breite, object Vorhanden)
		{
			string Text = ReadString(Breite);
			string Wert = Convert.ToString(Vorhanden);
			return Wert.Length > Breite && Wert.Substring(0, Breite).TrimEnd() == Text ? Wert : Text;
		}

		/// <summary> A text of several lines, each line a field of the width </summary>
		public string ReadString(int Zeilen, int Breite)
		{
			string Text = "";
			for(int Zeile = 0; Zeile < Zeilen; Zeile++)
				Text += (Zeile == 0 ? "" : "\n") + ReadString(Breite);
			return Text.TrimEnd('\n');
		}

		public int ReadInteger(int Breite)
		{
			string Text = Next(Breite).Trim();
			return Text == "" ? 0 : Int32.Parse(Text, CultureInfo.InvariantCulture);
		}

		/// <summary> A number with a decimal point; the places are those ExportLine wrote </summary>
		public double ReadDouble(int Breite, int Nachkommastellen)
		{
			string Text = Next(Breite).Trim();
			return Text == "" ? 0 : Double.Parse(Text, CultureInfo.InvariantCulture);
		}

		public bool ReadBool()
		{
			return Next(1) == "J";
		}

		/// <summary> The date, or DBNull where the field is blank </summary>
		public object ReadDate()
		{
			string Text = Next(10).Trim();
			return Text == "" ? (object)DBNull.Value : DateTime.ParseExact(Text, "dd.MM.yyyy", CultureInfo.InvariantCulture);
		}

		/// <summary> A contact reference: the contact's number </summary>
		public int ReadKontakt()
		{
			return ReadInteger(8);
		}

		/// <summary>
		/// A constant reference: the company's constant of the kind with the number written, or
		/// KonstanteItemView.Leer for 0 or a number the company does not have
		/// </summary>
		public KonstanteItemView ReadKonst(KonstanteKennung Kennung)
		{
			int Nummer = ReadInteger(4);
			return Nummer == 0 ? KonstanteItemView.Leer : _FirmenDaten.Konstanten.Konstante(Kennung, Nummer);
		}
	}
}
