/*
 * Contract for a GARSARIX anchor. It adds a unit-aware length, read-only names and plain double
 * product values to the fastener identity. Several of these values share names with fields of the
 * failure result interfaces, such as Hef, Dnom, Lf and K3.
 */
using SellaVia.Data;
using SellaVia.Measurement;
using System.ComponentModel;

namespace MITALOR.Contracts
{
    /// <summary>
    /// Interface for GARSARIX anchors
    /// </summary>
    public interface IGarsarixAnchor : IFastener,INotifyPropertyChanged, SellaVia.Data.IDataXMLValues
    {
        /// <summary>
        /// Length is a unit-aware quantity, while Len further down is a plain double.
        /// </summary>
        IMeasurementProperty<Linear> Length { get; set; }
        /// <summary>
        /// Name, TabName and MatName have no setter, so callers cannot change them through this
        /// interface.
        /// </summary>
        string Name { get; }
        string TabName { get; }
        string MatName { get; }
        double Hef { get; set; }
        double Hnom { get; set; }
        double Smin { get; set; }
        double Cmin { get; set; }
        double Df { get; set; }
        double AS { get; set; }
        double AH { get; set; }
        double Dnom { get; set; }
        double Lf { get; set; }
        double K3 { get; set; }
        double Len { get; set; }
        string OrderNo { get; set; }
        bool Equals(IGarsarixAnchor obj);

    }
}
