using System;

using MITALOR.Contracts;

namespace MITALOR.Project
{ 
    /// <summary>
    /// Desription of ResultConcreteEdgeFailure.
    /// </summary>
    [Serializable]
    public class ConcreteEdgeFailure : IConcreteEdgeFailure
    {
        /// <summary>
        /// Every array holds four cases indexed 0 to 3, and DecisiveCase -1 marks that no case has
        /// been chosen yet.
        /// </summary>
        public ConcreteEdgeFailure()
        {
            this.Ved = new double[4];
            this.VRkc = new double[4];
            this.VRkc0 = new double[4];
            this.A_cV = new double[4];
            this.A_cV0 = new double[4];
            this.A_RV = new double[4];
            this.Alpha_v = new double[4];
            this.C_1 = new double[4];// for dimensions __ and ||
            this.C1 = new double[4];
            this.C2 = new double[4];
            this.Hc = new double[4];
            this.EcV = new double[4];
            this.Beta_v = new double[4];
            this.Psi_sv = new double[4];
            this.Psi_hv = new double[4];
            this.Psi_ecv = new double[4];
            this.Psi_rev = new double[4];
            this.Psi_alphav = new double[4];
            this.Beta = new double[4];
            // -1 is the "no case" marker that IsFailed checks for; BetaMax does not check it.
            DecisiveCase = -1;
        }
        #region IConcreteEdgeFailure  implementation.
        /// <summary>
        /// Indicates if the failure is relevant.
        /// </summary>
        public bool Relevant { get; set; }
        /// <summary>
        /// The decisive shear force concerning the concrete failure.
        /// </summary>
        public double[] Ved { get; set; }
        /// <summary>
        /// The characteristic resistance to shear of one fastener in concrete under concrete failure.
        /// </summary>
        public double[] VRkc { get; set; }
        /// <summary>
        /// The characteristic resistance to shear of one fastener in concrete under concrete failure.
        /// </summary>
        public double[] VRkc0 { get; set; }
        /// <summary>
        /// The partial safety factor Mc,e.
        /// </summary>
        public double GammaMce { get; set; }
        /// <summary>
        /// he real projected area of the individual fastener on the face of the concrete member
        /// at regard of influences of the nearing concrete element edge.
        /// </summary>
        public double[] A_cV { get; set; }
        /// <summary>
        /// The reference area (without disturbing influence).
        /// </summary>
        public double[] A_cV0 { get; set; }
        /// <summary>
        /// The projected area the individual fastener on the face of the concrete member in a circular segment.
        /// </summary>
        public double[] A_RV { get; set; }
        /// <summary>
        /// A factor depending on the anchor shaft and the degree of freedom of the fixture.
        /// </summary>
        public double[] Alpha_v { get; set; }
        /// <summary>
        /// The calculated nominal diameter of the anchor bolt.
        /// </summary>
        public double Dnom { get; set; }
        /// <summary>
        /// The effective length under shear loads l_f.
        /// </summary>
        public double Lf { get; set; }
        /// <summary>
        /// The distance from the face of the concrete to the reinforcement in which Ved is calculated (for cases | and __ ).
        /// </summary>
        public double[] C_1 { get; set; }
        /// <summary>
        /// Distance c_2 for case___ and fastenings parallel to the edge(corner).
        /// </summary>
        public double[] C1 { get; set; }
        /// <summary>
        /// Distance c_2 for case __ and fastenings normal to the edge(corner) and perpendicular to the shear load.
        /// </summary>
        public double[] C2 { get; set; }
        /// <summary>
        /// Factor taking into account the truncated concrete component
        /// and the internal arm of forces for the moment loading.
        /// </summary>
        public double[] Hc { get; set; }
        /// <summary>
        /// Factor taking into account the influence of shear load eccentricity.
        /// </summary>
        public double[] EcV { get; set; }
                /// <summary>
        /// Factor taking into account the influence of several parallel loaded fastenings.
        /// </summary>
        public double[] Beta_v { get; set; }
        /// <summary>
        /// Factor taking into account the influence of edge distance.
        /// </summary>
        public double[] Psi_sv { get; set; }
        /// <summary>
        /// Factor taking into account the influence of a nonhomogeneous concrete member depth.
        /// </summary>
        public double[] Psi_hv { get; set; }
        /// <summary>
        /// Factor taking into account the influence of shear load eccentricity.
        /// </summary>
        public double[] Psi_ecv { get; set; }
        /// <summary>
        /// Factor taking into account the increased concrete capacity in shear failure due to the presence of reinforcement.
        /// </summary>
        public double[] Psi_rev { get; set; }
        /// <summary>
        /// Factor taking into account the angle between shear failure and shear load.
        /// </summary>
        public double[] Psi_alphav { get; set; }
        /// <summary>
        /// The utilsation factor.
        /// </summary>
        public double[] Beta { get; set; }

