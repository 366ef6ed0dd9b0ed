using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using DAL.Common.Forms;

namespace GalleLin.Tests
{
	/// <summary>
	/// Drives a screen as a user would: its commands through its menu entries, its boxes by
	/// typing and Enter, and closes the dialogs it opens, noting their titles.
	/// </summary>
	internal static class Bildschirm
	{
		public static object Feld(object o, string Name)
		{
			for(Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if(f != null)
					return f.GetValue(o);
			}
			throw new ArgumentException(Name);
		}

		/// <summary> Clicks the screen's menu entry of this text </summary>
		public static void Menü(ControlBase Screen, string Text)
		{
			foreach(MenuItem m in Screen.MenuItems)
				if(m.Text == Text)
				{
					m.PerformClick();
					return;
				}
			throw new ArgumentException(Text);
		}

		/// <summary> Types the text into the box and presses Enter </summary>
		public static void Eingabe(TextBox Box, string Text)
		{
			Box.Text = Text;
			typeof(Control).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Box, new object[] { Keys.Enter });
		}

		/// <summary> Runs the action and closes each dialog it opens, with the answer if one is given; returns their titles </summary>
		public static ArrayList MitDialogen(MethodInvoker Aktion, DialogResult Antwort = DialogResult.None)
		{
			ArrayList Titel = new ArrayList();
			Timer t = new Timer();
			t.Interval = 300;
			t.Tick += delegate
			{
				foreach(Form f in new ArrayList(Application.OpenForms))
					if(f.Modal)
					{
						Titel.Add(f.Text);
						if(Antwort == DialogResult.None)
							f.Close();
						else
							f.DialogResult = Antwort;
					}
			};
			t.Start();
			try { Aktion(); }
			finally { t.Stop(); }
			return Titel;
		}
	}
}
