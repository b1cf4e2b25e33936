/*
 * Status bar code-behind that opens the plus service window as a modal dialog on a double-click
 * with Alt held. Its view model comes through InputControlBase.
 */
using MITALOR.Extended;
using MITALOR.Windows.Commands;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MITALOR.Windows.Controls
{
    /// <summary>
    /// Interaction logic for StatusBar.xaml
    /// </summary>
    public partial class StatusBar : InputControlBase<ViewModel.StatusBarViewModel>
    {
        private PlusServiceWindow plusServiceWindow;

        public StatusBar()
        {
                InitializeComponent();
        }

        /// <summary>
        /// Without Alt the double-click does nothing. With Alt, a new window is created on every
        /// call and kept in the field.
        /// </summary>
        private void OnDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Alt) != 0)
            {
                // Open "PlusServiceWindow"
                plusServiceWindow = new PlusServiceWindow();
                plusServiceWindow.ShowDialog();
            }
        }
    }
}
