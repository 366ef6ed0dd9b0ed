using System;
using DAL.Firmendaten;

namespace DAL.ImportExport.Forms
{
	/// <summary>
	/// The data export screen (Daten.Export): writes each checked item type of the company to its
	/// file in the folder (DAL.ImportExport.Export).
	/// </summary>
	public class ExportControl : ImportExportControlBase
	{
		public ExportControl(FirmenDaten fd) : base(fd, "Export", "Exportieren", (ImportExportItemTyp[])Enum.GetValues(typeof(ImportExportItemTyp)))
		{
		}

		protected override ImportExport NeuerVorgang(string Ordner)
		{
			return new Export(Ordner, _FirmenDaten);
		}

		protected override void Ausführen(ImportExport Vorgang, ImportExportItemTyp ItemTyp)
		{
			((Export)Vorgang).ExportItems(ItemTyp);
		}
	}
}
