// Stand-in for the SellaVia framework: the project explorer (SellaVia.Data.WPF), a plain WPF
// tree of the project that selects, adds and removes positions through StructureData.
using System.Windows;
using System.Windows.Controls;
using SellaVia.WPF.Controlls;

namespace SellaVia.Data.WPF
{
    public class ProjectExplorer : UserControl
    {
        private readonly StructureData m_root;
        private readonly TreeView m_tree = new TreeView();
        private bool m_filling;

        public ProjectExplorer(StructureData root)
        {
            m_root = root;
            var add = new Button { Content = "+", Width = 24, Margin = new Thickness(2) };
            var remove = new Button { Content = "-", Width = 24, Margin = new Thickness(2) };
            add.Click += (s, e) => AddPosition();
            remove.Click += (s, e) => { if (m_root.SelectedElement is StructurePosition position) m_root.RemoveElement(position); };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            buttons.Children.Add(add);
            buttons.Children.Add(remove);
            var panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Top);
            panel.Children.Add(buttons);
            panel.Children.Add(m_tree);
            Content = panel;

            m_tree.SelectedItemChanged += OnSelectedItemChanged;
            // the tree is filled again after the change, not while its own selection changes
            m_root.SelectedElementChanged += (s, e) => Dispatcher.BeginInvoke(new System.Action(Fill));
            Fill();
        }

        public ILanguageChangeCommand LanguageChangeCommand { get; set; }

        /// <summary>
        /// Adds a copy of the position pattern under the next free number.
        /// </summary>
        private void AddPosition()
        {
            if (StructureComponent.SpecificationForNewPosition == null)
                return;
            var position = (StructurePosition)StructureComponent.SpecificationForNewPosition.Clone();
            int number = m_root.RootComponent.List.Count + 1;
            while (m_root.CurrentComponentContains(number.ToString()) != null)
                number++;
            position.Text = number.ToString();
            // selected like a click, so the edits of the current position are written back first
            m_root.SelectElement(m_root.AddElement(position, false));
        }

        private void Fill()
        {
            m_filling = true;
            m_tree.Items.Clear();
            var project = new TreeViewItem { Header = "Project", Tag = m_root.RootComponent, IsExpanded = true };
            Add(project, m_root.RootComponent);
            m_tree.Items.Add(project);
            m_filling = false;
        }

        private void Add(TreeViewItem item, StructureComponent component)
        {
            foreach (StructureElement element in component.List)
            {
                var child = new TreeViewItem { Header = element.Text, Tag = element, IsExpanded = true, IsSelected = ReferenceEquals(element, m_root.SelectedElement) };
                if (element is StructureComponent subComponent)
                    Add(child, subComponent);
                item.Items.Add(child);
            }
        }

        /// <summary>
        /// A selection that the tree vetoes is shown again as it is.
        /// </summary>
        private void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (!m_filling && e.NewValue is TreeViewItem item && !m_root.SelectElement((DataElement)item.Tag))
                Dispatcher.BeginInvoke(new System.Action(Fill));
        }
    }
}
