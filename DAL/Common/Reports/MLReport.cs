using System;

using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;

namespace DAL.Common.Reports
{
	/// <summary>
	/// Base for printed list reports. A subclass overrides Print(int) to lay out one page and
	/// returns true while more pages follow.
	/// </summary>
	public class MLReport : PrintDocument
	{

		/// <summary>
		/// When true, PrintToPrinter returns at once and nothing is sent to the printer.
		/// </summary>
		public static bool NoPrinting = false;
		public static string ProgID = "XXX:";
		public static string Firmenbezeichnung = "Firma: XXX";
		public static string Lizenznehmer = "";
		public static bool Lizensiert = false;

		public bool Kopie=false;
		protected string Wasserzeichen="MUSTER";

		protected static Brush StandardBrush = new SolidBrush(Color.Black);
		protected static Font ÜberschriftFont = new Font("Times New Roman",14,FontStyle.Bold);
		protected static Font SmallFont=new Font("Times New Roman",8);
		protected static Font SmallFontBold=new Font("Times New Roman",8,FontStyle.Bold);
		protected static Font StandardFont=new Font("Times New Roman",10);
		protected static Font StandardFontBig=new Font("Times New Roman",12);
		protected static Font StandardFontBold=new Font("Times New Roman",10,FontStyle.Bold);
		protected static Font WasserzeichenFont=new Font("Times New Roman",100,FontStyle.Bold);
		protected static Brush WasserzeichenBrush=new SolidBrush(Color.LightGray);
		protected static Pen LinePen=new Pen(StandardBrush,0.3f);
		private static StringFormat WasserzeichenStringFormat=new StringFormat();

		public string Überschrift="Überschrift";
		protected string ListenbeschreibungText="Sortiert nach: ";
		protected string Listenbeschreibung="";
		public string Werbetext="";
		protected static StringFormat sfRight=new StringFormat();
		protected static StringFormat sfCenter=new StringFormat();
		protected static StringFormat sfLeft=new StringFormat();
		protected static StringFormat sfLeftTrim=new StringFormat();
		protected Zeichenfläche g=null;
		protected int PageCount{get{return pagecount;}}
		protected int PageNumber{get{return pagenumber;}}
		RectangleF margins=new RectangleF();
		protected RectangleF Margins{get{return margins;}}
		private int pagenumber=0;
		private int pagecount=0;
		private bool bInit=false;
		protected MarginInfo DeviceMargins;
		protected int iIndex=0;
		protected bool Draw=true;
		protected Spalte[] Spalten=null;
		private object[] Items=null;

		static MLReport()
		{
			sfRight.Alignment=StringAlignment.Far;
			sfRight.LineAlignment=StringAlignment.Near;
			sfCenter.Alignment=StringAlignment.Center;
			sfCenter.LineAlignment=StringAlignment.Near;
			sfLeft.Alignment=StringAlignment.Near;
			sfLeft.LineAlignment=StringAlignment.Near;
			WasserzeichenStringFormat.Alignment=StringAlignment.Center;
			WasserzeichenStringFormat.FormatFlags=StringFormatFlags.NoClip;
		}
		
		protected MLReport(Drucker Drucker)
		{
			DefaultPageSettings=StorablePageSettings.GetDefaultSettings(Firmenbezeichnung,Drucker);
			PrinterSettings=DefaultPageSettings.PrinterSettings;
			// A licensed installation clears the watermark text, so the watermark is only set for
			// unlicensed use.
			if(Lizensiert)Wasserzeichen="";
		}

		protected virtual void InitReport()
		{
		}

