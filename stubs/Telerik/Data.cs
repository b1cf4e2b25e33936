// Stand-in for Telerik UI for WPF: Telerik.Windows.Data (GroupDescriptor, IGroup and the grid's item
// collection DataItemCollection with its groups); no WPF types, so this file also runs where WPF does not.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// Groups the rows of a grid. It names no member to group by, so all rows fall into one group
    /// (key null) whose header is <see cref="DisplayContent"/>.
    /// </summary>
    public class GroupDescriptor
    {
        /// <summary>
        /// What the group header shows.
        /// </summary>
        public object DisplayContent { get; set; }
    }

    /// <summary>
    /// A group of rows.
    /// </summary>
    public interface IGroup
    {
        /// <summary>
        /// The value the rows of the group share.
        /// </summary>
        object Key { get; }

        /// <summary>
        /// The rows of the group.
        /// </summary>
        IEnumerable Items { get; }
    }

    /// <summary>
    /// The rows of a grid. <see cref="Groups"/> holds the top-level groups made by the grid's group
    /// descriptors: none without a descriptor or without rows, else one group holding every row.
    /// </summary>
    public sealed class DataItemCollection : ObservableCollection<object>
    {
        private readonly ICollection<GroupDescriptor> groupDescriptors;
        private readonly ObservableCollection<object> groups = new ObservableCollection<object>();

        internal DataItemCollection(ObservableCollection<GroupDescriptor> groupDescriptors)
        {
            this.groupDescriptors = groupDescriptors;
            Groups = new ReadOnlyObservableCollection<object>(groups);
            groupDescriptors.CollectionChanged += (sender, e) => Regroup();
        }

        public ReadOnlyObservableCollection<object> Groups { get; }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            Regroup();
            base.OnCollectionChanged(e);
        }

        private void Regroup()
        {
            groups.Clear();
            if (groupDescriptors.Count > 0 && Count > 0)
                groups.Add(new ItemGroup(null, this.ToList()));
        }
    }

    internal sealed class ItemGroup : IGroup
    {
        internal ItemGroup(object key, IReadOnlyList<object> items)
        {
            Key = key;
            Items = items;
        }

        public object Key { get; }

        public IEnumerable Items { get; }

        /// <summary>
        /// Set by RadGridView.ExpandGroup.
        /// </summary>
        internal bool IsExpanded { get; set; }
    }
}
