/*
 * Provides a text box for picking a contact from a KontaktViewList by typing a value of its
 * SearchColumn, plus a class that keeps two such boxes in step. Typed text is resolved on Enter or
 * on focus loss. A unique match becomes KontaktView. An unknown number may be reported as a new
 * number. Any other unmatched or ambiguous text opens KontaktSelectDialog, which the F10 "Suchen"
 * item also opens. Changes are reported through KontaktChanged with KontaktChangedEventArgs. The
 * KontaktView setter rewrites Text and the tooltip, and DefaultValue stands in while no contact is
 * set.
 */
using System;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Stammdaten;

namespace DAL.Kontakt.Forms
{
	public class JoinedKontaktTextBoxes
	{
    TextBoxKontakt _First, _Second;
    public Label _KundenInfoLabel;
    public JoinedKontaktTextBoxes(TextBoxKontakt First, TextBoxKontakt Second) : this(First, Second, null) { }
    public JoinedKontaktTextBoxes(TextBoxKontakt First, TextBoxKontakt Second, System.Windows.Forms.Label KundenInfoLabel)
    {
			_KundenInfoLabel = KundenInfoLabel;
      _First = First;
      _Second = Second;
      // Both boxes share one handler, and the sender tells which box has to be updated.
      _First.KontaktChanged += new EventHandler(KontaktChangedHandler);
      _Second.KontaktChanged += new EventHandler(KontaktChangedHandler);
    }
		public KontaktItemView KontaktView
		{
			set
			{
				// When a label is attached, value must not be null because ToString is called on
				// it.
				_First.KontaktView = value;
				_Second.KontaktView = value;
				if(_KundenInfoLabel != null)
					_KundenInfoLabel.Text = value.ToString();
			}
			// Returns the first box's view, which falls back to that box's DefaultValue.
			get { return _First.KontaktView; }
		}
    public KontaktItemView DefaultValue
		{
			set
			{
				_First.DefaultValue = value;
				_Second.DefaultValue = value;
				if(_KundenInfoLabel != null && KontaktView != null)
					_KundenInfoLabel.Text = KontaktView.ToString();
			}
			get { return _First.DefaultValue; }
		}
		public KontaktViewList KontaktViewList
		{
			set
			{
				_First.KontaktViewList = value;
				_Second.KontaktViewList = value;
			}
			get { return _First.KontaktViewList; }
		}
    public event EventHandler KontaktChanged;
		public void KontaktChangedHandler(object sender, EventArgs e)
		{
			// The cast expects KontaktChangedEventArgs, which is what TextBoxKontakt raises.
			// Setting the other box's KontaktView raises no event, so the two boxes do not trigger
			// each other endlessly.
			KontaktChangedEventArgs ex = (KontaktChangedEventArgs) e;
			if(sender == _First)
				_Second.KontaktView = ex.KontaktView;
				else
				_First.KontaktView = ex.KontaktView;
			if(KontaktChanged != null) KontaktChanged.Invoke(this, e);
      if(_KundenInfoLabel != null && ex.KontaktView != null)
             _KundenInfoLabel.Text = ex.KontaktView.ToString();
		}
    public bool Enabled
    {
      set
      {
        _First.Enabled = value;
        _Second.Enabled = value;
      }
      get { return _First.Enabled; }
    }
	}

