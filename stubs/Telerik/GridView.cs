// Stand-in for Telerik UI for WPF: the data grid (DataControl, RadGridView), on the WPF DataGrid.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Telerik's base of data controls; only its selection event is used. It is the WPF selector's
    /// SelectionChanged event, which the grid raises (bubbling) when its selection changes.
    /// </summary>
    public static class DataControl
    {
        public static readonly RoutedEvent SelectionChangedEvent = Selector.SelectionChangedEvent;
    }

    /// <summary>
    /// The data grid: a WPF DataGrid (rows from ItemsSource, SelectedItem, columns). Each of its
    /// <see cref="GroupDescriptors"/> groups the rows through the group descriptions of the items'
    /// collection view (<see cref="ItemsControl.Items"/>); a descriptor names no member, so it puts all
    /// rows into one group (key null). The plain grid draws no group headers and shows the rows in order.
    /// </summary>
    public class RadGridView : DataGrid
    {
        public RadGridView()
        {
            GroupDescriptors = new ObservableCollection<GroupDescriptor>();
            GroupDescriptors.CollectionChanged += (sender, e) =>
            {
                Items.GroupDescriptions.Clear();
                foreach (GroupDescriptor descriptor in GroupDescriptors)
                    Items.GroupDescriptions.Add(new OneGroupDescription());
            };
        }

        public ObservableCollection<GroupDescriptor> GroupDescriptors { get; }

        /// <summary>
        /// The plain grid has no group headers, so no group is ever collapsed: there is nothing to expand.
        /// </summary>
        public void ExpandGroup(IGroup group)
        {
        }

        /// <summary>
        /// Gives every row the same group name (null).
        /// </summary>
        private sealed class OneGroupDescription : GroupDescription
        {
            public override object GroupNameFromItem(object item, int level, CultureInfo culture)
            {
                return null;
            }
        }
    }
}
