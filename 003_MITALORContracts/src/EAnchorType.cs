namespace MITALOR.Contracts
{
    /// <summary>
    /// ID's for all anchors
    /// </summary>
    public enum EAnchorType
    {
        /// <summary>
        /// Values are numbered from 0 in declaration order, so inserting or reordering members
        /// changes the ID of every later anchor.
        /// </summary>
        MITALOR3_T_100 = 0,
        MITALOR3_L_100,
        MITALOR3_T_100_A4,
        MITALOR3_L_100_A4,
        MITALOR2_T_150,
        MITALOR2_L_150,
        MITALOR2_U_150,
        MITALOR2_T_100,
        MITALOR2_L_100,
        TFIXX_GV,
        TFIXX_A4,
        BOLT_1988_GV,
        BOLT_1988_FV,
        BOLT_1988_A4_80,
        BOLT_1988_A4_80_BOLT_A4,
        PLATE_1980_GV,
        PLATE_1980_FV,
        PLATE_1980_A4_80,
    }
}