		protected void Scale(){Scale(Spalten);}
		/// <summary>
		/// Columns that are not scaleable keep their width, and the width left over in the margins
		/// is split evenly among the scaleable ones. For example, a width of 700 with fixed columns
		/// of 100 and 200 leaves 200 each for two scaleable columns. If no column is scaleable, the
		/// widths stay unchanged.
		/// </summary>
		protected void Scale(Spalte[] Spalten)
		{
			if(Spalten==null)return;
			float TotalWidth=0;
			int ScaleableColumns=0;
			for(int i=0;i<Spalten.Length;i++)
				if(!Spalten[i].Scaleable)TotalWidth+=Spalten[i].Width;
				else ScaleableColumns++;
			if(ScaleableColumns==0)return;
			float colwidth=(margins.Width-TotalWidth)/ScaleableColumns;
			for(int i=0;i<Spalten.Length;i++)
				if(Spalten[i].Scaleable)Spalten[i].Width=colwidth;
		}

		/// <summary>
		/// This is a dry run with Draw off, so the page count is known before any page is drawn.
		/// The count ends at the first page number for which Print returns false. For example, true
		/// for pages 1 and 2 and false for page 3 gives 3. Draw and pagenumber are restored
		/// afterwards.
		/// </summary>
		private void CalculatePageCount(Graphics g)
		{
			Draw=false;
			pagenumber=1;
			while(Print(pagenumber)) pagenumber++;
			pagecount=pagenumber;
			pagenumber=1;
			Draw=true;
		}

		protected virtual bool Print(int Pagenumber){return false;}

		/// <summary>
		/// Counters are reset on every print job, but InitReport runs only once per instance. A
		/// second Print() for the copies therefore reuses the state that was already initialised.
		/// </summary>
		protected override void OnBeginPrint(PrintEventArgs e) 
		{    
			this.DocumentName = Überschrift;

			pagenumber= 0; 
			pagecount=0; 
			if(!bInit)InitReport();
			bInit=true;
			base.OnBeginPrint(e); 
		}

		/// <summary>
		/// Lays out one page in millimetres within the page margins; the printer's unprintable
		/// margins go into DeviceMargins. On the first page of a job the columns are scaled and
		/// the page count is worked out in a dry run. An unlicensed copy carries the watermark,
		/// a copy after the first carries KOPIE.
		/// </summary>
		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			bool Vorschau=PrintController!=null && PrintController.IsPreview;
			g=new Zeichenfläche(e.Graphics,!Vorschau);
			margins=new RectangleF(e.MarginBounds.Left*0.254f,e.MarginBounds.Top*0.254f,e.MarginBounds.Width*0.254f,e.MarginBounds.Height*0.254f);
			DeviceMargins.leftMargin=Vorschau?0:e.PageSettings.HardMarginX*0.254f;
			DeviceMargins.topMargin=Vorschau?0:e.PageSettings.HardMarginY*0.254f;
			if(pagecount==0)
			{
				Scale();
				Items=null;
				CalculatePageCount(e.Graphics);
				Items=null;
			}
			else pagenumber++;
			string Stempel=(Wasserzeichen+(Kopie?"\nKOPIE":"")).Trim();
			if(Stempel!="")
				g.DrawString(Stempel,WasserzeichenFont,WasserzeichenBrush,new PointF(e.PageBounds.Width*0.127f-DeviceMargins.leftMargin,e.PageBounds.Height*0.127f-DeviceMargins.topMargin),-50,WasserzeichenStringFormat);
			e.HasMorePages=Print(pagenumber);
		}

		/// <summary>
		/// Report head for the first page. The page text shows only when there is more than one
		/// page. The value column starts after the wider of the two labels, so company and sort
		/// lines stay aligned.
		/// </summary>
		protected virtual float DrawReportHeader(float Y)
		{
			string SeiteText="Seite 1/"+PageCount;
			SizeF sftext=g.MeasureString(SeiteText,StandardFont);
			// Positions are kept relative to the margins, and the device margins are subtracted
			// only when drawing.
			RectangleF rect=new RectangleF(margins.Left-DeviceMargins.leftMargin,Y-DeviceMargins.topMargin,margins.Width,Y+sftext.Height);
			if(Draw && PageCount>1)g.DrawString(SeiteText,StandardFont,StandardBrush,rect,sfRight);
			Y+=sftext.Height;
			string x=ProgID+" "+Überschrift;
			x=x.Trim();
			Y=DrawTextLine(x,ÜberschriftFont,Y);
			SizeF Listensize=g.MeasureString(ListenbeschreibungText,StandardFont);
			SizeF Firmasize=g.MeasureString("Firma: ",StandardFont);
			float x1=Math.Max(Listensize.Width,Firmasize.Width);
			Y+=4;
			DrawTextLine("Firma: ",StandardFont,Y);
			Y=DrawTextLine(Firmenbezeichnung,StandardFontBold,margins.Left+x1,Y);
			if(Listenbeschreibung!="")
			{
				DrawTextLine(ListenbeschreibungText,StandardFont,Y);
				// Each line of the sort description is printed indented under the first, at the
				// same value column.
				string[] lines=Listenbeschreibung.Split("\n".ToCharArray());
				for(int i=0;i<lines.Length;i++)
					Y=DrawTextLine(lines[i],StandardFont,margins.Left+x1,Y);
			}
			Y+=4;
			return Y;
		}

