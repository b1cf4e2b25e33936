using System.ComponentModel;
using SellaVia.Measurement;

namespace MITALOR.Contracts
{
    /// <summary>
    /// Interface for a value with a measurement unit
    /// </summary>
    /// <typeparam name="MeasurementType">Type of measurement</typeparam>
    public interface IMeasurementProperty<MeasurementType> : INotifyPropertyChanged where MeasurementType : MeasurementBase, new()
    {
        /// <summary>
        /// Reads or writes the value converted to the given unit, so one stored quantity can be set
        /// in one unit and read in another.
        /// </summary>
        double this[MeasurementUnit<MeasurementType> unit] { get; set; }

        /// <summary>
        /// Formats the value in the given unit.
        /// </summary>
        string ToString(MeasurementUnit<MeasurementType> unit);
    }
}
