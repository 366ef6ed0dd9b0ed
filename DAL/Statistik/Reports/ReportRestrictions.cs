using System;

namespace DAL.Statistik.Reports
{
	/// <summary>
	/// What a statistics report covers: the period, the ranges of customer, sales rep, industry,
	/// customer group and sales area numbers (inclusive), and how it condenses its lines.
	/// </summary>
	public class ReportRestrictions
	{
		public DateTime DatumVon, DatumBis;
		public bool KdNrVerdichten, WarengruppeVerdichten, Kopfblatt, Rohaufschlag;
		public int KundeVon, KundeBis, VertreterVon, VertreterBis, BrancheVon, BrancheBis;
		public int KundengruppeVon, KundengruppeBis, VerkaufsgebietVon, VerkaufsgebietBis;
	}
}
