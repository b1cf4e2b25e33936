/*
 * Ribbon code-behind that forwards user actions to shared commands, view-model state and dialogs.
 * Changes of the view model's Position are pushed into the command parameter of the report, apply
 * and calculate buttons. Text boxes report focus to the view controller and commit their text to
 * the source. Backstage items handle registration, the update check, closing, mail, web links and
 * help. The report button first finds the 3D viewport layout in the main window and caches it. A
 * converter maps a radio button's checked state to and from a bound value.
 */
using MITALOR.Windows.Commands;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Linq;
using Telerik.Windows.Data;
using System.Windows.Input;
using System.Globalization;
using SellaVia.Common;
using SellaVia.SoftReg;
using SellaVia.SoftReg.Auto;
using Telerik.Windows.Controls;
using SellaVia.Measurement;
using SellaVia.Update.WpfDialog;
using System.Threading;

namespace MITALOR.Windows.Controls
{
    /// <summary>
    /// Interaction logic for RibbonView.xaml
    /// </summary>
    /// 
    public partial class RibbonView : InputControlBase<ViewModel.RibbonViewModel>
    {
        private Graphic3DViewportLayout diagram = null;

        public RibbonView()
        {
            InitializeComponent();

            // Seeds the button parameters if a view model is already present after the markup
            // loads; later changes arrive through OnPropertyChanged.
            if (ViewModel != null)
            {
                refreshButtonCommand(MergedReportButton, ViewModel.Position);
                refreshButtonCommand(btnApply, ViewModel.Position);
                refreshButtonCommand(btnCalc, ViewModel.Position);
            }
        }

