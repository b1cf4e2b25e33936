/*
 * Contract for a precast coupler, adding product data to the fastener identity. Geometry, minimum
 * spacings, minimum edge distances and the thickness limits Hmin and HRmax are settable. The
 * characteristic resistances, gamma factors and k factors are read-only. Pairs with the suffixes
 * _cr and _ucr keep separate values for cracked and uncracked concrete.
 */
using SellaVia.Data;
using SellaVia.Measurement;
using System.ComponentModel;

namespace MITALOR.Contracts
{
    /// <summary>
    /// Interface for precast coupler
    /// </summary>
    public interface IPrecastCoupler : IFastener, INotifyPropertyChanged, SellaVia.Data.IDataXMLValues
    {
        double Df { get; set; }
        string Name { get; }
        /// <summary>
        /// T2Fix, bR, tR and Ah are read-only, unlike the settable geometry around them.
        /// </summary>
        double T2Fix { get; }
        string Material { get; set; }
        double Dnom { get; set; }
        double Lf { get; set; }
        double Hef { get; set; }
        double Sef { get; set; }
        double S1min { get; set; }
        double C1min { get; set; }
        double S2min { get; set; }
        double C2min { get; set; }
        double Hmin { get; set; }
        double HRmax { get; set; }
        double bR { get; }
        double tR { get; }
        double gammaN_Mc { get; }
        double NRks { get; }
        double gammaN_Ms { get; }
        double k1_cr { get; }
        double k1_ucr { get; }
        double Ccr_N { get; }
        double Scr_N { get; }
        double NRkp_cr { get; }
        double NRkp_ucr { get; }
        double Ccr_Sp { get; }
        double Scr_Sp { get; }
        double gammaN_Msp { get; }
        double k5_cr { get; }
        double k5_ucr { get; }
        double Ah { get; }
        double gammaV_Mc { get; }
        double k7 { get; }
        double VRks0 { get; }
        double gammaV_Ms { get; }
        double k8 { get; }
        double k9_cr { get; }
        double k9_ucr { get; }

        /// <summary>
        /// Typed equality overload, chosen over object.Equals for IPrecastCoupler arguments.
        /// </summary>
        bool Equals(IPrecastCoupler obj);

    }
}
