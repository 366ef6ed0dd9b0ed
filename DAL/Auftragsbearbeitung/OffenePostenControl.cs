/*
 * Books payments against one customer's open items. Choosing a customer fires KontaktChanged,
 * which reloads the customer list and that customer's open items. Saving books the typed amount
 * with the chosen date on the selected item. It then reloads, so the item shows its new state.
 */
using System;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Kontakt.Forms;
using DAL.Rechnungsjournal;
using DAL.Rechnungsjournal.Forms;

namespace DAL.Auftragsbearbeitung
{
	/// <summary>
	/// The open items screen (Aufträge.OffenePosten): the open items of the customer chosen; a
	/// payment on the item picked is booked with its amount and date.
	/// </summary>
	public class OffenePostenControl : ControlBaseFirmenDaten
	{
		private readonly TextBoxKontakt TextBoxKunde = new TextBoxKontakt();
		private readonly TextBox TextBoxBetrag = new TextBox();
		private readonly DateTimePicker DateTimePickerDatum = new DateTimePicker();
		private readonly OffenePostenItemListView Liste = new OffenePostenItemListView();

		public OffenePostenControl(FirmenDaten fd) : base(fd)
		{
			HeaderText = "Offene Posten";
			Size = new System.Drawing.Size(1016, 416);
			// Names and Felder pair by index: one label and one field per row, 26 pixels apart.
			string[] Namen = { "Kunde", "Zahlung", "Datum" };
			Control[] Felder = { TextBoxKunde, TextBoxBetrag, DateTimePickerDatum };
			for(int i = 0; i < Namen.Length; i++)
			{
				Label l = new Label();
				l.Text = Namen[i];
				l.Location = new System.Drawing.Point(8, 11 + 26 * i);
				Felder[i].Location = new System.Drawing.Point(110, 8 + 26 * i);
				Felder[i].Width = 160;
				Controls.Add(l);
				Controls.Add(Felder[i]);
			}
			TextBoxBetrag.TextAlign = HorizontalAlignment.Right;
			DateTimePickerDatum.Format = DateTimePickerFormat.Short;
			TextBoxKunde.KontaktChanged += new EventHandler(TextBoxKunde_KontaktChanged);
			Liste.Location = new System.Drawing.Point(8, 92);
			Liste.Size = new System.Drawing.Size(1000, 316);
			Liste.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			Controls.Add(Liste);

			AddMenuItem("Speichern", new EventHandler(Speichern_Click), Shortcut.CtrlS);
		}

		public override void InitViewLists()
		{
			TextBoxKunde.KontaktViewList = _FirmenDaten.KundenViewList;
			// With no customer chosen, the list is set to null instead of loading every customer's
			// items.
			Liste.OffenePostenViewList = TextBoxKunde.KontaktView == null ? null : _FirmenDaten.OffenePostenViewList(false, TextBoxKunde.KontaktView);
		}

		private void TextBoxKunde_KontaktChanged(object sender, EventArgs e)
		{
			InitViewLists();
		}

		/// <summary> Books the amount typed as a payment on the open item picked </summary>
		private void Speichern_Click(object sender, EventArgs e)
		{
			OffenePostenItemView op = Liste.SelectedOffenePostenItem;
			if(op == null)
			{
				MessageBox.Show("Bitte zuerst einen offenen Posten wählen.", HeaderText);
				return;
			}
			double Betrag;
			// The amount is parsed in the current culture after trimming. Zero and text that is
			// not a number are refused; negative amounts pass.
			if(!double.TryParse(TextBoxBetrag.Text.Trim(), out Betrag) || Betrag == 0)
			{
				MessageBox.Show("Bitte den gezahlten Betrag als Zahl eingeben.", HeaderText);
				return;
			}
			// The payment is booked on the item object taken from the list, with the picker's full
			// value as its date.
			OffenerPosten.ZahlungBuchen(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, op, Betrag, DateTimePickerDatum.Value);
			// Only the amount is cleared, so the same date serves the next payment.
			TextBoxBetrag.Text = "";
			InitViewLists();
		}
	}
}
