/*
 * Lists the open items overdue on a chosen date and prints dunning letters for them. Changing the
 * date refills the list through InitViewLists. Print and PrintPreview compute the overdue items
 * again at the moment they are called rather than taking the rows shown. Only printing raises the
 * reminder count of those items, after which the list is refreshed. The preview changes nothing.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Rechnungsjournal;
using DAL.Rechnungsjournal.Forms;
using DAL.Rechnungsjournal.Reports;

namespace DAL.Auftragsbearbeitung
{
	/// <summary>
	/// The dunning letter printout (Aufträge.Mahnungsdruck): reminders for the open items that
	/// are overdue on the date chosen; printing raises their reminder count.
	/// </summary>
	public class MahnungDruckControl : ControlBaseFirmenDaten, ControlPrint
	{
		private readonly DateTimePicker DateTimePickerStichtag = new DateTimePicker();
		private readonly OffenePostenItemListView Liste = new OffenePostenItemListView();

		public MahnungDruckControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Mahnungsdruck";
			Size = new System.Drawing.Size(1016, 416);
			Label l = new Label();
			l.Text = "Überfällig am";
			l.Location = new System.Drawing.Point(8, 11);
			DateTimePickerStichtag.Location = new System.Drawing.Point(110, 8);
			DateTimePickerStichtag.Width = 160;
			DateTimePickerStichtag.Format = DateTimePickerFormat.Short;
			// The date starts at today, so the list at opening shows what is overdue now.
			DateTimePickerStichtag.Value = DateTime.Today;
			DateTimePickerStichtag.ValueChanged += new EventHandler(DateTimePickerStichtag_ValueChanged);
			Controls.Add(l);
			Controls.Add(DateTimePickerStichtag);
			Liste.Location = new System.Drawing.Point(8, 40);
			Liste.Size = new System.Drawing.Size(1000, 368);
			Liste.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			Controls.Add(Liste);

			AddMenuItem("Drucken", new EventHandler(Print), Shortcut.F8);
			AddMenuItem("Vorschau", new EventHandler(PrintPreview), Shortcut.F9);
		}

		public override void InitViewLists()
		{
			Liste.OffenePostenViewArrayList = Überfällige();
		}

		private void DateTimePickerStichtag_ValueChanged(object sender, EventArgs e)
		{
			InitViewLists();
		}

		/// <summary> The open items of every customer that fall due before the date chosen </summary>
		private ArrayList Überfällige()
		{
			ArrayList Posten = new ArrayList();
			// Items of every address are loaded, and only those due strictly before the chosen day
			// are kept. With the 10th chosen, an item due on the 9th is overdue and one due on the
			// 10th is not.
			foreach(OffenePostenItemView op in _FirmenDaten.OffenePostenViewList(false, KontaktItemView.AlleAdressen))
				if(op.Fällig < DateTimePickerStichtag.Value.Date)
					Posten.Add(op);
			return Posten;
		}

		/// <summary> The reminders of the overdue items; null, with a message, when none is overdue </summary>
		private Mahnung Mahnungen(ArrayList Posten)
		{
			if(Posten.Count == 0)
			{
				MessageBox.Show("Am " + DateTimePickerStichtag.Value.ToShortDateString() + " ist kein offener Posten überfällig.", HeaderText);
				return null;
			}
			// Only the date part is passed, so the picker's time of day plays no role.
			return new Mahnung(_FirmenDaten, Posten, DateTimePickerStichtag.Value.Date);
		}

		public void Print(object sender, EventArgs e)
		{
			ArrayList Posten = Überfällige();
			Mahnung m = Mahnungen(Posten);
			if(m == null)
				return;
			m.PrintToPrinter(1);
			// The counts are raised for exactly the list that was printed, and only after
			// PrintToPrinter returns. If printing throws, no count changes.
			OffenerPosten.MahnzahlErhöhen(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, Posten);
			// The list is read again so the raised counts show.
			InitViewLists();
		}

		public void PrintPreview(object sender, EventArgs e)
		{
			Mahnung m = Mahnungen(Überfällige());
			if(m != null)
				MLReportPreview.Show(m);
		}
	}
}
