using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Einkaufskondition.Forms
{
	/// <summary>
	/// The screen of the Einkaufskonditionen (Stammdaten.Einkaufskonditionen): the tiers per article, by GültigAb and AbMenge.
	/// </summary>
	public class EinkaufskonditionControl : KonditionenControlBase
	{
		private static readonly string[] Wertspalten = { "Einkaufspreis", "Rabatt" };

		public EinkaufskonditionControl(FirmenDaten fd) : base(fd, "Einkaufskonditionen", "$EINKAUFSKONDITIONEN$", Wertspalten)
		{
		}
	}
}
