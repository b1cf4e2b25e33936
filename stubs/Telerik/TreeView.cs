// Stand-in for Telerik UI for WPF: RadTreeView and RadTreeViewItem with check boxes (option elements),
// CheckState and the Checked/Unchecked events.
using System.Collections;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using Telerik.Windows;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A tree of <see cref="RadTreeViewItem"/>s. With <see cref="IsOptionElementsEnabled"/> every item
    /// shows a check box tied to its <see cref="RadTreeViewItem.CheckState"/>; a change of an item's
    /// CheckState raises <see cref="Checked"/> (On) or <see cref="Unchecked"/> (Off) from that item.
    /// </summary>
    public class RadTreeView : TreeView
    {
        public static readonly DependencyProperty IsOptionElementsEnabledProperty = DependencyProperty.Register(
            nameof(IsOptionElementsEnabled), typeof(bool), typeof(RadTreeView), new PropertyMetadata(false));

        public static readonly RoutedEvent CheckedEvent = EventManager.RegisterRoutedEvent(
            nameof(Checked), RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadTreeView));

        public static readonly RoutedEvent UncheckedEvent = EventManager.RegisterRoutedEvent(
            nameof(Unchecked), RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadTreeView));

        // Containers are made lazily, during layout; these hold what ExpandAll and SelectedItem ask of
        // containers that do not exist yet. Both are dropped when ItemsSource changes.
        private bool expandAll;
        private object pendingSelection;

        public bool IsOptionElementsEnabled
        {
            get { return (bool)GetValue(IsOptionElementsEnabledProperty); }
            set { SetValue(IsOptionElementsEnabledProperty, value); }
        }

        public event RadRoutedEventHandler Checked
        {
            add { AddHandler(CheckedEvent, value); }
            remove { RemoveHandler(CheckedEvent, value); }
        }

        public event RadRoutedEventHandler Unchecked
        {
            add { AddHandler(UncheckedEvent, value); }
            remove { RemoveHandler(UncheckedEvent, value); }
        }

        /// <summary>
        /// The selected item; setting it selects the item's container, or the container made for it later.
        /// </summary>
        public new object SelectedItem
        {
            get { return base.SelectedItem; }
            set
            {
                RadTreeViewItem container = FindContainer(this, value);
                if (container != null)
                {
                    pendingSelection = null;
                    container.IsSelected = true;
                }
                else
                {
                    pendingSelection = value;
                }
            }
        }

        /// <summary>
        /// Expands every item, also those whose containers are made later for the current ItemsSource.
        /// </summary>
        public void ExpandAll()
        {
            expandAll = true;
            foreach (object item in Items)
                (ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem)?.ExpandSubtree();
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            expandAll = false;
            pendingSelection = null;
            base.OnItemsSourceChanged(oldValue, newValue);
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadTreeViewItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            if (element is RadTreeViewItem container)
                PrepareItem(container, item);
        }

        /// <summary>
        /// Called for the container of every item of the tree, at any depth.
        /// </summary>
        internal void PrepareItem(RadTreeViewItem container, object item)
        {
            container.Tree = this;
            if (expandAll)
                container.IsExpanded = true;
            if (pendingSelection != null && Equals(item, pendingSelection))
            {
                pendingSelection = null;
                container.IsSelected = true;
            }
            if (IsOptionElementsEnabled)
                container.ShowOptionElement();
        }

        private static RadTreeViewItem FindContainer(ItemsControl parent, object item)
        {
            if (parent.ItemContainerGenerator.ContainerFromItem(item) is RadTreeViewItem found)
                return found;
            foreach (object child in parent.Items)
            {
                if (parent.ItemContainerGenerator.ContainerFromItem(child) is RadTreeViewItem childContainer
                    && (found = FindContainer(childContainer, item)) != null)
                    return found;
            }
            return null;
        }
    }

    /// <summary>
    /// An item of a <see cref="RadTreeView"/>.
    /// </summary>
    public class RadTreeViewItem : TreeViewItem
    {
        public static readonly DependencyProperty CheckStateProperty = DependencyProperty.Register(
            nameof(CheckState), typeof(ToggleState), typeof(RadTreeViewItem),
            new PropertyMetadata(ToggleState.Off, OnCheckStateChanged));

        private CheckBox optionElement;

        public ToggleState CheckState
        {
            get { return (ToggleState)GetValue(CheckStateProperty); }
            set { SetValue(CheckStateProperty, value); }
        }

        /// <summary>
        /// The tree this item belongs to; set when the item is prepared.
        /// </summary>
        internal RadTreeView Tree { get; set; }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadTreeViewItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            if (Tree != null && element is RadTreeViewItem container)
                Tree.PrepareItem(container, item);
        }

        /// <summary>
        /// Shows the header inside a check box that sets <see cref="CheckState"/> when clicked. The value
        /// is set as a current value, so a binding on CheckState (e.g. from the item container style)
        /// passes it on to its source.
        /// </summary>
        internal void ShowOptionElement()
        {
            if (optionElement != null && Header == optionElement)
                return;
            var box = new CheckBox
            {
                Content = Header,
                ContentTemplate = HeaderTemplate,
                IsChecked = ToIsChecked(CheckState),
            };
            box.Click += (sender, e) => SetCurrentValue(CheckStateProperty, box.IsChecked == true ? ToggleState.On : ToggleState.Off);
            optionElement = box;
            HeaderTemplate = null;
            Header = box;
        }

        private static bool? ToIsChecked(ToggleState state)
        {
            switch (state)
            {
                case ToggleState.On:
                    return true;
                case ToggleState.Off:
                    return false;
                default:
                    return null;
            }
        }

        private static void OnCheckStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = (RadTreeViewItem)d;
            var state = (ToggleState)e.NewValue;
            if (item.optionElement != null)
                item.optionElement.IsChecked = ToIsChecked(state);
            if (state == ToggleState.On)
                item.RaiseEvent(new RadRoutedEventArgs(RadTreeView.CheckedEvent, item));
            else if (state == ToggleState.Off)
                item.RaiseEvent(new RadRoutedEventArgs(RadTreeView.UncheckedEvent, item));
        }
    }
}
