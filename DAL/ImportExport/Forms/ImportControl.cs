using System;
using DAL.Firmendaten;

namespace DAL.ImportExport.Forms
{
	/// <summary>
	/// The data import screen (Daten.Import): reads the files of the checked item types in the
	/// folder, as the export writes them, into the company (DAL.ImportExport.Import). It offers
	/// the types the import takes, in the order they are to be read.
	/// </summary>
	public class ImportControl : ImportExportControlBase
	{
		public ImportControl(FirmenDaten fd) : base(fd, "Import", "Importieren", Import.ItemTypen)
		{
		}

		protected override ImportExport NeuerVorgang(string Ordner)
		{
			return new Import(Ordner, _FirmenDaten);
		}

		protected override void Ausführen(ImportExport Vorgang, ImportExportItemTyp ItemTyp)
		{
			((Import)Vorgang).ImportItems(ItemTyp);
		}
	}
}
