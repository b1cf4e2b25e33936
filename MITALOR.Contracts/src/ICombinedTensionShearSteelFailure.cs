namespace MITALOR.Contracts
{
    /// <summary>
    /// Datenstruktur der Ausgangswerte für den einzelnen - zu berechnenden - Kombinierte Zug- und Querkraftbeanspruchung (Stahlversagen)
    /// Relevant wird automatisch gesetzt/geprüft bei Neuberechnung.
    /// Ausserhalb dieses Programms kann die die Einstellung manuell verändert werden.
    /// </summary>
    public interface ICombinedTensionShearSteelFailure
    {

        /// <summary>
        /// Relevant für die Bestimmung der Ausnutzung. Zur Ermittlung der ultimativen Tragfähigkeit
        /// </summary>
        /// If this flag is true, only when it calculates the load carrying capacity.
        /// Otherwise, for the verification of the applying force.
        bool Relevant { get; set; }

        /// <summary>
        /// NBeta and VBeta are the tension and shear shares for steel, combined through Alpha into
        /// Beta.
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
