using MITALOR.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace MITALOR.Windows.Controls
{
	/// <summary>
	/// Interaktionslogik für MultiDesignWindow.xaml
	/// </summary>
	public partial class MultiDesignWindow : Window
	{
		public MultiDesignWindow()
		{
			InitializeComponent();
			this.DataContext = new MultiDesignViewModel();
		}

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Both buttons only close the window; no selection is returned here.
		/// </summary>
		private void SelectButton_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// Only when the grid has groups and rows are the first group expanded and its first
			// row selected, so an empty list opens with nothing selected.
			if (gridView.Items.Groups.Count > 0 && gridView.Items.Count > 0)
			{
				gridView.ExpandGroup(gridView.Items.Groups[0] as Telerik.Windows.Data.IGroup);
				gridView.SelectedItem = gridView.Items[0];
			}
		}
	}
}
