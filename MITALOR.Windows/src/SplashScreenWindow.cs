/*
 * A modal start window shown before the main window, bound to a view model with a country list.
 * Choosing a country changes the culture through CommandProvider.cmdCultureChange, and the window
 * rebinds itself when that command signals a change. Once loaded, it checks the software
 * registration and embeds a registration control when the check fails or fewer than 30 remain.
 * Starting through the button or the registration control sets Aborted from
 * SplashScreenViewModel.Start; closing any other way leaves Aborted true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MITALOR.ViewModel;
using MITALOR.Windows.Commands;
using System.Windows.Threading;

namespace MITALOR.Windows
{
    /// <summary>
    /// Interaction logic for SplashScreenWindow.xaml
    /// </summary>
    public partial class SplashScreenWindow : System.Windows.Window
    {
        /// <summary>
        /// Starts as true, so any way of closing other than a successful Start reports Aborted, and
        /// Program then does not show the main window.
        /// </summary>
        private bool aborted = true;
        private SplashScreenViewModel mViewModel = null;
        EventHandler mLanguageChangedEventListener = null;

        /// <summary>
        /// Registration object read for IsOk and RemainingTerm; the start button's visibility and
        /// CheckVersionLimit both compare the term with 30.
        /// </summary>
        SellaVia.SoftReg.IHDSoftReg softReg = SellaVia.SoftReg.SRFactory.SoftReg("68A", "Halmstad");

        public SplashScreenWindow()
            : base()
        {
            InitializeComponent();

            string banner = ((System.Reflection.AssemblyDescriptionAttribute)System.Reflection.Assembly.GetEntryAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyDescriptionAttribute), false)[0]).Description;
            Title = "MITALOR " + banner;

            mViewModel = new SplashScreenViewModel();
            this.DataContext = mViewModel;

            // ggf. Sprache welch. ändern soll
            mLanguageChangedEventListener = new EventHandler(OnLanguageChanged);
            // Subscribed to CanExecuteChanged of the culture command and removed again in
            // StartButton_Click before the window closes.
            CommandProvider.cmdCultureChange.CanExecuteChanged += mLanguageChangedEventListener;
        }

        public bool Aborted
        {
            get { return aborted; }
        }

        /// <summary>
        /// Starts the main Application
        /// </summary>
        private void StartButton_Click(object sender, RoutedEventArgs e)
        {
            if (mViewModel != null)
            {
                // Aborted becomes the negation of the view model's Start result, so a Start that
                // returns false still counts as aborted.
                aborted = !mViewModel.Start();
            }
            // Unsubscribing before closing stops later culture changes from rebinding this closed
            // window.
            CommandProvider.cmdCultureChange.CanExecuteChanged -= mLanguageChangedEventListener;
            this.Close();
        }

        private void DalnonoRegistrationBorder_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
			// The start button is visible only when registration is OK and at least 30 remain; for
			// example, a term of 29 hides it, leaving start to the registration control.
			StartButton.Visibility = (softReg.IsOk && softReg.RemainingTerm >= 30) ? Visibility.Visible : Visibility.Hidden;
        }

        private void DalnonoRegistrationView_Canceled(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The selected country's culture is passed to the command only if CanExecute accepts
            // it.
            if (CommandProvider.cmdCultureChange.CanExecute(mViewModel.Countries[mViewModel.SelectedCountryIndex].CultureInfo))
                CommandProvider.cmdCultureChange.Execute(mViewModel.Countries[mViewModel.SelectedCountryIndex].CultureInfo);
        }

        /// <summary>
        /// Close the Window
        /// </summary>
        public new void Close()
        {
            base.Close();
        }

        private void OnLanguageChanged(object sender, EventArgs e)
        {
            // Setting DataContext to null and back makes every binding fetch its value from the
            // view model again after the culture changed.
            object temp = this.DataContext;
            this.DataContext = null;
            this.DataContext = temp;
        }

        private void Image_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

        }

        private void DalnonoRegistrationView_Started(object sender, EventArgs e)
        {
            StartButton_Click(sender, null);
        }

        public void CheckVersionLimit()
        {
            if (softReg != null)
            {
                // The non-short-circuit | always runs CheckFromSettings before the term is
                // compared. Either a failed check or a term under 30, for example a valid
                // registration with 12 remaining, shows the registration control.
                if (!softReg.CheckFromSettings() | softReg.RemainingTerm < 30)
                {
                    SellaVia.SoftReg.Auto.RegistrationControl control = new SellaVia.SoftReg.Auto.RegistrationControl(softReg, true, false, true, false, "");
                    control.InitializeComponent();
                    DalnonoRegistrationBorder.Child = control;
                    DalnonoRegistrationBorder.Visibility = Visibility.Visible;
                    // The control's start event takes the same path as the start button, and its
                    // cancel event closes the window with Aborted still true.
                    control.OkStart += (object s, EventArgs e) => SplashRegistration_Start(s, null);
                    control.Canceling += (object s, EventArgs e) => this.Close();
                }
                else
                    DalnonoRegistrationBorder.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Starts the main Application and closes the Splash Screen
        /// </summary>
        void SplashRegistration_Start(object sender, EventArgs e)
        {
            StartButton_Click(sender, null);
        }

        private void SplashScreen_Loaded(object sender, RoutedEventArgs e)
        {
            // The registration check runs once the window has loaded, so the border and control it
            // fills already exist.
            CheckVersionLimit();
        }
    }
}
