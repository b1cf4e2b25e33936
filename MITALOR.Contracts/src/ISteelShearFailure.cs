namespace MITALOR.Contracts
{
    /// <summary>
    /// Datenstruktur der Ausgangswerte für den einzelnen - zu berechnenden - Stahlversagen bei Querlast
    /// Relevant wird automatisch gesetzt/geprüft bei Neuberechnung.
    /// Ausserhalb dieses Programms kann die die Einstellung manuell verändert werden.
    /// </summary>
    public interface ISteelShearFailure
    {

        /// <summary>
        /// Relevant für die Bestimmung der Ausnutzung. Zur Ermittlung der ultimativen Tragfähigkeit
        /// </summary>
        /// If this flag is true, only when it calculates the load carrying capacity.
        /// Otherwise, for the verification of the applying force.
        bool Relevant { get; set; }
        /// <summary>
        /// Lever arm; with a lever the shear resistance comes from MRks, and without it from
        /// VRks_nolever with its own safety factor.
        /// </summary>
        double Lever { get; set; }
        double Veds { get; set; }
        double VRks { get; set; }
        double VRks_nolever { get; set; }
        double MRks0 { get; set; }
        double MRks { get; set; }
        double Neds { get; set; }
        /// <summary>
        /// Neds and Nrds reduce the bending resistance MRks0 to MRks when tension acts at the same
        /// time.
        /// </summary>
        double Nrds { get; set; }
        double AlphaM { get; set; }
        double GammaMs { get; set; }
        double GammaMs_nolever { get; set; }
        double Beta { get; set; }


        string Comment { get; set; }

        /// <summary>
        /// Indicator for utilisation in design check less than 1.0.
        /// </summary>
        bool IsFailed { get; }

        void Clear();


    }
}
