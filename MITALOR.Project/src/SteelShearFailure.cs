using System;
using System.Security;

using MITALOR.Contracts;
using SellaVia.Common;

namespace MITALOR.Project
{
	/// <summary>
	/// Desription of ResultSteelShearFailure.
	/// </summary>
    [Serializable]
    public class SteelShearFailure : ISteelShearFailure
	{
        #region IErgSS  Interface implementation.
        /// <summary>
        /// Indicates if the failure is relevant.
        /// </summary>
        public bool Relevant { get; set; }
        /// <summary>
        /// The maximum force on single steel fastener, which resulted from a dowel action.
        /// </summary>
        public double Lever { get; set; }
        /// <summary>
        /// The decisive shear force from the anchor load.
        /// </summary>
        public double Veds { get; set; }
        /// <summary>
        /// The characteristic resistance to shear of one fastener under steel failure in absence of a dowel action.
        /// </summary>
        public double VRks { get; set; }
        /// <summary>
        /// The characteristic resistance to shear of one fastener under steel failure.
        /// </summary>
        public double VRks_nolever { get; set; }
        /// <summary>
        /// The characteristic value of the elastic modulus.
        /// </summary>
        public double MRks0 { get; set; }
        /// <summary>
        /// The characteristic value of the elastic modulus.
        /// </summary>
        public double MRks { get; set; }
        /// <summary>
        /// The decisive tension force.
        /// </summary>
        public double Neds { get; set; }
        /// <summary>
        /// The characteristic resistance to tension of one fastener under steel failure.
        /// </summary>
        public double Nrds { get; set; }
        /// <summary>
        /// The factor for calculating the bending moment on basis to the boundary stress-strain diagram
        /// and the Bauchinger effect.
        /// </summary>
        public double AlphaM { get; set; }
        /// <summary>
        /// The partial safety factor M,s.
        /// </summary>
        public double GammaMs { get; set; }
        /// <summary>
        /// The partial safety factor M,s in absence of a dowel action.
        /// </summary>
        public double GammaMs_nolever { get; set; }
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
        /// Both the lever and no-lever values are reset, so neither path keeps numbers from the
        /// earlier run.
        /// </summary>
        public void Clear()
        {
            this.Relevant = false;
            this.Beta = 0.0;
            this.Comment = "";
            this.Lever = 0.0;
            this.Veds = 0.0;
            this.VRks_nolever = 0.0;
            this.VRks = 0.0;
            this.MRks0 = 0.0;
            this.MRks = 0.0;
            this.Neds = 0.0;
            this.Nrds = 0.0;
            this.AlphaM = 0.0;
            this.GammaMs = 0.0;
            this.GammaMs_nolever = 0.0;
        }

    }
}
