using System;

using MITALOR.Contracts;

namespace MITALOR.Project
{
    /// <summary>
    /// Desription of ResultSteelTensionFailure.
    /// </summary>
    [Serializable]
    public class SteelTensionFailure : ISteelTensionFailure
    {
        #region ISteelTensionFailure  implementation.
        /// <summary>
        /// Indicates if the failure is relevant.
        /// </summary>
        public bool Relevant { get; set; }
        /// <summary>
        /// The decisive tension force.
        /// </summary>
        public double Neds { get; set; }
        /// <summary>
        /// The characteristic resistance to tension of one fastener under steel failure.
        /// </summary>
        public double NRks { get; set; }
        /// <summary>
        /// The partial safety factor igeneral Ms.
        /// </summary>
        public double GammaMs { get; set; }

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
            // Fails only when relevant and Beta is above 1.0; exactly 1.0 passes, and a mode that
            // is not relevant never fails.
            get { if ((this.Relevant && this.Beta <= 1.0) || !this.Relevant)return false; else return true; }
        }
        #endregion
        public void Clear()
        {
            this.Relevant = false;
            this.Beta = 0.0;
            this.Comment = "";
            this.Neds = 0.0;
            this.NRks = 0.0;
            this.GammaMs = 0.0;
        }

        /// <summary>
        /// Utilisation is load over design resistance: Neds 30, NRks 60, GammaMs 1.5 gives 30 / 40
        /// = 0.75, which passes.
        /// </summary>
        public bool Verification()
        {
            // GammaMs or NRks at zero, as left by Clear, gives an infinite or NaN Beta; NaN passes
            // here because NaN > 1.0 is false.
            this.Beta = this.Neds / (this.NRks / this.GammaMs);
            return (this.Beta > 1.0 ? false : true);

        }

    }
}
