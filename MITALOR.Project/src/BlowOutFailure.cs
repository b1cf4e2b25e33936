using System;

using MITALOR.Contracts;

namespace MITALOR.Project
{
    /// <summary>
    /// Desription of ResultBlowOutFailure.
    /// </summary>
    [Serializable]
    public class BlowOutFailure : IBlowOutFailure
    {
        /// <summary>
        /// Every array has exactly four entries, one per case; BetaMax and Clear index 0 to 3
        /// directly and depend on this length.
        /// </summary>
        public BlowOutFailure()
        {
            this.Nedcb = new double[4];
            this.NRkcb = new double[4];
            this.NRkcb0 = new double[4];
            this.A_cN = new double[4];
            this.A_cN0 = new double[4];
            this.Psi_snb = new double[4];
            this.Psi_gnb = new double[4];
            this.Psi_ecnb = new double[4];
            this.Psi_ucrn = new double[4];
            this.Beta = new double[4];
        }

        #region IBlowOutFailure  implementation.
        /// <summary>
        /// Indicates if the failure is relevant.
        /// </summary>
        public bool Relevant { get; set; }
        /// <summary>
        /// The decisive tension force concentric to the shell.
        /// </summary>
        public double[] Nedcb { get; set; }
        /// <summary>
        /// The characteristic resistance to tension of one fastener to the shell of area [A_cN] under blow-out failure .
        /// </summary>
        public double[] NRkcb { get; set; }
        /// <summary>
        /// The characteristic resistance to tension of a concerning breakoff cone to the shell of area [A_cN0].
        /// </summary>
        public double[] NRkcb0 { get; set; }
        /// <summary>
        /// The partial safety factor Mc.
        /// </summary>
        public double GammaMc { get; set; }
        /// <summary>
        /// A real projected area of the individual fastener to the shell [b.e] on the concrete surface.
        /// </summary>
        public double[] A_cN { get; set; }
        /// <summary>
        /// The reference area of the projected area of a single fastener to the shell [b_e0.e_0] 
        /// with large edge distance and large spacing to adjacent fasteners and no edge effects.
        /// </summary>
        public double[] A_cN0 { get; set; }
        /// <summary>
        /// Take into account the effect of edge distance and spacing.
        /// </summary>
        public double[] Psi_snb { get; set; }
        /// <summary>
        /// Take into account the effect of the wall thickness.
        /// </summary>
        public double[] Psi_gnb { get; set; }
        /// <summary>
        /// Factor taking into account the smaller depth and the beneficial effect of a reduced load level
        /// for immediately concentric applied tension and shear loadings for single fasteners to the shell.
        /// </summary>
        public double[] Psi_ecnb { get; set; }
        /// <summary>
        /// Factor for non-cracked concrete.
        /// </summary>
        public double[] Psi_ucrn { get; set; }
        /// <summary>
        /// The utilsation factor.
        /// </summary>
        public double[] Beta { get; set; }
        /// <summary>
        /// Commets from the subsequent verification.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Sets to true if the failure condition is not fulfilled.
        /// </summary>
        public bool IsFailed
        {
            // Fails if any one of the four case factors exceeds 1.0, whereas BetaMax reports only
            // their largest.
            get { if (this.Relevant) { foreach (double beta in this.Beta) { if (beta > 1.0) return true; } return false; } else return false; }
        }
        #endregion
        public void Clear()
        {
            this.Relevant = false;
            // Writes into the existing arrays instead of replacing them, so arrays assigned from
            // outside must still have at least four entries.
            for (int i = 0; i < 4; i++) this.Beta.SetValue(0.0, i);
            this.Comment = "";
            for (int i = 0; i < 4; i++) this.Nedcb.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.NRkcb.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.NRkcb0.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.A_cN.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.A_cN0.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.Psi_snb.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.Psi_gnb.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.Psi_ecnb.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.Psi_ucrn.SetValue(0.0, i);
            this.GammaMc = 0.0;
        }
    }
}
