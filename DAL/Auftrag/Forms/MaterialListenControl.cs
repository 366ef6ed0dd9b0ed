using System;
using System.Collections;
using System.Windows.Forms;
using DAL.Common;
using DAL.Firmendaten;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The material slip lists printout (Materialerfassung.Listendruck): the material slips of a
	/// range of slip numbers, customer numbers and dates, as a total list.
	/// </summary>
	public class MaterialListenControl : KopfzeilenListenControlBase
	{
		private readonly CheckBox CheckBoxMaterialscheinlisteGesamt;

		public MaterialListenControl(FirmenDaten fd) : base(fd, "Materiallisten", "Materialscheinnummer", Kopfzeilenart.Materialschein)
		{
			CheckBoxMaterialscheinlisteGesamt = Liste("Materialscheinliste gesamt");
			CheckBoxMaterialscheinlisteGesamt.Checked = true;
		}

		protected override ArrayList Reports(int VonNummer, int BisNummer, int VonKontaktnummer, int BisKontaktnummer, DateTime VonDatum, DateTime BisDatum)
		{
			ArrayList eReports = new ArrayList();
			if(CheckBoxMaterialscheinlisteGesamt.Checked) eReports.Add
				(new DAL.Auftrag.Reports.MaterialscheinlisteGesamt(_FirmenDaten, VonNummer, BisNummer, VonKontaktnummer, BisKontaktnummer, VonDatum, BisDatum));
			return eReports;
		}
	}
}
