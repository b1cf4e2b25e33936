/*
 * One design position holds a name, an application case, common data and loads. It also holds two
 * precast elements, two fasteners, and separate GARSARIX and MITALOR results. Through IClonable it
 * clones to a typed IPosition.
 */
using SellaVia.Common;
using System.ComponentModel;
using SellaVia.Data;

namespace MITALOR.Contracts
{
    /// <summary>
    /// Interface der Eingangs-Position
    /// </summary>
    public interface IPosition : IModel, INotifyPropertyChanged, SellaVia.Data.IDataXMLValues, IClonable<IPosition>
    {

        string Name { get; set; }

        int ApplicationCase { get; set; }


        ICommon Common { get; set; }

        IDesignLoad Loads { get; set; }

        IPrecastElement PrecastEL1 { get; set; }

        IPrecastElement PrecastEL2 { get; set; }

        IFastener Fastener1 { get; set; }

        IFastener Fastener2 { get; set; }

        /// <summary>
        /// GARSARIX and MITALOR results have separate properties, so both can be kept on one
        /// position.
        /// </summary>
        IResults ResultsGARSARIX { get; set; }

        IResults ResultsMITALOR { get; set; }

        bool Equals(IPosition obj);

        bool CheckBoundaryCondition();

        /// <summary>
        /// Takes two precast elements and returns nothing, so its effect has to be read back from
        /// the objects it changes.
        /// </summary>
        void CalculateTR(IPrecastElement preEL1, IPrecastElement preEL);
        /// <summary>
        /// Returns a double and also hands back dH and dR through out parameters, so the caller has
        /// to supply variables for both.
        /// </summary>
        double SupReTAnchorageLength(out double dH, out double dR);
    }
}
