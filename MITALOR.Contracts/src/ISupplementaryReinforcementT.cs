/*
 * Supplementary tension reinforcement of a precast element: bar diameter, characteristic yield
 * strength, shape and bond as int codes, and the number of bars.
 */
using System.ComponentModel;

namespace MITALOR.Contracts
{
    /// <summary>
    /// Interface of supplementary reinforcement in tension
    /// </summary>
    public interface ISupplementaryReinforcementT:INotifyPropertyChanged, SellaVia.Data.IDataXMLValues
    {
        double ReT_Ds { get; set; }
        double ReT_Fyk { get; set; }
        int ReT_Shape { get; set; }
        int ReT_Bond { get; set; }
        int ReT_Count { get; set; }
        bool Equals(ISupplementaryReinforcementT obj);
    }
}
