/*
 * Code-behind for the result view, which only loads its markup; the ResultViewModel comes through
 * InputControlBase.
 */
using System.Windows;
using System.Windows.Controls;

namespace MITALOR.Windows.Controls
{
    /// <summary>
    /// Interaction logic for ResultControl.xaml
    /// </summary>
    public partial class ResultControl : InputControlBase<ViewModel.ResultViewModel>
    {
        public ResultControl()
        {
            InitializeComponent();
        }
    }
}
