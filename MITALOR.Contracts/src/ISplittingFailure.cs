namespace MITALOR.Contracts
{
    /// <summary>
    /// Datenstruktur der Ausgangswerte für den einzelnen - zu berechnenden - Spalten
    /// Relevant wird automatisch gesetzt/geprüft bei Neuberechnung.
    /// Ausserhalb dieses Programms kann die die Einstellung manuell verändert werden.
    /// </summary>
    public interface ISplittingFailure
    {

        /// <summary>
        /// Relevant für die Bestimmung der Ausnutzung. Zur Ermittlung der ultimativen Tragfähigkeit
        /// </summary>
        /// If this flag is true, only when it calculates the load carrying capacity.
        /// Otherwise, for the verification of the applying force.
        bool Relevant { get; set; }

        /// <summary>
        /// Splitting resistance NRksp comes from NRk0 times the area ratio and the Psi factors,
        /// with Psi_hsp for element thickness.
        /// </summary>
        double Nedsp { get; set; }
        double NRksp { get; set; }
        double NRk0 { get; set; }
        double GammaMsp { get; set; }
        double A_cN { get; set; }
        double A_cN0 { get; set; }
        double Hef { get; set; }
        double C_crsp { get; set; }
        double S_crsp { get; set; }
        double Psi_sn { get; set; }
        double Psi_ren { get; set; }
        double Psi_ecn { get; set; }
        double Psi_hsp { get; set; }
        double Beta { get; set; }


        string Comment { get; set; }

        /// <summary>
        /// Indicator for utilisation in design check less than 1.0.
        /// </summary>
        bool IsFailed { get; }

        void Clear();


    }
}
