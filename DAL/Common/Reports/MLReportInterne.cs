/*
 * Subclass of MLReport that changes how the report header, footer, page number and column header
 * are drawn. DrawReportHeader prints the page label, title, company and list description, then
 * closes with DrawPageHeader, so the column captions follow straight after the report head. The
 * one- and two-argument DrawPageHeader overloads here never print a page number; they draw only a
 * rule, the column captions and another rule.
 */
using System;

using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;

namespace DAL.Common.Reports
{
	public class MLReportInterne : MLReport
	{
		protected MLReportInterne(Drucker Drucker):base(Drucker){}
		#region private Methoden

		/// <summary>
		/// druckt den Standardlistenkopf für alle Listen in all ihren verschiedenen Seiten
		/// </summary>
		protected override float DrawReportHeader(float Y)
		{
			// Shows only the current page, without the total that the base header prints; it is
			// drawn only when PageCount is above 1.
			string SeiteText="Seite: "+PageNumber;
			SizeF sftext=g.MeasureString(SeiteText,StandardFont);
			RectangleF rect=new RectangleF(Margins.Left-DeviceMargins.leftMargin,Y-DeviceMargins.topMargin,Margins.Width,Y+sftext.Height);
			if(Draw && PageCount>1)g.DrawString(SeiteText,StandardFont,StandardBrush,rect,sfRight);
			Y+=sftext.Height;
			Y=DrawTextLine(ProgID+" "+Überschrift,ÜberschriftFont,Y);
			SizeF Listensize=g.MeasureString(ListenbeschreibungText,StandardFont);
			SizeF Firmasize=g.MeasureString("Firma: ",StandardFont);
			Y+=4;
			DrawTextLine("Firma: ",StandardFont,Y);
			// The company name is indented by the width of "Firma: " alone, and the description
			// lines below by the width of ListenbeschreibungText, so the two may start at
			// different X positions.
			Y=DrawTextLine(Firmenbezeichnung,StandardFontBold,Margins.Left+Firmasize.Width,Y);
			if(Listenbeschreibung!="")
			{
				Y+=2;
				DrawTextLine(ListenbeschreibungText,StandardFont,Y);
				string[] lines=Listenbeschreibung.Split("\n".ToCharArray());
				for(int i=0;i<lines.Length;i++)
					Y=DrawTextLine(lines[i],StandardFont,Margins.Left+Listensize.Width,Y);
			}
			Y+=4;
			Y=DrawPageHeader(Y);
			return Y;
		}

		protected override bool DrawReportFooter(float Y)
		{
			SizeF sftext=g.MeasureString(Lizenznehmer,StandardFont,Margins.Size);
			// Returns true without drawing when the footer text would reach below the bottom
			// margin.
			if((Y+sftext.Height)>Margins.Bottom)return true;
			else
			{
				RectangleF rect=new RectangleF(Margins.Left-DeviceMargins.leftMargin,Margins.Bottom-sftext.Height-DeviceMargins.topMargin,
					Margins.Width,sftext.Height);
				string footer="Dieses Programm wurde unrechtsmäßig erworben!";
				if(Lizenznehmer!=null && Lizenznehmer!="")footer=Lizenznehmer;
				if(Draw)g.DrawString(footer,StandardFont,StandardBrush,rect,sfRight);
				return false;
			}
		}

		protected override float DrawPageNumber(float Y)
		{
			string PageNumberText="Seite "+PageNumber+"/"+PageCount;
			SizeF sftext=g.MeasureString(PageNumberText,StandardFont);
			RectangleF rect=new RectangleF(Margins.Left-DeviceMargins.leftMargin,Y-DeviceMargins.topMargin,Margins.Width,Y+sftext.Height);
			if(Draw)g.DrawString(PageNumberText,StandardFont,StandardBrush,rect,sfRight);
			Y+=g.MeasureString("X",StandardFont).Height;
			return Y;
		}

		protected override float DrawPageHeader(float Y){return DrawPageHeader(Y,StandardFontBold);}
		/// <summary>
		/// The overloads taking a bool are not overridden here, so calls to them still run the base
		/// version, which can print a page number.
		/// </summary>
		protected override float DrawPageHeader(float Y,Font Font)
		{
			Y=DrawHorizontalLine(Y);
			Y=DrawItemsLine(Spalten,Font,Y);
			Y=DrawHorizontalLine(Y);
			return Y;
		}
		#endregion
	}
}
