using System;

namespace MITALOR.Contracts
{
    /// <summary>
    /// Typisiertes Klonen
    /// </summary>
    /// <typeparam name="T">Type of clone</typeparam>
    public interface IClonable<T> : ICloneable
    {
        /// <summary>
        /// The typed Clone hides the object-typed ICloneable.Clone, so callers get T without a
        /// cast.
        /// </summary>
        new T Clone();
    }
}
