// Stand-in for Telerik UI for WPF: the data grid (DataControl, RadGridView).
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A control over data items with one selected item. Setting <see cref="SelectedItem"/> to another
    /// value raises the bubbling <see cref="SelectionChangedEvent"/> from the control.
    /// </summary>
    public abstract class DataControl : Control
    {
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectionChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DataControl));

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            nameof(SelectedItem), typeof(object), typeof(DataControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (DataControl)d;
            control.RaiseEvent(new RoutedEventArgs(SelectionChangedEvent, control));
        }
    }

    /// <summary>
    /// The data grid: rows in <see cref="Items"/>, grouped by <see cref="GroupDescriptors"/> (see
    /// <see cref="DataItemCollection"/>). The stand-in draws nothing.
    /// </summary>
    public class RadGridView : DataControl
    {
        public RadGridView()
        {
            GroupDescriptors = new ObservableCollection<GroupDescriptor>();
            Items = new DataItemCollection(GroupDescriptors);
        }

        public ObservableCollection<GroupDescriptor> GroupDescriptors { get; }

        public DataItemCollection Items { get; }

        /// <summary>
        /// Marks a group of <see cref="DataItemCollection.Groups"/> as expanded; any other value is ignored.
        /// </summary>
        public void ExpandGroup(IGroup group)
        {
            if (group is ItemGroup itemGroup && Items.Groups.Contains(group))
                itemGroup.IsExpanded = true;
        }
    }
}
