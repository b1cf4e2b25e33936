namespace MITALOR.Contracts
{
    /// <summary>
    /// Text names of the anchor types
    /// </summary>
    public static class EAnchorTypeNames
    {
        /// <summary>
        /// Declared name of the anchor type, e.g. "MITALOR3_T_100_A4". EAnchorType has aliases,
        /// and ToString() may return any name of a value, so the name written to a file or tested
        /// as text must come from here. Values without a declared product give ToString().
        /// </summary>
        public static string DeclaredName(this EAnchorType type)
        {
            switch (type)
            {
                case EAnchorType.MITALOR3_T_100: return nameof(EAnchorType.MITALOR3_T_100);
                case EAnchorType.MITALOR3_L_100: return nameof(EAnchorType.MITALOR3_L_100);
                case EAnchorType.MITALOR3_T_100_A4: return nameof(EAnchorType.MITALOR3_T_100_A4);
                case EAnchorType.MITALOR3_L_100_A4: return nameof(EAnchorType.MITALOR3_L_100_A4);
                case EAnchorType.MITALOR2_T_150: return nameof(EAnchorType.MITALOR2_T_150);
                case EAnchorType.MITALOR2_L_150: return nameof(EAnchorType.MITALOR2_L_150);
                case EAnchorType.MITALOR2_U_150: return nameof(EAnchorType.MITALOR2_U_150);
                case EAnchorType.MITALOR2_T_100: return nameof(EAnchorType.MITALOR2_T_100);
                case EAnchorType.MITALOR2_L_100: return nameof(EAnchorType.MITALOR2_L_100);
                case EAnchorType.TFIXX_GV: return nameof(EAnchorType.TFIXX_GV);
                case EAnchorType.TFIXX_A4: return nameof(EAnchorType.TFIXX_A4);
                case EAnchorType.BOLT_1988_GV: return nameof(EAnchorType.BOLT_1988_GV);
                case EAnchorType.BOLT_1988_FV: return nameof(EAnchorType.BOLT_1988_FV);
                case EAnchorType.BOLT_1988_A4_80: return nameof(EAnchorType.BOLT_1988_A4_80);
                case EAnchorType.BOLT_1988_A4_80_BOLT_A4: return nameof(EAnchorType.BOLT_1988_A4_80_BOLT_A4);
                case EAnchorType.PLATE_1980_GV: return nameof(EAnchorType.PLATE_1980_GV);
                case EAnchorType.PLATE_1980_FV: return nameof(EAnchorType.PLATE_1980_FV);
                case EAnchorType.PLATE_1980_A4_80: return nameof(EAnchorType.PLATE_1980_A4_80);
                default: return type.ToString();
            }
        }
    }
}
