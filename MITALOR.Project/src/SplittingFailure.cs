using System;

using MITALOR.Contracts;

namespace MITALOR.Project
{
	/// <summary>
    /// Desription of ResultSplittingFailure.
	/// </summary>
    [Serializable]
    public class SplittingFailure : ISplittingFailure
	{
        #region ISplittingFailure  implementation.
        /// <summary>
        /// Indicates if the failure is relevant.
        /// </summary>
        public bool Relevant { get; set; }
        /// <summary>
        /// The decisive tension force (concerning the splitting failure).
        /// </summary>
        public double Nedsp { get; set; }
        /// <summary>
        /// The characteristic resistance to tension of one fastener in concrete under splitting failure.
        /// </summary>
        public double NRksp { get; set; }
        /// <summary>
        /// The characteristic resistance to tension of one single fastener in cracked concrete under concrete failure
        /// in case of single anchorage without edge effect.
        /// </summary>
        public double NRk0 { get; set; }
        /// <summary>
        /// The partial safety factor Msp.
        /// </summary>
        public double GammaMsp { get; set; }

        /// <summary>
        /// A real projected area of the individual fastener on the concrete surface.
        /// </summary>
        public double A_cN { get; set; }
        /// <summary>
        /// The reference area of the projected area of a single fastener with large edge distance
        /// and large spacing to adjacent fasteners and no edge effects.
        /// </summary>
        public double A_cN0 { get; set; }
        /// <summary>
        /// The efficive fastening depth.
        /// </summary>
        public double Hef { get; set; }
        /// <summary>
        /// he characteristic spacing for splitting failure.
        /// </summary>
        public double C_crsp { get; set; }
        /// <summary>
        /// The characteristic spacing to reach full concrete capacity.
        /// </summary>
        public double S_crsp { get; set; }
        /// <summary>
        /// Take into account the effect of edge distance and spacing.
        /// </summary>
        public double Psi_sn { get; set; }
        /// <summary>
        /// Shell factor.        
        /// </summary>
        public double Psi_ren { get; set; }
        /// <summary>
        /// Factor taking into account the smaller depth and the beneficial effect of a reduced load level
        /// for immediately concentric applied tension and shear loadings for single fasteners.        
        /// </summary>
        public double Psi_ecn { get; set; }
        /// <summary>
        /// Factor for splitting failure.
        /// </summary>
        public double Psi_hsp { get; set; }
        /// <summary>
        /// The utilsation factor.
        /// </summary>
        public double Beta { get; set; }
        /// <summary>
        /// Commets from the subsequent verification.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Sets to true if the failure condition is not fulfilled.
        /// </summary>
        public bool IsFailed
        {
            // Same rule as the other single-factor modes: relevant and Beta above 1.0 means
            // failed.
            get { if ((this.Relevant && this.Beta <= 1.0) || !this.Relevant)return false; else return true; }
        }
        #endregion

        /// <summary>
        /// Resets every splitting input and factor to zero; Relevant false keeps a cleared object
        /// from reporting failure.
        /// </summary>
        public void Clear()
        {
            this.Relevant = false;
            this.Beta = 0.0;
            this.Comment = "";
            this.Nedsp = 0.0;
            this.NRksp = 0.0;
            this.NRk0 = 0.0;
            this.GammaMsp = 0.0;
            this.A_cN = 0.0;
            this.A_cN0 = 0.0;
            this.Hef = 0.0;
            this.C_crsp = 0.0;
            this.S_crsp = 0.0;
            this.Psi_sn = 0.0;
            this.Psi_ren = 0.0;
            this.Psi_ecn = 0.0;
            this.Psi_hsp = 0.0;
        }

    }
}
