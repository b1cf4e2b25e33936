using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

using Telerik.Windows.Controls;

using MITALOR.Windows.Commands;
using System.IO;

namespace MITALOR.Windows
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RadRibbonWindow
    {
        static MainWindow()
        {
            RadRibbonWindow.IsWindowsThemeEnabled = true;
        }

        private MainWindowViewModel viewModel = null;

        public MainWindow()
        {
            viewModel = new MainWindowViewModel(this);
            this.DataContext = viewModel;
            StyleManager.ApplicationTheme = new Telerik.Windows.Controls.VisualStudio2013Theme();
            // Help binds F1 (ApplicationCommands.Help) for every element when its type is set up
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(MITALOR.Windows.Controls.Help).TypeHandle);
            InitializeComponent();
        }

        // Zoom immer nach Laden, da mit Disabled sonst nicht funktioniert
        protected override void OnContentRendered(EventArgs e)
        {
            ClientPage.ZoomGraphic3d();
            base.OnContentRendered(e);
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The layout is saved before the view model asks about unsaved data, so it is written
            // even if closing is then cancelled.
            ClientPage.SavelayoutToFile();
            viewModel.Window_Closing(sender, e);
        }

        private void RadRibbonWindow_Closed(object sender, EventArgs e)
        {
            string tempPath = System.IO.Path.GetTempPath();
            tempPath += "MITALORProject\\";
            if (System.IO.Directory.Exists(tempPath))
            {
                DirectoryInfo dir = new System.IO.DirectoryInfo(tempPath);
                // Only files inside subfolders of MITALORProject are deleted; files directly in it and
                // the folders stay.
                foreach (DirectoryInfo subDir in dir.GetDirectories())
                {
                    foreach (FileInfo fileTobeDeleted in subDir.GetFiles())
                    {
                        try
                        {
                            fileTobeDeleted.Delete();
                        }
                        catch(System.IO.IOException ex)
                        {
                            // do nothing
                        }
                    }
                }
            }   
        }

        /// <summary>
        /// Anpassung Fensterbutton. Der im Telerik Druck darf nicht so groß sein
        /// </summary>
        private void RadRibbonWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Shrinks the title bar icon from the Telerik template to 16 by 16.
            var image = this.ChildrenOfType<Image>().FirstOrDefault(x => x.Name == "PART_Icon");
            if (image != null)
            {
                image.Width = 16;
                image.Height = 16;
            }
        }
    }


}
