namespace MITALOR.Contracts
{
    /// <summary>
    /// Datenstruktur der Ausgangswerte für den einzelnen - zu berechnenden - Querkraftbewehrung Versagen
    /// Relevant wird automatisch gesetzt/geprüft bei Neuberechnung.
    /// Ausserhalb dieses Programms kann die die Einstellung manuell verändert werden.
    /// </summary>
    public interface IReinforcementInShearSteelFailure
    {

        /// <summary>
        /// Relevant für die Bestimmung der Ausnutzung. Zur Ermittlung der ultimativen Tragfähigkeit
        /// </summary>
        /// If this flag is true, only when it calculates the load carrying capacity.
        /// Otherwise, for the verification of the applying force.
        bool Relevant { get; set; }

        /// <summary>
        /// VEd is turned into a tension NEdre in the reinforcement through k6, with C1 and Edge
        /// giving the geometry.
        /// </summary>
        double VEd { get; set; }
        double NEdre { get; set; }
        double NRkre { get; set; }
        double GammaMsre { get; set; }
        double Ds { get; set; }
        double C1 { get; set; }
        double Fyk { get; set; }
        int LegNum { get; set; }
        double k6 { get; set; }
        int Edge { get; set; }
        double Beta { get; set; }


        string Comment { get; set; }

        /// <summary>
        /// Indicator for utilisation in design check less than 1.0.
        /// </summary>
        bool IsFailed { get; }
        void Clear();


    }
}
