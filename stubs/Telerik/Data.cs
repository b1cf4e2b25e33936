// Stand-in for Telerik UI for WPF: Telerik.Windows.Data (GroupDescriptor, IGroup); no WPF types, so this
// file also runs where WPF does not.
using System.Collections;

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
}
