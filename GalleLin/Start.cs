using System;
using System.Configuration;
using System.Windows.Forms;
using DAL.Common.Reports;
using DAL.Masterdaten;

namespace GalleLin
{
	/// <summary>
	/// The start of the program: the database of the setting "GalleLin", the user named on the
	/// command line or else the one logged in, and the main window.
	/// </summary>
	public class Start
	{
		[STAThread]
		public static void Main(string[] args)
		{
			DBAL.Database Database = new DBAL.Database(ConfigurationManager.ConnectionStrings["GalleLin"].ConnectionString);
			MasterDaten MasterDaten = new MasterDaten(Database);
			string Benutzername = args.Length > 0 ? args[0] : Environment.UserName;
			BenutzerItemView Benutzer = MasterDaten.Benutzer(Benutzername);
			if(Benutzer == null)
			{
				MessageBox.Show("Der Benutzer " + Benutzername + " ist nicht angelegt.", "GalleLin", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			MLReport.ProgID = "GalleLin:";
			Application.Run(new MainWindow(Database, MasterDaten, Benutzer));
		}
	}
}
