using System;
using System.Collections;
using DAL.Common.Forms;

namespace ApplicationBase
{
	/// <summary>
	/// The screens of one company, by key, and the one that is shown.
	/// </summary>
	public class ApplicationControls
	{
		private readonly Hashtable _Controls = new Hashtable();

		public object CurrentActiveControlKey = null;
		public ControlBase CurrentActiveControl = null;

		public ControlBase this[object Key]
		{
			get { return (ControlBase)_Controls[Key]; }
			set { _Controls[Key] = value; }
		}

		public ICollection AllControls
		{
			get { return _Controls.Values; }
		}
	}
}
