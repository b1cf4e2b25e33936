/*
 * Builds one report per selected position and merges them into a single XPS or PDF document, which
 * the report generator then shows. For each position, iterate loads it into the view controller,
 * waits for the calculation service, redraws the 3D image and asks the ReportGenerator for an XPS
 * document. The page start number advances by each document's page count. Documents and their temp
 * file names collect in two parallel lists that MergePosReports consumes. One shared progress args
 * object is raised through three events. The work runs either synchronously through
 * CreateMergedReport or on a BackgroundWorker through start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;

using MITALOR.Contracts;
using MITALOR.ViewModel;

using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Xps;

namespace MITALOR.MergedReport
{
    public class MergedReportControler : IDisposable
    {
        public event EventHandler<MergedReportProgressEventArgs> ProgressChanged;
        public event EventHandler<MergedReportProgressEventArgs> ProgressEnd;
        public event EventHandler<MergedReportProgressEventArgs> ProgressStart;

        protected virtual void OnProgressChanged(MergedReportProgressEventArgs e)
        {
            // The delegate is copied to a local before the null check, so a handler removed
            // between check and call cannot cause a null invocation.
            EventHandler<MergedReportProgressEventArgs> handler = ProgressChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnProgressEnd(MergedReportProgressEventArgs e)
        {
            EventHandler<MergedReportProgressEventArgs> handler = ProgressEnd;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnProgressStart(MergedReportProgressEventArgs e)
        {
            EventHandler<MergedReportProgressEventArgs> handler = ProgressStart;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Cancellation is cooperative: iterate polls CancellationPending between steps and
        /// returns, keeping the documents collected so far.
        /// </summary>
        BackgroundWorker m_backgroundWorker = new BackgroundWorker();
        
        // Report generator
        ReportGenerator rg = new ReportGenerator();
        /// <summary>
        /// The two lists are parallel: index i of each belongs to the same position, and
        /// MergeXpsDocumentToPdf pairs them by index.
        /// </summary>
        List<XpsDocument> posDocuments = new List<XpsDocument>();
        List<string> tempnamelist = new List<string>();

        /// <summary>
        /// One hidden viewport serves the controller's whole lifetime, reused for every position
        /// and released in Dispose.
        /// </summary>
        private GraphicImagen gi = new GraphicImagen();

        /// <summary>
        /// Every event raise uses this single instance, so ProgressValue accumulates across the
        /// start, iteration and merge steps.
        /// </summary>
        MergedReportProgressEventArgs args = new MergedReportProgressEventArgs();

        public MergedReportControler()
        {
            m_backgroundWorker.WorkerSupportsCancellation = true;
            m_backgroundWorker.WorkerReportsProgress = true;
            m_backgroundWorker.DoWork += OnDoWork;
            m_backgroundWorker.RunWorkerCompleted += OnRunWorkerCompleted;
        }

        public MergedReportControler(IApplicationService runtime, IList<IPosition> positions) : this()
        {
            Runtime = runtime;
            Positions = positions;
            rg.InitOptions(true, 1, "", "", false); // default to all
        }

        public MergedReportControler(IApplicationService runtime, IList<IPosition> positions, bool full, int startPageNr = 1, string prefix = "", string suffix ="", bool bNoWatermaker=false) : this()
        {
            Runtime = runtime;
            Positions = positions;
            rg.InitOptions(full, startPageNr, prefix, suffix, bNoWatermaker);
        }

        IApplicationService Runtime { get; set; }

        IList<IPosition> Positions { get; set; }

        #region IDisposable Members

        /// <summary>
        /// Pumps the dispatcher until the worker stops, then disposes the runtime it was given, so
        /// callers must not use that runtime afterwards.
        /// </summary>
        public void Dispose()
        {
            while (m_backgroundWorker.IsBusy)
            {
                m_backgroundWorker.CancelAsync();
                DoEvents();
            }

            Positions = null;

            Runtime.Dispose();
            Runtime = null;

            gi.Dispose();
            GC.Collect();
        }

        #endregion


        /// <summary>
        /// Invoking an empty delegate at Background priority returns only after the dispatcher has
        /// handled queued work of higher priority, such as input and rendering. This keeps the
        /// window responsive inside the long loops that call it. Without an application it does
        /// nothing.
        /// </summary>
        public static void DoEvents()
        {
            if (Application.Current != null)
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(() => { }));
        }
        #region backgroundworker
        /// <summary>
        /// Runs on the worker thread; the argument is the controller passed by start. Cancel is
        /// copied from the pending flag so that completion skips merging and showing.
        /// </summary>
        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
            args.ProgressValue = 0;
            args.PosNr = "";
            OnProgressStart(args);
            // Report
            MergedReportControler reg = e.Argument as MergedReportControler;
            if (reg != null)
            {
                reg.iterate();
                e.Cancel = reg.m_backgroundWorker.CancellationPending;
            }
        }

        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failed or cancelled run merges and shows nothing; an error is logged.
            bool completed = e.Error == null && !e.Cancelled;
            if (completed)
                MergePosReports();
            else if (e.Error != null)
                SellaVia.Log.LogWriter.Write(SellaVia.Log.ELogType.Error, e.Error);
            args.ProgressValue = 100;
            args.PosNr = "";
            OnProgressEnd(args);

            Application.Current.MainWindow.Cursor = Cursors.Arrow;
            // Only a completed run is shown, but rg is cleared in every case.
            if (completed)
                rg.showReport();
            rg.Clear();
        }

        #endregion

        /// <summary>
        /// Starten des Hintergrundprozesses.
        /// </summary>
        public void start()
        {
            // A running job is cancelled and the dispatcher pumped until it stops, because
            // RunWorkerAsync throws while the worker is busy.
            while (m_backgroundWorker.IsBusy)
            {
                m_backgroundWorker.CancelAsync();
                DoEvents();
            }
            m_backgroundWorker.RunWorkerAsync(this);
        }

        /// <summary>
        /// Synchronous path, which needs at least one position because Positions[0] names the first
        /// progress label. Progress starts at 0 and reaches 5 after the block stream is read.
        /// Iteration adds about 85, merging may add more, and the end event sets it to 100.
        /// </summary>
        public void CreateMergedReport()
        {
            args.ProgressValue = 0;
            args.PosNr = Positions[0].Name;
            OnProgressStart(args);
            DoEvents();
            
            args.ProgressValue = 5;
            gi.ReadImageStreamInBackground();
            OnProgressChanged(args);
            DoEvents();

            iterate();
            MergePosReports();
            args.ProgressValue = 100;
            args.PosNr = "";
            OnProgressEnd(args);

            Application.Current.MainWindow.Cursor = Cursors.Arrow;
            rg.showReport();
            rg.Clear();
        }


        public void iterate()
        {
            IViewController vc = Runtime.GetService<IViewController>();
            ICalculationService cs = Runtime.GetService<ICalculationService>();
            vc.Enabled = true;
            // Each position's share is rounded up. With 3 positions, ceil(28.33) = 29 each, so
            // progress is 5 + 87 = 92 after the loop.
            int val = Convert.ToInt32(Math.Ceiling(85.0 / Positions.Count));
            foreach (IPosition pos in Positions)
            {
                if (m_backgroundWorker.CancellationPending)
                    return;

                args.PosNr = pos.Name;
                vc.Model = pos;
                cs.Start();

                // The calculation runs on its own while the dispatcher is pumped so queued UI work
                // keeps running; a cancellation during the wait returns at once.
                while (cs.IsBusy)
                {
                    if (m_backgroundWorker.CancellationPending)
                        return;
                    DoEvents();
                }

                if (m_backgroundWorker.CancellationPending) return;
                // GraphicImagen mit der zu zeichnenden Pos setzen
                gi.Pos2draw = pos;

                gi.CreateGraphicImageInBackground();

                rg.Pos2Report = pos;
                XpsDocument xpsDocument = rg.CreateXpsReportBackground();
                if (xpsDocument != null)
                {
                    // The next position continues the page numbering: starting at 1 with a 4-page
                    // document, the next starts at 5. A null document adds no pages and no list
                    // entry.
                    rg.PageStartNr += rg.PageCount;
                    posDocuments.Add(xpsDocument);
                    tempnamelist.Add(rg.ReportFileName);
                }

                args.ProgressValue += val;
                OnProgressChanged(args);
                DoEvents();
            }
        }

        /// <summary>
        /// The merged document is returned still open for the caller. Every source document is
        /// closed and disposed here, so the list cannot be merged again.
        /// </summary>
        public XpsDocument MergeXpsDocument(string newFile, List<XpsDocument> sourceDocuments)
        {
            if (File.Exists(newFile))
            {
                File.Delete(newFile);
            }

            XpsDocument mergedDocument;
            mergedDocument = new XpsDocument(newFile, FileAccess.ReadWrite);
            XpsDocumentWriter docWriter = XpsDocument.CreateXpsDocumentWriter(mergedDocument);
            FixedDocumentSequence fds = new FixedDocumentSequence();
 
            // progressShare doubles per document and adds one progress point once it reaches 1:
            // with 20 documents it starts at 0.5, so every document from the first adds a point,
            // and the merge can push progress past 100 before the end event sets it to 100.
            double progressShare = 10.0 / sourceDocuments.Count;


            foreach (XpsDocument originalDocument in sourceDocuments)
            {
                using (XpsDocument doc = originalDocument)
                {
                    FixedDocumentSequence docSeq = doc.GetFixedDocumentSequence();
                    foreach (DocumentReference docRef in docSeq.References)
                    {
                        // A new reference with the same Source and BaseUri resolves to the same
                        // part of the source package. The document is loaded and attached now
                        // because the source is closed before docWriter.Write runs after the loop.
                        DocumentReference dr = new DocumentReference();
                        dr.Source = docRef.Source;
                        ((IUriContext)dr).BaseUri = ((IUriContext)docRef).BaseUri;
                        FixedDocument fd = dr.GetDocument(true);
                        dr.SetDocument(fd);
                        fds.References.Add(dr);
                    }
                    doc.Close();
                    // progress
                    progressShare = progressShare + progressShare;
                    if (progressShare >= 1)
                    {
                        args.ProgressValue += 1;
                        OnProgressChanged(args);
                        DoEvents();
                    }
                }
            }
            docWriter.Write(fds);
            return mergedDocument;
        }

        /// <summary>
        /// Each XPS part is converted to a PDF file beside it (same name, "xps" swapped for "pdf")
        /// and its pages are appended. A part that fails to close, convert or open ends the merge
        /// with its error.
        /// </summary>
        public void MergeXpsDocumentToPdf(string newFile, List<XpsDocument> sourceDocuments, List<string> tempnamelist)
        {
            if (File.Exists(newFile))
            {
                File.Delete(newFile);
            }

            PdfDocument mergedDocument = new PdfDocument();
            double progressShare = 10.0 / tempnamelist.Count;
            for (int i = 0; i < sourceDocuments.Count; i++)
            {
                try
                {
                    sourceDocuments[i].Close();
                    string s = tempnamelist[i];
                    // The last three characters are dropped whatever they are: "pos1.xps" becomes
                    // "pos1." and then "pos1.pdf".
                    s = s.Substring(0, s.Length - 3); // remove xps
                    s = s + "pdf";
                    XpsConverter.Convert(tempnamelist[i], s, 0);
                    // Import mode lets pages be added to another PdfDocument; they are appended in
                    // page order after earlier parts.
                    PdfDocument singlePDFDocument = PdfReader.Open(s, PdfDocumentOpenMode.Import);
                    int count = singlePDFDocument.PageCount;
                    for (int hh = 0; hh < count; hh++)
                    {
                        PdfPage page = singlePDFDocument.Pages[hh];
                        mergedDocument.AddPage(page);
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
            mergedDocument.Save(newFile);
        }

        /// <summary>
        /// Merges the collected documents into a temp file with a random name, hands the result to
        /// rg for display, then removes the per-position temp files.
        /// </summary>
        private void MergePosReports()
        {
            try
            {
                string newFile = Path.GetTempPath() + Path.GetRandomFileName();

                string ExportFormat = SellaVia.Setting.GetValue<string>("Report", "ExportFormat", "");
                // "Pdf" and "Preview" write the PDF to the random name plus .pdf, while rg gets an
                // XpsDocument opened at the same name plus .xps. Any other setting, including the
                // empty default, merges to XPS.
                if (ExportFormat == "Pdf" || ExportFormat == "Preview")
                {
                    string s = newFile + ".pdf";
                    MergeXpsDocumentToPdf(s, posDocuments, tempnamelist);
                    rg.ReportFileName = newFile + ".xps";
                    rg.XpsReport = new XpsDocument(rg.ReportFileName, FileAccess.ReadWrite);
                }
                else
                {
                    newFile = newFile + ".xps";
                    XpsDocument mergedDocument = MergeXpsDocument(newFile, posDocuments);
                    rg.ReportFileName = newFile;
                    rg.XpsReport = mergedDocument;
                }
                // Alle temporären Dateien löschen
                try
                {
                    // Deletion failures are swallowed, so the merged result stays with rg even
                    // when a temp file cannot be removed.
                    foreach (string tempname in tempnamelist)
                    {
                        if (File.Exists(tempname))
                        {
                            File.Delete(tempname);
                        }
                        if (ExportFormat == "Pdf" || ExportFormat == "Preview")
                        {
                            string s = tempname;
                            s = s.Substring(0, s.Length - 3); // remove xps
                            s = s + "pdf";
                            if (File.Exists(s))
                            {
                                File.Delete(s);
                            }
                        }
                    }
                   
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}
