using System;
using System.Drawing;

namespace DAL.Common.Reports
{
	/// <summary>
	/// A column of a report: its header text, its width in millimetres, whether Scale gives it a
	/// share of the free width, whether its text may wrap, and its alignment.
	/// </summary>
	public class Spalte
	{
		private readonly string _Text;
		public float Width;
		public readonly bool Scaleable;
		public readonly bool MultiLine;
		public readonly StringFormat StringFormat;

		public Spalte(string Text, float Width, bool Scaleable, StringFormat StringFormat) : this(Text, Width, Scaleable, false, StringFormat)
		{
		}

		public Spalte(string Text, float Width, bool Scaleable, bool MultiLine, StringFormat StringFormat)
		{
			_Text = Text;
			this.Width = Width;
			this.Scaleable = Scaleable;
			this.MultiLine = MultiLine;
			this.StringFormat = StringFormat;
		}

		/// <summary> The header text, so that the columns themselves can be drawn as the header row </summary>
		public override string ToString()
		{
			return _Text;
		}
	}

	/// <summary>
	/// A price column: its cell sits at the bottom of the row unless AlignTop is set.
	/// </summary>
	public class PreisSpalte : Spalte
	{
		public readonly bool AlignTop;

		public PreisSpalte(string Text, float Width, bool Scaleable, StringFormat StringFormat, bool AlignTop) : base(Text, Width, Scaleable, StringFormat)
		{
			this.AlignTop = AlignTop;
		}
	}
}
