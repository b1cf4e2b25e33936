/*
 * Shared base of precast couplers and GARSARIX anchors: the anchor type, thread and screw strength
 * class, with change notification and XML values.
 */
using System.ComponentModel;

namespace MITALOR.Contracts
{
    /// <summary>
    /// Interface for fasteners
    /// </summary>
    public interface IFastener : INotifyPropertyChanged, SellaVia.Data.IDataXMLValues
    {
        /// <summary>
        /// An alias holds the same value as its declared member, so any test on this value matches
        /// either name.
        /// </summary>
        EAnchorType AnchorType { get; set; }
        string Thread { get; set; }
        string ScrewStrengthClass { get; set; }
    }
}
