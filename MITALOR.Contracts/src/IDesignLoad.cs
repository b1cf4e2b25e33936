/*
 * Design loads of a position as three point-load quantities, Nd, Vx and Vz, each readable and
 * writable in any unit through its indexer.
 */
using SellaVia.Data;
using SellaVia.Measurement;
using System.ComponentModel;

namespace MITALOR.Contracts
{
    /// <summary>
    /// Interface for design loads
    /// </summary>
    public interface IDesignLoad : INotifyPropertyChanged, SellaVia.Data.IDataXMLValues
    {
        IMeasurementProperty<Pointload> Nd { get; }
        IMeasurementProperty<Pointload> Vx { get; }
        IMeasurementProperty<Pointload> Vz { get; }

        /// <summary>
        /// Typed equality overload; it sits beside object.Equals and is chosen for IDesignLoad
        /// arguments.
        /// </summary>
        bool Equals(IDesignLoad obj);

    }
}
