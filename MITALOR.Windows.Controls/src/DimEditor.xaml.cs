/*
 * A small dialog for entering a dimension value. The caller sets Dimtext, Location and optionally
 * MinVal and MaxVal before showing it. On load the window moves to Location and selects the text
 * for overtyping. OK accepts "∞" as -1, or a parsed value within the bounds, then returns
 * DialogResult true with the result in Dimtext. The infinity button is enabled only when there is
 * no upper bound, and keyboard input is filtered to digits with at most one decimal separator.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Globalization;
using MITALOR.ViewModel.Resources;

namespace MITALOR.Windows.Controls
{
    /// <summary>
    /// DimEditor.xaml 的交互逻辑
    /// </summary>
    public partial class DimEditor : Window
    {
        public DimEditor()
        {
            InitializeComponent();

            this.DataContext = this;
        }


        private string dimtext;
        /// <summary>
        /// 尺寸标注文字
        /// </summary>
        public string Dimtext
        {
            get
            {
                return dimtext;
            }
            set
            {
                dimtext = value;
            }
        }

        private Point locationPt;
        /// <summary>
        /// 屏幕坐标
        /// </summary>
        public Point Location
        {
            get
            {
                return locationPt;
            }
            set
            {
                locationPt = value;
            }
        }


        private double minval = 0;
        public double MinVal
        {
            get
            {
                return minval;
            }
            set
            {
                minval = value;
            }
        }

        /// <summary>
        /// A value of -1 means no upper bound; both the OK validation and IsB3Enabled test for this
        /// exact value.
        /// </summary>
        private double maxval = -1;
        public double MaxVal
        {
            get
            {
                return maxval;
            }
            set
            {
                maxval = value;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Top = locationPt.Y;
            Left = locationPt.X;
            dimtxt.Text = dimtext;
            dimtxt.Focus();
            dimtxt.SelectAll();

            // This is evaluated once at load, so MaxVal must be set before the window is shown.
            button3.IsEnabled = IsB3Enabled;
}

        private void Button1Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Button2Click(object sender, RoutedEventArgs e)
        {
            double val;
            if (dimtxt.Text == "∞")
            {
                 // The value -1 stands for infinity, matching the sentinel used by MaxVal.
                 val = -1;
                dimtext = "-1.0";
            }
            else
            {
                 // If parsing fails, val is 0 and dimtext keeps its earlier text; the bounds check
                 // below still runs on that 0.
                 if (double.TryParse(dimtxt.Text, out val)) dimtext = dimtxt.Text;
                if ((MaxVal != -1 && val > MaxVal) || val < MinVal)
                {
                    // With MinVal 2 and MaxVal 50, entering 60 shows the range hint with "2.0" and
                    // "50.0". When MaxVal is -1, only the minimum hint can appear, since only val
                    // < MinVal fails.
                    string msg = MaxVal == -1 ? "" : MaxVal.ToString("F1", CultureInfo.InvariantCulture);
                    if (!string.IsNullOrEmpty(msg))
                        MessageBox.Show(this, string.Format(GeneralResource.DimValidValHint,
                             MinVal.ToString("F1", CultureInfo.InvariantCulture), msg),
                             "MITALOR");
                    else
                        MessageBox.Show(this, string.Format(GeneralResource.DimMinHint, MinVal.ToString("F1", CultureInfo.InvariantCulture)), "MITALOR");
                    return;
                }
            }
            DialogResult = true;
            Close();
        }

        private void Button3Click(object sender, RoutedEventArgs e)
        {
            dimtxt.Text = "∞";
        }

        public bool IsB3Enabled
        {
            get { return MaxVal == -1; }
        }

        private void Digit_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string origintext = ((TextBox)sender).Text + e.Text;
            origintext = origintext.TrimStart('∞');
            // The whole resulting text is tested against the pattern, with the new input appended
            // at the end. For example, with "." as separator, "12" plus "." gives "12.", which
            // matches, while a leading "." fails because at least one digit is required first.
            string patten = "^[0-9]+[" + Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator + "]?([0-9]+)?$";
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(patten);
            e.Handled = !r.IsMatch(origintext);
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape) Close();
            // Enter runs the same validation as OK; the null arguments are never read by
            // Button2Click.
            if (e.Key == Key.Return) Button2Click(sender, null);
        }
    }
}
