using System;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// The order creation from material notes (Materialerfassung.Auftragserstellung): one order per
	/// listed note, with the positions of the same article, text and price in one; the note is
	/// deleted once its order is made.
	/// </summary>
	public class MaterialscheinAuftragserstellungControl : AuftragserstellungControl
	{
		public MaterialscheinAuftragserstellungControl(FirmenDaten fd) : base(fd)
		{
			InitializeComponent();
			CompressPositions = true;
			DeleteSourceKopfzeile = true;
		}

		public override void InitViewLists()
		{
			if(this.DesignMode)
				return;

			// Kopfzeilen has to be filled before base.InitViewLists hands it to the text boxes.
			Kopfzeilen = _FirmenDaten.KopfzeileViewList(Kopfzeilenart.Materialschein);
			base.InitViewLists();
		}

		private void InitializeComponent()
		{
			this.HeaderText = "Auftragserstellung aus Materialscheinen";
			this.LabelVonAuftragsnummer.Text = "Von Materialscheinnummer";
			this.label1.Text = "Einzelauswahl von Materialscheinen (Hinzufügen mit Eingabe der Nummer oder F-10 Taste)";
		}

		/// <summary> Creates the orders, then empties the list and reads the notes left: those turned into orders are gone </summary>
		public override void Create(object sender, System.EventArgs e)
		{
			base.Create(sender, e);
			ListViewAngebote.KopfzeileViewArrayList = null;
			InitViewLists();
		}

		protected override Kopfzeile GetKopfzeile(KopfzeileItemView kziv)
		{
			MaterialerfassungKopfzeile mk = new MaterialerfassungKopfzeile(_FirmenDaten);
			mk.Refresh(kziv, _FirmenDaten.Konstanten);
			return mk;
		}
	}
}
