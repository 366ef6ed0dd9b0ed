using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace DAL.Common.Forms
{
	/// <summary>
	/// A screen of the program. Its commands (AddMenuItem) form its context menu, which the main
	/// window shows in its menu as well; a screen can take over the commands of the screen it is
	/// part of (MergeMenu).
	/// </summary>
	public class ControlBase : UserControl
	{
		private string _HeaderText = "";
		private readonly ArrayList _MenuItems = new ArrayList();
		private ControlBase _Hauptmenü = null;

		/// <summary> The title the main window shows for the screen </summary>
		[Category("Appearance")]
		public string HeaderText
		{
			get { return _HeaderText; }
			set { _HeaderText = value; }
		}

		/// <summary> Whether the screen prints (ControlPrint) </summary>
		public bool Printable
		{
			get { return this is ControlPrint; }
		}

		/// <summary> The screen's commands, with those of the screen whose menu it took over </summary>
		public ArrayList MenuItems
		{
			get
			{
				ArrayList Einträge = new ArrayList();
				if(_Hauptmenü != null)
					Einträge.AddRange(_Hauptmenü.MenuItems);
				Einträge.AddRange(_MenuItems);
				return Einträge;
			}
		}

		public void AddMenuItem(string Text, EventHandler Handler, Shortcut Taste)
		{
			_MenuItems.Add(new MenuItem(Text, Handler, Taste));
			ContextMenu = new SortedContextMenu(this).CreateContextMenu();
		}

		/// <summary> Takes over the commands of the screen Owner </summary>
		public void MergeMenu(ControlBase Owner)
		{
			_Hauptmenü = Owner;
			ContextMenu = new SortedContextMenu(this).CreateContextMenu();
		}

		/// <summary> Reads the lists the screen shows; called when it is shown </summary>
		public virtual void InitViewLists()
		{
		}

		/// <summary> Binds the screen's fields to the record it edits </summary>
		public virtual bool BindToData()
		{
			return true;
		}

		/// <summary> Shows the record again </summary>
		public virtual void UpdateView()
		{
		}
	}
}
