using System;
using DAL.Auftrag.Reports;
using DAL.Firmendaten;
using Xunit;

namespace GalleLin.Tests
{
	public class BerichtTests
	{
		private readonly FirmenDaten fd = Testdatenbank.Firma();

		[Fact]
		public void Auftragsliste()
		{
			new AuftragTests().NeuerAuftrag(10);
			AuftragslisteGesamt l = new AuftragslisteGesamt(fd, 0, 999999, 0, 999999, 0, 99999, DateTime.Today.AddDays(-1), DateTime.Today, false);
			string t = Drucker.Drucken(l, 1);
			Console.WriteLine(t);
			Assert.Contains("Auftragsliste", t);
		}
	}
}
