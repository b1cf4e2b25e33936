using System;

using MITALOR.Contracts;

namespace MITALOR.Project
{
    /// <summary>
    /// Desription of ResultConcreteConeFailure.
    /// </summary>
    [Serializable]
    public class ConcreteConeFailure : IConcreteConeFailure
    {
        #region IConcreteConeFailure  implementation.
        /// <summary>
        /// Indicates if the failure is relevant.
        /// </summary>
        public bool Relevant { get; set; }
        /// <summary>
        /// The decisive tension force (concerning the concrete failure).
        /// </summary>
        public double Nedc { get; set; }
        /// <summary>
        /// The characteristic resistance to tension of one single fastener in cracked concrete under concrete failure
        /// in case of single anchorage without edge effect.
        /// </summary>
        public double NRkc0 { get; set; }
        /// <summary>
        /// The characteristic resistance to tension of one fastener in concrete under concrete failure.
        /// </summary>
        public double NRkc { get; set; }
        /// <summary>
        /// The partial safety factor Mc.
        /// </summary>
        public double GammaMc { get; set; }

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
        /// The characteristic spacing to reach full concrete capacity.
        /// </summary>
        public double C_crN { get; set; }
        /// <summary>
        /// The characteristic spacing to reach full concrete capacity.
        /// </summary>
        public double S_crN { get; set; }
        /// <summary>
        /// The minimum edge distance from the border of an element to the outer fastener fastened in/through.
        /// </summary>
        public double Cmin { get; set; }
        /// <summary>
        /// Take into account the effect of edge distance.
        /// </summary>
        public double Psi_sn { get; set; }
        /// <summary>
        /// The efficive fastening depth.
        /// </summary>
        public double Hef { get; set; }
        /// <summary>
        /// Shell factor.        
        /// </summary>
        public double Psi_ren { get; set; }
        /// <summary>
        /// Factor taking into account the smaller depth and the beneficial effect of a reduced load level
        /// for immediately concentric applied tension and shear loadings for single fasteners.
        /// </summary>
        public double EcN { get; set; }
        /// <summary>
        /// Consider an immediately, concentrically must component load on 2 or more fastenings effects.
        /// </summary>
        public double Psi_ecn { get; set; }
        /// <summary>
        /// Consider the effect of a connection between a fixture and a concrete component on the tensile strength.
        /// </summary>
        public double Psi_mn { get; set; }
        /// <summary>
        /// Factor for cracked concrete (1.0) or non-cracked concrete( sqrt(2)=1.41).
        /// </summary>
        public double K_cr { get; set; }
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
            // Fails only when relevant and Beta exceeds 1.0; Beta equal to 1.0 is still a pass.
            get { if ((this.Relevant && this.Beta <= 1.0) || !this.Relevant)return false; else return true; }
        }
        #endregion

        /// <summary>
        /// All inputs and intermediate factors go back to zero and Relevant to false, so a cleared
        /// object never reports failure.
        /// </summary>
        public void Clear()
        {
            this.Relevant = false;
            this.Beta = 0.0;
            this.Comment = "";
            this.Nedc = 0.0;
            this.NRkc0 = 0.0;
            this.NRkc = 0.0;
            this.GammaMc = 0.0;
            this.A_cN = 0.0;
            this.A_cN0 = 0.0;
            this.C_crN  = 0.0;
            this.S_crN  = 0.0;
            this.Cmin  = 0.0;
            this.Psi_sn  = 0.0;
            this.Hef  = 0.0;
            this.Psi_ren  = 0.0;
            this.EcN  = 0.0;
            this.Psi_ecn  = 0.0;
            this.Psi_mn = 0.0;
            this.K_cr = 0.0;
    }
    }
}
