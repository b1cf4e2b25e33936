using SellaVia.Common;
using SellaVia.Log;
using SellaVia.Measurement;
using MITALOR.Contracts;
using MITALOR.Services;
using System;
using System.Windows;

namespace MITALOR.ViewModel
{
	/// <summary>
	/// The StatusBarViewModel is a ViewModel for the StatusBar.
	/// </summary>
	public class StatusBarViewModel : ViewModelBase, ICalculationStartedListener, ICalculationServiceListener, IServiceListener, ICalculationCalculatedListener, ICalculationClearedListener, ICalculationProgressChangedListener, IView
	{
        private IPlusService plusService;
		private Visibility progressBarVisibility = Visibility.Hidden;
		private double progressBarValue = 0;
        private string vertext = "MITALOR";
        /// <summary>
        /// Reads the first AssemblyDescriptionAttribute of the entry assembly when the instance is
        /// built. If the entry assembly has no such attribute, indexing [0] throws and the view
        /// model cannot be created.
        /// </summary>
        private string ver = ((System.Reflection.AssemblyDescriptionAttribute)System.Reflection.Assembly.GetEntryAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyDescriptionAttribute), false)[0]).Description;

		/// <summary>
		/// This method represents the constructor for the StatusBarViewModel class.
		/// </summary>
		public StatusBarViewModel()
		{
            // The service is looked up once here for the subscription; if it is missing then,
            // later plus changes never refresh the version text.
            plusService = ApplicationServices.getService<IPlusService>();

            if (plusService != null)
               plusService.PropertyChanged += plusService_PropertyChanged;
        }


        /// <summary>
        /// Starts as "MITALOR" and only gains the version once OnLoaded runs, e.g. "MITALOR 5.2" or "MITALOR
        /// 5.2 PLUS" when ver is "5.2".
        /// </summary>
        public string MITALORVersion
        {
            get { return vertext; }
            set { if (vertext != value)
                {
                    vertext = value;
                    firePropertyChangedEvent("MITALORVersion");
                }
            }             
        }

        /// <summary>
        /// Fixed to millimetres and kilonewtons, so these symbols never change and raise no change
        /// notification.
        /// </summary>
        public string MainLinearUnitSymbol
        {
            get { return Linear.mm.Symbol; }
        }


        public string MainPointloadUnitSymbol
        {
            get { return Pointload.kN.Symbol; }
        }

        /// <summary>
        /// This property gets the Visibility of the progress bar.
        /// </summary>
        public Visibility ProgressBarVisibility
		{
			get { return progressBarVisibility; }
		}

		/// <summary>
		/// This property gets the value of the progress bar.
		/// </summary>
		public double ProgressBarValue
		{
			get { return progressBarValue; }
		}

		/// <summary>
		/// This event handler is invoked when the OnLoaded event is fired.
		/// </summary>
		protected internal override void OnLoaded()
		{
			// Attach here pairs with Detach in OnUnLoaded; both are guarded because either service
			// may be absent.
			if (ViewController != null)
				ViewController.Attach(this);

			if (CalculationService != null)
				CalculationService.attach(this);

            // Sets the version text on load because the plus handler only fires on later changes
            // to the unlock or active state.
            if (IsPlusVersionEnabled)
                MITALORVersion = $"MITALOR {ver} PLUS";
            else
                MITALORVersion = $"MITALOR {ver}";
		}

		/// <summary>
		/// This event handler is invoked when the (inherited) OnUnLoaded event is fired.
		/// </summary>
		protected internal override void OnUnLoaded()
		{
			if (ViewController != null)
				ViewController.Detach(this);

			if (CalculationService != null)
				CalculationService.detach(this);
		}

		/// <summary>
		/// This method is called when the model object is about to be destroyed and allows the model to cleanup.
		/// </summary>
		public override void Dispose()
		{
		}
		
		/// <summary>
		/// This method is called when a calculation was started.
		/// </summary>
		/// <param name="sender">The sender of this event.</param>
		/// <param name="e">The event arguments associated with this event.</param>
		public void OnStarted(object sender, EventArgs e)
		{
			progressBarVisibility = Visibility.Visible;
			firePropertyChangedEvent("ProgressBarVisibility");
		}
		
		/// <summary>
		/// This method is called when the calculation has finished.
		/// </summary>
		/// <param name="sender">The sender of this event.</param>
		/// <param name="result">The result for the calculation.</param>
		public void OnCalculated(object sender, IResults result)
		{
			progressBarVisibility = Visibility.Hidden;
			firePropertyChangedEvent("ProgressBarVisibility");
		}

		/// <summary>
		/// This method is called when the calculation has been cleared.
		/// </summary>
		/// <param name="sender">The sender of this event.</param>
		/// <param name="e">The event arguments associated with this event.</param>
		public void OnCleared(object sender, EventArgs e)
		{
			// The value is reset without notifying, so a bound bar keeps its old value until the
			// next progress report; only visibility is announced.
			progressBarValue = 0;
			progressBarVisibility = Visibility.Hidden;
			firePropertyChangedEvent("ProgressBarVisibility");
		}

	    /// <summary>
		/// This event is raised when the calculation has updated the progress status.
		/// </summary>
		/// <param name="sender">The sender of this event.</param>
		/// <param name="e">The event arguments that provides information about progress percentage.</param>
		public void OnProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
	    {
            // Takes the percentage as given, so the bar expects a 0 to 100 range.
            progressBarValue = e.ProgressPercentage;
            firePropertyChangedEvent("ProgressBarValue");
	    }

		/// <summary>
		/// The PropertyChanged event handler.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The <code>PropertyChanged</code> arguments.</param>
		public void ModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "IModel":
					break;
			}
        }

        /// <summary>
        /// Queries the service on every read rather than using the cached field, so it reflects the
        /// service's current Enabled value.
        /// </summary>
        public bool IsPlusVersionEnabled
        {
            get
            {
                var plus = getService<IPlusService>();

                if (plus != null)
                    return plus.Enabled;
                return false;
            }
        }

        private void plusService_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Both unlock and active changes can flip the edition, so either one rebuilds the
                // version text and notifies IsPlusVersionEnabled.
                case nameof(IPlusService.IsUnlock):
                case nameof(IPlusService.Enabled):
                    if (!IsPlusVersionEnabled)
                        MITALORVersion = $"MITALOR {ver}";
                    else
                        MITALORVersion = $"MITALOR {ver} PLUS";

                    firePropertyChangedEvent("IsPlusVersionEnabled");
                    break;
            }
        }
    }
}
