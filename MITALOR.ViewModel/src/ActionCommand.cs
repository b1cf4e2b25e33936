/*
 * Wraps a delegate as an ICommand. Execute passes the parameter to the stored action. CanExecute
 * asks the optional predicate, caches its answer in the enabled flag and raises CanExecuteChanged
 * when that answer changes. Without a predicate, CanExecute just returns the flag set through
 * Enabled.
 */
using System;
using System.Windows.Input;
using System.ComponentModel;

namespace MITALOR.ViewModel
{
  public class ActionCommand : ICommand, INotifyPropertyChanged
  {
    #region Konstruktoren

    public ActionCommand(Action<object> action)
      : this(action, null)
    {
    }
    #endregion

    public ActionCommand(Action<object> action, CanExecuteDelegate canExecute)
    {
      this.action = action;
      this.canExecute = canExecute;
    }

    #region Felder
    private bool enabled = true;
    private string displayText = string.Empty;
    private CanExecuteDelegate canExecute = null;
    private Action<object> action = null;
    #endregion

    #region Eigenschaften
    public string DisplayText
    {
      get { return this.displayText; }
      set
      {
        if (this.displayText != value)
        {
          this.displayText = value;
          this.firePropertyChanged("DisplayText");
        }
      }
    }

    /// <summary>
    /// The setter raises CanExecuteChanged even when the value does not change, whereas DisplayText
    /// notifies only on a real change.
    /// </summary>
    public bool Enabled
    {
      get { return this.enabled; }
      set
      {
        this.enabled = value;
        if (this.CanExecuteChanged != null)
          this.CanExecuteChanged(this, EventArgs.Empty);
      }
    }
    #endregion

    #region Methoden
    /// <summary>
    /// With a predicate, every query overwrites the flag, so a value set through Enabled only lasts
    /// for commands built without one. Example: the flag is true and the predicate returns false,
    /// so the flag becomes false, the event fires and false is returned.
    /// </summary>
    public bool CanExecute(object parameter)
    {
      if (this.canExecute != null)
      {
        bool b = this.enabled;
        this.enabled = this.canExecute(parameter);
        if (b != this.enabled && this.CanExecuteChanged != null)
          this.CanExecuteChanged(this, EventArgs.Empty);
      }
      return this.enabled;
    }
    #endregion

    #region Ereignisse
    public event EventHandler CanExecuteChanged;
    #endregion

    #region Methoden
    /// <summary>
    /// Does nothing when the command was built with a null action.
    /// </summary>
    public void Execute(object parameter)
    {
      if (this.action != null)
        this.action(parameter);
    }

    public void RaiseCanExecuteChanged()
    {
      if (this.CanExecuteChanged != null)
      {
        this.CanExecuteChanged(this, EventArgs.Empty);
      }
    }
    #endregion

    #region Delegaten
    public delegate bool CanExecuteDelegate(object parameter);
    #endregion

    #region INotifyPropertyChanged-Member

    public event PropertyChangedEventHandler PropertyChanged;

    protected void firePropertyChanged(string propertyName)
    {
      if (this.PropertyChanged != null)
        this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion

  }

}
