/*
 * Lets the user pick positions for a merged report and choose its output format. The tree is bound
 * to a single ProjectToReport root, whose positions come from the view model. The export buttons
 * store the format in settings and close with DialogResult true; Cancel closes without one. The
 * sort box rebinds the tree with sorted or original order. ProjectToReport keeps the root check
 * box and its positions in sync in both directions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using MITALOR.MergedReport;
using SellaVia;
using Telerik.Windows.Controls;
using System.Windows.Automation;

namespace MITALOR.MergedReport
{
    /// <summary>
    /// Interaction logic for MergedReport.xaml
    /// </summary>
    public partial class MergedReportWindow : Window
    {
        /// <summary>
        /// The list always holds exactly one project, and every handler uses projects[0].
        /// </summary>
        List<ProjectToReport> projects = new List<ProjectToReport>();
		MergedReportViewModel mrViewModel = new MergedReportViewModel();
        public MergedReportWindow()
        {
            
            InitializeComponent();
            DataContext = mrViewModel;
            this.Width = mrViewModel.PlusWidth;
            projects.Add(new ProjectToReport());
            projects[0].ProjectName = mrViewModel.ProjectLabel; 
            // Must run before PostionsToUse is read, which fills the list used below.
            mrViewModel.GetPosToUse();
            projects[0].PostionsToUse = mrViewModel.PostionsToUse;
			
			PosTreeView.ItemsSource = projects;
			PosTreeView.ExpandAll();
        }

        private void PDFReport_Click(object sender, RoutedEventArgs e)
        {
            // The chosen format goes through the setting, not a property; DialogResult true tells
            // the caller to go ahead.
            Setting.SetValue("Report", "ExportFormat", "Pdf");
            DialogResult = true;
            Close();
        }

        private void XPSReport_Click(object sender, RoutedEventArgs e)
        {
			Setting.SetValue("Report", "ExportFormat", "XPS");
			DialogResult = true;
            Close();
        }

        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
			Setting.SetValue("Report", "ExportFormat", "Preview");
			DialogResult = true;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            PosTreeView.SelectedItem = (PosTreeView.ItemsSource as List<ProjectToReport>)[0];
        }

        private void CheckSort_Checked(object sender, RoutedEventArgs e)
        {
            List<ReportPos> sortedPos = new List<ReportPos>(mrViewModel.PostionsToUse);
            // Sorts a copy, so the view model keeps its original order for unchecking.
            sortedPos.Sort((a,b) => (new StringNum(a.Name)).CompareTo(new StringNum(b.Name)));
            projects[0].PostionsToUse = sortedPos;
            // A new list instance makes the tree rebind, because the same List raises no change
            // notice.
            PosTreeView.ItemsSource = new List<ProjectToReport>(projects);
            PosTreeView.ExpandAll();
        }

        private void CheckSort_Unchecked(object sender, RoutedEventArgs e)
        {
            ObservableCollection<ReportPos> oc_Pos = new ObservableCollection<ReportPos>( mrViewModel.PostionsToUse);
            projects[0].PostionsToUse = oc_Pos;
            PosTreeView.ItemsSource = new List<ProjectToReport>(projects);
            PosTreeView.ExpandAll();
        }

		private void PosTreeView_Unchecked(object sender, Telerik.Windows.RadRoutedEventArgs e)
		{
			if (!(e.OriginalSource is RadTreeViewItem radTreeViewItem))
			{
				return;
			}
			// Only leaf items (positions) trigger the root recompute; the root item has children.
			if (!radTreeViewItem.HasItems)
			{
				projects[0].DetermineCheckState();
			}
		}

		private void PosTreeView_Checked(object sender, Telerik.Windows.RadRoutedEventArgs e)
		{
			if (!(e.OriginalSource is RadTreeViewItem radTreeViewItem))
			{
				return;
			}
			if (!radTreeViewItem.HasItems)
			{
				projects[0].DetermineCheckState();
			}
		}
	}



    public class ProjectToReport : ViewModelBase
    {
        public string ProjectName { get; set; }
        public IEnumerable<ReportPos> PostionsToUse { get; set; }

        private bool _isChecked = true;
		/// <summary>
		/// True while the root pushes its state down, so DetermineCheckState ignores the item
		/// changes this causes.
		/// </summary>
		private bool reentrancyCheck = false;

		public ToggleState CheckState
		{
			get { return _isChecked ? ToggleState.On : ToggleState.Off; }
			set
			{
				ToggleState toggleState = _isChecked ? ToggleState.On : ToggleState.Off;
				if (toggleState != value)
				{
					if (reentrancyCheck) return;
					reentrancyCheck = true;
					_isChecked = (value == ToggleState.On);
					UpdateCheckState();
					OnPropertyChanged(nameof(CheckState));
					reentrancyCheck = false;
				}
			}
		}
		/// <summary>
		/// Invalid positions are forced Off even when the root is On.
		/// </summary>
		private void UpdateCheckState()
		{
			foreach (ReportPos item in PostionsToUse)
			{
				if (item.ValidInput)
				{
					item.CheckState = CheckState;
				}
				else
					item.CheckState = ToggleState.Off;
			}
		}
		/// <summary>
		/// The root becomes On if any position is On and Off only when none are; for example, 1 of
		/// 5 checked gives On. It sets the field directly so the new state is not pushed back down.
		/// </summary>
		public void DetermineCheckState()
		{
			if (reentrancyCheck) return;
			int count = PostionsToUse.Count(x => x.CheckState == ToggleState.On);
			if (count == 0)
				_isChecked = false;
			else
				_isChecked = true;
			OnPropertyChanged(nameof(CheckState));
		}
	}
}
