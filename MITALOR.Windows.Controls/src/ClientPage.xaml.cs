/*
 * Hosts a docking layout and keeps its arrangement across runs as a string. The constructor first
 * captures the arrangement defined by the XAML as a default, then reads any stored layout through
 * a LayoutData instance, falling back to that default when none was stored. The stored string is
 * applied on Loaded. SavelayoutToFile and LayOutSaveAtUnload serialize the current Docking layout
 * back through the same LayoutData, and the reset command reapplies the captured default.
 */
using MITALOR.ViewModel;
using System;
using System.Data;
using System.Text;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace MITALOR.Windows.Controls
{
    /// <summary>
    /// ClientPage.xaml 的交互逻辑
    /// </summary>
    public partial class ClientPage : InputControlBase<ClientPageViewModel>
    {
        public ClientPage()
            : base()
        {
            InitializeComponent();

            // This must run right after InitializeComponent and before any stored layout is
            // loaded, so the captured string is the XAML arrangement that ResetLayout_Executed
            // later restores.
            defaultLayoutStr = SaveLayoutAsString();

            data= new LayoutData();

            // LayoutData leaves Xmllayout as "" when no layout file exists; storing the default
            // here also gives SaveLayoutToFile a parseable XML string.
            if (data.Xmllayout == "")
                data.Xmllayout = defaultLayoutStr;
            Loaded += LayOutLoadAtLoad;
        }
        string defaultLayoutStr = "";

        /// <summary>
        /// 得到当前布局的字符串表示。
        /// </summary>
        /// <returns>当前布局的字符串表示。</returns>
        private string SaveLayoutAsString()
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            Docking.SaveLayout((System.IO.Stream)ms);
            // SaveLayout leaves the stream positioned at its end, so without rewinding ReadToEnd
            // would return an empty string.
            ms.Seek(0, System.IO.SeekOrigin.Begin);
            System.IO.StreamReader reader = new System.IO.StreamReader(ms);
            return reader.ReadToEnd();
        }
        /// <summary>
        /// 设置当前布局。
        /// </summary>
        /// <param name="layoutStr">布局的字符串表示。</param>
        private void LoadLayoutFromString(string layoutStr)
        {
            if (layoutStr == null)
                return;

            // Any exception from loading is swallowed, so callers get no signal that a string was
            // rejected.
            try
            {
                using (Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(layoutStr)))
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    Docking.LoadLayout(stream);
                }
            }
            catch (Exception)
            {
            }
        }

        LayoutData data;

        public void SavelayoutToFile()
        {
            data.Xmllayout = SaveLayoutAsString();
            data.SaveLayoutToFile();
        }


        // Handle the Unloaded event to save the current layout.
        public void LayOutSaveAtUnload(object sender, RoutedEventArgs e)
        {
             data.Xmllayout = SaveLayoutAsString();
            data.SaveLayoutToFile();
        }

        // Handle the Loaded event to load the previous layout.
        public void LayOutLoadAtLoad(object sender, RoutedEventArgs e)
        {
                LoadLayoutFromString(data.Xmllayout);
        }

        /// <summary>
        /// Monitors the command binding execution for the ResetLayout command.
        /// </summary>
        private void ResetLayout_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // The panes are refreshed after the default layout is reapplied.
            LoadLayoutFromString(this.defaultLayoutStr);
            ProjectExplorerPane.UpdateLayout();
            ProjectInfoPane.UpdateLayout();
            
        }

        public void ZoomGraphic3d()
        {
            graphic3d.ZoomGraphic3d();
        }

    }

    
}
