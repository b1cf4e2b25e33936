// Stand-in for the SellaVia framework: the language command of SellaVia.WPF.Controlls.
using System.Globalization;
using System.Windows.Input;

namespace SellaVia.WPF.Controlls
{
    public delegate void LanguageChangeEventHandler(object sender, CultureInfo newCulture, CultureInfo oldCulture);

    /// <summary>
    /// Command that switches the language; Executed tells the new and the old culture.
    /// </summary>
    public interface ILanguageChangeCommand : ICommand
    {
        event LanguageChangeEventHandler Executed;

        bool CanExecute(CultureInfo culture);

        void Execute(CultureInfo culture);

        CultureInfo CurrentCulture { get; }

        CultureInfo CurrentUICulture { get; }
    }
}
