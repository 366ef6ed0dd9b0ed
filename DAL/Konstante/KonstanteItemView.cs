using System;
using System.Data;
using DAL.Common;

namespace DAL.Konstante
{
	/// <summary>
	/// A constant: a numbered, named value of one kind (currency, status, goods group, …).
	/// </summary>
	public class KonstanteItemView : DALItemView
	{
		public readonly KonstanteKennung Kennung;
		public readonly int Nummer;
		public readonly string Bezeichnung;
		public readonly string Wert;

		/// <summary> No constant </summary>
		public static readonly KonstanteItemView Leer = new KonstanteItemView();

		private KonstanteItemView() : base(Guid.Empty)
		{
			Bezeichnung = "";
			Wert = "";
		}

		public KonstanteItemView(DataRow drKonstante) : base(drKonstante)
		{
			Kennung = (KonstanteKennung)(int)drKonstante["Kennung"];
			Nummer = (int)drKonstante["Nummer"];
			Bezeichnung = (string)drKonstante["Bezeichnung"];
			Wert = (string)drKonstante["Wert"];
		}

		/// <summary>
		/// For constants whose Wert is a table "Schlüssel=Wert;Schlüssel=Wert": the entry for
		/// Schlüssel, or "0" if there is none.
		/// </summary>
		internal string Eintrag(string Schlüssel)
		{
			foreach(string Paar in Wert.Split(';'))
			{
				string[] Teile = Paar.Split('=');
				if(Teile.Length == 2 && Teile[0].Trim() == Schlüssel)
					return Teile[1].Trim();
			}
			return "0";
		}

		public override string ToString()
		{
			return Bezeichnung;
		}
	}
}
