namespace MITALOR.Contracts
{
    /// <summary>
    /// Datenstruktur der Ausgangswerte für den einzelnen - zu berechnenden - Kombinierte Zug- und Querkraftbeanspruchung (sonstiges Versagen) 
    /// Relevant wird automatisch gesetzt/geprüft bei Neuberechnung.
    /// Ausserhalb dieses Programms kann die die Einstellung manuell verändert werden.
    /// </summary>
    public interface ICombinedTensionShearOtherFailure
    {

        /// <summary>
        /// Relevant für die Bestimmung der Ausnutzung. Zur Ermittlung der ultimativen Tragfähigkeit
        /// </summary>
        /// If this flag is true, only when it calculates the load carrying capacity.
        /// Otherwise, for the verification of the applying force.
        bool Relevant { get; set; }

        /// <summary>
        /// NBeta and VBeta are the tension and shear shares that Alpha and Beta combine into one
        /// utilisation.
        /// </summary>
        double NBeta { get; set; }
        double VBeta { get; set; }
        double Alpha { get; set; }
        double Beta { get; set; }


        string Comment { get; set; }

        /// <summary>
        /// Indicator for utilisation in design check less than 1.0.
        /// </summary>
        bool IsFailed { get; }

        void Clear();


    }
}
