/*
 * Wraps a replaceable calculation core and relays its notifications to the rest of the
 * application. The service registers itself as a listener on each core it creates, forwarding the
 * core's started, progress, cleared and calculated callbacks both to clients registered through
 * attach and to its own public events. A fresh core is created on load, on each Start and whenever
 * the design code changes. Other changes to the view controller's properties clear the current
 * results, except for a set of ignored names. OnApplicationServiceLoadFinished has to run before
 * Start, because Position reads the view controller stored there.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MITALOR.Contracts;
using MITALOR.Services;
using SellaVia.Log;

namespace MITALOR.Calculation
{
    class CalculationService : Contracts.ICalculationService, ICalculationCalculatedListener, ICalculationStartedListener, ICalculationClearedListener, ICalculationProgressChangedListener
    {
        #region Klassenmember
        /// <summary>
        /// Clients registered through attach. The list keeps each client from being subscribed
        /// twice to the private events.
        /// </summary>
        private List<ICalculationServiceListener> CalculationServiceListenerList = new List<ICalculationServiceListener>();

        private IApplicationService applicationService = null;
        private IViewController viewController;

        private ICalculationBase calculationCore = null;

        private System.Diagnostics.Stopwatch stopWatch;

        /// <summary>
        /// Static, so all instances share it. Start resets it, Cancel sets it, and fireCalculated
        /// reads it to hold back the calculated notifications of a cancelled run.
        /// </summary>
        internal static bool CancellationPending = false;

        #endregion

        #region Konstruktor / Destruktor
        public CalculationService()
        {
            stopWatch = new System.Diagnostics.Stopwatch();
        }
        #endregion

        #region ICalculationService

        public string Name
        {
            get
            {
                return this.GetType().FullName;
            }
        }

        /// <summary>
        /// Re-sends the outcome of the last run without recalculating: calculated notifications if
        /// the core succeeded, cleared notifications otherwise.
        /// </summary>
        public void ShowResults()
        {
            if (IsSuccessful)
            {
                fireCalculated();
            }
            else fireCleared();
        }

        public bool IsSuccessful
        {
            get
            {
                return this.calculationCore.IsSuccessful;
            }
        }

        /// <summary>
        /// Creates the core on first access if load has not created one yet.
        /// </summary>
        public ICalculationBase SelectedCalculationCore
        {
            get
            {
                if (this.calculationCore == null)
                    SetCalculationCore();
                return this.calculationCore;
            }
        }

        public IApplicationService GetApplicationService
        {
            get
            {
                return this.applicationService;
            }
        }

        public IPosition Position
        {
            get
            {
                // Null when the view controller's model does not implement IPosition.
                return viewController.Model as IPosition;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region IService

        public void Dispose()
        {
        }

        #endregion

        #region IServiceListener

        /// <summary>
        /// Stores the view controller that Position relies on and subscribes to its property
        /// changes. It then builds the first core with the now-known application service.
        /// </summary>
        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            this.applicationService = sender;
            this.viewController = sender.GetService<IViewController>();
            this.viewController.PropertyChanged += new PropertyChangedEventHandler(viewController_PropertyChanged);
            SetCalculationCore();
        }

        #endregion

        #region IAttachableService m. 

        /// <summary>
        /// Subscribes one handler for each listener interface the client implements. For example, a
        /// client that is both a started and a cleared listener gets two subscriptions. Returns
        /// false, and changes nothing, if the client is already attached.
        /// </summary>
        public bool attach(ICalculationServiceListener client)
        {
            if (!this.CalculationServiceListenerList.Contains(client))
            {
                this.CalculationServiceListenerList.Add(client);

                if (client is ICalculationCalculatedListener)
                    this.calculatedEvent += (client as ICalculationCalculatedListener).OnCalculated;

                if (client is ICalculationStartedListener)
                    this.startedEvent += (client as ICalculationStartedListener).OnStarted;

                if (client is ICalculationClearedListener)
                    this.clearedEvent += (client as ICalculationClearedListener).OnCleared;

                if (client is ICalculationProgressChangedListener)
                    this.progressChangedEvent += (client as ICalculationProgressChangedListener).OnProgressChanged;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Undoes exactly what attach subscribed. Returns false for a client that was never
        /// attached.
        /// </summary>
        public bool detach(ICalculationServiceListener client)
        {
            if (this.CalculationServiceListenerList.Contains(client))
            {
                this.CalculationServiceListenerList.Remove(client);

                if (client is ICalculationCalculatedListener)
                    this.calculatedEvent -= (client as ICalculationCalculatedListener).OnCalculated;

                if (client is ICalculationStartedListener)
                    this.startedEvent -= (client as ICalculationStartedListener).OnStarted;

                if (client is ICalculationClearedListener)
                    this.clearedEvent -= (client as ICalculationClearedListener).OnCleared;

                if (client is ICalculationProgressChangedListener)
                    this.progressChangedEvent -= (client as ICalculationProgressChangedListener).OnProgressChanged;

                return true;
            }
            return false;
        }

        #endregion

        #region ICalculationClient m. 

        /// <summary>
        /// Callbacks from the core this service attached itself to in SetCalculationCore; each one
        /// forwards to the matching fire method.
        /// </summary>
        public void OnCleared(object sender, EventArgs e)
        {
            fireCleared();
        }

        public void OnStarted(object sender, EventArgs e)
        {
            fireStarted();
        }

        /// <summary>
        /// The core's result is not passed on; fireCalculated hands listeners a null result.
        /// </summary>
        public void OnCalculated(object sender, IResults result)
        {
            fireCalculated();
        }

        public void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            fireProgressChanged(e);
        }

        #endregion

        #region Calculation Service

        public void Clear()
        {
            if (this.calculationCore != null)
                this.calculationCore.Clear();
        }

        public bool IsBusy
        {
            get
            {
                return this.calculationCore != null && this.calculationCore.IsBusy;
            }
        }

        /// <summary>
        /// Acts as a toggle: while a run is busy, a call cancels that run instead of starting
        /// another. Exceptions are logged together with the position's data XML and are not
        /// rethrown.
        /// </summary>
        public void Start()
        {
            try
            {
                CancellationPending = false;
                if (this.IsBusy)
                {
                    Cancel();
                    return;
                }
                // Each run gets a fresh core.
                SetCalculationCore();
                this.calculationCore.Calculate(Position);
            }
            catch (Exception ex)
            {
                IDataElementService dataElementService = ApplicationServices.getService<IDataElementService>();
                LogWriter.Write(ELogType.ERROR, ex, dataElementService.Root.GetDataXML((SellaVia.Data.IDataXMLValues)Position));
            }
        }

        public void Cancel()
        {
            CancellationPending = true;
            this.calculationCore.Cancel();
        }

        /// <summary>
        /// Unhooks this service from the previous core before replacing it. Without this, the old
        /// core's callbacks and property changes would keep arriving. The new core is initialised
        /// with applicationService before this service attaches to it.
        /// </summary>
        private void SetCalculationCore()
        {
            if (this.calculationCore != null)
            {
                (calculationCore as CalculationBase).detach(this);
                (calculationCore as CalculationBase).PropertyChanged -= CalculationService_PropertyChanged;
            }

            this.calculationCore = new CalculationDIBt();

            (this.calculationCore as CalculationBase).InitServices(applicationService);

            (this.calculationCore as CalculationBase).attach(this);
            (this.calculationCore as CalculationBase).PropertyChanged += CalculationService_PropertyChanged;
        }

        /// <summary>
        /// Re-raises the core's property changes as this service's own.
        /// </summary>
        private void CalculationService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.firePropertyChanged(e);
        }

        /// <summary>
        /// Collapses property names into groups before deciding what to do. Changes to results,
        /// count or remark do not touch the calculation inputs, so they return without clearing. A
        /// design code change swaps in a new core and then clears. Any other name falls through to
        /// Clear.
        /// </summary>
        private void viewController_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var property = e.PropertyName;
            if (property.StartsWith("ResultsGARSARIX.")) property = "Results";
            if (property.StartsWith("ResultsMITALOR.")) property = "Results";
            // The length check keeps Substring from throwing on short names. For example,
            // "FOCUSED_Wall" becomes "FOCUSED", while "FOCUSED_" on its own stays unchanged; both
            // then clear.
            if (property.Length > 8 && property.Substring(0, 8) == "FOCUSED_") property = "FOCUSED";
            switch (property)
            {
                case "IModel":
                    return;
                case "Common.DesignCode":
                    SetCalculationCore();
                    break;
                case "Common.Count":
                case "Common.Remark":
                case "Results":
                case "ResultsMITALOR":
                case "ResultsGARSARIX":
                    return;
            }
            Clear();
        }
        #endregion

        #region Eventhandling
        /// <summary>
        /// Private events that carry the handlers of attached clients, kept apart from the public
        /// Started, Calculated and Cleared events.
        /// </summary>
        private delegate void CalculatedEventHandler(object sender, IResults result);

        private event CalculatedEventHandler calculatedEvent;

        private event EventHandler startedEvent;

        private event EventHandler clearedEvent;

        private event ProgressChangedEventHandler progressChangedEvent;


        protected virtual void firePropertyChanged<T>(string propertyName, T oldValue, T newValue)
        {
            if (PropertyChanged != null)
            {
                // Wraps the name and both values in the contract's typed event-args so subscribers
                // can read the old and new values.
                PropertyChanged(this, new Contracts.PropertyChangedEventArgs<T>(propertyName, oldValue, newValue));
            }
        }

        protected virtual void firePropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        private void fireProgressChanged(ProgressChangedEventArgs e)
        {
            if (this.progressChangedEvent != null)
                this.progressChangedEvent(this, e);
        }

        /// <summary>
        /// Attached clients are notified first, then subscribers of the public Cleared event.
        /// </summary>
        private void fireCleared()
        {
            if (this.clearedEvent != null)
                this.clearedEvent(this, EventArgs.Empty);
            if (Cleared != null)
                Cleared(this, EventArgs.Empty);
        }
        /// <summary>
        /// Resets the stopwatch so the time traced later covers only this run.
        /// </summary>
        private void fireStarted()
        {
            System.Diagnostics.Trace.WriteLine("---- Berechnung gestartet", "Calculation");
            this.stopWatch.Reset();
            this.stopWatch.Start();

            if (this.startedEvent != null)
                this.startedEvent(this, EventArgs.Empty);

            if (Started != null)
                Started(this, EventArgs.Empty);
        }

        /// <summary>
        /// Stops the timer in both cases. A cancelled run only traces its elapsed time and notifies
        /// no one. Otherwise the Calculated event carries the current core's IsSuccessful value.
        /// </summary>
        private void fireCalculated()
        {
            this.stopWatch.Stop();
            if (!CancellationPending)
            {
                // Converts milliseconds to seconds; with this format 1234 ms prints as 1.234 and
                // 1500 ms as 1.5.
                System.Diagnostics.Trace.WriteLine(string.Format("---- Berechnung beendet {0:0.0##} s", this.stopWatch.ElapsedMilliseconds / 1000f), "Calculation");

                if (this.calculatedEvent != null)
                    this.calculatedEvent(this, null);
                if (Calculated != null)
                    Calculated(this, new SellaVia.Services.CalculationEventArgs() { IsSuccessful = IsSuccessful });
            }
            else
            {
                System.Diagnostics.Trace.WriteLine(string.Format("---- Berechnung abgebrochen {0:0.0##} s", this.stopWatch.ElapsedMilliseconds / 1000f), "Calculation");
            }
        }

        #endregion

        #region ICalculationClient
        /// <summary>
        /// Public events for consumers that subscribe directly instead of attaching through attach.
        /// </summary>
        public event EventHandler Started;
        public event EventHandler<SellaVia.Services.CalculationEventArgs> Calculated;
        public event EventHandler Cleared;
        #endregion
    }
}
