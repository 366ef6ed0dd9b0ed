using System;
using System.Collections;
using System.Windows.Forms;
using DAL.Common;
using DAL.Firmendaten;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The offer lists printout (Angebote.Listendruck): the offers of a range of offer numbers,
	/// customer numbers and offer dates, as a total list and as a list with daily sums.
	/// </summary>
	public class AngebotsListenControl : KopfzeilenListenControlBase
	{
		private readonly CheckBox CheckBoxAngebotslisteGesamt;
		private readonly CheckBox CheckBoxAngebotslisteMitTagessummen;

		public AngebotsListenControl(FirmenDaten fd) : base(fd, "Angebotslisten", "Angebotsnummer", Kopfzeilenart.Angebot)
		{
			CheckBoxAngebotslisteGesamt = Liste("Angebotsliste gesamt");
			CheckBoxAngebotslisteGesamt.Checked = true;
			CheckBoxAngebotslisteMitTagessummen = Liste("Angebotsliste mit Tagessummen");
		}

		protected override ArrayList Reports(int VonNummer, int BisNummer, int VonKontaktnummer, int BisKontaktnummer, DateTime VonDatum, DateTime BisDatum)
		{
			ArrayList eReports = new ArrayList();
			if(CheckBoxAngebotslisteGesamt.Checked) eReports.Add
				(new DAL.Auftrag.Reports.AngebotslisteGesamt(_FirmenDaten, VonNummer, BisNummer, VonKontaktnummer, BisKontaktnummer, VonDatum, BisDatum));
			if(CheckBoxAngebotslisteMitTagessummen.Checked) eReports.Add
				(new DAL.Auftrag.Reports.AngebotslisteGesamtTagessummen(_FirmenDaten, VonNummer, BisNummer, VonKontaktnummer, BisKontaktnummer, VonDatum, BisDatum));
			return eReports;
		}
	}
}
