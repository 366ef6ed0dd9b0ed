/*
 * Reads one activity row into read-only fields when it is built, and its properties only return
 * those stored values. The contact number and both matchcodes may be NULL in the row; they become
 * 0 and "" so the list never shows a null.
 */
using System;
using System.Data;
using DAL.Common;

namespace DAL.Aktivität
{
	/// <summary>
	/// An activity as the list shows it: its date, the contact's number and matchcode, the
	/// matchcode of the user who entered it, and its text.
	/// </summary>
	public class AktivitätItemView : DALItemView
	{
		private readonly DateTime _Datum;
		private readonly Guid _KontaktID;
		private readonly int _Kontaktnummer;
		private readonly string _KontaktMatchcode;
		private readonly Guid _BenutzerID;
		private readonly string _BenutzerMatchcode;
		private readonly string _Text;

		public AktivitätItemView(DataRow drAktivität) : base(drAktivität)
		{
			_Datum = (DateTime)drAktivität["Datum"];
			_KontaktID = (Guid)drAktivität["KontaktID"];
			// Only these three columns are checked for DBNull; Datum, KontaktID, BenutzerID and
			// Text are cast directly, so a NULL in any of them throws InvalidCastException here.
			_Kontaktnummer = drAktivität["Kontaktnummer"] == DBNull.Value ? 0 : (int)drAktivität["Kontaktnummer"];
			_KontaktMatchcode = drAktivität["KontaktMatchcode"] == DBNull.Value ? "" : (string)drAktivität["KontaktMatchcode"];
			_BenutzerID = (Guid)drAktivität["BenutzerID"];
			_BenutzerMatchcode = drAktivität["BenutzerMatchcode"] == DBNull.Value ? "" : (string)drAktivität["BenutzerMatchcode"];
			_Text = (string)drAktivität["Text"];
		}

		public DateTime Datum { get { return _Datum; } }
		public Guid KontaktID { get { return _KontaktID; } }
		public int Kontaktnummer { get { return _Kontaktnummer; } }
		public string KontaktMatchcode { get { return _KontaktMatchcode; } }
		public Guid BenutzerID { get { return _BenutzerID; } }
		public string BenutzerMatchcode { get { return _BenutzerMatchcode; } }
		public string Text { get { return _Text; } }

		public override string ToString()
		{
			// Gives the short date in the current culture and the contact matchcode, for example
			// "03.05.2021 MEIER"; a missing matchcode leaves a trailing space.
			return _Datum.ToShortDateString() + " " + _KontaktMatchcode;
		}
	}
}
