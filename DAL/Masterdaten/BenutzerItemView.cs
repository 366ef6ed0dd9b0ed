/*
 * Wraps one user row and reads only its Benutzername, which ToString returns so list and combo box
 * controls show the name.
 */
using System;
using System.Data;
using DAL.Common;

namespace DAL.Masterdaten
{
	/// <summary>
	/// A user of the program.
	/// </summary>
	public class BenutzerItemView : DALItemView
	{
		public readonly string Benutzername;

		public BenutzerItemView(DataRow drBenutzer) : base(drBenutzer)
		{
			Benutzername = (string)drBenutzer["Benutzername"];
		}

		public override string ToString()
		{
			return Benutzername;
		}
	}
}