	public class TextBoxKontakt : TextBox
	{
		public MenuItem MenuItemSearch = null;
		private ToolTip KontaktToolTip = new ToolTip();
		/// <summary>
		/// When true, Escape does nothing, and focus loss and Enter do not select by search text;
		/// only the number column still looks up existing numbers.
		/// </summary>
		public bool AllowChange = false;
		/// <summary>
		/// Lets an unknown number be reported as KontaktChangedEventArgs with that number instead
		/// of opening the selection dialog.
		/// </summary>
		public bool AllowNewKontaktnummer = false;
		private KontaktItemView _DefaultValue = null;
		private KontaktItemView _KontaktView = null;
		private KontaktViewListSortColumns _SearchColumn = KontaktViewListSortColumns.Nummer;
		/// <summary>
		/// True while the selection dialog is open, so the focus loss it causes does not start
		/// another lookup.
		/// </summary>
		private bool bDialog = false;
		/// <summary>
		/// Set by Enter so the focus loss that follows does not resolve the text a second time; it
		/// is reset on focus gain.
		/// </summary>
		private bool bProcessDialogKey = false;
		public KontaktViewList KontaktViewList = null;
		public TextBoxKontakt()
		{
			KontaktToolTip.AutoPopDelay = 5000;
			KontaktToolTip.InitialDelay = 500;
			KontaktToolTip.ReshowDelay = 500;
			KontaktToolTip.ShowAlways = true; 
            MenuItemSearch = new MenuItem("Suchen", new EventHandler(SearchContact_Click), Shortcut.F10);

			// Going through the properties applies the empty text, the tooltip and the Nummer
			// settings: right alignment and at most 6 characters.
			KontaktView = null;
			SearchColumn = KontaktViewListSortColumns.Nummer;
         }
		/// <summary>
		/// Selects which field the text is matched against and adjusts alignment, casing and length
		/// limit; Matchcode forces upper case.
		/// </summary>
		public KontaktViewListSortColumns SearchColumn
		{
			get { return _SearchColumn; }
			set
			{
				_SearchColumn = value;
				switch(_SearchColumn)
				{
					case KontaktViewListSortColumns.Nummer:
						TextAlign = HorizontalAlignment.Right;
						CharacterCasing = CharacterCasing.Normal;
						MaxLength = 6;
						break; 
					case KontaktViewListSortColumns.Matchcode:
						TextAlign = HorizontalAlignment.Left;
						CharacterCasing = CharacterCasing.Upper;
						MaxLength = 45;
						break; 
					case KontaktViewListSortColumns.KontaktGruppe:
						TextAlign = HorizontalAlignment.Left;
						CharacterCasing = CharacterCasing.Normal;
						MaxLength = 20;
						break; 
					case KontaktViewListSortColumns.PLZ:
						TextAlign = HorizontalAlignment.Right;
						CharacterCasing = CharacterCasing.Normal;
						MaxLength = 8;
						break; 
					case KontaktViewListSortColumns.Ort:
						TextAlign = HorizontalAlignment.Left;
						CharacterCasing = CharacterCasing.Normal;
						MaxLength = 35;
						break; 
					case KontaktViewListSortColumns.PersonVorname:
						TextAlign = HorizontalAlignment.Left;
						CharacterCasing = CharacterCasing.Normal;
						MaxLength = 35;
						break; 
					case KontaktViewListSortColumns.PersonZuname:
						TextAlign = HorizontalAlignment.Left;
						CharacterCasing = CharacterCasing.Normal;
						MaxLength = 35;
						break; 
				}
      }
		}
		public event EventHandler KontaktChanged;
		private void SelectKontaktIfUnique()
		{
			// Empty text or "0" selects the default and raises the event only if the default is
			// not already selected. Without a default the normal lookup runs.
			if(Text.Length == 0 || Text == "0")
				if(DefaultValue != null)
				{
					if(KontaktView == DefaultValue) return;
					KontaktView = DefaultValue;
					FireKontaktChanged(new KontaktChangedEventArgs(KontaktView));
					return;
				}
			// The text still shows the current contact's value, so nothing was typed and no event
			// is raised.
			if(GetTextValue() == Text) return;
			int index = 0;
			// Non-numeric text in the number column searches for -1 instead.
			if(_SearchColumn == KontaktViewListSortColumns.Nummer)
			{
				try
				{
					int i = int.Parse(Text);
					index = KontaktViewList.IndexOf(_SearchColumn, i);
				}
				catch { index = KontaktViewList.IndexOf(_SearchColumn, -1); }
			}
			else index = KontaktViewList.IndexOf(_SearchColumn, Text);
			KontaktItemView ItemView = null;
			if(index != -1)
				ItemView = (KontaktItemView) KontaktViewList[index];
			// The parsed number, or 0 if the text is not numeric, is reported in place of a
			// contact.
			if(index == -1 && _SearchColumn == KontaktViewListSortColumns.Nummer && AllowNewKontaktnummer)
			{
				int KontaktNr = 0;
				try
				{
					KontaktNr = int.Parse(Text);
				}
				catch (Exception){}
				FireKontaktChanged(new KontaktChangedEventArgs(KontaktNr));
			}
			else
			{
				// If the same contact is already selected, the event is not raised again.
				if(KontaktView != null && ItemView != null && ItemView.ID == KontaktView.ID) return;
				if(ItemView == null) SearchContact_Click(this, null);
				else
					if(KontaktViewList.IsUnique(_SearchColumn, Text))
				{
					KontaktView = ItemView;
					FireKontaktChanged(new KontaktChangedEventArgs(KontaktView));
				}
				else SearchContact_Click(this, null);
			}
		}
		/// <summary>
		/// The context menu is rebuilt on each focus gain from the parent, with the search item
		/// added.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			bProcessDialogKey = false;
			SortedContextMenu SortedCM = new SortedContextMenu(Parent);
			SortedCM.AddMenuItem(MenuItemSearch);
			ContextMenu = SortedCM.CreateContextMenu();