		/// <summary>
		/// Returns true when the footer no longer fits below Y, which tells the caller a new page
		/// is needed. Otherwise the footer is drawn right-aligned at the bottom margin. The height
		/// is measured from Lizenznehmer, not from the text that is finally printed.
		/// </summary>
		protected virtual bool DrawReportFooter(float Y)
		{
			SizeF sftext=g.MeasureString(Lizenznehmer,StandardFont,margins.Size);
			if((Y+sftext.Height)>margins.Bottom)return true;
			else
			{
				RectangleF rect=new RectangleF(margins.Left-DeviceMargins.leftMargin,margins.Bottom-sftext.Height-DeviceMargins.topMargin,margins.Width,sftext.Height);
				string footer="Dieses Programm wurde unrechtsmäßig erworben!";
				if(Lizenznehmer!=null && Lizenznehmer!="")footer=Lizenznehmer;
				if(Draw)g.DrawString(footer,StandardFont,StandardBrush,rect,sfRight);
				return false;
			}
		}

		protected virtual float DrawPageNumber(float Y)
		{
			string PageNumberText="Seite "+pagenumber+"/"+PageCount;
			SizeF sftext=g.MeasureString(PageNumberText,StandardFont);
			RectangleF rect=new RectangleF(margins.Left-DeviceMargins.leftMargin,Y-DeviceMargins.topMargin,margins.Width,Y+sftext.Height);
			if(Draw)g.DrawString(PageNumberText,StandardFont,StandardBrush,rect,sfRight);
			// Advances by one line height in StandardFont, whatever the page text measures.
			Y+=g.MeasureString("X",StandardFont).Height;
			return Y;
		}

		protected virtual float DrawPageHeader(float Y){return DrawPageHeader(Y,StandardFontBold);}
		protected virtual float DrawPageHeader(float Y,bool bDrawPageNumber){return DrawPageHeader(Y,StandardFontBold,bDrawPageNumber);}
		protected virtual float DrawPageHeader(float Y,Font Font)
		{
			// The first page carries its number in the report head, so this line starts only from
			// page two.
			if(pagenumber!=1)Y=DrawPageNumber(Y);
			Y=DrawHorizontalLine(Y);
			Y=DrawItemsLine(Spalten,Font,Y);
			Y=DrawHorizontalLine(Y);
			return Y;
		}

		protected virtual float DrawPageHeader(float Y,Font Font,bool bDrawPageNumber)
		{
			if(pagenumber!=1 & bDrawPageNumber)Y=DrawPageNumber(Y);
			Y=DrawHorizontalLine(Y);
			Y=DrawItemsLine(Spalten,Font,Y);
			Y=DrawHorizontalLine(Y);
			return Y;
		}

		protected virtual float DrawPageHeader(float Y,bool bDrawPageNumber,bool DrawReportHead)
		{return DrawPageHeader(Y,StandardFontBold,bDrawPageNumber,DrawReportHead);}

