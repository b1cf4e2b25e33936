namespace MITALOR.Contracts
{
    /// <summary>
    /// Datenstruktur der Ausgangswerte für den einzelnen - zu berechnenden - Verankerung von Zuglastbewehrung versagen
    /// Relevant wird automatisch gesetzt/geprüft bei Neuberechnung.
    /// Ausserhalb dieses Programms kann die die Einstellung manuell verändert werden.
    /// </summary>
    public interface IReinforcementInTensionAnchorageFailure
    {

        /// <summary>
        /// Relevant für die Bestimmung der Ausnutzung. Zur Ermittlung der ultimativen Tragfähigkeit
        /// </summary>
        /// If this flag is true, only when it calculates the load carrying capacity.
        /// Otherwise, for the verification of the applying force.
        bool Relevant { get; set; }

        /// <summary>
        /// Neda is the load and NRda the resistance of the anchorage; DH, R and L1 describe the bar
        /// bend.
        /// </summary>
        double Neda { get; set; }
        double NRda { get; set; }
        double Fbd { get; set; }
        double Ds { get; set; }
        double DH { get; set; }
        double R { get; set; }
        double L1 { get; set; }
        double Alpha { get; set; }
        int LegNum { get; set; }
        double Beta { get; set; }
        double Lbrqd { get; set; }
        double Fyk { get; set; }
        double Asrqd { get; set; }
        double As { get; set; }


        string Comment { get; set; }

        /// <summary>
        /// Set when the required anchorage length exceeds the length available.
        /// </summary>
        bool LdbTooLong { get; set; }

        /// <summary>
        /// Indicator for utilisation in design check less than 1.0.
        /// </summary>
        bool IsFailed { get; }

        void Clear();


    }
}
