/*
 * Base for change-notifying objects, with three ways to raise PropertyChanged: with typed old and
 * new values, by name after applying a guarded change, or by re-raising existing event args under
 * another name.
 */
using System;
using SellaVia.Common;
using MITALOR.Contracts;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace MITALOR.Project
{
  [Serializable]
  public abstract class NotifyPropertyChanged : INotifyPropertyChanged
  {
    public NotifyPropertyChanged() { }

    /// <summary>
    /// Handlers are not serialized, so a deserialized object starts with no subscribers.
    /// </summary>
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void firePropertyChanged<T>( string propertyName, T oldValue, T newValue )
    {
      PropertyChanged?.Invoke( this, new PropertyChangedEventArgs<T>( propertyName, oldValue, newValue ) );
    }
    /// <summary>
    /// Applies a change and raises it under the calling property's name; nothing happens when
    /// nothing changed.
    /// </summary>
    protected void firePropertyChanged( bool changed, Action apply, [CallerMemberName] string propertyName = null )
    {
      if ( changed )
      {
        apply();
        PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( propertyName ) );
      }
    }
    protected virtual void firePropertyChanged( string propertyName, PropertyChangedEventArgs args )
    {
      if ( PropertyChanged != null )
      {
        // Plain args are re-created with the new name. Generic args are copied through a
        // Clone(string) method found by reflection; if there is no such method, mi is null and the
        // Invoke call throws.
        if ( !args.GetType().IsGenericType)
        {
          PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( propertyName ) );
        }
        else
        {
          MethodInfo mi = args.GetType().GetMethod( "Clone", new Type[] { typeof(string) } );
          PropertyChangedEventArgs narg = mi.Invoke( args, new object[] { propertyName } ) as PropertyChangedEventArgs;
          PropertyChanged?.Invoke( this,  narg);
        }
      }
    }
  }
}
