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

        // Aliases: other names that parts of the code use for the products above. An alias never
        // gets a value of its own: it is always written as "Name = DeclaredMember" and is the same
        // product. Enum.ToString() may return any name of a value, so wherever the name is
        // written or tested as text (project file, remark, "A4" tests) it must come from
        // EAnchorTypeNames.DeclaredName(). New products go directly after PLATE_1980_A4_80
        // (value 18 on); new code uses the declared names, not the aliases.

        // = MITALOR3_T_100 (0), MITALOR3 T-100 HDG coupler
        T3_100 = MITALOR3_T_100,                            // PrecastCoupler.cs
        ArtikelNr1 = MITALOR3_T_100,                        // RibbonViewModel.cs
        HEKT = MITALOR3_T_100,                              // ReportGenerator.MITALORInputs.cs
        MITALOR3T100 = MITALOR3_T_100,                      // Graphic3DViewportLayoutBase.cs
        UD_Kipp_Type = MITALOR3_T_100,                      // CalculationDIBt.cs

        // = MITALOR3_L_100 (1), MITALOR3 L-100 HDG coupler
        L3_100 = MITALOR3_L_100,                            // PrecastCoupler.cs
        ArtikelNr2 = MITALOR3_L_100,                        // RibbonViewModel.cs
        T = MITALOR3_L_100,                                 // ReportGenerator.GARSARIXInputs.cs
        HEKL = MITALOR3_L_100,                              // ReportGenerator.MITALORInputs.cs
        MITALOR3L150 = MITALOR3_L_100,                      // Graphic3DViewportLayoutBase.cs
        UD_Standard_Type = MITALOR3_L_100,                  // CalculationDIBt.cs

        // = MITALOR3_T_100_A4 (2), MITALOR3 T-100 A4 coupler
        T3_100_A4 = MITALOR3_T_100_A4,                      // PrecastCoupler.cs
        ArtikelNr3 = MITALOR3_T_100_A4,                     // RibbonViewModel.cs
        SETMAX = MITALOR3_T_100_A4,                         // ReportGenerator.MITALORInputs.cs
        MITALOR3L100 = MITALOR3_T_100_A4,                   // Graphic3DViewportLayoutBase.cs
        UD_Weld_Kipp_Type = MITALOR3_T_100_A4,              // CalculationDIBt.cs

        // = MITALOR3_L_100_A4 (3), MITALOR3 L-100 A4 coupler
        L3_100_A4 = MITALOR3_L_100_A4,                      // PrecastCoupler.cs
        ArtikelNr4 = MITALOR3_L_100_A4,                     // RibbonViewModel.cs
        TA = MITALOR3_L_100_A4,                             // ReportGenerator.GARSARIXInputs.cs
        RHEKL = MITALOR3_L_100_A4,                          // ReportGenerator.MITALORInputs.cs
        MITALOR3L200 = MITALOR3_L_100_A4,                   // Graphic3DViewportLayoutBase.cs
        UD_Weld_Type = MITALOR3_L_100_A4,                   // CalculationDIBt.cs

        // = MITALOR2_T_150 (4), MITALOR2 T-150 coupler (legacy, M20)
        T2_150 = MITALOR2_T_150,                            // PrecastCoupler.cs
        ArtikelNr5 = MITALOR2_T_150,                        // RibbonViewModel.cs
        RUD = MITALOR2_T_150,                               // ReportGenerator.MITALORInputs.cs
        MITALOR2T150 = MITALOR2_T_150,                      // Graphic3DViewportLayoutBase.cs
        Gewindebuchse = MITALOR2_T_150,                     // CalculationDIBt.cs

        // = MITALOR2_L_150 (5), MITALOR2 L-150 coupler (legacy, M20)
        L2_150 = MITALOR2_L_150,                            // PrecastCoupler.cs
        ArtikelNr6 = MITALOR2_L_150,                        // RibbonViewModel.cs
        HEKTA = MITALOR2_L_150,                             // ReportGenerator.MITALORInputs.cs
        MITALOR2L150 = MITALOR2_L_150,                      // Graphic3DViewportLayoutBase.cs
        HammerSchraube = MITALOR2_L_150,                    // CalculationDIBt.cs

        // = MITALOR2_U_150 (6), MITALOR2 U-150 coupler (legacy, M20)
        U2_150 = MITALOR2_U_150,                            // PrecastCoupler.cs
        ArtikelNr7 = MITALOR2_U_150,                        // RibbonViewModel.cs
        HEKT3 = MITALOR2_U_150,                             // ReportGenerator.MITALORInputs.cs
        MITALOR2U150 = MITALOR2_U_150,                      // Graphic3DViewportLayoutBase.cs

        // = MITALOR2_T_100 (7), MITALOR2 T-100 coupler (legacy)
        T2_100 = MITALOR2_T_100,                            // PrecastCoupler.cs
        ArtikelNr8 = MITALOR2_T_100,                        // RibbonViewModel.cs
        MITALOR2T100 = MITALOR2_T_100,                      // Graphic3DViewportLayoutBase.cs
        MITALOR_WIRE_b = MITALOR2_T_100,                    // CalculationDIBt.cs

        // = MITALOR2_L_100 (8), MITALOR2 L-100 coupler (legacy)
        L2_100 = MITALOR2_L_100,                            // PrecastCoupler.cs
        ArtikelNr9 = MITALOR2_L_100,                        // RibbonViewModel.cs
        MITALOR2L100 = MITALOR2_L_100,                      // Graphic3DViewportLayoutBase.cs
        HK_HCR_Kalotte = MITALOR2_L_100,                    // CalculationDIBt.cs

        // = TFIXX_GV (9), GARSARIX T-FIXX GV
        OneM9883_FV_TFIXX_GV = TFIXX_GV,                    // GarsarixAnchor.cs
        ArtikelNr10 = TFIXX_GV,                             // RibbonViewModel.cs
        TFIXXA = TFIXX_GV,                                  // CalculationGARSARIX.cs
        BOLT_1 = TFIXX_GV,                                  // ReportGenerator.cs
        TFixxGV = TFIXX_GV,                                 // ReportGenerator.GARSARIXInputs.cs
        HIT_V = TFIXX_GV,                                   // ReportGenerator.GARSARIXProofDetails.cs
        highLoadPlasticAnchor = TFIXX_GV,                   // ReportGenerator.GARSARIXProofDetailsEC2.cs
        HDB = TFIXX_GV,                                     // Graphic3DViewportLayoutBase.cs
        HBS_EL = TFIXX_GV,                                  // MultiDesignViewModel.cs

        // = TFIXX_A4 (10), GARSARIX T-FIXX A4
        OneM9883_FV_TFIXX_A4 = TFIXX_A4,                    // GarsarixAnchor.cs
        ArtikelNr11 = TFIXX_A4,                             // RibbonViewModel.cs
        TFIXXA4 = TFIXX_A4,                                 // CalculationGARSARIX.cs
        BOLT_2 = TFIXX_A4,                                  // ReportGenerator.cs
        TFixxA4 = TFIXX_A4,                                 // ReportGenerator.GARSARIXInputs.cs
        HDBC = TFIXX_A4,                                    // Graphic3DViewportLayoutBase.cs

        // = BOLT_1988_GV (11), GARSARIX 1988 GV
        OneM9883_GV = BOLT_1988_GV,                         // GarsarixAnchor.cs
        ArtikelNr12 = BOLT_1988_GV,                         // RibbonViewModel.cs
        IBA = BOLT_1988_GV,                                 // CalculationGARSARIX.cs
        BOLT_3 = BOLT_1988_GV,                              // ReportGenerator.cs
        A1988GV = BOLT_1988_GV,                             // ReportGenerator.GARSARIXInputs.cs
        HLC = BOLT_1988_GV,                                 // Graphic3DViewportLayoutBase.cs

        // = BOLT_1988_FV (12), GARSARIX 1988 FV
        OneM9883_FV = BOLT_1988_FV,                         // GarsarixAnchor.cs
        ArtikelNr13 = BOLT_1988_FV,                         // RibbonViewModel.cs
        IBAplus = BOLT_1988_FV,                             // CalculationGARSARIX.cs
        BOLT_4 = BOLT_1988_FV,                              // ReportGenerator.cs
        A1988FV = BOLT_1988_FV,                             // ReportGenerator.GARSARIXInputs.cs
        HLD = BOLT_1988_FV,                                 // Graphic3DViewportLayoutBase.cs

        // = BOLT_1988_A4_80 (13), GARSARIX 1988 A4-80 (bolt 8.8 FV)
        OneM9883_A4_80_BOLT_88 = BOLT_1988_A4_80,           // GarsarixAnchor.cs
        ArtikelNr14 = BOLT_1988_A4_80,                      // RibbonViewModel.cs
        IBAA4 = BOLT_1988_A4_80,                            // CalculationGARSARIX.cs
        BOLT_5 = BOLT_1988_A4_80,                           // ReportGenerator.cs
        A1988A480 = BOLT_1988_A4_80,                        // ReportGenerator.GARSARIXInputs.cs
        HLC_O = BOLT_1988_A4_80,                            // Graphic3DViewportLayoutBase.cs

        // = BOLT_1988_A4_80_BOLT_A4 (14), GARSARIX 1988 A4-80 (bolt A4-80)
        OneM9883_A4_80_BOLT_A4 = BOLT_1988_A4_80_BOLT_A4,   // GarsarixAnchor.cs
        ArtikelNr15 = BOLT_1988_A4_80_BOLT_A4,              // RibbonViewModel.cs
        IBAA4plus = BOLT_1988_A4_80_BOLT_A4,                // CalculationGARSARIX.cs
        BOLT_6 = BOLT_1988_A4_80_BOLT_A4,                   // ReportGenerator.cs
        A1988A480_B = BOLT_1988_A4_80_BOLT_A4,              // ReportGenerator.GARSARIXInputs.cs
        HLC_O_V = BOLT_1988_A4_80_BOLT_A4,                  // Graphic3DViewportLayoutBase.cs

        // = PLATE_1980_GV (15), GARSARIX 1980-P GV
        OneM2D_GV = PLATE_1980_GV,                          // GarsarixAnchor.cs
        ArtikelNr16 = PLATE_1980_GV,                        // RibbonViewModel.cs
        IBAW = PLATE_1980_GV,                               // CalculationGARSARIX.cs
        BOLT_7 = PLATE_1980_GV,                             // ReportGenerator.cs
        A1980GV = PLATE_1980_GV,                            // ReportGenerator.GARSARIXInputs.cs
        HSKB_Ring = PLATE_1980_GV,                          // Graphic3DViewportLayoutBase.cs

        // = PLATE_1980_FV (16), GARSARIX 1980-P FV
        OneM2D_FV = PLATE_1980_FV,                          // GarsarixAnchor.cs
        ArtikelNr17 = PLATE_1980_FV,                        // RibbonViewModel.cs
        IBAWplus = PLATE_1980_FV,                           // CalculationGARSARIX.cs
        BOLT_8 = PLATE_1980_FV,                             // ReportGenerator.cs
        A1980FV = PLATE_1980_FV,                            // ReportGenerator.GARSARIXInputs.cs
        HSKB = PLATE_1980_FV,                               // Graphic3DViewportLayoutBase.cs

        // = PLATE_1980_A4_80 (17), GARSARIX 1980-P A4-80
        OneM2D_A4_80 = PLATE_1980_A4_80,                    // GarsarixAnchor.cs
        ArtikelNr18 = PLATE_1980_A4_80,                     // RibbonViewModel.cs
        IBAWA4 = PLATE_1980_A4_80,                          // CalculationGARSARIX.cs
        BOLT_9 = PLATE_1980_A4_80,                          // ReportGenerator.cs
        A1980A480 = PLATE_1980_A4_80,                       // ReportGenerator.GARSARIXInputs.cs
        HSKB_Lit = PLATE_1980_A4_80,                        // Graphic3DViewportLayoutBase.cs

        // Names of products this program does not have (Graphic3DViewportLayout.cs). They get
        // values far outside 0..17, so they never match a real product and no range test takes
        // them for a coupler. Do not reuse these values for real products.
        Anchor_80 = 100,
        Anchor_70 = 101,
        Anchor_10 = 102,
        EKD = 103,
    }
}
