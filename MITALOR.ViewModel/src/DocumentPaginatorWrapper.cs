/*
 * Decorates another paginator so each printed page gets a drawn title block, a scaled-down copy of
 * the original page content and, optionally, a diagonal warning watermark. The constructor shrinks
 * the inner paginator's page size by twice the margin on each axis and reads the project once.
 * GetPage fetches the inner page and stacks the watermark, the header and footer frame and the
 * scaled content in one container, then offsets that container by the margins. Page count,
 * validity and source come straight from the inner paginator.
 */
using SellaVia;
using MITALOR.Contracts;
using MITALOR.Services;
using MITALOR.ViewModel.Resources;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MITALOR.ViewModel
{
  public class DocumentPaginatorWrapper : DocumentPaginator
  {
    /// <summary>
    /// pageSize is the full sheet, and the inner paginator gets that size minus two margins per
    /// axis: an 816x1056 sheet with a 48x48 margin gives 720x960. The zero-based page index plus
    /// startPageNr becomes the printed number, so a start of 1 numbers pages from 1. The data
    /// element service and its root must be available here.
    /// </summary>
    public DocumentPaginatorWrapper(DocumentPaginator paginator, Size pageSize, Size margin, IPosition Position, int startPageNr = 0, string prefix = "", string suffix = "", bool addwatermaker = true)
    {
      m_PageSize = pageSize;
      m_Margin = margin;
      m_Paginator = paginator;
      position = Position;
      project = ApplicationServices.getService<IDataElementService>().Root.Project;
      m_prefix = prefix;
      m_suffix = suffix;
      m_startPageNr = startPageNr;
      watermaker = addwatermaker;
      m_Paginator.PageSize = new Size(m_PageSize.Width - margin.Width * 2, m_PageSize.Height - margin.Height * 2);
    }

    private Size m_PageSize;
    private Size m_Margin;
    private DocumentPaginator m_Paginator;
    private Typeface m_Typeface;
    private string m_prefix = "";
    private string m_suffix = "";
    private int m_startPageNr = 0;
    private bool watermaker = true;
    /// <summary>
    /// The DPI scale is read once per instance from a temporary Button and passed to every
    /// FormattedText.
    /// </summary>
    private double pixelperdip = VisualTreeHelper.GetDpi(new Button()).PixelsPerDip;
    private IPosition position;
    private IStructureProject project;
    /// <summary>
    /// Shifts a box by one margin. An empty Rect is returned unchanged because its width is
    /// negative infinity, and the Rect constructor throws on a negative size.
    /// </summary>
    private Rect Move(Rect rect)
    {
      if (rect.IsEmpty)
      {
        return rect;
      }
      else
      {
        return new Rect(rect.Left + m_Margin.Width, rect.Top + m_Margin.Height, rect.Width, rect.Height);
      }
    }

    /// <summary>
    /// Draws the message in 48-point red text at 0.3 alpha. With s as the diagonal, sinT is width/s
    /// and cosT is height/s. For a 600x800 box, s is 1000, sinT is 0.6, cosT is 0.8, h is -240 and
    /// g is 440, so the baseline runs along the bottom-left to top-right diagonal.
    /// </summary>
    private Visual CreateWatermark(double width, double height, string message)
    {
      DrawingVisual visual = new DrawingVisual();

      using (DrawingContext dc = visual.RenderOpen())
      {
        #region unbedingt richtig
        // create the formatted text
        FormattedText formattedText = new FormattedText(
              message,
              System.Globalization.CultureInfo.CurrentCulture,
              FlowDirection.LeftToRight,
              new Typeface("Arial"),
              48,
              new SolidColorBrush(Color.FromScRgb(0.3f, 1, 0, 0)), pixelperdip);

        double s = System.Math.Sqrt(width * width + height * height);
        double u = width / 2;
        double v = height / 2;
        double cosT = height / s;
        double sinT = width / s;
        double g = u * (1 - sinT) + v * (cosT);
        double h = -u * (cosT);

        Transform rotate = new MatrixTransform(sinT, -cosT, cosT, sinT, h, g);

        dc.PushTransform(rotate);

        // The text is centred in the unrotated box, and the rotation is then applied to that
        // point.
        double startx = (width - formattedText.Width) / 2;
        double starty = (height- formattedText.Height) / 2;

        dc.DrawText(formattedText, new Point(startx,starty));
        dc.Pop();
        #endregion
      }

      return visual;
    }
    #region Overrides of DocumentPaginator

    /// <summary>
    /// The watermark is added first, so the header and the page content paint over it. The
    /// position's results are read on every call.
    /// </summary>
    public override DocumentPage GetPage(int pageNumber)
    {
      DocumentPage page = m_Paginator.GetPage(pageNumber);
      ContainerVisual container = new ContainerVisual();

      //watermaker
      //if the failed in the project units or single proofs
      if (watermaker)
      {
        // Either result set failing is enough. With watermaker false, neither result is checked.
        if (position.ResultsMITALOR.IsFailed || position.ResultsGARSARIX.IsFailed)
        {
          Visual watermark = CreateWatermark(page.ContentBox.Width, page.ContentBox.Height, MITALOR.ViewModel.Resources.GeneralResource.NotAllSingleProofsAreSuccessful);
          container.Children.Add(watermark);
        }
      }

      DrawingVisual header = new DrawingVisual();
      using (DrawingContext ctx = header.RenderOpen())
      {
        // create a pen and draw your rectangle in the drawing context
        Pen pen = new Pen(new SolidColorBrush(Colors.Black), 0.4);

        Rect rect = page.ContentBox;
        rect.Width -= m_Margin.Width;
        // lines is the header band height and line the footer band height. pos_1 is the logo box
        // width, pos_2 the footer logo cell width, rect3_width the right header box width and
        // rechts_in_hoehe the footer's right cell width.
        int pos_1 = 150, pos_2 = 130, pos_3 = 150, rect3_width = 210, rechts_in_hoehe = 120;
        int lines = 76; int line = 35; int corr_n = 2;

        //rechteck
        ctx.DrawRectangle(null, pen, rect);

        //horizontale trennlinie grossbox
        Point pt1 = new Point(rect.Left, rect.Top + lines);
        Point pt2 = new Point(rect.Right, rect.Top + lines);
        ctx.DrawLine(pen, pt1, pt2);

        //vertikale trennlinie logobox
        pt1.X += pos_1;
        pt1.Y = rect.Top;
        pt2.X = pt1.X;
        ctx.DrawLine(pen, pt1, pt2);

        //vertikale trennlinie 2. box
        pos_3 = ((int)rect.Width - rect3_width - pos_1);
        // The middle box takes the width that is left: a 700-wide frame gives 700 - 210 - 150 =
        // 340.
        pt1.X += pos_3;
        pt2.X = pt1.X;
        ctx.DrawLine(pen, pt1, pt2);

        //horizontale trennlinie recht-außen-box
        pt1.Y += (int)lines / 2;
        // The right box is split at half the header height (38), and its inner divider sits two
        // thirds across (140 of 210).
        pt2.X += rect3_width;
        pt2.Y = pt1.Y;
        ctx.DrawLine(pen, pt1, pt2);

        //vertikale trennlinie recht-innen-box
        pt1.X += 2 * rect3_width / 3;
        pt1.Y = rect.Top;
        pt2.X = pt1.X;
        ctx.DrawLine(pen, pt1, pt2);

        //horizontale trennlinie unten
        pt1.X = rect.Left; pt1.Y = rect.Top + rect.Height - line;
        pt2.X = pt1.X + rect.Width; pt2.Y = pt1.Y;
        ctx.DrawLine(pen, pt1, pt2);

        //vertikale trennlinie unten (innen)
        pt1.X += rect.Width - rechts_in_hoehe;
        pt2.X = pt1.X;
        pt2.Y = pt1.Y + line;
        ctx.DrawLine(pen, pt1, pt2);

        //vertikale trennlinie unten 2.(außen)
        pt1.X = rect.Left + pos_2;
        pt2.X = pt1.X;
        pt2.Y = pt1.Y + line;
        ctx.DrawLine(pen, pt1, pt2);

        if (m_Typeface == null)
        {
          m_Typeface = new Typeface("Arial");
        }

        #region seitenzahlen
        //Seite:
        FormattedText txt = new FormattedText(GeneralResource.Page, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black, pixelperdip);
        // Example: index 2, start 1, prefix "A-" and an empty suffix print "A-3".
        string prefix;
        // The pages are numbered from the start number, between prefix and suffix.
        prefix = m_prefix + ((pageNumber + m_startPageNr)).ToString() + m_suffix;
        txt.TextAlignment = TextAlignment.Left;

        // Texts in the header sit at quarter steps of the 76-unit band plus 1, at y offsets 1, 20,
        // 39 and 58, so each cell holds two lines.
        ctx.DrawText(txt, new Point(rect.Right - rect3_width / 3 + corr_n, rect.Top + 1));

        //Seitenzahl:
        txt = new FormattedText(prefix, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black, pixelperdip);
        ctx.DrawText(txt, new Point(rect.Right - rect3_width / 3 + corr_n, rect.Top + lines / 4 + 1));

        //Pos:
        txt = new FormattedText(GeneralResource.Pos, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black, pixelperdip);
        ctx.DrawText(txt, new Point(rect.Right - rect3_width + corr_n, rect.Top + lines / 2 + 1));

        //Poszahl
        txt = new FormattedText(position.Name, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black, pixelperdip);
        ctx.DrawText(txt, new Point(rect.Right - rect3_width + corr_n, rect.Top + lines * 3 / 4 + 1));

        //bauvorhaben nr
        txt = new FormattedText(GeneralResource.PrjNr, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black, pixelperdip);
        ctx.DrawText(txt, new Point(rect.Right - rect3_width + corr_n, rect.Top + 1));

        //bauvorhaben nr
        txt = new FormattedText(project.PrNr, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black, pixelperdip);
        ctx.DrawText(txt, new Point(rect.Right - rect3_width + corr_n, rect.Top + lines / 4 + 1));
        #endregion

        //logo
        ImageSource source = new BitmapImage(new Uri("pack://application:,,,/MITALOR.Windows;component/Images/meldator_head.png"));
        // The logo is stretched to the full 150x76 logo box and is loaded from its pack URI again
        // for every page.
        ctx.DrawImage(source, new Rect(rect.Left, rect.Top, pos_1, lines));

        //Bauvorhaben
        txt = new FormattedText(GeneralResource.Construct, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black, pixelperdip);
        ctx.DrawText(txt, new Point(rect.Left + pos_1 + corr_n, rect.Top + 1));

        // Bauvorhaben Bp
        txt = new FormattedText(project.get_BP(0), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black, pixelperdip);
        // Centre alignment makes the draw point the horizontal middle of the text, so pos_1 +
        // pos_3/2 centres each project line in the middle box.
        txt.TextAlignment = TextAlignment.Center;
        ctx.DrawText(txt, new Point(rect.Left + pos_1 + pos_3 / 2, rect.Top + lines / 4 + 1));

        txt = new FormattedText(project.get_BP(1), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black, pixelperdip);
        txt.TextAlignment = TextAlignment.Center;
        ctx.DrawText(txt, new Point(rect.Left + pos_1 + pos_3 / 2, rect.Top + lines / 2 + 1));

        txt = new FormattedText(project.get_BP(2), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black, pixelperdip);
        txt.TextAlignment = TextAlignment.Center;
        ctx.DrawText(txt, new Point(rect.Left + pos_1 + pos_3 / 2, rect.Top + lines * 3 / 4 + 1));

        txt.TextAlignment = TextAlignment.Left;

        // Element 0 is taken directly, so the entry assembly must carry both the description and
        // the title attribute.
        string title = ((AssemblyDescriptionAttribute)Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0]).Description;
        string programtitle = ((AssemblyTitleAttribute)Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0]).Title;
        string programAddition = string.Format("{0}", DateTime.Now.Date.ToShortDateString());
        txt = new FormattedText(programtitle + " " + title, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black, pixelperdip);
        ctx.DrawText(txt, new Point(rect.Right - rechts_in_hoehe + corr_n, rect.Bottom - line + 1));

        ////date
        txt = new FormattedText(programAddition, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black, pixelperdip);
        ctx.DrawText(txt, new Point(rect.Right - rechts_in_hoehe + corr_n, rect.Bottom - line / 2 + 1));

        ImageSource sourcefoot = new BitmapImage(new Uri("pack://application:,,,/MITALOR.Windows;component/Images/meldator_foot.png"));
        ctx.DrawImage(sourcefoot, new Rect(rect.Left + 5, rect.Bottom - line + 2, pos_2 - 10, line - 4));
        txt = new FormattedText(GeneralResource.Author + ": ", System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black, pixelperdip);
        ctx.DrawText(txt, new Point(rect.Left + pos_2 + corr_n, rect.Bottom - line + 1));

        // The address lines start after the measured width of the author label, so they follow it
        // on the same rows.
        double txt_position = txt.Width;
        txt = new FormattedText(project.get_Adr(0), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black, pixelperdip);
        ctx.DrawText(txt, new Point(rect.Left + pos_2 + 2 * corr_n + txt_position, rect.Bottom - line + 1));
        txt = new FormattedText(project.get_Adr(1), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black, pixelperdip);
        ctx.DrawText(txt, new Point(rect.Left + pos_2 + 2 * corr_n + txt_position, rect.Bottom - line / 2 + 1));
        txt = new FormattedText(programAddition, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black, pixelperdip);
        ctx.DrawText(txt, new Point(rect.Right - rechts_in_hoehe + corr_n, rect.Bottom - line / 2 + 1));

        txt = new FormattedText(GeneralResource.MeldatorCompany, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 10, Brushes.Black, pixelperdip);
        pt1.X = rect.Left - 12; pt1.Y = rect.Top + rect.Height - line;
        // A rotation of -90 degrees about the point 12 units left of the frame, at the top of the
        // footer band, makes the company text run upward along the left edge.
        RotateTransform _rotateTransform = new RotateTransform(-90, rect.Left - 12, rect.Top + rect.Height - line);
        ctx.PushTransform(_rotateTransform);

        ctx.DrawText(txt, new Point(rect.Left - 12, rect.Bottom - line + 1));
      }

      container.Children.Add(header);

      ContainerVisual content = new ContainerVisual();
      content.Children.Add(page.Visual);
      // Scales the original content to 90% of the width and 88% of the height, then moves it right
      // by 5% of the width and down by 7% of the height plus 10, clear of the header. A 700x1000
      // content box puts the content at (35, 80) with a size of 630x880.
      content.Transform = new MatrixTransform(0.9, 0, 0, 0.88, 0.05 * page.ContentBox.Width, 0.07 * page.ContentBox.Height + 10);
      container.Children.Add(content);

      // The whole composition moves 2.5 margin widths right and one margin down. The returned page
      // has the full sheet size, with its boxes shifted by one margin.
      container.Transform = new TranslateTransform(m_Margin.Width * 2.5, m_Margin.Height);
    DocumentPage newpage = new DocumentPage(container, m_PageSize, Move(page.BleedBox), Move(page.ContentBox));
    return newpage;
    }
    public override bool IsPageCountValid
    {
      get
      {
        return m_Paginator.IsPageCountValid;
      }
    }
    public override int PageCount
    {
      get
      {
        return m_Paginator.PageCount;
      }
    }
    /// <summary>
    /// Reports the inner paginator's size, which after construction is the shrunken content size
    /// and not the sheet size passed in.
    /// </summary>
    public override Size PageSize
    {
      get
      {
        return m_Paginator.PageSize;
      }
      set
      {
        m_Paginator.PageSize = value;
      }
    }
    public override IDocumentPaginatorSource Source
    {
      get
      {
        return m_Paginator.Source;
      }
    }
    #endregion
  }
}
