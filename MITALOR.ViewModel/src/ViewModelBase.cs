/*
 * Base for view models. Each service property asks the application service registry on every read,
 * and Position is the view controller's model when that model is an IPosition. The loaded,
 * unloaded and culture-change handlers forward to overridable hooks. By default a culture change
 * raises Update, and unloading calls Dispose, which does nothing unless overridden.
 */
using System;
using System.ComponentModel;
using System.Windows;

using SellaVia.Common;
using MITALOR.Windows.Commands;
using MITALOR.Contracts;
using MITALOR.Services;
using System.Globalization;
using IService = MITALOR.Contracts.IService;
using IViewController = MITALOR.Contracts.IViewController;
namespace MITALOR.ViewModel
{
  public abstract class ViewModelBase : DependencyObject, IViewModel
  {
    #region ------ PropertChanged------
    public event PropertyChangedEventHandler PropertyChanged;
    #endregion

    #region ---- Updated ------
    public event EventHandler Update;
    #endregion

    #region ---- Eigenschaften ----
    /// <summary>
    /// The setter is empty, so assigning a service changes nothing. Overriding the getter is how a
    /// derived class substitutes one.
    /// </summary>
    public virtual IViewController ViewController
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return MITALOR.Services.ApplicationServices.getService<IViewController>(); }
      [System.Diagnostics.DebuggerStepThrough]
      protected set { }
    }

    public virtual IFactoryService FactoryService
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return MITALOR.Services.ApplicationServices.getService<IFactoryService>(); }
      [System.Diagnostics.DebuggerStepThrough]
      protected set { }
    }

    public virtual IDataBaseService DataBaseService
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return MITALOR.Services.ApplicationServices.getService<IDataBaseService>(); }
      [System.Diagnostics.DebuggerStepThrough]
      protected set { }
    }

    public virtual ICalculationService CalculationService
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return MITALOR.Services.ApplicationServices.getService<ICalculationService>(); }
      [System.Diagnostics.DebuggerStepThrough]
      protected set { }
    }

    /// <summary>
    /// Null when no view controller is registered and also when its model is not an IPosition.
    /// </summary>
    public IPosition Position
    {
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        if (ViewController != null)
          return this.ViewController.Model as IPosition;
        else
          return null;
      }
    }
    #endregion

    #region --- IDisposable ---
    public virtual void Dispose()
    {
    }
    #endregion

    #region ---- Methoden ----
    protected bool IsValidIndex(int value, int max)
    {
      // The upper bound is inclusive, so the list and array overloads pass the index of the
      // last element.
      return (value >= 0) && (value <= max);
    }

    /// <summary>
    /// Example: a list of 3 items gives max 2, so 0 to 2 pass while 3 and -1 fail. An empty list
    /// gives max -1, so every index fails.
    /// </summary>
    protected bool IsValidIndex1(int value, System.Collections.IList list)
    {
      return this.IsValidIndex(value, list.Count - 1);
    }

    protected bool IsValidIndex2(int value, Array array)
    {
      return this.IsValidIndex(value, array.Length - 1);
    }

    /// <summary>
    /// A generic form of the lookups above, limited to reference types that implement IService.
    /// </summary>
    protected T getService<T>() where T : class, IService
    {
      return MITALOR.Services.ApplicationServices.getService<T>();
    }

    protected void firePropertyChangedEvent(string propertyName)
    {
      if (this.PropertyChanged != null)
        this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    protected virtual void FireUpdateEvent()
    {
      if (this.Update != null)
        this.Update(this, new EventArgs());
    }

    /// <summary>
    /// Adapts the culture-change callback signature; the sender and both cultures are ignored.
    /// </summary>
    public void OnCultureChanged( object sender, CultureInfo newCulture, CultureInfo oldCulture)
    {
      OnCultureChanged();
    }
    /// <summary>
    /// Sent when the Globalization Service detects a change in the system culture 
    /// </summary>
    protected internal virtual void OnCultureChanged()
    {
      FireUpdateEvent();
    }

    public void OnLoaded(object sender, RoutedEventArgs e)
    {
      OnLoaded();
    }

    public void OnUnLoaded(object sender, RoutedEventArgs e)
    {
      OnUnLoaded();
    }

    protected internal virtual void OnLoaded()
    {
    }

    /// <summary>
    /// Unloading ends in Dispose, so nothing used after an unload may depend on what a Dispose
    /// override releases.
    /// </summary>
    protected internal virtual void OnUnLoaded()
    {
      Dispose();
    }
    #endregion
  }
}
