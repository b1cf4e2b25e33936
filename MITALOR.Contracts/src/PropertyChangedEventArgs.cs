using System.ComponentModel;

namespace MITALOR.Contracts
{
    /// <summary>
    ///     EventArgs with values for a PropertyChanged event.
    /// </summary>
    /// <typeparam name="T">Type of changed value</typeparam>
    public class PropertyChangedEventArgs<T> : PropertyChangedEventArgs, System.ICloneable
    {
        #region Constructors

        /// <summary>
        ///     Creates a new instance of EventArgs for a PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of changed property</param>
        /// <param name="oldValue">Value before change</param>
        /// <param name="newValue">Value after change</param>
        public PropertyChangedEventArgs(string propertyName, T oldValue, T newValue)
            : base(propertyName)
        {
            // Both values are set once here; the private setters keep them fixed for the lifetime
            // of the event args.
            OldValue = oldValue;
            NewValue = newValue;
        }
        #endregion

        #region Properties

        /// <summary>
        ///     Value before change
        /// </summary>
        public T OldValue { get; private set; }

        /// <summary>
        ///     Value after change
        /// </summary>
        public T NewValue { get; private set; }

        #endregion

        /// <summary>
        /// Nötig für implementierung von IClonable
        /// </summary>
        object System.ICloneable.Clone()
        {
            // The explicit ICloneable.Clone rebuilds the args from the current property name and
            // both values, so the copy has the same type and contents.
            return new PropertyChangedEventArgs<T>(PropertyName, OldValue, NewValue);
        }

        /// <summary>
        ///  Klonen mit neuem PropertyName
        /// </summary>
        public PropertyChangedEventArgs Clone(string propertyName)
        {
            // Copies both values under another property name, so a change can be forwarded as a
            // change of a different property.
            return new PropertyChangedEventArgs<T>(propertyName, OldValue, NewValue);
        }
    }
}
