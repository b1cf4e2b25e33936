using System;
using System.Security;

using MITALOR.Contracts;

namespace MITALOR.Project
{
	/// <summary>
	/// Desription of ResultPullOutFailure.
	/// </summary>
    [Serializable]
    public class PullOutFailure : IPullOutFailure
	{
        #region IPullOutFailure  implementation.
        /// <summary>
        /// Indicates if the failure is relevant.
        /// </summary>
        public bool Relevant { get; set; }
        /// <summary>
        /// The decisive tension force (concerning the concrete failure).
        /// </summary>
        public double Nedp { get; set; }
        /// <summary>
        /// The characteristic resistance to tension of one single fastener in cracked concrete under pull-out failure.
        /// </summary>
        public double NRkp { get; set; }
        /// <summary>
        /// The partial safety factor Mp.
        /// </summary>
        public double GammaMp { get; set; }
        /// <summary>
        /// The factor ψc.
        /// </summary>
        public double Psi_c { get; set; }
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
        /// Clear resets the safety factor to zero as well, so a later division by it gives infinity
        /// or NaN unless it is set again first.
        /// </summary>
        public void Clear()
        {
            this.Relevant = false;
            this.Beta = 0.0;
            this.Comment = "";
            this.Nedp = 0.0;
            this.NRkp = 0.0;
            this.GammaMp = 0.0;
            this.Psi_c = 0.0;
        }
    }
}
