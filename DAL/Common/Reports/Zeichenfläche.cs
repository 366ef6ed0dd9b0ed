using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DAL.Common.Reports
{
	/// <summary>
	/// The page a report draws on, in millimetres. It converts to the page's own unit, 1/100
	/// inch, itself rather than setting Graphics.PageUnit: Mono's System.Drawing places and
	/// measures text in page units other than the default wrongly. On a printer page Mono also
	/// draws text 100/72 too large and too far out (it takes 1/100 inch for points), so text is
	/// drawn there with font and rectangle scaled by 72/100; it measures text correctly.
	/// </summary>
	public class Zeichenfläche
	{
		private const float ProMillimeter = 100f / 25.4f;
		public readonly Graphics Graphics;
		private readonly float Textkorrektur = 1;
		private readonly Hashtable Schriften = new Hashtable();

		public Zeichenfläche(Graphics Graphics, bool Drucker)
		{
			this.Graphics = Graphics;
			if(Drucker && Type.GetType("Mono.Runtime") != null)
				Textkorrektur = 0.72f;
		}

		private static RectangleF Seite(RectangleF r)
		{
			return new RectangleF(r.X * ProMillimeter, r.Y * ProMillimeter, r.Width * ProMillimeter, r.Height * ProMillimeter);
		}

		private static SizeF Millimeter(SizeF s)
		{
			return new SizeF(s.Width / ProMillimeter, s.Height / ProMillimeter);
		}

		public SizeF MeasureString(string Text, Font font)
		{
			return Millimeter(Graphics.MeasureString(Text, font));
		}

		public SizeF MeasureString(string Text, Font font, SizeF Fläche)
		{
			return Millimeter(Graphics.MeasureString(Text, font, new SizeF(Fläche.Width * ProMillimeter, Fläche.Height * ProMillimeter)));
		}

		public SizeF MeasureString(string Text, Font font, int Breite)
		{
			return Millimeter(Graphics.MeasureString(Text, font, (int)(Breite * ProMillimeter)));
		}

		public SizeF MeasureString(string Text, Font font, int Breite, StringFormat sf)
		{
			return Millimeter(Graphics.MeasureString(Text, font, (int)(Breite * ProMillimeter), sf));
		}

		/// <summary>
		/// Draws without clipping: the reports fit their texts to the rectangles themselves, and
		/// Mono leaves out a line that it finds not to fit wholly at the printer's resolution.
		/// </summary>
		public void DrawString(string Text, Font font, Brush brush, RectangleF Rechteck, StringFormat sf)
		{
			Text_zeichnen(Text, font, brush, Seite(Rechteck), sf);
		}

		/// <summary> Draws text centred on a point (in millimetres), turned by Winkel degrees; sf should centre it </summary>
		public void DrawString(string Text, Font font, Brush brush, PointF Mitte, float Winkel, StringFormat sf)
		{
			GraphicsState Zustand = Graphics.Save();
			Graphics.TranslateTransform(Mitte.X * ProMillimeter, Mitte.Y * ProMillimeter);
			Graphics.RotateTransform(Winkel);
			SizeF Größe = Graphics.MeasureString(Text, font);
			Text_zeichnen(Text, font, brush, new RectangleF(-Größe.Width * 0.6f, -Größe.Height / 2, Größe.Width * 1.2f, Größe.Height), sf);
			Graphics.Restore(Zustand);
		}

		private void Text_zeichnen(string Text, Font font, Brush brush, RectangleF r, StringFormat sf)
		{
			StringFormat f = (StringFormat)sf.Clone();
			f.FormatFlags |= StringFormatFlags.NoClip;
			if(Textkorrektur != 1)
			{
				if(!Schriften.ContainsKey(font))
					Schriften[font] = new Font(font.FontFamily, font.Size * Textkorrektur, font.Style);
				font = (Font)Schriften[font];
				r = new RectangleF(r.X * Textkorrektur, r.Y * Textkorrektur, r.Width * Textkorrektur, r.Height * Textkorrektur);
			}
			Graphics.DrawString(Text, font, brush, r, f);
		}

		public void DrawLine(Pen pen, float x1, float y1, float x2, float y2)
		{
			using(Pen p = new Pen(pen.Color, pen.Width * ProMillimeter))
				Graphics.DrawLine(p, x1 * ProMillimeter, y1 * ProMillimeter, x2 * ProMillimeter, y2 * ProMillimeter);
		}

		public void DrawImage(Image Bild, RectangleF Ziel, RectangleF Quelle, GraphicsUnit Einheit)
		{
			Graphics.DrawImage(Bild, Seite(Ziel), Quelle, Einheit);
		}
	}
}
