namespace MITALOR.Contracts
{
    public enum EValidationMessageID
    {
        /// <summary>
        /// Only the first two members have explicit values; the rest count up from 1, so new IDs
        /// belong at the end.
        /// </summary>
        UNEXPETED = 0,


        NORESULTS = 1,


        MINCOVER,


        MINTHICK,


        INVALIC1,


        INVALIC2,


        INVALIS1,


        INVALIDGAP,


        /// <summary>
        /// Several IDs share this one declaration and still count up in order after INVALIDGAP.
        /// </summary>
        MINLb, MAXTHICK, MINReTDs, MIXEDMAT,

        // Aliases: other names the code uses for the IDs above. An alias never gets a value of
        // its own; it is always written as "Name = DeclaredMember" and is the same ID.
        W41 = MINCOVER,                     // RibbonViewModel.cs
        HEKTMin = MINTHICK,                 // ResultViewModel.cs
        HEKCMin = INVALIC1,                 // ResultViewModel.cs
        DEMUCMin = INVALIC2,                // ResultViewModel.cs
        Geo_9 = MINLb,                      // ClientPageViewModel.cs
        LbMin = MINLb,                      // ResultViewModel.cs
        HEKTMax = MAXTHICK,                 // ResultViewModel.cs
        MITALORReTDsMin = MINReTDs,         // ResultViewModel.cs
        MITALORMixedMat = MIXEDMAT,         // ResultViewModel.cs


    }
}
