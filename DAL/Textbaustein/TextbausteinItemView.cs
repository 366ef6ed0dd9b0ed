using System;
using System.Data;
using DAL.Common;

namespace DAL.Textbaustein
{
	/// <summary>
	/// A text block as lists and references show it.
	/// </summary>
	public class TextbausteinItemView : DALItemView
	{
		public readonly string Kennung;

		/// <summary> No text block </summary>
		public static readonly TextbausteinItemView KeinText = new TextbausteinItemView(Guid.Empty, "");

		private TextbausteinItemView(Guid ID, string Kennung) : base(ID)
		{
			this.Kennung = Kennung;
		}

		public TextbausteinItemView(DataRow drTextbaustein) : this((Guid)drTextbaustein["ID"], (string)drTextbaustein["Kennung"])
		{
		}

		public TextbausteinItemView(TextbausteinItem Textbaustein) : this(Textbaustein.ID, Textbaustein.Kennung)
		{
		}
	}
}
