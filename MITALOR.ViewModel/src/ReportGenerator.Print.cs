/*
 * Prints an XPS report through a WPF print dialog, turns an XPS file into a PDF with an external
 * Ghostscript tool and opens it in Adobe Reader, and resets the report state. InvokePrint and
 * StartPdfConvertion each take their input as parameters, while Clear works on the generator's
 * shared fields.
 */
using SellaVia;
using MITALOR.Contracts;
using System.Windows.Xps.Packaging;
using System.Windows;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using MITALOR.Contracts.ViewModels;
using MITALOR.Services;
using SellaVia.Log;
using SellaVia.SoftReg;

namespace MITALOR.ViewModel
{
	public partial class ReportGenerator : ResultViewModelBase
	{
		private void InvokePrint(XpsDocument xpsDocument)
		{
			//	print pdf xps
			PrintDialog pd = new PrintDialog();

			//	enable page range selection in PrintDialog
			pd.PageRangeSelection = PageRangeSelection.AllPages;
			pd.UserPageRangeEnabled = true;

			//	 set paper size
			System.Printing.PageMediaSize pageMediaSize = new System.Printing.PageMediaSize(System.Printing.PageMediaSizeName.ISOA4);
			// Sets A4 as the paper size in the print ticket before the dialog opens, so the dialog
			// starts with A4 already chosen.
			pd.PrintTicket.PageMediaSize = pageMediaSize;

			bool? showDialog = pd.ShowDialog();

			if (showDialog == true) {
				System.Windows.Documents.FixedDocumentSequence fixedDocumentSequence = xpsDocument.GetFixedDocumentSequence();

				// When the user picks a page range, the document's paginator is wrapped together
				// with pd.PageRange. Otherwise the whole document sequence is printed.
				if (pd.PageRangeSelection == PageRangeSelection.UserPages) {
					//	check if a page range was selected
					System.Windows.Documents.DocumentPaginator paginator = new PageRangeDocumentPaginator(fixedDocumentSequence.DocumentPaginator, pd.PageRange
					);
					pd.PrintDocument(paginator, "print report");
				} else {
					pd.PrintDocument(fixedDocumentSequence.DocumentPaginator, "print report");
				}
			}

		}

		void StartPdfConvertion(string pdfPath, string xpsPath)
		{
			//	create PDF from XPS with Ghostscript
			System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
			startInfo.UseShellExecute = true;
			startInfo.FileName = "gxps.exe";
			startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
			startInfo.Arguments = @"-sDEVICE=pdfwrite -dNOPAUSE -sOutputFile=";

			// Each path is put in quotes so that paths with spaces reach the tool as one argument
			// each.
			startInfo.Arguments += "\"" + pdfPath + "\"";
			startInfo.Arguments += " ";
			startInfo.Arguments += "\"" + xpsPath + "\"";

			try {
				// Waits for the converter to finish, so the PDF is fully written before the reader
				// is started below.
				using (System.Diagnostics.Process proc = System.Diagnostics.Process.Start(startInfo)) {
					proc.WaitForExit();
				}
			} catch {
				throw;
			}

			//	show PDF in AdobeReader
			startInfo = new System.Diagnostics.ProcessStartInfo();
			startInfo.FileName = "AcroRd32.exe";
			startInfo.Arguments = "\"" + pdfPath + "\"";
			startInfo.Verb = "open";
			try {
				System.Diagnostics.Process.Start(startInfo);
			} catch {
				throw;
			}
		}

		public void Clear()
		{
			pos2report = null;
			xpsReport = null;
            
			// The file is deleted before reportFileName is blanked, because the path is lost once
			// the name is reset.
			if (File.Exists(reportFileName))
				File.Delete(reportFileName);
			reportFileName = ""; 

			// Page numbering starts again at 1, with no pages counted and no prefix or suffix.
			pagestartnr = 1;
			pagecount = 0;
			pagenrprefix = "";
			pagenrsuffix = "";
		}

	}
}
