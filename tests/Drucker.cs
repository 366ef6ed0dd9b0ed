using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using DAL.Common.Reports;

namespace GalleLin.Tests
{
	/// <summary>
	/// Prints reports to the cups-pdf printer and reads the text of the PDF it makes (pdftotext),
	/// or lays them out in a preview to count their pages.
	/// </summary>
	internal static class Drucker
	{
		private static readonly string PdfOrdner = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");

		public static string Drucken(MLReport Bericht, int Exemplare)
		{
			return Drucken(delegate { Bericht.PrintToPrinter(Exemplare); }, Exemplare > 1 ? 2 : 1);
		}

		/// <summary> Runs the action and reads the PDFs it prints, waiting for the number expected </summary>
		public static string Drucken(System.Windows.Forms.MethodInvoker Aktion, int Dateien)
		{
			Directory.CreateDirectory(PdfOrdner);
			Warteschlange_leer();
			int vorher = Directory.GetFiles(PdfOrdner, "*.pdf").Length;
			Aktion();
			string[] Neu = null;
			for(int i = 0; i < 300; i++)
			{
				Neu = Directory.GetFiles(PdfOrdner, "*.pdf");
				if(Neu.Length >= vorher + Dateien)
					break;
				Thread.Sleep(100);
			}
			Warteschlange_leer();
			Array.Sort(Neu, delegate(string a, string b) { return File.GetLastWriteTime(a).CompareTo(File.GetLastWriteTime(b)); });
			string Text = "";
			for(int i = vorher; i < Neu.Length; i++)
				Text += Pdftotext(Neu[i]);
			return Text;
		}

		/// <summary> Waits until CUPS has no job left </summary>
		private static void Warteschlange_leer()
		{
			for(int i = 0; i < 300; i++)
			{
				Process p = Process.Start(new ProcessStartInfo("lpstat", "-o") { UseShellExecute = false, RedirectStandardOutput = true });
				string Aufträge = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				if(Aufträge.Trim() == "")
					return;
				Thread.Sleep(100);
			}
		}

		private static string Pdftotext(string Datei)
		{
			Thread.Sleep(300);
			Process p = Process.Start(new ProcessStartInfo("pdftotext", "-enc UTF-8 -layout \"" + Datei + "\" -") { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = System.Text.Encoding.UTF8 });
			string Text = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return Text;
		}

		/// <summary> Whether every page shows the watermark: light grey in the middle band of the page </summary>
		public static bool Wasserzeichen(MLReport Bericht)
		{
			foreach(PreviewPageInfo Seite in Vorschau(Bericht))
			{
				Bitmap b = new Bitmap(Seite.Image);
				int grau = 0;
				for(int x = 0; x < b.Width; x += 3)
					for(int y = b.Height / 3; y < b.Height * 2 / 3; y += 3)
						if(b.GetPixel(x, y).ToArgb() == Color.LightGray.ToArgb())
							grau++;
				if(grau < 100)
					return false;
			}
			return true;
		}

		public static PreviewPageInfo[] Vorschau(MLReport Bericht)
		{
			PreviewPrintController pc = new PreviewPrintController();
			Bericht.PrintController = pc;
			Bericht.Print();
			return pc.GetPreviewPageInfo();
		}
	}
}
