// Stand-in for Telerik UI for WPF: the docking controls (RadDocking, RadSplitContainer, RadPaneGroup,
// RadPane, DockState) with SaveLayout/LoadLayout, and RadListBox.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Where a split container is docked.
    /// </summary>
    public enum DockState
    {
        DockedLeft,
        DockedRight,
        DockedTop,
        DockedBottom,
    }

    /// <summary>
    /// The docking site: its items are the <see cref="RadSplitContainer"/>s. The stand-in shows them
    /// one below the other (no docking, dragging or floating); it saves and loads which pane group is
    /// in which container, which pane is in which group, in which order, and the panes' visibility.
    /// </summary>
    public class RadDocking : ItemsControl
    {
        /// <summary>
        /// Writes the current layout to <paramref name="destination"/> as XML (see DockingLayout);
        /// the stream stays open.
        /// </summary>
        public void SaveLayout(Stream destination)
        {
            if (destination == null)
                throw new ArgumentNullException(nameof(destination));

            var layout = new DockingLayout();
            foreach (RadSplitContainer container in Items.OfType<RadSplitContainer>())
            {
                var savedContainer = new DockingLayout.Container
                {
                    InitialPosition = container.ReadLocalValue(RadSplitContainer.InitialPositionProperty) == DependencyProperty.UnsetValue
                        ? null
                        : container.InitialPosition.ToString(),
                };
                foreach (RadPaneGroup group in container.Items.OfType<RadPaneGroup>())
                {
                    var savedGroup = new DockingLayout.Group { Name = group.Name };
                    foreach (RadPane pane in group.Items.OfType<RadPane>())
                        savedGroup.Panes.Add(new DockingLayout.Pane { Name = pane.Name, Visibility = pane.Visibility.ToString() });
                    savedContainer.Groups.Add(savedGroup);
                }
                layout.Containers.Add(savedContainer);
            }
            layout.Write(destination);
        }

        /// <summary>
        /// Applies a layout written by <see cref="SaveLayout"/>: the n-th saved container gives the n-th
        /// container its initial position; named groups and panes are moved into the container or group
        /// they were saved in, in the saved order, and panes get their saved visibility. Names that are not
        /// found are skipped; elements the layout does not mention stay where they are. A stream that
        /// does not hold a valid layout throws before anything is changed.
        /// </summary>
        public void LoadLayout(Stream source)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));

            DockingLayout layout = DockingLayout.Read(source);
            foreach (DockingLayout.Container savedContainer in layout.Containers)
            {
                if (savedContainer.InitialPosition != null && !Enum.IsDefined(typeof(DockState), savedContainer.InitialPosition))
                    throw new InvalidDataException("Unknown initial position '" + savedContainer.InitialPosition + "'.");
                foreach (DockingLayout.Pane savedPane in savedContainer.Groups.SelectMany(g => g.Panes))
                {
                    if (!Enum.IsDefined(typeof(Visibility), savedPane.Visibility))
                        throw new InvalidDataException("Unknown visibility '" + savedPane.Visibility + "'.");
                }
            }

            // The named groups and panes as they are now, with the control that holds each.
            List<RadSplitContainer> containers = Items.OfType<RadSplitContainer>().ToList();
            var groups = new Dictionary<string, RadPaneGroup>();
            var panes = new Dictionary<string, RadPane>();
            var owners = new Dictionary<FrameworkElement, ItemsControl>();
            foreach (RadSplitContainer container in containers)
            {
                foreach (RadPaneGroup group in container.Items.OfType<RadPaneGroup>())
                {
                    owners[group] = container;
                    if (!string.IsNullOrEmpty(group.Name))
                        groups[group.Name] = group;
                    foreach (RadPane pane in group.Items.OfType<RadPane>())
                    {
                        owners[pane] = group;
                        if (!string.IsNullOrEmpty(pane.Name))
                            panes[pane.Name] = pane;
                    }
                }
            }

            int count = Math.Min(containers.Count, layout.Containers.Count);
            for (int i = 0; i < count; i++)
            {
                DockingLayout.Container savedContainer = layout.Containers[i];
                RadSplitContainer container = containers[i];
                if (savedContainer.InitialPosition == null)
                    container.ClearValue(RadSplitContainer.InitialPositionProperty);
                else
                    container.InitialPosition = (DockState)Enum.Parse(typeof(DockState), savedContainer.InitialPosition);

                int groupIndex = 0;
                foreach (DockingLayout.Group savedGroup in savedContainer.Groups)
                {
                    if (string.IsNullOrEmpty(savedGroup.Name) || !groups.TryGetValue(savedGroup.Name, out RadPaneGroup group))
                        continue;
                    Place(group, owners, container, groupIndex++);

                    int paneIndex = 0;
                    foreach (DockingLayout.Pane savedPane in savedGroup.Panes)
                    {
                        if (string.IsNullOrEmpty(savedPane.Name) || !panes.TryGetValue(savedPane.Name, out RadPane pane))
                            continue;
                        Place(pane, owners, group, paneIndex++);
                        pane.Visibility = (Visibility)Enum.Parse(typeof(Visibility), savedPane.Visibility);
                    }
                }
            }
        }

        /// <summary>
        /// Puts <paramref name="element"/> at <paramref name="index"/> among the items of
        /// <paramref name="target"/>, taking it out of the control that holds it now.
        /// </summary>
        private static void Place(FrameworkElement element, Dictionary<FrameworkElement, ItemsControl> owners, ItemsControl target, int index)
        {
            ItemsControl owner = owners[element];
            if (owner == target && target.Items.IndexOf(element) == index)
                return;
            owner.Items.Remove(element);
            target.Items.Insert(Math.Min(index, target.Items.Count), element);
            owners[element] = target;
        }
    }

    /// <summary>
    /// A docked area of the docking site: its items are the <see cref="RadPaneGroup"/>s.
    /// </summary>
    public class RadSplitContainer : ItemsControl
    {
        public static readonly DependencyProperty InitialPositionProperty = DependencyProperty.Register(
            nameof(InitialPosition), typeof(DockState), typeof(RadSplitContainer), new PropertyMetadata(DockState.DockedLeft));

        public DockState InitialPosition
        {
            get { return (DockState)GetValue(InitialPositionProperty); }
            set { SetValue(InitialPositionProperty, value); }
        }
    }

    /// <summary>
    /// A group of panes shown as tabs.
    /// </summary>
    public class RadPaneGroup : TabControl
    {
    }

    /// <summary>
    /// A pane: one tab of a <see cref="RadPaneGroup"/> with a single content.
    /// </summary>
    public class RadPane : TabItem
    {
    }

    public class RadListBox : ListBox
    {
    }
}
