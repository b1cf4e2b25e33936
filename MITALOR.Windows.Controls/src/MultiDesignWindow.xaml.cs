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
		/// Closes the window. The button's command (cmdCalcSelectedItem, bound in the XAML) runs after
		/// this handler, as WPF runs a button's Click handlers first, and applies the selected anchor.
		/// </summary>
		private void SelectButton_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// The columns are made from the properties of the rows; the utilisation column takes its
		/// header from the view model.
		/// </summary>
		private void gridView_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
		{
			if (e.PropertyName == nameof(AnchorMxL.Util))
				e.Column.Header = ((MultiDesignViewModel)DataContext).UtilisationHeader;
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
