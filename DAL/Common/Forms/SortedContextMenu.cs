using System;
using System.Collections;
using System.Windows.Forms;

namespace DAL.Common.Forms
{
	/// <summary>
	/// Collects menu entries, those of a screen first, and makes a context menu of them sorted
	/// by their text.
	/// </summary>
	public class SortedContextMenu
	{
		private readonly ArrayList Einträge = new ArrayList();

		/// <summary> Starts with the entries of the screen Parent, if it is one </summary>
		public SortedContextMenu(Control Parent)
		{
			ControlBase cb = Parent as ControlBase;
			if(cb != null)
				Einträge.AddRange(cb.MenuItems);
		}

		public void AddMenuItem(MenuItem Eintrag)
		{
			Einträge.Add(Eintrag);
		}

		public void AddMenuItem(string Text, EventHandler Handler, Shortcut Taste)
		{
			Einträge.Add(new MenuItem(Text, Handler, Taste));
		}

		public ContextMenu CreateContextMenu()
		{
			SortedList Sortiert = new SortedList();
			foreach(MenuItem m in Einträge)
				Sortiert[m.Text + "\u0001" + Sortiert.Count] = m.CloneMenu();
			ContextMenu cm = new ContextMenu();
			foreach(MenuItem m in Sortiert.Values)
				cm.MenuItems.Add(m);
			return cm;
		}
	}
}