			base.OnGotFocus(e);
		}
		protected override void OnLostFocus(EventArgs e)
		{
			// These early returns also skip base.OnLostFocus.
			if(bProcessDialogKey) return;
			if(bDialog) return;
			base.OnLostFocus(e);
			if(KontaktViewList == null) return;
			if(AllowChange && _SearchColumn != KontaktViewListSortColumns.Nummer) return;
			if(AllowChange && _SearchColumn == KontaktViewListSortColumns.Nummer)
			{
				// If the typed number already exists, CancelCurrentEdit discards the pending edit
				// on every bound source. The text is then selected so it can be typed again.
				int index = KontaktViewList.IndexOf(KontaktViewListSortColumns.Nummer, Text);
				if(index != -1)
				{
					foreach(Binding b in DataBindings)
						b.BindingManagerBase.CancelCurrentEdit();
				}
				SelectAll();
			}
			else
				SelectKontaktIfUnique();
		}
		/// <summary>
		/// In the number column, letters, punctuation such as '-' and separators are blocked.
		/// Digits, control keys and symbols such as '+' still pass.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress (e);
			if(_SearchColumn != KontaktViewListSortColumns.Nummer) return;
			if(Char.IsLetter(e.KeyChar) || Char.IsPunctuation(e.KeyChar) || Char.IsSeparator(e.KeyChar))
				e.Handled = true;
			else
				e.Handled = false;
		}
		/// <summary>
		/// Returns the current contact's value in the search column, or "" without a contact.
		/// SelectKontaktIfUnique compares this with Text to detect typing.
		/// </summary>
		private string GetTextValue()
		{
			if(_KontaktView == null) return "";
			switch(_SearchColumn)
			{
				case KontaktViewListSortColumns.Nummer :
					return _KontaktView.Nummer.ToString();
				case KontaktViewListSortColumns.Matchcode :
					return _KontaktView.MatchCode;
				case KontaktViewListSortColumns.KontaktGruppe :
					return _KontaktView.Gruppe;
				case KontaktViewListSortColumns.Ort :
					return _KontaktView.Ort;
				case KontaktViewListSortColumns.PLZ :
					return _KontaktView.PLZ;
				case KontaktViewListSortColumns.PersonVorname :
					return _KontaktView.Vorname;
				case KontaktViewListSortColumns.PersonZuname :
					return _KontaktView.Zuname;
			}
			return "";
		}
		/// <summary>
		/// The getter falls back to DefaultValue. The setter raises no event, so callers fire
		/// KontaktChanged themselves.
		/// </summary>
		public KontaktItemView KontaktView
		{
			get 
			{
				if(_KontaktView != null)
					return _KontaktView;
				return _DefaultValue;
			}
			set
			{
				_KontaktView = value;
				Text = GetTextValue();
				// Tooltip für TextBox
				string TipText = "";
				if(_KontaktView != null)
				{
					// Builds a tooltip such as "Nr. 12 (Gelöscht)", followed by a new line and the
					// contact text. Without a contact the tooltip is empty.
					TipText = "Nr. " + _KontaktView.Nummer.ToString();
					if(_KontaktView.Gelöscht)
						TipText += " (Gelöscht)";
					TipText += "\n";
					TipText += _KontaktView.ToString();
				}
				KontaktToolTip.SetToolTip(this, TipText);
			}
		}
		public KontaktItemView DefaultValue
		{
			set
			{
				// The default is displayed only while no contact has been chosen.
				_DefaultValue = value;
				if(_KontaktView == null)
					KontaktView = _DefaultValue;
			}
			get { return _DefaultValue; }
		}
		private void SearchContact_Click(object sender, EventArgs e)
		{
			if(KontaktViewList == null) return;
			// Changes the sort column of the shared list, which the dialog then shows.
			KontaktViewList.SortColumn = _SearchColumn;
			KontaktSelectDialog ksd = new KontaktSelectDialog();
			ksd.KontaktViewList = KontaktViewList;
			if(_SearchColumn == KontaktViewListSortColumns.Nummer)
			{
				int i = 0;
				try
				{
					i = int.Parse(Text);
				}
				catch (Exception){}
				// Non-numeric text preselects by the number 0.
				ksd.SelectedRow = KontaktViewList.IndexOf(_SearchColumn, i, false);
			}
			else
				ksd.SelectedRow = KontaktViewList.IndexOf(_SearchColumn, Text, false);
			try
			{
				// The finally block clears the flag even if ShowDialog throws. Cancelling leaves
				// the selection unchanged.
				bDialog = true;
				if(ksd.ShowDialog() != DialogResult.OK)
				{
					ksd.Dispose();
					return;
				}
			}
			finally { bDialog = false; }
			KontaktView = ksd.SelectedKontaktView;
			if(KontaktChanged != null && ksd.SelectedKontaktView != null)
				KontaktChanged.Invoke(this, new KontaktChangedEventArgs(ksd.SelectedKontaktView));
			ksd.Dispose();
		}
		private void FireKontaktChanged(KontaktChangedEventArgs e)
		{
			if(KontaktChanged != null) KontaktChanged.Invoke(this, e);
		}
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// After resetting, Escape still continues to the base processing below.
			if(keyData == Keys.Escape && !AllowChange && (DefaultValue != null || KontaktViewList != null && KontaktViewList.Count > 0))
			{
				// Escape goes back to the default or, without one, to the first list entry, if any.
				KontaktView = DefaultValue != null ? DefaultValue : (KontaktItemView) KontaktViewList[0];
				FireKontaktChanged(new KontaktChangedEventArgs(KontaktView));
			}
			if(keyData != Keys.Enter)
				return base.ProcessDialogKey (keyData);
			else
			{
				// Only the number column handles Enter here; other columns resolve their text on
				// focus loss.
				if(_SearchColumn != KontaktViewListSortColumns.Nummer)
					return base.ProcessDialogKey (keyData);
				int i = 0;
				try
				{
					i = int.Parse(Text);
				}
				catch {}
				// For example, "abc" parses to 0, so the text is cleared and the next step selects
				// the default.
				if(_SearchColumn == KontaktViewListSortColumns.Nummer &&
				   DefaultValue != null && i == 0)
					Text = "";
				// Set before any call that may move focus, so OnLostFocus skips its own lookup.
				bProcessDialogKey = true;
				if(Text.Length == 0 && DefaultValue != null)
				{
					KontaktView = DefaultValue;
					FireKontaktChanged(new KontaktChangedEventArgs(KontaktView));
					return base.ProcessDialogKey (keyData);
				}
				if(!AllowChange)
				{
					SelectKontaktIfUnique();
					return base.ProcessDialogKey (keyData);
				}
				// Under AllowChange, an existing number selects that contact. An unknown number is
				// reported as a number, or 0 for non-numeric text, or opens the dialog.
				if(_SearchColumn == KontaktViewListSortColumns.Nummer)
				{
					int index = KontaktViewList.IndexOf(KontaktViewListSortColumns.Nummer, Text);
					if(index != -1)
					{
						KontaktView = (KontaktItemView) KontaktViewList[index];
						FireKontaktChanged(new KontaktChangedEventArgs(KontaktView));
					}
					else if(AllowNewKontaktnummer)
						FireKontaktChanged(new KontaktChangedEventArgs(i));
					else
						SearchContact_Click(this, null);
				}
				return base.ProcessDialogKey (keyData);
			}
		}
	}
}
