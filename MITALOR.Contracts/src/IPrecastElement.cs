/*
 * Contract for one precast concrete element. It holds the concrete class, cover, thickness,
 * cracked state, reinforcement flags and codes, spacings and edge distances, the gap, offset and
 * the BR, HR and TR values. It also holds the supplementary tension and shear reinforcement.
 * Lengths are unit-aware measurement properties.
 */
using SellaVia.Data;
using SellaVia.Measurement;
using System.ComponentModel;
namespace MITALOR.Contracts
{
    /// <summary>
    /// Interface der Fertigteilelements
    /// </summary>
    public interface IPrecastElement : INotifyPropertyChanged, SellaVia.Data.IDataXMLValues
    {
        string Concrete { get; set; }
        IMeasurementProperty<Linear> Cnom { get; set; }
        IMeasurementProperty<Linear> Thickness { get; set; }
        bool IsCracked { get; set; }
        int Reinforcement { get; set; }
        int EdgeReinforcement { get; set; }
        bool IsSplittingReinforced { get; set; }
        bool IsSupplementaryReinforced { get; set; }
        bool IsSupplementaryReinforcedShear { get; set; }
        bool IsShimsUsed { get; set; }
        /// <summary>
        /// Spacings S1, S2 and the edge distances have no setter, so callers change their values
        /// through the unit indexer instead of replacing the objects.
        /// </summary>
        IMeasurementProperty<Linear> S1 { get; }
        IMeasurementProperty<Linear> S2 { get; }
        IMeasurementProperty<Linear> C1 { get; }
        IMeasurementProperty<Linear> C2 { get; }
        IMeasurementProperty<Linear> C3 { get; }
        IMeasurementProperty<Linear> C4 { get; }
        IMeasurementProperty<Linear> C11 { get; }
        IMeasurementProperty<Linear> C12 { get; }
        int Edges { get; set; }
        IMeasurementProperty<Linear> Offset { get; set; }
        IMeasurementProperty<Linear> Gap { get; set; }
        IMeasurementProperty<Linear> BR { get; set; }
        IMeasurementProperty<Linear> HR { get; set; }
        IMeasurementProperty<Linear> TR { get; set; }

        /// <summary>
        /// The supplementary reinforcement objects are get-only, but their own properties are
        /// settable.
        /// </summary>
        ISupplementaryReinforcementT SupReT { get; }
        ISupplementaryReinforcementS SupReS { get; }

        bool Equals(IPrecastElement obj);

    }
}
