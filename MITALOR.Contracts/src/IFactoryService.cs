/*
 * Factory contract that creates the objects described by these contracts: measurement properties,
 * loads, couplers, anchors, precast elements and results.
 */
using SellaVia.Data;
using SellaVia.Measurement;

namespace MITALOR.Contracts
{
    /// <summary>
    /// Interface of Factory
    /// </summary>
    public interface IFactoryService : IService
    {
        /// <summary>
        /// MeasurementType must derive from MeasurementBase and have a parameterless constructor,
        /// the same constraint IMeasurementProperty sets.
        /// </summary>
        IMeasurementProperty<MeasurementType> createMeasurementProperty<MeasurementType>(string propertyName) where MeasurementType : MeasurementBase, new();
        IDesignLoad createDesignLoad();
        IPrecastCoupler createPrecastCoupler();
        /// <summary>
        /// Overload that presets the coupler's anchor type; an EAnchorType alias gives the same
        /// value as its declared name.
        /// </summary>
        IPrecastCoupler createPrecastCoupler(EAnchorType type);
        IGarsarixAnchor createGarsarixAnchor();
        IPrecastElement createPrecastElement();
        /// <summary>
        /// Overload that takes an existing precast element as its argument, beside the
        /// parameterless one.
        /// </summary>
        IPrecastElement createPrecastElement(IPrecastElement preEL);
        IResults createResults();
    }
}
