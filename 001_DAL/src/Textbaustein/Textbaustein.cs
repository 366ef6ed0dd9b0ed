using System;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Konstante;
using DAL.Stammdaten;

namespace DAL.Textbaustein
{
	/// <summary>
	/// Content of a text block record
	/// </summary>
	public class TextbausteinItem : DALItemRow
	{
		private static readonly string[] KonstanteSpalten = { "Mengeneinheit", "Warengruppe", "Umsatzsteuerschlüssel", "Erlöskonto" };

		/// <summary> Loads a text block read from the database and resolves its constants </summary>
		public TextbausteinItem(DataRow drTextbaustein, Konstanten Konstanten) : base(drTextbaustein)
		{
			foreach(string Spalte in KonstanteSpalten)
				this[Spalte] = Konstanten.Alle[(Guid)this[Spalte]];
			AcceptChanges();
		}

		public string Kennung { get { return (string)this["Kennung"]; } }
		public string Text { get { return (string)this["Text"]; } }
		public KonstanteItemView Mengeneinheit { get { return (KonstanteItemView)this["Mengeneinheit"]; } }
		public KonstanteItemView Warengruppe { get { return (KonstanteItemView)this["Warengruppe"]; } }
		public KonstanteItemView Umsatzsteuerschlüssel { get { return (KonstanteItemView)this["Umsatzsteuerschlüssel"]; } }
		public KonstanteItemView Erlöskonto { get { return (KonstanteItemView)this["Erlöskonto"]; } }
	}

	/// <summary>
	/// A text block: a text with the unit, goods group, VAT key and revenue account a position
	/// made from it takes.
	/// </summary>
	public class Textbaustein : DALItem
	{
		private readonly FirmenStammdaten FirmenStammdaten;

		public Textbaustein(FirmenStammdaten FirmenStammdaten)
			: base(new DALItemDataAdapter(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen.ReplaceTablenames("$TEXTBAUSTEINE$")))
		{
			this.FirmenStammdaten = FirmenStammdaten;
		}

		/// <summary> Reads the text block with this ID; the object stays Empty if there is none </summary>
		public void Refresh(Guid ID)
		{
			DataRow dr = Load(ID);
			if(dr != null)
				Attach(new TextbausteinItem(dr, FirmenStammdaten.Konstanten));
		}

		public static explicit operator TextbausteinItem(Textbaustein obj)
		{
			return (TextbausteinItem)obj._DALItem;
		}
	}
}
