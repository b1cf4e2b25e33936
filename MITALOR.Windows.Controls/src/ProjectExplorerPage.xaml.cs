/*
 * Hosts a project explorer inside the page's MainGrid, built from the StructureData root that the
 * application's data element service exposes. The constructor builds it once after
 * InitializeComponent and wires it to the shared culture-change command.
 */
using SellaVia.Data.WPF;
using MITALOR.Contracts;
using MITALOR.Services;
using MITALOR.Windows.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace MITALOR.Windows.Controls
{
    /// <summary>
    /// Interaction logic for Project
    /// </summary>
    public partial class ProjectExplorerPage : UserControl
    {
        private ProjectExplorer m_projectExplorer = null;

        public ProjectExplorerPage()
        {
            InitializeComponent();


            TryCreateProjectExplorer();
        }

        /// <summary>
        /// Removes any earlier explorer from MainGrid before a new one is built. If the service is
        /// missing or its root is not StructureData, nothing is added, and m_projectExplorer keeps
        /// the earlier instance, which still gets the command below.
        /// </summary>
        private void TryCreateProjectExplorer()
        {
            if ((m_projectExplorer != null) && MainGrid.Children.Contains(m_projectExplorer))
                MainGrid.Children.Remove(m_projectExplorer);

            if (ApplicationServices.getService<IDataElementService>() is IDataElementService dataService)
                if (dataService.Root is SellaVia.Data.StructureData root)
                {
                    m_projectExplorer = new ProjectExplorer(root);
                    MainGrid.Children.Add(m_projectExplorer);
                }


            if (m_projectExplorer != null) m_projectExplorer.LanguageChangeCommand = CommandProvider.cmdCultureChange;
        }
    }
}
