using System;

using MITALOR.Contracts;

namespace MITALOR.Project
{
	/// <summary>
    /// Desription of ResultConcretePry-OutFailure.
	/// </summary>
    [Serializable]
    public class ConcretePrayOutFailure : IConcretePrayOutFailure
	{
        #region IConcretePry-OutFailure  implementation.
        /// <summary>
        /// Indicates if the failure is relevant.
        /// </summary>
        public bool Relevant { get; set; }
        /// <summary>
        /// The decisive tension force (concerning the concrete failure).
        /// </summary>
        public double Vedcp { get; set; }
        /// <summary>
        /// The characteristic resistance of one fastener in concrete under pry-out failure.
        /// </summary>
        public double VRkcp { get; set; }
        /// <summary>
        /// The partial safety factor Mcp.
        /// </summary>
        public double GammaMcp { get; set; }
        /// <summary>
        /// The characteristic resistance to tension of one fastener in concrete under concrete failure.
        /// </summary>
        public double NRkc { get; set; }
        /// <summary>
        /// A factor for undercracked concrete is 1.0 and for uncracked concrete is 2.0.
        /// </summary>
        public double K3 { get; set; }
        /// <summary>
        /// A geometry factor for all the fasteners subjugated to share load.
        /// </summary>
        public double Evc1 { get; set; }
        /// <summary>
        /// A geometry factor for only the fasteners not subounded to tension load (inner fasteners).
        /// </summary>
        public double Evc2 { get; set; }
        /// <summary>
        /// The factor taking into account the number of anchors to be considered in the action.
        /// </summary>
        public double Psi_evc1 { get; set; }
        /// <summary>
        /// The factor taking into account the number of anchors to be considered in the action.
        /// </summary>
        public double Psi_evc2 { get; set; }
        /// <summary>
        /// The utilsation factor.
        /// </summary>
        public double Beta { get; set; }
        /// <summary>
        /// Commets from the subsequent verification.
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// These cone values are not reset by Clear and keep their last values across runs.
        /// </summary>
        public double NRkc0 { get; set; }
        public double A_cN { get; set; }
        public double A_cN0 { get; set; }
        public double C_crN { get; set; }
        public double S_crN { get; set; }
        public double Cmin { get; set; }
        public double Psi_sn { get; set; }
        public double Psi_ren { get; set; }
        public double Hef { get; set; }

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
        /// Resets the pry-out inputs and factors; the concrete cone values above are left as they
        /// are.
        /// </summary>
        public void Clear()
        {
            this.Relevant = false;
            this.Beta = 0.0;
            this.Comment = "";
            this.Vedcp = 0.0;
            this.VRkcp = 0.0;
            this.GammaMcp = 0.0;
            this.NRkc = 0.0;
            this.K3 = 0.0;
            this.Evc1 = 0.0;
            this.Evc2 = 0.0;
            this.Psi_evc1 = 0.0;
            this.Psi_evc2 = 0.0;
        }
    }
}
