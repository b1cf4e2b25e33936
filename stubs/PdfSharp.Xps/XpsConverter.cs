// Stand-in for the XPS to PDF converter of PDFsharp (PdfSharp.Xps): it writes a PDF with one page
// of the same size per page of the XPS document; the page content is not drawn.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using PdfSharp.Pdf;

namespace PdfSharp.Xps
{
    public static class XpsConverter
    {
        /// <summary>
        /// Converts the document with the given index of the XPS file's document sequence.
        /// </summary>
        public static void Convert(string xpsFilename, string pdfFilename, int docIndex)
        {
            using (ZipArchive xps = ZipFile.OpenRead(xpsFilename))
            using (var pdf = new PdfDocument())
            {
                ZipArchiveEntry sequence = xps.Entries.First(e => e.FullName.EndsWith(".fdseq", StringComparison.OrdinalIgnoreCase));
                string document = Sources(xps, sequence).ElementAt(docIndex);
                foreach (string page in Sources(xps, xps.GetEntry(document)))
                {
                    XElement fixedPage = XElement.Load(xps.GetEntry(page).Open());
                    PdfPage pdfPage = pdf.AddPage();
                    // XPS measures in 1/96 inch, PDF in points (1/72 inch)
                    pdfPage.Width = PdfSharp.Drawing.XUnit.FromPoint((double)fixedPage.Attribute("Width") * 72 / 96);
                    pdfPage.Height = PdfSharp.Drawing.XUnit.FromPoint((double)fixedPage.Attribute("Height") * 72 / 96);
                }
                pdf.Save(pdfFilename);
            }
        }

        /// <summary>
        /// The parts that a sequence or a document names in its Source attributes, as entry names.
        /// </summary>
        private static string[] Sources(ZipArchive xps, ZipArchiveEntry part)
        {
            string folder = Path.GetDirectoryName(part.FullName).Replace('\\', '/');
            return XElement.Load(part.Open()).Descendants()
                .Select(e => (string)e.Attribute("Source"))
                .Where(s => s != null)
                .Select(s => Uri.UnescapeDataString(s.StartsWith("/") ? s.Substring(1) : (folder.Length > 0 ? folder + "/" + s : s)))
                .ToArray();
        }
    }
}
