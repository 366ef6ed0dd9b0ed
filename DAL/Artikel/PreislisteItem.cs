using System;
using System.Data;

namespace DAL.Artikel
{
	/// <summary>
	/// The sales price of an article in the price list that is valid now
	/// </summary>
	public class PreislisteItem
	{
		public readonly double Verkaufspreis;

		public PreislisteItem(DataRow drPreisliste)
		{
			Verkaufspreis = (double)drPreisliste["Verkaufspreis"];
		}
	}
}
