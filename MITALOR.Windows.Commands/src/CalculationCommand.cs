/*
 * Gates and launches a calculation. The command registers itself with the calculation service
 * found through ApplicationServices and derives its enabled state from that service and its
 * current position. On execute it first applies the parameter silently through the shared apply
 * command, then starts the service. The service's start, finish and clear callbacks only raise
 * CanExecuteChanged so the UI asks again.
 */
using System;
using System.Windows.Input;
using MITALOR.Contracts;
using MITALOR.Services;

namespace MITALOR.Windows.Commands
{
	/// <summary>
	/// Enabled only when the service is idle and both MITALOR and GARSARIX results exist with valid input;
	/// it listens to the calculation service so the UI re-queries after start, finish or clear.
	/// </summary>
	internal class CalculationCommand : ICommand, ICalculationCalculatedListener, ICalculationServiceListener, IServiceListener, ICalculationStartedListener, ICalculationClearedListener
	{
		public event EventHandler CanExecuteChanged;
		
		private ICalculationService m_calculationService = null;

		/// <summary>
		/// Holds the last answer from CanExecute. Starting at true means a first query that fails
		/// raises CanExecuteChanged once.
		/// </summary>
		private bool isOk = true;

		public CalculationCommand()
		{
			m_calculationService = ApplicationServices.getService<ICalculationService>();
			if (m_calculationService != null)
				m_calculationService.attach(this);
		}

		public bool CanExecute(object parameter)
		{
			bool bOldState = isOk;			
			if (m_calculationService != null && !m_calculationService.IsBusy && m_calculationService.Position != null && m_calculationService.Position.ResultsMITALOR != null && m_calculationService.Position.ResultsMITALOR.IsInputValid && m_calculationService.Position.ResultsGARSARIX != null && m_calculationService.Position.ResultsGARSARIX.IsInputValid)
				isOk = true;
			else
				isOk = false;

				// Raised only when the answer flips, e.g. from true to false; the re-query that
				// follows yields the same value and raises nothing.
				if (bOldState != isOk && CanExecuteChanged != null)
				CanExecuteChanged(this, EventArgs.Empty);

			return isOk;
		}

		public void Execute(object parameter)
		{
			((PositionApplyCommand)CommandProvider.cmdApply).SetSilence(true);
			// Silence makes an already existing position be overwritten without a confirmation
			// prompt.
			CommandProvider.cmdApply.Execute(parameter);


			m_calculationService.Start();
		}

		public void OnCalculated(object sender, IResults result)
		{
			if (CanExecuteChanged != null)
				CanExecuteChanged(sender, EventArgs.Empty);
		}

		public void OnStarted(object sender, EventArgs e)
		{
			if (CanExecuteChanged != null)
				CanExecuteChanged(sender, EventArgs.Empty);
		}

		public void OnCleared(object sender, EventArgs e)
		{
			if (CanExecuteChanged != null)
				CanExecuteChanged(sender, EventArgs.Empty);
		}
	}
}
