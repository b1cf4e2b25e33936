namespace MITALOR.Contracts
{
    /// <summary>
    /// Datenstruktur der Ausgangswerte für den einzelnen - zu berechnenden - Ausbruch-Versagen. 
    /// Relevant wird automatisch gesetzt/geprüft bei Neuberechnung.
    /// Ausserhalb dieses Programms kann die die Einstellung manuell verändert werden.
    /// </summary>
    public interface IBlowOutFailure
    {
        /// <summary>
        /// Relevant für die Bestimmung der Ausnutzung. Zur Ermittlung der ultimativen Tragfähigkeit
        /// </summary>
        /// If this flag is true, only when it calculates the load carrying capacity.
        /// Otherwise, for the verification of the applying force.
        bool Relevant { get; set; }

        /// <summary>
        /// Array members hold one value per case of this check, so all arrays of one instance are
        /// read at the same index.
        /// </summary>
        double[] Nedcb { get; set; }
        double[] NRkcb { get; set; }
        double[] NRkcb0 { get; set; }
        double GammaMc { get; set; }
        double[] A_cN { get; set; }
        double[] A_cN0 { get; set; }
        double[] Psi_snb { get; set; }
        double[] Psi_gnb { get; set; }
        double[] Psi_ecnb { get; set; }
        double[] Psi_ucrn { get; set; }
        double[] Beta { get; set; }


        /// <summary>
        /// The free text stays separate from the numbers and is not part of the check.
        /// </summary>
        string Comment { get; set; }

        /// <summary>
        /// Indicator for utilisation in design check less than 1.0.
        /// </summary>
        bool IsFailed { get; }

        /// <summary>
        /// Clear resets the stored inputs and results before a new calculation fills them again.
        /// </summary>
        void Clear();


    }
}
