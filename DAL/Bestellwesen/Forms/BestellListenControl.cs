using System;
using System.Collections;
using System.Windows.Forms;
using DAL.Auftrag.Forms;
using DAL.Common;
using DAL.Firmendaten;

namespace DAL.Bestellwesen.Forms
{
	/// <summary>
	/// The purchase order lists printout (Bestellwesen.Listendruck): the purchase orders of a
	/// range of order numbers, supplier numbers and order dates, as a total list.
	/// </summary>
	public class BestellListenControl : KopfzeilenListenControlBase
	{
		private readonly CheckBox CheckBoxBestelllisteGesamt;

		public BestellListenControl(FirmenDaten fd) : base(fd, "Bestelllisten", "Bestellnummer", Kopfzeilenart.Bestellung)
		{
			CheckBoxBestelllisteGesamt = Liste("Bestellliste gesamt");
			CheckBoxBestelllisteGesamt.Checked = true;
		}

		protected override ArrayList Reports(int VonNummer, int BisNummer, int VonKontaktnummer, int BisKontaktnummer, DateTime VonDatum, DateTime BisDatum)
		{
			ArrayList eReports = new ArrayList();
			if(CheckBoxBestelllisteGesamt.Checked) eReports.Add
				(new DAL.Auftrag.Reports.BestelllisteGesamt(_FirmenDaten, VonNummer, BisNummer, VonKontaktnummer, BisKontaktnummer, VonDatum, BisDatum));
			return eReports;
		}
	}
}
