namespace MITALOR.Contracts
{
    /// <summary>
    /// Datenstruktur der Ausgangswerte für den einzelnen - zu berechnenden - Randbetonversagen
    /// Relevant wird automatisch gesetzt/geprüft bei Neuberechnung.
    /// Ausserhalb dieses Programms kann die die Einstellung manuell verändert werden.
    /// </summary>
    public interface IConcreteEdgeFailure
    {

        /// <summary>
        /// Relevant für die Bestimmung der Ausnutzung. Zur Ermittlung der ultimativen Tragfähigkeit
        /// </summary>
        /// If this flag is true, only when it calculates the load carrying capacity.
        /// Otherwise, for the verification of the applying force.
        bool Relevant { get; set; }

        /// <summary>
        /// Arrays hold one entry per edge case; DecisiveCase picks the index that governs the
        /// check.
        /// </summary>
        double[] Ved { get; set; }
        double[] VRkc { get; set; }
        double[] VRkc0 { get; set; }
        double GammaMce { get; set; }
        double[] A_cV { get; set; }
        double[] A_cV0 { get; set; }
        double[] A_RV { get; set; }
        double[] Alpha_v { get; set; }
        double Dnom { get; set; }
        double Lf { get; set; }
        double[] C_1 { get; set; }
        double[] C1 { get; set; }
        double[] C2 { get; set; }
        double[] Hc { get; set; }
        double[] EcV { get; set; }
        double[] Beta_v { get; set; }
        double[] Psi_sv { get; set; }
        double[] Psi_hv { get; set; }
        double[] Psi_ecv { get; set; }
        double[] Psi_rev { get; set; }
        double[] Psi_alphav { get; set; }
        double[] Beta { get; set; }
        /// <summary>
        /// DecisiveCase indexes the arrays above and must stay inside their length.
        /// </summary>
        int DecisiveCase { get; set; }
        double K9 { get; set; }
        /// <summary>
        /// VRdmin, VRdh and VRdhM belong to a second resistance path with its own utilisation
        /// Beta_Vh.
        /// </summary>
        double VRdmin { get; set; }
        double SumVed { get; set; }
        double VRdh { get; set; }
        double VRdhM { get; set; }
        double Beta_Vh { get; set; }
        double A3 { get; set; }
        /// <summary>
        /// Marks a result where the chosen case is not the conservative one.
        /// </summary>
        bool UnconservativeCase { get; set; }


        string Comment { get; set; }

        /// <summary>
        /// Indicator for utilisation in design check less than 1.0.
        /// </summary>
        bool IsFailed { get; }

        void Clear();


    }
}
