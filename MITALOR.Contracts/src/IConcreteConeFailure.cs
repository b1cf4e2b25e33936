namespace MITALOR.Contracts
{
    /// <summary>
    /// Datenstruktur der Ausgangswerte für den einzelnen - zu berechnenden - Betonausbruch
    /// Relevant wird automatisch gesetzt/geprüft bei Neuberechnung.
    /// Ausserhalb dieses Programms kann die die Einstellung manuell verändert werden.
    /// </summary>
    public interface IConcreteConeFailure
    {

        /// <summary>
        /// Relevant für die Bestimmung der Ausnutzung. Zur Ermittlung der ultimativen Tragfähigkeit
        /// </summary>
        /// If this flag is true, only when it calculates the load carrying capacity.
        /// Otherwise, for the verification of the applying force.
        bool Relevant { get; set; }

        /// <summary>
        /// Nedc is the acting load, and NRkc the resistance derived from NRkc0 through the area
        /// ratio and the Psi factors.
        /// </summary>
        double Nedc { get; set; }
        double NRkc0 { get; set; }
        double NRkc { get; set; }
        double GammaMc { get; set; }
        /// <summary>
        /// A_cN and A_cN0 are the actual and reference projected areas; their ratio scales NRkc0.
        /// </summary>
        double A_cN { get; set; }
        double A_cN0 { get; set; }
        double C_crN { get; set; }
        double S_crN { get; set; }
        double Cmin { get; set; }
        double Psi_sn { get; set; }
        double Hef { get; set; }
        double Psi_ren { get; set; }
        double EcN { get; set; }
        double Psi_ecn { get; set; }
        double Psi_mn { get; set; }
        /// <summary>
        /// K_cr is the factor that the cracked or uncracked state of the concrete sets.
        /// </summary>
        double K_cr { get; set; }
        double Beta { get; set; }


        string Comment { get; set; }

        /// <summary>
        /// Indicator for utilisation in design check less than 1.0.
        /// </summary>
        bool IsFailed { get; }

        void Clear();
    }
}