        /// <summary>
        /// The utilsation factor.
        /// </summary>
        public int DecisiveCase { get; set; }

        /// <summary>
        /// The influencing factor of the kind of anchoring.
        /// </summary>
        public double K9 { get; set; }
        /// <summary>
        /// Influencing factor of the kind of anchoring.
        /// </summary>
        public double VRdmin { get; set; }
        /// <summary>
        /// Design value in the group (vRd,ct) x (Sum of all the single forces) / VRdmin.
        /// </summary>
        public double SumVed { get; set; }
        /// <summary>
        /// In the failure cone acting edge shear force; load distribution to the individual fasteners.
        /// </summary>
        public double VRdh { get; set; }
        /// <summary>
        /// Edge shear load; VRdhM &lt; VRdh.
        /// </summary>
        public double VRdhM { get; set; }
        /// <summary>
        /// Utilization factor Beta in combination with Beta@00026|.
        /// </summary>
        public double Beta_Vh { get; set; }
        /// <summary>
        /// Distance c.
		/// </summary>
        public double A3 { get; set; }
        /// <summary>
        /// Boolean value which reveals true to an unconservative case (i.e. e3 > 0.5 h1)
        /// </summary>
        public bool UnconservativeCase { get; set; }
                /// <summary>
        /// Commets from the subsequent verification.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Sets to true if the failure condition is not fulfilled.
        /// </summary>
        public bool IsFailed
        {
            get 
            {
                if (Relevant)
                {
                    // An out-of-range case index counts as not failed, so a relevant result with
                    // no decisive case passes here.
                    if (DecisiveCase < 0 || DecisiveCase > 3)
                        return false;
                    else if ((Beta[DecisiveCase] > 1.0) || (Beta_Vh > 1.0))
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
        }
        #endregion

        /// <summary>
        /// DecisiveCase goes back to -1 so a stale case index does not carry over. K9 and
        /// UnconservativeCase are not reset here.
        /// </summary>
        public void Clear()
        {
            this.Relevant = false;
            for (int i = 0; i < 4; i++) this.Beta.SetValue(0.0, i);
            this.Comment = "";
            for (int i = 0; i < 4; i++) this.Ved.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.VRkc.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.VRkc0.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.A_cV.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.A_cV0.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.Alpha_v.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.C_1.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.C1.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.C2.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.Hc.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.EcV.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.Beta_v.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.Psi_sv.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.Psi_hv.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.Psi_ecv.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.Psi_rev.SetValue(0.0, i);
            for (int i = 0; i < 4; i++) this.Psi_alphav.SetValue(0.0, i);
            this.GammaMce  = 0.0;
            this.Dnom = 0.0;
            this.VRdmin = 0.0;
            this.SumVed = 0.0;
            this.VRdh = 0.0;
            this.VRdhM = 0.0;
            this.Beta_Vh = 0.0;
            this.A3 = 0.0;
            this.Lf = 0.0;
            this.DecisiveCase = -1;
        }
    }
}
