using System;
using System.Globalization;

namespace DAL.Konstante
{
	/// <summary>
	/// A currency as its constant's Wert gives it: "Code Kurs", where Kurs is the value of one
	/// unit in the standard currency (e.g. "USD 0.92"; the standard currency itself has Kurs 1).
	/// </summary>
	public class WährungsView
	{
		private readonly string _Code;
		private readonly double _Kurs;

		public WährungsView(KonstanteItemView Währung) : this(Währung.Wert)
		{
		}

		public WährungsView(string Währungskurs)
		{
			string[] Teile = Währungskurs.Trim().Split(' ');
			_Code = Teile[0];
			_Kurs = Teile.Length > 1 ? double.Parse(Teile[Teile.Length - 1], CultureInfo.InvariantCulture) : 1;
		}

		/// <summary> The currency's code, as documents show it </summary>
		public string Hauptwährung
		{
			get { return _Code; }
		}

		/// <summary> Converts an amount of this currency into the standard currency named Zielwährung </summary>
		public double Umrechnen(double Betrag, string Zielwährung)
		{
			if(Zielwährung == _Code)
				return Betrag;
			return Betrag * _Kurs;
		}
	}
}
