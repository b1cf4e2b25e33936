namespace MITALOR.Contracts
{
    /// <summary>
    /// Datenstruktur der Ausgangswerte für den einzelnen - zu berechnenden - Betonausbruch auf der lastabgewandten Seite
    /// Relevant wird automatisch gesetzt/geprüft bei Neuberechnung.
    /// Ausserhalb dieses Programms kann die die Einstellung manuell verändert werden.
    /// </summary>
    public interface IConcretePrayOutFailure
    {

        /// <summary>
        /// Relevant für die Bestimmung der Ausnutzung. Zur Ermittlung der ultimativen Tragfähigkeit
        /// </summary>
        /// If this flag is true, only when it calculates the load carrying capacity.
        /// Otherwise, for the verification of the applying force.
        bool Relevant { get; set; }

        /// <summary>
        /// Pry-out resistance VRkcp follows from the cone resistance NRkc times K3.
        /// </summary>
        double Vedcp { get; set; }
        double VRkcp { get; set; }
        double GammaMcp { get; set; }
        double NRkc0 { get; set; }
        double NRkc { get; set; }
        double A_cN { get; set; }
        double A_cN0 { get; set; }
        double C_crN { get; set; }
        double S_crN { get; set; }
        double Cmin { get; set; }
        double Psi_sn { get; set; }
        double Psi_ren { get; set; }
        double Hef { get; set; }
        double K3 { get; set; }
        /// <summary>
        /// Evc1 and Evc2 are eccentricities in two directions, each with its own Psi factor.
        /// </summary>
        double Evc1 { get; set; }
        double Evc2 { get; set; }
        double Psi_evc1 { get; set; }
        double Psi_evc2 { get; set; }
        double Beta { get; set; }


        string Comment { get; set; }

        /// <summary>
        /// Indicator for utilisation in design check less than 1.0.
        /// </summary>
        bool IsFailed { get; }

        void Clear();


    }
}
