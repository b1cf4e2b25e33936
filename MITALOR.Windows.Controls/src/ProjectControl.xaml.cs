/*
 * Code-behind for the project input view; it only loads its XAML and is typed to
 * ProjectControlViewModel through its generic base.
 */
using MITALOR.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace MITALOR.Windows.Controls
{
	/// <summary>
	/// Interaktionslogik für ProjectControl.xaml
	/// </summary>
	public partial class ProjectControl : InputControlBase<MITALOR.ViewModel.ProjectControlViewModel>
	{

		public ProjectControl() : base()
		{
			InitializeComponent();
		}
	}
}