		protected virtual float DrawPageHeader(float Y,Font Font,bool bDrawPageNumber,bool DrawReportHead)
		{
			// Repeats title, company and sort description on every page after the first, then
			// draws the normal page header.
			if(DrawReportHead && PageNumber>1)
			{
				string tit=ProgID;
				if(tit!="")tit+=" ";
				tit+=Überschrift;
				Y=DrawTextLine(tit,ÜberschriftFont,Y);
				SizeF Listensize=g.MeasureString(ListenbeschreibungText,StandardFont);
				SizeF Firmasize=g.MeasureString("Firma: ",StandardFont);
				float x1=Math.Max(Listensize.Width,Firmasize.Width);
				Y+=4;
				DrawTextLine("Firma: ",StandardFont,Y);
				Y=DrawTextLine(Firmenbezeichnung,StandardFontBold,margins.Left+x1,Y);
				if(Listenbeschreibung!="")
				{
					DrawTextLine(ListenbeschreibungText,StandardFont,Y);
					string[] lines=Listenbeschreibung.Split("\n".ToCharArray());
					for(int i=0;i<lines.Length;i++)
						Y=DrawTextLine(lines[i],StandardFont,margins.Left+x1,Y);
				}
				Y+=4;
			}

			Y=DrawPageHeader(Y,Font,bDrawPageNumber);
			return Y;
		}

		/// <summary>
		/// berechnet die Höhe des Texts "gX" in dem angegebenen Font
		/// </summary>
		/// <param name="font">der Font der für die Texthöhe verwendet werden soll</param>
		/// <returns>die Höhe des Texts</returns>
		protected float TextHeight(Font font)
		{return g.MeasureString("gX",font).Height;}

		/// <summary>
		/// berechnet die Höhe des angegebenen Texts
		/// </summary>
		/// <param name="Text">der Text für den die Höhe berechnet werden soll</param>
		/// <param name="font">der Font der für die Texthöhe verwendet werden soll</param>
		/// <returns>die Höhe des Texts</returns>
		protected float TextHeight(string Text,Font font)
		{return g.MeasureString(Text,font).Height;}

		/// <summary>
		/// The width is truncated to whole units before measuring.
		/// </summary>
		protected float TextHeight(string Text,float Width,Font font)
		{return g.MeasureString(Text,font,(int)Width).Height;}

		/// <summary>
		/// berechnet die Breite des Texts im gewählten Font
		/// </summary>
		/// <param name="Text">der Text für den die Breite berechnet werden soll</param>
		/// <param name="font">der Font der für die Textbreite verwendet werden soll</param>
		/// <returns>die Breite des Texts</returns>
		protected float TextWidth(string Text,Font font)
		{return g.MeasureString(Text,font).Width;}

		
		/// <summary>
		/// Prints the text that did not fit in multiline cells of the previous row, then clears it.
		/// What of it does not fit on this page either is kept again for the next one.
		/// Call this at the top of the next page.
		/// </summary>
		protected float DrawCutItems(Font font,float Y)
		{
			if(Items!=null)
			{
				object[] Rest=Items;
				Items=null;
				Y=DrawItemsLine(Rest,font,Y);
			}
			return Y;
		}

