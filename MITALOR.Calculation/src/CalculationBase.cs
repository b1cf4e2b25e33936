/*
 * Serves as the abstract base for calculations: it owns a BackgroundWorker set up for progress and
 * cancellation, resolves its services from an application service, and forwards notifications to
 * attached listeners. InitServices must run before Position or the subclasses use the services,
 * because viewController stays null until then and Position dereferences it. A client is attached
 * by interface: attach subscribes it to each protected event whose listener interface it
 * implements, and detach removes those subscriptions. Subclasses implement Start and MultiDesign
 * and raise events through the fire methods, while Calculate hands off to Start.
 */
using System;

using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

using MITALOR.Contracts;


namespace MITALOR.Calculation {

    internal abstract class CalculationBase : INotifyPropertyChanged, ICalculationBase {

        protected delegate void CalculatedEventHandler(object sender, IResults result);

        /// <summary>
        /// Holds every attached client so that attach and detach can reject duplicates and unknown
        /// clients.
        /// </summary>
        protected List<ICalculationServiceListener> calculationServiceListenerList = new List<ICalculationServiceListener>();

        protected IFactoryService factoryService;
        protected IViewController viewController;
        protected IPlusService plus;
        protected BackgroundWorker backgroundWorker;
        protected IApplicationService applicationService;

        /// <summary>
        /// Cancel sets isCanceled so that repeated calls are ignored, and Clear sets isCleared;
        /// IsBusy reports isBusy.
        /// </summary>
        protected bool isBusy = false;
        protected bool isCleared = false;
        protected bool isCanceled = false;

        public event PropertyChangedEventHandler PropertyChanged;

        #region Events

        protected event CalculatedEventHandler calculatedEvent;
        protected event EventHandler startedEvent;
        protected event EventHandler clearedEvent;
        protected event ProgressChangedEventHandler progressChangedEvent;


        #endregion Events

        /// <summary>
        /// Both flags are needed here: ReportProgress in Cancel throws InvalidOperationException
        /// unless WorkerReportsProgress is true, and CancelAsync does the same unless
        /// WorkerSupportsCancellation is true.
        /// </summary>
        public CalculationBase() {
            backgroundWorker           = new BackgroundWorker();
            backgroundWorker.WorkerReportsProgress       = true;
            backgroundWorker.WorkerSupportsCancellation  = true;
        }

        /// <summary>
        /// Resolves the services in order. If any lookup throws, the message is traced and the
        /// original exception is rethrown with its stack intact, so fields assigned before the
        /// failure keep their values.
        /// </summary>
        public void InitServices(IApplicationService applicationService) {

            try {

                this.applicationService = applicationService;
                viewController = applicationService.GetService<IViewController>();
                factoryService = applicationService.GetService<IFactoryService>();
                plus           = applicationService.GetService<IPlusService>();

                DataBaseService = applicationService.GetService<IDataBaseService>();

            } catch (Exception e) {
                Trace.WriteLine(string.Format("Unexpected Exception in InitServices: {0}", e.Message, "Calculation"));
                throw;
            }
        }

        #region Properties

        /// <summary>
        /// Uses "as", so a model that is not an IPosition gives null rather than an exception;
        /// Clear relies on that null check.
        /// </summary>
        public IPosition Position {
            get {
                return viewController.Model as IPosition;
            }
        }

        /// <summary>
        /// Reports false when no plus service was resolved.
        /// </summary>
        public bool IsPlusVersionEnabled {
            get {
                if (plus != null)
                    return plus.Enabled;
                else
                    return false;
            }
        }

        protected IDataBaseService DataBaseService { get; set; }

        public bool IsBusy {
            get {
                return isBusy;
            }
        }

        /// <summary>
        /// Defaults to false; subclasses override it to report their own outcome.
        /// </summary>
        public virtual bool IsSuccessful {
            get {
                return false;
            }
        }

        #endregion Properties

        #region Protected Methods

        /// <summary>
        /// Each fire method checks for subscribers first, so raising an event with no listeners
        /// does nothing.
        /// </summary>
        protected void fireProgressChanged(ProgressChangedEventArgs e) {

            if (progressChangedEvent != null)
                progressChangedEvent(this, e);
        }

        protected void fireCleared() {

            if (clearedEvent != null)
                clearedEvent(this, EventArgs.Empty);
        }

        protected void fireStarted() {

            if (startedEvent != null)
                startedEvent(this, EventArgs.Empty);
        }

        protected void fireCalculated() {

            // Sends null as the result, so OnCalculated handlers receive no IResults through this
            // path.
            if (calculatedEvent != null)
                calculatedEvent(this, null);
        }

