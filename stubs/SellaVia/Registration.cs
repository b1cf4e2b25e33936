// Stand-in for the SellaVia framework: the registration dialog of the licence check
// (SellaVia.SoftReg.Auto). The licence server stand-in refuses every licence, so the dialog
// never reports a valid registration (OkStart is never raised); it can only be cancelled.
using System;
using System.Windows;
using System.Windows.Controls;

namespace SellaVia.SoftReg.Auto
{
    public class RegistrationControl : UserControl
    {
        public RegistrationControl(IHDSoftReg softReg, bool showStart, bool showDemo, bool showCancel, bool showClose, string text)
        {
        }

        public event EventHandler OkStart;
        public event EventHandler Canceling;

        public void InitializeComponent()
        {
            var cancel = new Button { Content = "Cancel", Margin = new Thickness(4) };
            cancel.Click += (s, e) => Canceling?.Invoke(this, EventArgs.Empty);
            var panel = new StackPanel();
            panel.Children.Add(new TextBlock { Text = "No valid licence.", Margin = new Thickness(4) });
            panel.Children.Add(cancel);
            Content = panel;
        }
    }

    public class RegistrationWindow : Window
    {
        public RegistrationWindow(IHDSoftReg softReg, bool showStart, bool showDemo, bool showCancel, bool showClose, string text)
        {
            Title = "Registration";
            Width = 300;
            Height = 150;
            var control = new RegistrationControl(softReg, showStart, showDemo, showCancel, showClose, text);
            control.InitializeComponent();
            control.Canceling += (s, e) => Close();
            Content = control;
        }
    }
}

namespace SellaVia.Kernel
{
    /// <summary>
    /// Entry of an application that the kernel starts.
    /// </summary>
    public interface IMain
    {
        void Main(string[] args);
    }
}