		protected float DrawItemsLine(object[] Items,Font font,float Y){return DrawItemsLine(Spalten,Items,font,Y,0);}
		protected float DrawItemsLine(Spalte[] Spalten,object[] Items,Font font,float Y){return DrawItemsLine(Spalten,Items,font,Y,0);}
		protected float DrawItemsLine(object[] Items,Font font,float Y,float MarginBottom){return DrawItemsLine(Spalten,Items,font,Y,MarginBottom);}
		/// <summary>
		/// Items needs at least as many entries as Spalten. The row height is the tallest cell
		/// measured at its column width. The leftover buffer this.Items is created once and holds
		/// only cut text; other entries stay null.
		/// </summary>
		protected float DrawItemsLine(Spalte[] Spalten,object[] Items,Font font,float Y,float MarginBottom)
		{
			float x=margins.Left;
			float ymax=0;
			if(this.Items==null) this.Items=new object[Items.Length];
			//Erst die Zeilenhöhe bestimmen
			float Zeilenhoehe=0;
			for(int i=0;i<Spalten.Length;i++)
			{
				string x2=(Items[i]==null?"":Items[i].ToString());
				Zeilenhoehe=Math.Max(Zeilenhoehe,g.MeasureString(x2,font,Convert.ToInt32(Spalten[i].Width)).Height);
			}
			//danach die Zeilen zeichnen...
			for(int i=0;i<Spalten.Length;i++)
				if(Spalten[i].GetType()==typeof(PreisSpalte))
				{//Preisspalten
					PreisSpalte spalte=(PreisSpalte)Spalten[i];
					string x2=(Items[i]==null?"":Items[i].ToString());
					float Hoehe=Y;
					// Price cells are aligned to the bottom of the row unless AlignTop is set.
					if(!spalte.AlignTop) Hoehe+=(Zeilenhoehe-g.MeasureString(x2,font,(int)spalte.Width,spalte.StringFormat).Height);
					float y=DrawTextLine(x2,font,x,Hoehe,spalte.Width,spalte.StringFormat);
					if(y-Y>ymax)ymax=y-Y;
					x+=Spalten[i].Width;
				}
					//alle andere
				else
				{
					Spalte spalte=Spalten[i];
					float y=0;
					string cuttext=null;
					string x2=(Items[i]==null?"":Items[i].ToString());
					if(!spalte.MultiLine)y=DrawTextLine(x2,font,x,Y,spalte.Width,spalte.StringFormat);
					else y=DrawTextBlock(x2,font,x,Y,spalte.Width,MarginBottom,spalte.StringFormat,out cuttext);
					// Text that did not fit is kept at the same column index, for DrawCutItems.
					if(cuttext!="" && cuttext!=null)
						this.Items[i]=cuttext;
					if(y-Y>ymax)ymax=y-Y;
					x+=Spalten[i].Width;
				}
			return Y+ymax;
		}

		protected float DrawTableLine(Spalte[] Spalten,object[] Items,Font font,float Y){return DrawTableLine(Spalten,Items,font,Y,0);}
		/// <summary>
		/// Unlike DrawItemsLine, the cut text is written back into the caller's Items array, so the
		/// caller can print the rest on the next page.
		/// </summary>
		protected float DrawTableLine(Spalte[] Spalten,object[] Items,Font font,float Y,float MarginBottom)
		{
			float x=margins.Left;
			float ymax=0;
			for(int i=0;i<Spalten.Length;i++)
			{
				Spalte spalte=Spalten[i];
				float y=0;
				string cuttext=null;
				string x2=(Items[i]==null?"":Items[i].ToString());
				if(!spalte.MultiLine)y=DrawTextLine(x2,font,x,Y,spalte.Width,spalte.StringFormat);
				else y=DrawTextBlock(x2,font,x,Y,spalte.Width,MarginBottom,spalte.StringFormat,out cuttext);
				if(cuttext!="" && cuttext!=null)
					Items[i]=cuttext;
				if(y-Y>ymax)ymax=y-Y;
				x+=Spalten[i].Width;
			}
			return Y+ymax;
		}

