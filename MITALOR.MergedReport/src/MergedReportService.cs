/*
 * Application service that lets the user pick positions and page numbering options in a dialog,
 * then builds the merged report for them on a new runtime. Show collects the choices and
 * optionally sorts the positions with StringNum so that trailing numbers compare by value. It then
 * calls start, which creates a MergedReportControler, runs it synchronously and disposes it. The
 * Controler property wires the controller's progress events to a progress window that opens on
 * start and closes on end. StringNum and a factory returning new service instances follow.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Threading;

using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

using MITALOR.Contracts;
using SellaVia;
using SellaVia.Log;
using SellaVia.Common;

namespace MITALOR.MergedReport
{
    public class MergedReportService : IMergedReportService
    {
        /// <summary>
        /// Set by OnReportProgressStarted; the changed and ended handlers depend on the start event
        /// having run first.
        /// </summary>
        private MergedReportProgress mrp;

        public event EventHandler ProgressEnd;
        public event EventHandler ProgressStart;

        #region Constructor

        public MergedReportService()
        {
            m_backgroundWorker.WorkerSupportsCancellation = true;
            m_backgroundWorker.WorkerReportsProgress = true;
            m_backgroundWorker.DoWork += OnDoWork;
            m_backgroundWorker.RunWorkerCompleted += OnRunWorkerCompleted;
            Positions = new ObservableCollection<IPosition>();
        }
        #endregion
        #region IService Members

        public string Name
        {
            get { return this.GetType().FullName; }
        }

        /// <summary>
        /// The container arrives only through this call, and start needs it to create runtimes;
        /// Dispose clears it again.
        /// </summary>
        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            ServiceContainer = sender;
        }

        #endregion

        #region IDispose Members

        public void Dispose()
        {
            ServiceContainer = null;
        }
        #endregion

        #region Properties

        // Bereitstellung ServiceKontainer übergeben vom ServiceManager
        private IApplicationService ServiceContainer { get; set; }

        // Position Liste für den Merged Report
        internal ObservableCollection<IPosition> Positions { get; private set; }


        #endregion

        #region Attributes

        /// <summary>
        /// Drives the path through OnDoWork and OnRunWorkerCompleted; start only cancels this
        /// worker and waits until it is idle.
        /// </summary>
        BackgroundWorker m_backgroundWorker = new BackgroundWorker();
        private MergedReportControler m_controler = null;

        #endregion

        #region Methods


        public void CancelProgress()
        {
            if (m_backgroundWorker.IsBusy)
                m_backgroundWorker.CancelAsync();
        }

        /// <summary>
        /// The setter compares references and moves the handlers from the old controller to the new
        /// one, so only the current controller's events reach the window. A disposed controller
        /// stays assigned until the next one replaces it.
        /// </summary>
        private MergedReportControler Controler
        {
            get
            {
                return m_controler;
            }
            set
            {
                if (value != Controler)
                {
                    if (Controler != null)
                    {
                        Controler.ProgressStart -= OnReportProgressStarted;
                        Controler.ProgressChanged -= OnReportProgressChanged;
                        Controler.ProgressEnd -= OnReportProgressEnded;
                    }

                    m_controler = value;

                    if (Controler != null)
                    {
                        Controler.ProgressStart += OnReportProgressStarted;
                        Controler.ProgressChanged += OnReportProgressChanged;
                        Controler.ProgressEnd += OnReportProgressEnded;
                    }
                }
            }
        }

        /* Abweichung zur Merged-Abfrage durch weitere Optionen  */
        private int pageStartNr = 1;
        /// <summary>
        /// Show copies these options from the dialog and start passes them to the controller; the
        /// defaults match the controller's two-argument constructor.
        /// </summary>
        private string pageNrPrefix = "";
        private string pageNrSuffix = "";
        private bool bFull = true;
        private bool bNoWatermaker = false;

        /// <summary>
        /// Only a dialog result of true starts a report. Any exception, including one rethrown by
        /// start, is logged with the cursor reset and does not reach the caller.
        /// </summary>
        public void Show(bool withPreview)
        {
            try
            {
                MergedReportWindow window = new MergedReportWindow();
                // Vorab die notwendigen Informationen sammeln (verwendete Position, page info,...)
                if (window.ShowDialog() == true)
                {
                    MergedReportViewModel vm = window.DataContext as MergedReportViewModel;
                    Positions = vm.PostionsToReport;
                    // report fullname 
                    pageStartNr = vm.PageStartNr;
                    pageNrPrefix = vm.PageNrPrefix;
                    pageNrSuffix =  vm.PageNrSuffix;
                    // Full or selection only
                    bFull = vm.IsFullReport;
                    bNoWatermaker = vm.NoWatermaker;

                    if (vm.IsSortedReport)
                    {
                        List<IPosition> tlist = new List<IPosition>(Positions);
                        // "Pos2" sorts before "Pos10" here, where plain string order would put it
                        // after.
                        tlist.Sort((a, b) => new StringNum(a.Name).CompareTo(new StringNum(b.Name)));
                        Positions = new ObservableCollection<IPosition>(tlist);
                    }
                    start();
                }
            }
            catch (Exception ex)
            {
                Application.Current.MainWindow.Cursor = Cursors.Arrow;
                LogWriter.Write(ELogType.Error, ex);
            }
        }

        /// <summary>
        /// Hilfsfunktion DoEvents
        /// </summary>
        static public void DoEvents()
        {
            if (Application.Current != null)
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(() => { }));
        }

        private void fireProgressStartEvent()
        {
            if (ProgressStart != null)
                ProgressStart(this, EventArgs.Empty);
        }

        private void fireProgressEndEvent()
        {
            if (ProgressEnd != null)
                ProgressEnd(this, EventArgs.Empty);
        }

        /// <summary>
        /// Waits for the worker to stop, then builds the report on the calling thread with a new
        /// runtime that the controller disposes. The wait cursor set here is reset by the
        /// controller after it shows the report.
        /// </summary>
        private void start()
        {

            try
            {
                CancelProgress();

                while (m_backgroundWorker.IsBusy)
                    DoEvents();

                if (Positions.Count > 0)
                {

                    Application.Current.MainWindow.Cursor = Cursors.Wait;
                    fireProgressStartEvent();
                    Controler = new MergedReportControler(ServiceContainer.CreateNewRuntime(), Positions, bFull, pageStartNr, pageNrPrefix, pageNrSuffix, bNoWatermaker);
                    Controler.CreateMergedReport();
                    Controler.Dispose();
                    fireProgressEndEvent();
                }
            }
            catch (Exception)
            {
                // The progress window, if one was opened, is closed before the exception moves on
                // to Show.
                if (mrp != null)
                    mrp.Close();
                throw;
            }
        }
        #endregion

        #region backgroundworker
        /// <summary>
        /// Builds a controller with the default options of the two-argument constructor and passes
        /// it to the completion handler as the result.
        /// </summary>
        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
            // Report
            MergedReportService mrsc = e.Argument as MergedReportService;
            if (mrsc != null)
            {
                mrsc.Controler = new MergedReportControler(mrsc.ServiceContainer.CreateNewRuntime(), mrsc.Positions);

                e.Result = mrsc.Controler;
            }
        }

        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A controller result starts that controller's own background run, which then produces
            // and shows the report.
            if (!(e.Cancelled) && e.Result is MergedReportControler && e.Result != null)
            {
                MergedReportControler vg = (MergedReportControler)e.Result;
                vg.start();
            }
        }

        private void OnReportProgressChanged(object sender, MergedReportProgressEventArgs e)
        {
            mrp.updateValue(e.ProgressValue, e.PosNr);
        }

        /// <summary>
        /// Each run creates a new window; CreateMergedReport raises this event before any progress
        /// change.
        /// </summary>
        private void OnReportProgressStarted(object sender, MergedReportProgressEventArgs e)
        {
            mrp = new MergedReportProgress();
            mrp.Show();
            mrp.updateValue(e.ProgressValue, "");
        }

        private void OnReportProgressEnded(object sender, MergedReportProgressEventArgs e)
        {
            mrp.updateValue(e.ProgressValue, "");
            mrp.Close();
        }
        #endregion
    }

    // Hilfsklasse zum Sortieren von Positionen mit Zahlen am Schluß
    // die wie echte Zahlen behandelt werden
    public class StringNum : IComparable<StringNum>
    {
        private List<string> _strings;
        private List<int> _numbers;

        /// <summary>
        /// Splits the value into alternating runs, always starting with a non-digit run that may be
        /// empty. "A12B3" gives strings A and B and numbers 12 and 3. "12" gives string "" and
        /// number 12, and an empty value gives two empty lists. A digit run beyond Int32 range
        /// makes Int32.Parse throw.
        /// </summary>
        public StringNum(string value)
        {
            // Bilde eine Stringliste und eine Zahlenliste, wobei
            // die letzte beim gleichen Index komplementär ist
            _strings = new List<string>();
            _numbers = new List<int>();
            bool parseInt = false;
            for (int i = 0; i < value.Length;)
            {
                int length = 0;
                // Lese so lange, bis das Ende erreicht ist oder der Typ wechselt.
                while (i + length < value.Length && Char.IsDigit(value[i + length]) == parseInt)
                    length++;

                if (parseInt) { _numbers.Add(Int32.Parse(value.Substring(i, length))); }
                else { _strings.Add(value.Substring(i, length)); }

                i += length;
                // Toggle mit dem parseInt Flag in jedem Schleifendurchlauf.
                parseInt = !parseInt;
            }
        }

        /// <summary>
        /// Führt einen Vergleich zweier StringNum Objekte in der 
        /// Sortierreihenfolge aus.
        /// </summary>
        /// <param name="other">
        /// Das zu vergleichende Objekt.
        /// </param>
        /// <returns>
        /// ein ganzzahliger Wert, der angibt, ob das erste Schlüssel kleiner, 
        /// gleich groß oder größer als das zweite ist 
        /// (negativer Wert, wenn size1-size2 < 0; 0 wenn size1-size2 = 0; 
        /// positiver Wert, wenn size1-size2 > 0)
        /// </returns>
        public int CompareTo(StringNum other)
        {
            // Alle Strings Schritt für Schritt vergleichen.
            int i = 0;
            // Text runs use culture-sensitive string.CompareTo and number runs compare by value,
            // so "Pos2" against "Pos10" gives 2 < 10 and a negative result. A side with no number
            // at index i sorts first, so "A" precedes "A1". If the text runs out, the shorter list
            // sorts first, so "A1" precedes "A1B".
            while (i < _strings.Count && i < other._strings.Count)
            {
                // Vergleiche die Strings.
                int result = _strings[i].CompareTo(other._strings[i]);

                // Sind die Strings identisch?
                if (result != 0)
                    return result;

                // Sind alle Zahlen verglichen?
                if (i < _numbers.Count && i < other._numbers.Count)
                {
                    // Vergleiche die Zahlen
                    result = _numbers[i].CompareTo(other._numbers[i]);

                    // Sind die Zahlen identisch?
                    if (result != 0)
                        return result;
                }
                else
                {
                    // Ist leer.
                    return (i == _numbers.Count && i == other._numbers.Count) ? 0 :
                        (i == _numbers.Count) ? -1 :
                        1;
                }

                i++;
            }

            // Ist die Länge zweier Strings gleich?
            return (i == _strings.Count && i == other._strings.Count) ? 0 :
                    (i == _strings.Count) ? -1 : 1;
        }
    }
    //=================================================== 
    //  MergedReportServiceFactory
    //---------------------------------------------------
    public class MergedReportServiceFactory : SellaVia.Common.IServiceFactory
    {

        /// <summary>
        /// Each call returns a new service whose container stays unset until
        /// OnApplicationServiceLoadFinished is called.
        /// </summary>
        public SellaVia.Common.IService CreateService()
        {
            return new MergedReportService();
        }
    }

}
