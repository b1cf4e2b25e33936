/*
 * Shows the merged report through an IMergedReportService after silently applying the parameter
 * via the shared apply command. It is enabled whenever a service is set.
 */
using System;
using System.Windows.Input;
using MITALOR.Contracts;

namespace MITALOR.Windows.Commands
{
	internal class MergeReportCommand : ICommand
	{

		public event EventHandler CanExecuteChanged;
		private IMergedReportService m_mergedReportService = null;

		/// <summary>
		/// The protected parameterless constructor leaves the service null, so CanExecute is false
		/// until MergedPrintingService is set.
		/// </summary>
		protected MergeReportCommand() { }

		public MergeReportCommand(IMergedReportService mergedPrintingService) : this()
		{
			MergedPrintingService = mergedPrintingService;
		}

		public IMergedReportService MergedPrintingService
		{
			get { return m_mergedReportService; }
			set
			{
				// Assigning the same service again raises nothing; a different one, including
				// null, makes listeners re-query.
				if (value != MergedPrintingService)
				{
					m_mergedReportService = value;
					fireCanExecuteChanged();
				}
			}
		}

		public bool CanExecute(object parameter)
		{
			return MergedPrintingService != null;
		}

		public void Execute(object parameter)
		{

			((PositionApplyCommand)CommandProvider.cmdApply).SetSilence(true);
			CommandProvider.cmdApply.Execute(parameter);
			MergedPrintingService.Show(false);
        }

		private void fireCanExecuteChanged()
		{
			if (CanExecuteChanged != null)
				CanExecuteChanged(this, EventArgs.Empty);
		}
	}
}