		/// <summary>
		/// druckt eine Textzeile am auf der angegebenen X,Y Position
		/// </summary>
		/// <param name="Text">der Text der gedruckt werden soll</param>
		/// <param name="font">der Font der für den Text verwendet werden soll</param>
		/// <param name="X">linker Rand der Textbreite</param>
		/// <param name="Y">Oberkante des Texts</param>
		/// <returns>unterkante des gedruckten Texts</returns>
		protected float DrawTextLine(string Text,Font font,float X,float Y,float width,StringFormat sf)
		{
			float headerheight=TextHeight(font);
			SizeF sftext=g.MeasureString(Text,font);
			if(Text.Length>1)
				while(width<sftext.Width || headerheight<sftext.Height)
				{
					if(Text=="...")
					{
						break;
					}
					if(sf.Alignment==StringAlignment.Near)
					{
						if(!Text.EndsWith("...")) Text+="...";
						Text=Text.Remove(Text.Length-4,1);
					}
					else
					{
						if(!Text.StartsWith("...")) Text="..."+Text;
						Text=Text.Remove(3,1);
					}
					sftext=g.MeasureString(Text,font);
				}
			if(Draw)g.DrawString(Text,font,StandardBrush,new RectangleF(X-DeviceMargins.leftMargin,Y-DeviceMargins.topMargin,width,sftext.Height),sf);
			return Y+sftext.Height;
		}
		protected float DrawTextLine(string Text,Font font,float X,float Y,float width){return DrawTextLine(Text,font,X,Y,width,sfLeft);}
		protected float DrawTextLine(string Text,Font font,float X,float Y){return DrawTextLine(Text,font,X,Y,margins.Right-X);}
		protected float DrawTextLine(string Text,Font font,float Y){return DrawTextLine(Text,font,margins.Left,Y,margins.Width);}
		protected float DrawTextLine(string Text,Font font,float Y,StringFormat sf){return DrawTextLine(Text,font,margins.Left,Y,margins.Width,sf);}

		/// <summary>
		/// druckt einen Text in der angegebenen Breite. Was nicht mehr auf die Seite passt, wird in TextCut zurückgegeben
		/// </summary>
		/// <param name="Text">der Text der gedruckt werden soll</param>
		/// <param name="font">der Font mit dem der Text gedruckt werden soll</param>
		/// <param name="X">der linke Rand der Textbreite</param>
		/// <param name="Y">die Oberkante des Texts</param>
		/// <param name="TextCut">der Text der nicht mehr gedruckt werden konnte</param>
		/// <returns>die Unterkante des gedruckten Texts</returns>
		protected float DrawTextBlock(string Text,Font font,float X,float Y,float width,float MarginBottom,StringFormat sf,out string TextCut)
		{
			// Bottom is the space left down to the page margin, less MarginBottom, with half a
			// unit of tolerance.
			SizeF sftext=g.MeasureString(Text,font,(int)width,sf);
			float Bottom=margins.Bottom-MarginBottom-Y+0.5f;
			TextCut="";
			while(sftext.Height>Bottom)
			{
				int j=Text.LastIndexOf(' ');
				int k=Text.LastIndexOf("\n");
				int k1=(j>k?j:k);
				// Cuts back at the last space or line break. If none is found after the first
				// character, one character at a time is removed.
				if(k1>0)
				{
					TextCut=Text.Substring(k1)+TextCut;
					Text=Text.Substring(0,k1);
				}
				else
					if(Text=="") 
				{
					break;
				}
				else
				{
					TextCut=Text[Text.Length-1]+TextCut;
					Text=Text.Substring(0,Text.Length-1);
				}
				sftext=g.MeasureString(Text,font,(int)width,sf);
			}
			// Leading blanks and line breaks are dropped, so the continued text does not start
			// with an empty line.
			TextCut=TextCut.TrimStart(' ',System.Convert.ToChar(10),System.Convert.ToChar(13));
			if(Draw)g.DrawString(Text,font,StandardBrush,new RectangleF(X-DeviceMargins.leftMargin,Y-DeviceMargins.topMargin,width,sftext.Height),sf);
			return Y+sftext.Height;
		}

		protected float DrawTextBlock(string Text,Font font,float X,float Y,float width,float MarginBottom,out string TextCut)
		{return DrawTextBlock(Text,font,X,Y,width,MarginBottom,sfLeft,out TextCut);}
		protected float DrawTextBlock(string Text,Font font,float X,float Y,out string TextCut)
		{return DrawTextBlock(Text,font,X,Y,margins.Right-X,0, out TextCut);}
		protected float DrawTextBlock(string Text,Font font,float Y,out string TextCut)
		{return DrawTextBlock(Text,font,margins.Left,Y,margins.Width,0, out TextCut);}
		protected float DrawTextBlock(string Text,Font font,float Y,StringFormat sf,out string TextCut)
		{return DrawTextBlock(Text,font,margins.Left,Y,margins.Width,0,sf, out TextCut);}
		protected float DrawHorizontalLine(float X,float Y,float width)
		{
			// The line is drawn half a unit below Y, and Y advances by one unit.
			if(Draw)g.DrawLine(LinePen,X-DeviceMargins.leftMargin,Y+0.5f-DeviceMargins.topMargin,X+width-DeviceMargins.leftMargin,Y+0.5f-DeviceMargins.topMargin);
			return Y+1;
		}
		protected float DrawHorizontalLine(float Y)
		{
			return DrawHorizontalLine(margins.Left,Y,margins.Width);
		}

