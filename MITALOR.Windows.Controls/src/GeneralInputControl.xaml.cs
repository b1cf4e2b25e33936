/*
 * Code-behind for a general input view. It keeps two Telerik drop-downs closed at start and closes
 * both whenever a selection changes inside either, and it filters keystrokes in text boxes that
 * accept only digits or signed digits.
 */
using MITALOR.ViewModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MITALOR.Windows.Controls
{
	/// <summary>
	/// Interaktionslogik für GeneralInputControl.xaml
	/// </summary>
	public partial class GeneralInputControl : InputControlBase<MITALOR.ViewModel.GeneralInputViewModel>
	{
		public GeneralInputControl() : base()
		{
			InitializeComponent();
			
			// SelectionChangedEvent is routed, so registering on the drop-down catches selections
			// raised by content inside it; both drop-downs share one handler.
			MxLDropDown.AddHandler(Telerik.Windows.Controls.DataControl.SelectionChangedEvent, new RoutedEventHandler(OnGridSelectionChanged));
			MxLDropDown.IsOpen = false;
			MxLDropDown1.AddHandler(Telerik.Windows.Controls.DataControl.SelectionChangedEvent, new RoutedEventHandler(OnGridSelectionChanged));
			MxLDropDown1.IsOpen = false;
		}

		private void OnGridSelectionChanged(object sender, RoutedEventArgs args)
		{
			// Both are closed, not just the sender, so a pick in one also dismisses the other.
			MxLDropDown.IsOpen = false;
			MxLDropDown1.IsOpen = false;
		}

		protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			
			switch (e.PropertyName)
			{
				case ("Position"):
					break;
			}; // end switch property
			
		}
#region refreshButtonCommand
		private void refreshButtonCommand(Button target, object parameter)
		{
			// Setting Command to null and back makes the button drop and re-attach the command, so
			// CanExecute is queried again with the new parameter; assigning the same instance
			// directly would not register as a change.
			target.CommandParameter = parameter;
			var commandBackup = target.Command;
			target.Command = null;
			target.Command = commandBackup;
		}
#endregion refreshButtonCommand
		private void Digit_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			// The check covers the existing text with the new input appended at the end; setting
			// Handled rejects the keystroke.
			string text = (sender as TextBox).Text + e.Text;
			e.Handled = !text.All(char.IsDigit);
		}

		private void Digit_PreviewTextInputN(object sender, TextCompositionEventArgs e)
		{
			string text = (sender as TextBox).Text + e.Text;
			// Allows one leading minus: "-12" passes, "1-2" and "--1" fail.
			e.Handled = !(text.All(char.IsDigit) || (text[0] == '-' && text.Skip(1).All(char.IsDigit)));
		}
	}
}
