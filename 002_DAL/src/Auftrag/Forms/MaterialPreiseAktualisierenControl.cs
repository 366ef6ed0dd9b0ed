using System;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The material slip price update screen (Materialerfassung.PreiseAktualisieren); it comes with a later issue.
	/// </summary>
	public class MaterialPreiseAktualisierenControl : ControlBaseFirmenDaten
	{
		public MaterialPreiseAktualisierenControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Materialpreise aktualisieren";
		}
	}
}