		#region funktionen zur formatierung der Ausgabe

		/// <summary>
		/// Damit können Beträge auf eine einheitliche art formatiert werden.
		/// Die Hauptaufgabe ist es dabei die Zahlen im Positivfall mit einem Blank rechts
		/// und im Negativfall mit einem - rechts abzudrucken.
		/// </summary>
		/// <param name="d">der Wert, welcher gedruckt werden soll</param>
		/// <returns>der Wert formatiert als betrag</returns>
		public static string BetragString (double d)
		{
			// The sign goes after the number, and positive values get a trailing blank so that
			// both line up in right-aligned columns. Group and decimal separators follow the
			// current culture.
			return (d<0?-d:d).ToString ("###,###,##0.00") + (d<0?"-":" ");
		}

		/// <summary>
		/// The sign is appended after the value, for example -2 with 0 decimals gives "2-". Unlike
		/// BetragString, positive values get no trailing blank. 2.5 with 3 decimals gives "2.500".
		/// </summary>
		public static string MengenString(double Menge,int Nachkommastellen)
		{
			string s="";
			if (Nachkommastellen>0)
			{
				string fmt="0.";
				while (Nachkommastellen-->0)fmt+="0";
				s=Math.Abs(Menge).ToString(fmt);
			}
			else
				s=Math.Abs(Menge).ToString("0");
			if (Menge<0) s+="-";
			return s;
		}

		public static string PreisString(double Preis,int Verrechnungsmenge)
		{
			// The billing quantity is appended only when it is greater than 1, for example "12.00
			// /100".
			if (Verrechnungsmenge>1)
				return BetragString(Preis)+"/"+Verrechnungsmenge.ToString();
			else
				return BetragString(Preis);
		}
		#endregion

		#region Drucken

		/// <summary>
		/// Druckt auf den in den Seiteneinstellungen ausgewählten Drucker
		/// </summary>
		/// <param name="Copies">die Anzahl der Kopien</param>
		public virtual void PrintToPrinter(int Copies){PrintToPrinter(DefaultPageSettings.PrinterSettings,Copies,true);}

		/// <summary>
		/// Druckt auf den in den Seiteneinstellungen ausgewählten Drucker
		/// </summary>
		/// <param name="Copies">die Anzahl der Kopien</param>
		/// <param name="PrintKopie">ob die weiteren Exemplare als Kopie gedruckt werden sollen</param>
		public virtual void PrintToPrinter(int Copies,bool PrintKopie){PrintToPrinter(DefaultPageSettings.PrinterSettings,Copies,PrintKopie);}
		public virtual void PrintToPrinter(PrinterSettings ps,int Copies){PrintToPrinter(ps,Copies,true);}
		/// <summary>
		/// With PrintKopie, one original is printed first, then the remaining Copies-1 follow as a
		/// single job with Kopie set. Copies 3 gives one original and a job of two copies, and
		/// Copies 1 gives only the original. Kopie stays true after the call until the next one.
		/// </summary>
		public virtual void PrintToPrinter(PrinterSettings ps,int Copies,bool PrintKopie)
		{
			if (NoPrinting) return;
			PrinterSettings=ps;
			PrintController=new StandardPrintController();
			Kopie=false;
			if(!PrintKopie)
			{
				PrinterSettings.Copies=(short)Copies;
				Print();
			}else
			{
				PrinterSettings.Copies=1;
				if((Copies--)>0)Print();
				if(Copies<=0)return;
				Kopie=true;
				PrinterSettings.Copies=(short)Copies;
				Print();
			}
		}
		#endregion

