// Stand-in for the SellaVia framework: plain WPF stand-ins for its dialogs and services (PDF
// preview, update check, contact window, e-mail).
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace SellaVia.PdfViewer
{
    /// <summary>
    /// Modal preview of a PDF file; it names the file and does not keep it open.
    /// </summary>
    public class PdfPreview : Window
    {
        public PdfPreview(string pdfFileName)
        {
            Width = 600;
            Height = 200;
            Content = new TextBlock { Text = pdfFileName, Margin = new Thickness(12), TextWrapping = TextWrapping.Wrap };
        }
    }
}

namespace SellaVia.Update.WpfDialog
{
    /// <summary>
    /// Update check. There is no update server: the check finds no update and reports that it is
    /// done on the thread that started it.
    /// </summary>
    public class BackgroundUpdateCheck
    {
        public event EventHandler UpdateSearchCompleted;

        public void Start(string productName)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            if (context != null)
                context.Post(_ => UpdateSearchCompleted?.Invoke(this, EventArgs.Empty), null);
            else
                UpdateSearchCompleted?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace SellaVia.Contact
{
    /// <summary>
    /// Contact window of the maker.
    /// </summary>
    public static class DalnonoContact
    {
        public static void Show()
        {
            new Window { Title = "Contact", Width = 400, Height = 200 }.ShowDialog();
        }
    }
}

namespace SellaVia
{
    /// <summary>
    /// Opens a new e-mail to the address in the default mail program.
    /// </summary>
    public static class EMail
    {
        public static void Start(string address)
        {
            Process.Start(new ProcessStartInfo("mailto:" + address) { UseShellExecute = true });
        }
    }
}
