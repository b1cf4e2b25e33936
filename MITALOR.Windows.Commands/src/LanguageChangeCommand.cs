/*
 * Switches the current thread's formatting and UI culture to a given CultureInfo and stores the
 * culture name in the "Culture" settings section. It then announces the change through
 * CanExecuteChanged and afterwards Executed.
 */
using System;
using SellaVia;
using SellaVia.WPF.Controlls;
using System.Windows.Input;
using System.Globalization;
using System.Threading;

namespace MITALOR.Windows.Commands
{
    internal class LanguageChangeCommand : ILanguageChangeCommand, ICommand
    {
        public event EventHandler CanExecuteChanged;

        public event LanguageChangeEventHandler Executed;

        public LanguageChangeCommand()
        { }

        public bool CanExecute(object parameter)
        {
            // A parameter that is not a CultureInfo becomes null, so CanExecute returns false and
            // Execute does nothing.
            return CanExecute(parameter as CultureInfo);
        }

        public void Execute(object parameter)
        {
            Execute(parameter as CultureInfo);
        }

        public bool CanExecute(CultureInfo parameter)
        {
            // Disabled only when both cultures already equal the parameter; with culture de-DE and
            // UI culture en-US, asking for de-DE is still allowed.
            if (parameter == null || CurrentCulture.Equals(parameter) && CurrentUICulture.Equals(parameter))
                return false;

            return true;
        }

        public void Execute(CultureInfo parameter)
        {
            if (CanExecute(parameter))
            {
                // Only the formatting culture is captured as the old value passed to Executed.
                CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = parameter;
                Thread.CurrentThread.CurrentUICulture = parameter;

                SellaVia.Setting.SetValue("Culture", "CurrentCulture", parameter.Name);

                if (CanExecuteChanged != null)
                    CanExecuteChanged(this, EventArgs.Empty);

                if (Executed != null)
                    Executed(this, Thread.CurrentThread.CurrentCulture, oldCulture);
            }
        }

        public CultureInfo CurrentCulture
        {
            get { return Thread.CurrentThread.CurrentCulture; }
        }

        public CultureInfo CurrentUICulture
        {
            get { return Thread.CurrentThread.CurrentUICulture; }
        }
    }
}