		#region Hilfsmethoden zur Bestimmung des Margins in den PageDimensions
		/// <summary>
		/// Konvertierung mm nach Pixel
		/// </summary>
		/// <param name="grfx">das Grephicsobjekt, in welchem der Wert umgerechnet werden soll</param>
		/// <param name="rectf">das Rechteck, welches umgerechnet werden soll</param>
		/// <returns>umgerechnetes Rechteck</returns>
		RectangleF MMToPixelConv(Graphics grfx, RectangleF rectf)
		{

			// Get horizontal resolution.
			float fltResolutionX = grfx.DpiX;

			// Get vertical resolution.
			float fltResolutionY = grfx.DpiY;

			// Obtain x-coordinate.
			rectf.X = rectf.X / (float)25.4 * fltResolutionX;

			// Obtain width.
			rectf.Width = rectf.Width / (float)25.4 * fltResolutionX;

			// Obtain y-coordinate.
			rectf.Y = rectf.Y / (float)25.4 * fltResolutionY;

			// Obtain height.
			rectf.Height = rectf.Height / (float)25.4 * fltResolutionY;
			return rectf; 
		}
		RectangleF PixelToMMConv(Graphics grfx, RectangleF rectf)
		{
			// Get horizontal resolution.
			float fltResolutionX = grfx.DpiX;

			// Get vertical resolution.
			float fltResolutionY = grfx.DpiY;

			// Obtain x-coordinate.
			rectf.X = rectf.X / fltResolutionX * (float)25.4;
			// Obtain width.
			rectf.Width = rectf.Width / fltResolutionX * (float)25.4;

			// Obtain y-coordinate.
			rectf.Y = rectf.Y / fltResolutionY * (float)25.4;

			// Obtain height.
			rectf.Height = rectf.Height / fltResolutionY * (float)25.4;
			return rectf;
		}
		/// <summary>
		/// Uses the image's own resolution, so the logo keeps its physical size in mm.
		/// </summary>
		RectangleF PixelToMMConv(System.Drawing.Image img, RectangleF rectf)
		{
			// Get horizontal resolution.
			float fltResolutionX = img.HorizontalResolution;

			// Get vertical resolution.
			float fltResolutionY = img.VerticalResolution;

			// Obtain x-coordinate.
			rectf.X = rectf.X / fltResolutionX * (float)25.4;
			// Obtain width.
			rectf.Width = rectf.Width / fltResolutionX * (float)25.4;

			// Obtain y-coordinate.
			rectf.Y = rectf.Y / fltResolutionY * (float)25.4;

			// Obtain height.
			rectf.Height = rectf.Height / fltResolutionY * (float)25.4;
			return rectf;
		}
		#endregion

		/// <summary>
		/// Drawlogo with the maximum height od 50mm
		/// </summary>
		protected virtual void DrawLogo(System.Drawing.Image logo)
		{
			if(logo!=null)
			{
				System.Drawing.RectangleF marg=new RectangleF(margins.Left,5,margins.Width,margins.Height);
				RectangleF drawrect=PixelToMMConv(logo,new RectangleF(0,0,logo.Width,logo.Height));
				float aspectration=drawrect.Width/drawrect.Height;
				// Capped at 50 high, then at the margin width, keeping the aspect ratio each time.
				// For example, 100x80 becomes 62.5x50.
				if(drawrect.Height>50)
				{
					drawrect.Height=50;
					drawrect.Width=drawrect.Height*aspectration;
				}
				if(drawrect.Width>marg.Width)
				{
					drawrect.Width=marg.Width;
					drawrect.Height=drawrect.Width/aspectration;
				}
				// Right-aligned, 2 units inside the right margin, with its top at 5.
				drawrect.X=marg.Width+marg.Left-drawrect.Width-2;
				drawrect.Y=marg.Top;
				g.DrawImage(logo,drawrect,new RectangleF(0,0,logo.Width,logo.Height),GraphicsUnit.Pixel);
			}
		}
	}
}
