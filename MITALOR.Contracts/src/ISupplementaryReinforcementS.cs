/*
 * Supplementary shear reinforcement of a precast element: bar diameter, characteristic yield
 * strength, shape and bond as int codes, and the number of bars.
 */
using System.ComponentModel;

namespace MITALOR.Contracts
{
    /// <summary>
    /// Interface of supplementary reinforcement in shear
    /// </summary>
    public interface ISupplementaryReinforcementS:INotifyPropertyChanged, SellaVia.Data.IDataXMLValues
    {
        double ReS_Ds { get; set; }
        double ReS_Fyk { get; set; }
        int ReS_Shape { get; set; }
        int ReS_Bond { get; set; }
        int ReS_Count { get; set; }
        bool Equals(ISupplementaryReinforcementS obj);
    }
}
