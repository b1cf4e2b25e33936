/*
 * Code-behind for the validation message view, which only loads its markup and adds no logic.
 */
using System.Windows;
using System.Windows.Controls;
using MITALOR.ViewModel;

namespace MITALOR.Windows.Controls
{
    /// <summary>
    /// Interaction logic for ValidationMessageControl.xaml
    /// </summary>
    public partial class ValidationMessageControl : UserControl
    {
        public ValidationMessageControl()
        {
            InitializeComponent();
        }
    }
}
