/*
 * Window code-behind for the progress display. updateValue writes the value and a "Pos "-prefixed
 * label into its view model, and the bar's value-changed handler shows the percentage as text.
 */
using Telerik.Windows.Controls;
using System;
using System.Windows;
using System.Windows.Controls;

namespace MITALOR.MergedReport
{
    /// <summary>
    /// Interaction logic for MergedReportProgress.xaml
    /// </summary>
    public partial class MergedReportProgress : Window
    {
        MergedReportViewModel mrViewModel;

        public MergedReportProgress()
        {
            InitializeComponent();
            mrViewModel = new MergedReportViewModel();
            this.DataContext = mrViewModel;
        }

        public void updateValue(int val, string pos)
        {
            mrViewModel.ProgressValue = val;
            mrViewModel.ProgressPosNr = "Pos " + pos;
        }
        private void RadProgressBar1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Value over the bar's range times 100, rounded by Convert.ToInt32: for a 0 to 200
            // range and value 75, 37.5 becomes 38 %.
            var r = Convert.ToInt32(ReportProgress.Value / (ReportProgress.Maximum - ReportProgress.Minimum) * 100);
            PercentageLabel.Text = r.ToString() + " %";
        }
    }
}
