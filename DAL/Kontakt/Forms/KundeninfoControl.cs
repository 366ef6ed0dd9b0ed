/*
 * Paints a scrollable list of the current contact's invoice positions without child controls.
 * UpdateView loads the list from the firm data, measures every row with MeasureItem into
 * ItemHeights and sets the scroll range to the summed height. OnResize reruns it because row
 * heights depend on the wrap width. OnPaint walks the rows from the scroll offset and calls
 * DrawItem only for rows that reach into view. A row whose invoice number differs from the
 * previous row gets a 30 pixel header, which MeasureItem and DrawItem must account for in the same
 * way. Scroll bar, keys and mouse wheel only change vScrollBar1.Value and repaint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Kontakt.Forms
{
	public class KundeninfoControl : ControlBase
	{
    KontakteControl _KontakteControl = null;
    /// <summary>
    /// Null until the first UpdateView, and OnPaint draws nothing while it is null.
    /// </summary>
    KundeninfoViewList KundenInfos = null;
    /// <summary>
    /// Holds one pixel height per entry of KundenInfos, using the same indices; both are rebuilt
    /// together in UpdateView.
    /// </summary>
    int[] ItemHeights = new int[0];
    System.Drawing.Font drawFont = new System.Drawing.Font("Arial", 8);
    System.Drawing.Font drawFontBold = new System.Drawing.Font("Arial", 8, System.Drawing.FontStyle.Bold);
    private System.Windows.Forms.VScrollBar vScrollBar1;
    #region "STANDARD"
    public KundeninfoControl()
		{
			InitializeComponent();
      // Double-buffered user painting lets the whole area repaint on every scroll step without
      // flicker.
      SetStyle((ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer),true);
    }
    public KundeninfoControl(KontakteControl _KontakteControl)
    {
      this._KontakteControl = _KontakteControl;
			InitializeComponent();
      SetStyle((ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer),true);
    }
    #endregion
    public override void UpdateView()
    {
      // Needs the KontakteControl constructor and a current contact.
      KundenInfos = _KontakteControl._FirmenDaten.Kundeninformationen(new KontaktItemView(_KontakteControl._AktuellerKontakt));
      int y = 0;
      ItemHeights = new int[KundenInfos.Count];
      // The Graphics object is used only to measure text and is disposed after the loop.
      System.Drawing.Graphics g = this.CreateGraphics();
      for(int n = 0; n < KundenInfos.Count; n++)
      {
        int h = MeasureItem(g, n);
        ItemHeights[n] = h;
        y += h;
      }
      g.Dispose();
      // Maximum is the summed pixel height, so Value is a pixel offset and one LargeChange is one
      // visible screen. For example, rows of 60, 75 and 60 give Maximum 195. Value returns to 0 on
      // every call, so a resize scrolls back to the top.
      vScrollBar1.Minimum = 0;
      vScrollBar1.LargeChange = this.Height;
      vScrollBar1.Maximum = y;
      vScrollBar1.Value = 0;
    }
    protected override void OnResize(EventArgs e)
    {
      base.OnResize (e);
      // No contacts screen, no contact selected or an empty contact means there is nothing to load.
      if(_KontakteControl == null || _KontakteControl._AktuellerKontakt == null) return;
      if(_KontakteControl._AktuellerKontakt.Empty) return;
      // A width change alters text wrapping and therefore the row heights, so all rows are
      // measured again.
      UpdateView();
      Invalidate();
    }
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint (e);
      if(KundenInfos == null) return;
      // For example, with Value 100 a first row of height 60 ends at -40 and is skipped. The
      // second row starts at -40 and is drawn partly visible.
      int y = -vScrollBar1.Value;
      for(int n = 0; n < KundenInfos.Count; n++)
      {
        int Height = ItemHeights[n];
        if(y + Height > 0)
          DrawItem(e.Graphics, n, y);
        y += Height;
        if(y > this.Height) return;
      }
    }
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
      this.SuspendLayout();
      // 
      // vScrollBar1
      // 
      this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
      this.vScrollBar1.Location = new System.Drawing.Point(759, 0);
      this.vScrollBar1.Name = "vScrollBar1";
      this.vScrollBar1.Size = new System.Drawing.Size(17, 512);
      this.vScrollBar1.TabIndex = 0;
      this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
      // 
      // KundeninfoControl
      // 
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.vScrollBar1});
      this.Name = "KundeninfoControl";
      this.Size = new System.Drawing.Size(776, 512);
      this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.KundeninfoControl_MouseWheel);
      this.ResumeLayout(false);

    }
		#endregion
    /// <summary>
    /// Row height is the description wrapped to the item width minus 310, with a minimum of two
    /// lines plus 2. It adds 30 for an invoice header and 15 spacing. With font height h and one
    /// text line, a row that starts an invoice measures 2h+2+30+15.
    /// </summary>
    private int MeasureItem(Graphics g, int index)
    {
      KundeninfoItemView ViewItem = KundenInfos[index] as KundeninfoItemView;
      if(ViewItem == null) return 0;
      // Index 0 compares the row with itself, so the index == 0 test is what forces the header on
      // the first row.
      KundeninfoItemView ViewItemPrev = KundenInfos[index == 0 ? 0 : index-1] as KundeninfoItemView;
      int ItemWidth = Width - vScrollBar1.Width;
      string Text = ViewItem.Bezeichnung;
      SizeF Size = g.MeasureString(Text, drawFont, ItemWidth - 310);
      if(Size.Height < 2 * drawFont.Height + 2)
        Size.Height = 2 * drawFont.Height + 2;
      if(ViewItemPrev.Rechnungsnummer != ViewItem.Rechnungsnummer || index == 0)
        Size.Height += 30;
      return (int) Size.Height + 15;
    }
    private void DrawItem(Graphics g, int index, int y)
    {
      KundeninfoItemView ViewItem = null;
      if(KundenInfos.Count > 0)
        ViewItem = KundenInfos[index] as KundeninfoItemView;
      if(ViewItem == null) return;
      KundeninfoItemView ViewItemPrev = KundenInfos[index == 0 ? 0 : index-1] as KundeninfoItemView;
      // The height is measured again so that the drawn rectangle matches the entry in ItemHeights.
      Rectangle rect = new Rectangle(0, y, Width - vScrollBar1.Width, MeasureItem(g, index));
      if(ViewItemPrev.Rechnungsnummer != ViewItem.Rechnungsnummer || index == 0)
      {
        RectangleF rectDivider = new RectangleF(rect.Left, rect.Top, rect.Width, 3);
        g.FillRectangle(Brushes.Black, rectDivider);
        string Text = ViewItem.Rechnungsdatum.ToLongDateString()
                      + "\nRechnungsnummer: " + ViewItem.Rechnungsnummer.ToString();
        g.DrawString(Text, drawFontBold, Brushes.Black, rect.Left, rect.Top + 5);
        // Moving the rectangle down by 30 matches the 30 pixels that MeasureItem adds for the
        // header.
        rect.Y += 30;
        rect.Height -= 30;
      }
      string Artikelnummer;
      // A numeric article number gets a prefix. Otherwise the empty string, which int.Parse
      // rejects, shows Individualtext, "T" shows Textbaustein, and any other value is shown as it
      // is.
      try
      {
        int.Parse(ViewItem.Artikelnummer);
        Artikelnummer = "Artikelnummer: " + ViewItem.Artikelnummer;
      }
      catch(Exception)
      {
        switch (ViewItem.Artikelnummer)
        {
          case "":
            Artikelnummer = "Individualtext";
            break;
            
          case "T":
            Artikelnummer = "Textbaustein";
            break;
            
          default:
            Artikelnummer = ViewItem.Artikelnummer;
            break;
        }
        
      }
      // Height of one bold line, used to place the description under the position line.
      float PositionHeight = g.MeasureString("X", drawFontBold, rect.Width).Height;
      // With W = Width minus the scroll bar width, the columns run as follows: position 0–60,
      // article 70 to W-280, then four right-aligned 60-wide columns with 10 pixel gaps. The last
      // column ends exactly at W.
      Rectangle rrect = new Rectangle(rect.Left, rect.Top, 60, rect.Height);
      g.DrawString(ViewItem.Positionsnummer.ToString(), drawFontBold, Brushes.Black, rrect);
      rrect.X += rrect.Width + 10;
      rrect.Width = Width - vScrollBar1.Width - 350;
      g.DrawString(Artikelnummer, drawFontBold, Brushes.Black, rrect);
      StringFormat lsf = new StringFormat();
      lsf.Alignment = StringAlignment.Far;
      rrect.X += rrect.Width + 10;
      rrect.Width = 60;
      g.DrawString(ViewItem.Menge.ToString(), drawFont, Brushes.Black, rrect, lsf);
      rrect.X += rrect.Width + 10;
      rrect.Width = 60;
      g.DrawString(ViewItem.Währung, drawFont, Brushes.Black, rrect, lsf);
      rrect.X += rrect.Width + 10;
      rrect.Width = 60;
      g.DrawString(ViewItem.Preis.ToString("0.00"), drawFont, Brushes.Black, rrect, lsf);
      rrect.X += rrect.Width + 10;
      rrect.Width = 60;
      g.DrawString(ViewItem.Positionswert.ToString("0.00"), drawFont, Brushes.Black, rrect, lsf);
      lsf.Dispose();
      rrect.Y += (int) PositionHeight;
      rrect.Height -= (int) PositionHeight;
      // The description sits under the article column with width W-310, the same wrap width
      // MeasureItem uses.
      rrect.X = 70;
      rrect.Width = Width - vScrollBar1.Width - 310;
      g.DrawString(ViewItem.Bezeichnung, drawFont, Brushes.Black, rrect);
    }

    private void vScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
    {
      Invalidate();
    }
    /// <summary>
    /// Page and arrow keys move by LargeChange or SmallChange. Moving down past Maximum lands on
    /// Maximum-20 when Maximum is at least 20, and moving up stops at 0. For example, with Maximum
    /// 500, LargeChange 300 and Value 250, PageDown sets Value to 480. Every other key returns
    /// false without reaching the base implementation.
    /// </summary>
    protected override bool ProcessDialogKey (Keys keyData)
    {
      switch(keyData)
      {
        case Keys.PageDown:
          if(vScrollBar1.Value + vScrollBar1.LargeChange < vScrollBar1.Maximum)
            vScrollBar1.Value += vScrollBar1.LargeChange;
          else
            if(vScrollBar1.Maximum >= 20) vScrollBar1.Value = vScrollBar1.Maximum - 20;
          Invalidate();
          return true;
        case Keys.Down:
          if(vScrollBar1.Value + vScrollBar1.SmallChange < vScrollBar1.Maximum)
            vScrollBar1.Value += vScrollBar1.SmallChange;
          else
            if(vScrollBar1.Maximum >= 20) vScrollBar1.Value = vScrollBar1.Maximum - 20;
          Invalidate();
          return true;
        case Keys.PageUp:
          if(vScrollBar1.Value - vScrollBar1.LargeChange > 0)
            vScrollBar1.Value -= vScrollBar1.LargeChange;
          else
            vScrollBar1.Value = 0;
          Invalidate();
          return true;
        case Keys.Up:
          if(vScrollBar1.Value - vScrollBar1.SmallChange > 0)
            vScrollBar1.Value -= vScrollBar1.SmallChange;
          else
            vScrollBar1.Value = 0;
          Invalidate();
          return true;
      }
      return false;
    }

    /// <summary>
    /// Delta is used directly as pixels, so one standard wheel notch of 120 moves 120 pixels. A
    /// negative Delta scrolls down, with the same clamping as the keys.
    /// </summary>
    private void KundeninfoControl_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      int delta = Math.Abs(e.Delta);
      if(e.Delta < 0)
      {
        if(vScrollBar1.Value + delta < vScrollBar1.Maximum)
          vScrollBar1.Value += delta;
        else
          if(vScrollBar1.Maximum >= 20) vScrollBar1.Value = vScrollBar1.Maximum - 20;
        Invalidate();
      }
      else
      {
        if(vScrollBar1.Value - delta > 0)
          vScrollBar1.Value -= delta;
        else
          vScrollBar1.Value = 0;
        Invalidate();
      }
    }
	}
}