        /// <summary>
        /// Uses the generic event args so that handlers get both the old and the new value, not
        /// only the property name.
        /// </summary>
        protected virtual void firePropertyChanged<T>(string propertyName, T oldValue, T newValue) {
            if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs<T>(propertyName, oldValue, newValue)); ; }
        }

        #endregion Protected Methods

        #region Public Methods

        /// <summary>
        /// Acts only while the worker is running and no cancel is pending. It requests
        /// cancellation, then reports 0 percent through the worker's ProgressChanged.
        /// </summary>
        public void Cancel() {

            if (backgroundWorker.IsBusy && !isCanceled) {

                backgroundWorker.CancelAsync();
                backgroundWorker.ReportProgress(0);
                isCanceled = true;
            }
        }

        /// <summary>
        /// Results are cleared only when a position exists, but the cleared event fires either way.
        /// </summary>
        public void Clear() {

            isCleared = true;

            if (Position != null) {

                if (Position.ResultsGARSARIX != null)
                    Position.ResultsGARSARIX.Clear();

                if (Position.ResultsMITALOR != null)
                    Position.ResultsMITALOR.Clear();
            }

            fireCleared();
        }

        public void Calculate(IPosition position) {

            try {
                Start();
            } catch (Exception e) {
                // The rethrown exception keeps the message and inner exception of the original but
                // not its type or stack.
                throw new Exception(e.Message, e.InnerException);
            }
        }

        public void Dispose() {

        }

        /// <summary>
        /// Returns false for a client that is already attached. Otherwise a client that implements
        /// several listener interfaces is subscribed to each matching event.
        /// </summary>
        public bool attach(ICalculationServiceListener client) {

            if (!calculationServiceListenerList.Contains(client)) {

                calculationServiceListenerList.Add(client);

                ICalculationCalculatedListener calculatedListener = client as ICalculationCalculatedListener;
                if (calculatedListener != null)
                    this.calculatedEvent += new CalculatedEventHandler(calculatedListener.OnCalculated);

                ICalculationStartedListener startedListener = client as ICalculationStartedListener;
                if (startedListener != null)
                    this.startedEvent += new EventHandler(startedListener.OnStarted);

                ICalculationClearedListener clearedListener = client as ICalculationClearedListener;
                if (clearedListener != null)
                    this.clearedEvent += new EventHandler(clearedListener.OnCleared);

                ICalculationProgressChangedListener progressListener = client as ICalculationProgressChangedListener;
                if (progressListener != null)
                    this.progressChangedEvent += new ProgressChangedEventHandler(progressListener.OnProgressChanged);

                return true;
            } else
                return false;
        }

        /// <summary>
        /// The new delegates built here compare equal to the ones added in attach because they have
        /// the same target and method, so -= removes those subscriptions. Returns false for a
        /// client that was never attached.
        /// </summary>
        public bool detach(ICalculationServiceListener client) {

            if (calculationServiceListenerList.Contains(client)) {

                calculationServiceListenerList.Remove(client);

                ICalculationCalculatedListener calculatedListener = client as ICalculationCalculatedListener;
                if (calculatedListener != null)
                    this.calculatedEvent -= new CalculatedEventHandler(calculatedListener.OnCalculated);

                ICalculationStartedListener startedListener = client as ICalculationStartedListener;
                if (startedListener != null)
                    this.startedEvent -= new EventHandler(startedListener.OnStarted);

                ICalculationClearedListener clearedListener = client as ICalculationClearedListener;
                if (clearedListener != null)
                    this.clearedEvent -= new EventHandler(clearedListener.OnCleared);

                ICalculationProgressChangedListener progressListener = client as ICalculationProgressChangedListener;
                if (progressListener != null)
                    this.progressChangedEvent -= new ProgressChangedEventHandler(progressListener.OnProgressChanged);

                return true;
            } else
                return false;
        }

        #endregion Public Methods

        /// <summary>
        /// Subclasses receive the candidate anchors and report back through the ref lists, which
        /// they may fill or replace.
        /// </summary>
        public abstract void MultiDesign(
            List<IGarsarixAnchor> availableAnchor, 
            ref List<IGarsarixAnchor> suitableAnchors, 
            ref List<IResults> resultsList, 
            ref List<string> screwClassList, 
            ref List<string> utilizationList
        );

        /// <summary>
        /// Calculate calls this, and any exception it throws is wrapped there.
        /// </summary>
        public abstract void Start();
    }
}
