using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Verkaufskondition.Forms
{
	/// <summary>
	/// The screen of the Verkaufskonditionen (Stammdaten.Verkaufskonditionen): the tiers per article, by GültigAb and AbMenge.
	/// </summary>
	public class VerkaufskonditionControl : KonditionenControlBase
	{
		private static readonly string[] Wertspalten = { "Verkaufspreis", "Rabatt" };

		public VerkaufskonditionControl(FirmenDaten fd) : base(fd, "Verkaufskonditionen", "$VERKAUFSKONDITIONEN$", Wertspalten)
		{
		}
	}
}