        /// <summary>
        /// Only Position is handled; each of the three buttons gets the new position as its command
        /// parameter.
        /// </summary>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Position":
                    refreshButtonCommand(MergedReportButton, ViewModel.Position);
                    refreshButtonCommand(btnApply, ViewModel.Position);
                    refreshButtonCommand(btnCalc, ViewModel.Position);
                    break;
            }
        }

        /// <summary>
        /// Clearing and restoring Command makes the button hook the command again and re-evaluate
        /// CanExecute with the new parameter. Setting CommandParameter alone would leave the
        /// enabled state computed for the old value.
        /// </summary>
        private void refreshButtonCommand(Button target, object parameter)
        {
            target.CommandParameter = parameter;
            var cmd = target.Command;
            target.Command = null;
            target.Command = cmd;
        }

        /// <summary>
        /// Reports focus as a pseudo property change: a text box bound to Length sends
        /// "FOCUSED_LENGTH". Expects the sender to be a control with a Text binding.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            string propertyName = (sender as Control).GetBindingExpression(TextBox.TextProperty).ResolvedSourcePropertyName;
            propertyName = "FOCUSED_" + propertyName.ToUpper();
            ViewModel.ViewController.ModelPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Commits the text to the bound source when keyboard focus leaves; text boxes without a
        /// Text binding are skipped.
        /// </summary>
        private void TextBox_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox)
            {
                TextBox tb = sender as TextBox;
                if (tb != null)
                {
                    BindingExpression be = tb.GetBindingExpression(TextBox.TextProperty);
                    if (be != null)
                        be.UpdateSource();

                }
            }
        }

        /// <summary>
        /// Commits on every text change, so the source follows the cover text while typing.
        /// </summary>
        private void CoverTextBox_TextChanged(object sender, RoutedEventArgs e)
        {
            (sender as Control).GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }

        /// <summary>
        /// Applies the chosen language only if the culture-change command can execute, then stores
        /// the selected index in the view model. A cleared selection does nothing.
        /// </summary>
        private void Flag_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var rg = sender as Telerik.Windows.Controls.RadGallery;
            if (rg.SelectedItem != null)
            {
                // The gallery item Tag holds a language such as "de" or "en"; its specific culture
                // (de-DE) is set.
                if (System.Globalization.CultureInfo.CreateSpecificCulture((rg.SelectedItem as Telerik.Windows.Controls.RadGalleryItem).Tag.ToString()) is CultureInfo cultureInfo)
                {
                    if (CommandProvider.cmdCultureChange.CanExecute(cultureInfo))
                        CommandProvider.cmdCultureChange.Execute(cultureInfo);
                }

                ViewModel.SelectedFlagIndex = rg.SelectedIndex;

            }
        }

        /// <summary>
        /// Stores the layout it finds in the diagram field. The field stays unchanged when there is
        /// no application, no main window or no match.
        /// </summary>
        private void get3DGraphicControl()
        {
            if (System.Windows.Application.Current == null) return;

            var window = System.Windows.Application.Current.MainWindow;
            if (window == null) return;

            // Walks only this fixed logical path: window, panel, ClientPage, its graphic3d, Grid,
            // then the viewport layout.
            foreach (var el in LogicalTreeHelper.GetChildren(window))
            {
                if (el != null && el is Panel)
                {
                    var grid = el as Panel;
                    foreach (var el1 in LogicalTreeHelper.GetChildren(grid))
                    {
                        if (el1 != null && el1 is ClientPage)
                        {
                            var page = el1 as ClientPage;

                            foreach (var el2 in LogicalTreeHelper.GetChildren(page.graphic3d))
                            {
                                if (el2 != null && el2 is Grid)
                                {
                                    var g = el2 as Grid;
                                    foreach (var el3 in LogicalTreeHelper.GetChildren(g))
                                    {
                                        if (el3 != null && el3 is Graphic3DViewportLayout)
                                        {
                                            diagram = el3 as Graphic3DViewportLayout;
                                            // This break leaves only the innermost loop; further
                                            // Grid children of graphic3d are still scanned, and a
                                            // later match would overwrite diagram.
                                            break;
                                        }
                                    }
                                }
                            }
                            // Only the first ClientPage under a panel is searched.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Preview mouse down runs before the button's click, so GetDefaultImage is called on the
        /// viewport before the report command handles the click. The search repeats until a layout
        /// has been found.
        /// </summary>
        private void ReportButton_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (diagram == null)
                get3DGraphicControl();

            if (diagram != null)
            {
                diagram.GetDefaultImage();
            }
        }

        /// <summary>
        /// Creates a registrator through the factory and shows the registration window as a modal
        /// dialog.
        /// </summary>
        private void RadRibbonBackstageItem_RegisterClick(object sender, RoutedEventArgs e)
        {
            IHDSoftReg registrator = SRFactory.SoftReg("PRODUCT_ID", "PRODUCT_KEY");
            RegistrationWindow window = new RegistrationWindow(registrator, false, false, true, false, "");
            window.ShowDialog();
        }

        /// <summary>
        /// Shows the waiting indicator while the background update search runs. The completion
        /// handler posts through the Dispatcher, so the UI element is touched on its own thread. It
        /// hides the indicator after a further 1.5 s delay.
        /// </summary>
        private void RadRibbonBackstageItem_UpdateClick(object sender, RoutedEventArgs e)
        {
            var bgUpdateSearch = new BackgroundUpdateCheck();
            WaitingUpdate.Visibility = Visibility.Visible;
            bgUpdateSearch.UpdateSearchCompleted += (o, e1) =>
            {
                Dispatcher.BeginInvoke(new Action(async () =>
                {
                    await System.Threading.Tasks.Task.Delay(1500);
                    WaitingUpdate.Visibility = Visibility.Hidden;
                }));
            };
            bgUpdateSearch.Start("MITALOR");
        }

        private void RadRibbonBackstageItem_CloseClick(object sender, RoutedEventArgs e)
        {
            Application.Current.MainWindow?.Close();
        }

        /// <summary>
        /// The address is the text of the hyperlink's first inline, which must be a Run.
        /// </summary>
        private void MailHyperlink_Click(object sender, RoutedEventArgs e)
        {
            SellaVia.EMail.Start(((Run)(((Hyperlink)sender).Inlines.FirstInline)).Text);
        }

        /// <summary>
        /// UseShellExecute lets the shell open the link text with its default handler instead of
        /// treating it as an executable path.
        /// </summary>
        private void InternetHyperlink_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(((Run)(((Hyperlink)sender).Inlines.FirstInline)).Text) { UseShellExecute = true });
        }

        private void MITALOR_HelpRequested(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            ApplicationCommands.Help.Execute(null, this);
        }

        /// <summary>
        /// Owner and ShowInTaskbar false tie the modal dialog to the main window. The group header
        /// is taken from the dialog's own MultiDesignViewModel.
        /// </summary>
        private void MultiDesign_Click(object sender, RoutedEventArgs e)
        {
            var win = new MultiDesignWindow();
            win.ShowInTaskbar = false;
            win.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            win.Owner = Application.Current.MainWindow;
            win.GrpTyp.DisplayContent = (win.DataContext as ViewModel.MultiDesignViewModel).AnchorTypHeader;
            win.ShowDialog();
        }

        /// <summary>
        /// Tests the current text joined with the new input: "12" and "a" give "12a", which fails
        /// char.IsDigit, so Handled blocks the keystroke.
        /// </summary>
        private void Digit_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var testText = (sender as TextBox).Text + e.Text;
            e.Handled = !testText.All(char.IsDigit);
        }
    }

    /// <summary>
    /// Binds a radio button's IsChecked to a shared value. The button is checked when the value
    /// equals its ConverterParameter. Checking it writes that parameter back, and unchecking leaves
    /// the source untouched through Binding.DoNothing.
    /// </summary>
    internal class RadioButtonCheckedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.Equals(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.Equals(true) ? parameter : Binding.DoNothing;
        }
    }
}
