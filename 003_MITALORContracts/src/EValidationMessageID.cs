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


    }
}
