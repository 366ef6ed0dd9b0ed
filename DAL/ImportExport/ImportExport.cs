using System;
using System.Collections;
using System.Data;

namespace DAL.ImportExport
{
	public delegate void ImportExportItemCountEventHandler(ImportExportItemTyp ItemTyp, int Anzahl);
	public delegate void ImportExportStatusEventHandler(ImportExportItemTyp ItemTyp, bool Ok);

	/// <summary>
	/// The base of the export and the import: one file per item type in a folder, the ranges of
	/// contact and article numbers to take, and events that report the number of items of a type
	/// and each item done.
	/// </summary>
	public abstract class ImportExport
	{
		/// <summary> Per item type the embedded SQL resource that reads its rows </summary>
		public static readonly Hashtable ResourceNames = new Hashtable();

		/// <summary> Per item type the file it is written to or read from </summary>
		public readonly Hashtable Paths = new Hashtable();
		public readonly DAL.Firmendaten.FirmenDaten FirmenDaten;

		public int KontaktVon = 0;
		public int KontaktBis = Int32.MaxValue;
		public int ArtikelVon = 0;
		public int ArtikelBis = Int32.MaxValue;

		public event ImportExportItemCountEventHandler ImportExportItemCount;
		public event ImportExportStatusEventHandler ImportExportStatus;

		static ImportExport()
		{
			foreach(ImportExportItemTyp ItemTyp in Enum.GetValues(typeof(ImportExportItemTyp)))
				ResourceNames[ItemTyp] = "ML_Soft.Export." + ItemTyp + ".sql";
		}

		protected ImportExport(String Path, DAL.Firmendaten.FirmenDaten fd)
		{
			FirmenDaten = fd;
			foreach(ImportExportItemTyp ItemTyp in Enum.GetValues(typeof(ImportExportItemTyp)))
				Paths[ItemTyp] = System.IO.Path.Combine(Path, ItemTyp + ".txt");
		}

		protected IDbConnection ImportExportServerConnection
		{
			get { return FirmenDaten.Database.ServerConnection; }
		}

		protected void FireImportExportItemCount(ImportExportItemTyp ItemTyp, int Anzahl)
		{
			if(ImportExportItemCount != null)
				ImportExportItemCount(ItemTyp, Anzahl);
		}

		protected void FireImportExportStatus(ImportExportItemTyp ItemTyp, bool Ok)
		{
			if(ImportExportStatus != null)
				ImportExportStatus(ItemTyp, Ok);
		}
	}
}
