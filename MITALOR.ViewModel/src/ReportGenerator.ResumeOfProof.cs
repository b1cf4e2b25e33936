/*
 * Builds the proof summary section of a report for a precast element: a heading, then tables for
 * tension checks, shear checks, supplementary-reinforcement shear steel and combined tension and
 * shear. Each non-null check in the results adds one row: an n/a placeholder when the check is not
 * relevant, otherwise the action, the design resistance and the utilisation, all formatted with
 * the invariant culture. Utilisations above 1 are wrapped in a red Span markup element, and
 * sentinel or infinite values are shown as ∞. The shared CaptionText list carries each row label,
 * and the direction labels for edge checks come from the class fields nWallCase and wallIndex. The
 * method also writes the decisive concrete edge case back into the results object, which changes
 * its state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using config = SellaVia.Configurations;
using MITALOR.Contracts;
using MITALOR.Contracts.ViewModel;
using MITALOR.Common;

namespace MITALOR.ViewModel
{
    public partial class ReportGenerator : ResultViewModelBase
    {
        #region Zusammenfassung
        #region Methods
        /// <summary>
        /// Schreibt alle Nachweise in einer Tabelle
        /// </summary>
        /// <param name="precastElement"></param>
        /// <param name="results"></param>
        public void ResumeOfProofText(IPrecastElement precastElement, IResults results)
        {
            // These colours are handed to every WriteTableBlock call below as the heading font and
            // background colours, so all four tables share one heading style.
            string colorResultsMainHeadingFontColor = "Black";
            string colorResultsMainHeadingBackground = "Black";

            // With the invariant culture the numbers always use a dot as the decimal separator,
            // whatever the user's locale. "F2" gives two decimals, and "P" turns a ratio such as
            // 0.857 into "85.70 %".
            CultureInfo ci = CultureInfo.InvariantCulture;


            // These four widths match the four columns of every table in this section: label,
            // action, resistance and utilisation. The same list is passed to each table.
            List<int> columnwidth = new List<int>() { 250, 180, 180, 200 };

            //Abschnitt „Zusammenfassung“:
            string headingName = "";
            // Only in the full report does the heading carry the "D. " section prefix; otherwise
            // just the resource title is written.
            if (bFull)
                headingName += "D. ";
            headingName += MITALOR.ViewModel.Resources.GeneralResource.RSProofOverviewTitle;
            // The section heading is written before any table, so it still appears when every
            // check is null.
            WriteFLine(headingName, "Black", true, "", "14");

            // Template row reused by every check. Only index 0 is overwritten with the check's
            // label, and the other three cells stay "n/a". Rows for irrelevant checks are added as
            // copies (new List<string>(CaptionText)) because index 0 is overwritten again for the
            // next check, and a shared reference would relabel rows that were already added.
            List<string> CaptionText = new List<string>() { "", "n/a", "n/a", "n/a" };

            #region Zugversagen
            // Tension table header: the action N with subscript Ed, the resistance N with
            // subscript Rd (both in kN) and the utilisation column.
            List<string> rowHead = new List<string>() { MITALOR.ViewModel.Resources.GeneralResource.RSTensionFailureMode, "N" + Subscript("Ed", "", false) + " [kN]", "N" + Subscript("Rd", "", false) + " [kN]", MITALOR.ViewModel.Resources.GeneralResource.RSUtilisation };
            List<List<string>> tableColValue = new List<List<string>>();

            // A null check is left out of the table entirely, while a non-relevant check still
            // gets its label and n/a cells.
            if (results.VSTF != null)
            {
                CaptionText[0] = MITALOR.ViewModel.Resources.GeneralResource.RSSteelFailure;
                if (results.VSTF.Relevant == false)
                    tableColValue.Add(new List<string>(CaptionText));
                else
                {
                    // The design resistance is the characteristic steel resistance divided by its
                    // partial factor, for example NRks 30 and GammaMs 1.5 give "20.00". A Beta
                    // above 1 (over 100 %) is wrapped in a red Span.
                    List<string> results_VSTF_table = new List<string>
                    {
                        CaptionText[0],
                        results.VSTF.Neds.ToString("F2", ci),
                        (results.VSTF.NRks / results.VSTF.GammaMs).ToString("F2", ci),
                        results.VSTF.Beta > 1 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VSTF.Beta.ToString("P", ci)) : results.VSTF.Beta.ToString("P", ci),
                    }; tableColValue.Add(results_VSTF_table);

                }
            }

            if (results.VPOF != null)
            {

                CaptionText[0] = MITALOR.ViewModel.Resources.GeneralResource.RSPullOutFailure;
                if (results.VPOF.Relevant == false)
                    tableColValue.Add(new List<string>(CaptionText));
                else
                {
                    // Pull-out resistance also applies Psi_c before dividing by the partial
                    // factor, for example NRkp 20, Psi_c 1.2 and GammaMp 1.5 give 24 / 1.5 =
                    // "16.00".
                    List<string> results_VPOF_table = new List<string>
                    {
                        CaptionText[0],
                        results.VPOF.Nedp.ToString("F2", ci),
                        (results.VPOF.NRkp * results.VPOF.Psi_c / results.VPOF.GammaMp).ToString("F2", ci),
                        results.VPOF.Beta > 1 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VPOF.Beta.ToString("P", ci)) : results.VPOF.Beta.ToString("P", ci),
                    }; tableColValue.Add(results_VPOF_table);
                }
            }

            if (results.VCCF != null)
            {
                CaptionText[0] = MITALOR.ViewModel.Resources.GeneralResource.RSConcreteConeFailure;
                if (results.VCCF.Relevant == false)
                    tableColValue.Add(new List<string>(CaptionText));
                else
                {
                    // Concrete cone row: NRkc / GammaMc is shown as the design resistance, next to
                    // the action Nedc and the utilisation.
                    List<string> results_VCCF_table = new List<string>
                    {
                        CaptionText[0],
                        results.VCCF.Nedc.ToString("F2", ci),
                        (results.VCCF.NRkc / results.VCCF.GammaMc).ToString("F2", ci),
                        results.VCCF.Beta > 1 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VCCF.Beta.ToString("P", ci)) : results.VCCF.Beta.ToString("P", ci),
                    }; tableColValue.Add(results_VCCF_table);
                }
            }

            if (results.VSPF != null)
            {
                CaptionText[0] = MITALOR.ViewModel.Resources.GeneralResource.RSSpilittingFailure;
                if (results.VSPF.Relevant == false)
                    tableColValue.Add(new List<string>(CaptionText));
                else
                {
                    // Splitting row, built in the same way from Nedsp, NRksp / GammaMsp and the
                    // check's Beta.
                    List<string> results_VSPF_table = new List<string>
                    {
                        CaptionText[0],
                        results.VSPF.Nedsp.ToString("F2", ci),
                        (results.VSPF.NRksp / results.VSPF.GammaMsp).ToString("F2", ci),
                        results.VSPF.Beta > 1 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VSPF.Beta.ToString("P", ci)) : results.VSPF.Beta.ToString("P", ci),
                    }; tableColValue.Add(results_VSPF_table);
                }
            }

            if (results.VBOF != null)
            {
                CaptionText[0] = MITALOR.ViewModel.Resources.GeneralResource.RSBlowOutFailure;
                if (results.VBOF.Relevant == false)
                    tableColValue.Add(new List<string>(CaptionText));
                else
                {
                    // Blow-out holds four cases in arrays. Only the case with the highest Beta is
                    // reported. Because the comparisons are strict, a tie keeps the lower index:
                    // Beta {0.3, 0.7, 0.7, 0.2} selects ix = 1.
                    int ix = 0;
                    if (results.VBOF.Beta[1] > results.VBOF.Beta[ix])
                        ix = 1;
                    if (results.VBOF.Beta[2] > results.VBOF.Beta[ix])
                        ix = 2;
                    if (results.VBOF.Beta[3] > results.VBOF.Beta[ix])
                        ix = 3;

                    // Action, resistance and utilisation all come from the same index ix, so the
                    // row describes one consistent case. The concrete partial factor GammaMc is a
                    // single value shared by all four cases.
                    List<string> results_VBOF_table = new List<string>
                    {
                        CaptionText[0],
                        results.VBOF.Nedcb[ix].ToString("F2", ci),
                        (results.VBOF.NRkcb[ix] / results.VBOF.GammaMc).ToString("F2", ci),
                        results.VBOF.Beta[ix] > 1 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VBOF.Beta[ix].ToString("P", ci)) : results.VBOF.Beta[ix].ToString("P", ci),
                    }; tableColValue.Add(results_VBOF_table);
                }
            }

            // Both supplementary-reinforcement tension rows appear only when the element is
            // flagged as supplementary reinforced. Otherwise these results are skipped even if
            // they exist.
            if (results.VRTSF != null && precastElement.IsSupplementaryReinforced)
            {
                CaptionText[0] = MITALOR.ViewModel.Resources.GeneralResource.RSSupReTSteelFailure;
                if (results.VRTSF.Relevant == false)
                    tableColValue.Add(new List<string>(CaptionText));
                else
                {
                    // In this row the utilisation is formatted as a plain percentage, without the
                    // red Span wrapping that the other rows use.
                    List<string> results_VRTSF_table = new List<string>
                    {
                        CaptionText[0],
                        results.VRTSF.Nedre.ToString("F2", ci),
                        (results.VRTSF.NRkre / results.VRTSF.GammaMsre).ToString("F2", ci),
                        results.VRTSF.Beta.ToString("P", ci)
                    }; tableColValue.Add(results_VRTSF_table);
                }
            }

            if (results.VRTAF != null && precastElement.IsSupplementaryReinforced)
            {
                CaptionText[0] = MITALOR.ViewModel.Resources.GeneralResource.RSSupReTAnchorageFailure;
                if (results.VRTAF.Relevant == false)
                    tableColValue.Add(new List<string>(CaptionText));
                else
                {
                    // The anchorage row prints NRda as it stands, with no partial factor applied
                    // here.
                    List<string> results_VRTAF_table = new List<string>
                    {
                        CaptionText[0],
                        results.VRTAF.Neda.ToString("F2", ci),
                        results.VRTAF.NRda.ToString("F2", ci),
                        results.VRTAF.Beta > 1 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VRTAF.Beta.ToString("P", ci)) : results.VRTAF.Beta.ToString("P", ci),
                    }; tableColValue.Add(results_VRTAF_table);
                }
            }

            #region Zusammenfassung Befestigungen, Zug
            // Writes the tension table with four columns, the first three left-aligned and the
            // utilisation centred. It is written even when no rows were added.
            WriteTableBlock(4, "",
                           rowHead, tableColValue, null, null,
                           colorResultsMainHeadingFontColor, colorResultsMainHeadingBackground, false, columnwidth, null,
                           "Left", "Left", "Left", "Center");

            #endregion Zusammenfassung Befestigungen, Zug
            #endregion Zugversagen


            #region Querkraftversagen
            // Shear table header, the same as the tension header but with V for the shear actions
            // and resistances.
            List<string> rowHead2 = new List<string>() { MITALOR.ViewModel.Resources.GeneralResource.RSShearFailureMode, "V" + Subscript("Ed", "", false) + " [kN]", "V" + Subscript("Rd", "", false) + " [kN]", MITALOR.ViewModel.Resources.GeneralResource.RSUtilisation };
            List<List<string>> tableColValue2 = new List<List<string>>();

            #region Querkraftversagen Befestigungen
            if (results.VSSF != null)
            {
                CaptionText[0] = MITALOR.ViewModel.Resources.GeneralResource.RSSteelFailure;
                // Steel shear starts from the stored utilisation, the resistance with lever arm
                // (VRks / GammaMs) and the action Veds.
                double Beta = results.VSSF.Beta;
                double VRk = results.VSSF.VRks / results.VSSF.GammaMs;
                double Ved = results.VSSF.Veds;
                // If the maximum shear action divided by the no-lever design resistance gives a
                // higher utilisation than the stored Beta, the row shows that case instead.
                // Example: Beta 0.5, RSVedMax 12, VRks_nolever 30 and GammaMs_nolever 1.5 give 12
                // / 20 = 0.6, so the row shows Ved 12.00, VRd 20.00 and 60.00 %.
                if (Beta < results.RSVedMax / ((1 * results.VSSF.VRks_nolever / results.VSSF.GammaMs_nolever)))
                {
                    VRk = results.VSSF.VRks_nolever / results.VSSF.GammaMs_nolever;
                    Ved = results.RSVedMax;
                    Beta = results.RSVedMax / ((1 * results.VSSF.VRks_nolever / results.VSSF.GammaMs_nolever));
                }

                // The choice above is made before the Relevant test, but its values are only shown
                // when the check is relevant.
                if (!results.VSSF.Relevant)
                    tableColValue2.Add(new List<string>(CaptionText));
                else
                {
                    string strBeta = Beta > 1 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", Beta.ToString("P", ci)) : Beta.ToString("P", ci);
                    string strVRk = VRk.ToString("F2", ci);
                    string strVed = Ved.ToString("F2", ci);
                    // A non-positive resistance with lever arm forces the row to show ∞ in red and
                    // a resistance of "0.0". The test reads VRks itself, so it applies even when
                    // the no-lever values were chosen above.
                    if (results.VSSF.VRks <= 0)
                    {
                        strBeta = "<Span Foreground=\"Red\">∞</Span>";
                        strVRk = "0.0";
                    }
                    List<string> results_VSSF_table = new List<string>
                    {
                        CaptionText[0],
                        strVed,
                        strVRk ,
                        strBeta
                    }; tableColValue2.Add(results_VSSF_table);
                }
            } //*END* Querkraftversagen Einzelbefestigung - Stahlbruch - Tabelle  

            if (results.VCEF != null)
            {
                CaptionText[0] = MITALOR.ViewModel.Resources.GeneralResource.RSConcreteEdgeFailure;
                if (!results.VCEF.Relevant)
                    tableColValue2.Add(new List<string>(CaptionText));
                else
                {
                    // Concrete edge failure holds four directions. The loop below picks the
                    // direction with the largest Beta, skipping any direction whose VRSSF.Edge
                    // code matches it. Because maxBeta starts at 0, a direction with zero or
                    // negative utilisation is never picked.
                    int index = 0;
                    string Richtung = "";
                    double maxBeta = 0;
                    // Direction 0 is skipped when Edge is 1. Its axis label depends on the wall
                    // case, and wallIndex 1 flips the sign compared with the other wall.
                    if (results.VCEF.Beta[0] > maxBeta && results.VRSSF.Edge != 1)         //nach unten nicht, wenn Rand ist
                    {
                        index = 0;
                        maxBeta = results.VCEF.Beta[0];
                        switch (nWallCase)
                        {
                            case 0://Boden
                                Richtung = wallIndex == 1 ? "-y" : "+y";
                                break;
                            case 1://Dach
                            case 2://Außenwand
                                Richtung = wallIndex == 1 ? "+x" : "-x";
                                break;
                            case 3:
                            case 6://beide Innenwände im Abstand (Wand 1 „normal positiv“, ansonsten Wand 1 „negativ“)
                                Richtung = wallIndex == 1 ? "+y" : "-y";
                                break;
                            case 4:
                            case 5:
                            case 7:
                            case 8:
                                Richtung = wallIndex == 1 ? "+x" : "-x";
                                break;
                        }
                    }//*END* CEV Richtung_1 zmax
                    // Direction 1 is skipped when Edge is 8 and is always labelled "-z", whatever
                    // the wall case. The strict comparison keeps an earlier direction when the
                    // values tie.
                    if (results.VCEF.Beta[1] > maxBeta && results.VRSSF.Edge != 8)//nach unten nicht, wenn Rand ist
                    {
                        index = 1;
                        maxBeta = results.VCEF.Beta[1];
                        Richtung = "-z";
                    }//*END* CEV Richtung_2 ymax
                    // Direction 2 is skipped when Edge is 2. It mirrors direction 0: for every
                    // wall case its sign is the opposite of direction 0's label.
                    if (results.VCEF.Beta[2] > maxBeta && results.VRSSF.Edge != 2)//nach unten nicht, wenn Rand ist
                    {
                        index = 2;
                        maxBeta = results.VCEF.Beta[2];
                        switch (nWallCase)
                        {
                            case 0://Boden
                                Richtung = wallIndex == 1 ? "+y" : "-y";
                                break;
                            case 1://Dach
                            case 2://Außenwand
                                Richtung = wallIndex == 1 ? "-x" : "+x";
                                break;
                            case 3:
                            case 6://beide Innenwände im Abstand (Wand 1 „normal positiv“, ansonsten Wand 1 „negativ“)
                                Richtung = wallIndex == 1 ? "-y" : "+y";
                                break;
                            case 4:
                            case 5:
                            case 7:
                            case 8:
                                Richtung = wallIndex == 1 ? "-x" : "+x";
                                break;
                        }
                    }//*END* CEV Richtung_3  zmin       
                    // Direction 3 is skipped when Edge is 4 and is always labelled "+z".
                    if (results.VCEF.Beta[3] > maxBeta && results.VRSSF.Edge != 4) //nach unten nicht, wenn Rand ist
                    {
                        index = 3;
                        maxBeta = results.VCEF.Beta[3];
                        Richtung = "+z";
                    }//*END* CEV Richtung_4 ymin

                    // An empty Richtung means no direction was picked, either because every Beta
                    // was zero or below or because every candidate was excluded by the edge code.
                    // In that case the n/a placeholder row in the else branch is written instead.
                    if (Richtung != "" && results.VCEF.Relevant == true)
                    {
                        // The chosen index is stored back in the results as the decisive case, so
                        // anything that reads DecisiveCase after this report has been built sees
                        // the direction shown here.
                        results.VCEF.DecisiveCase = index;
                        // The label is built from the caption, the localised word for direction
                        // and the axis, in the form "caption (direction -z)". The values all come
                        // from the chosen index.
                        List<string> results_VCEF_table = new List<string>
                        {
                            string.Format("{0} ({2} {1})", CaptionText[0], Richtung, MITALOR.ViewModel.Resources.GeneralResource.RSDirection),
                            results.VCEF.Ved[index].ToString("F2", ci),
                            (results.VCEF.VRkc[index] / results.VCEF.GammaMce).ToString("F2", ci),
                            results.VCEF.Beta[index] > 1 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VCEF.Beta[index].ToString("P", ci)) : results.VCEF.Beta[index].ToString("P", ci),
                        }; tableColValue2.Add(results_VCEF_table);

                        // A positive Beta_Vh adds a second row for the tilting moment. It reuses
                        // the same action and shows the smaller of VRdh and VRdhM as the
                        // resistance.
                        if (results.VCEF.Beta_Vh > 0)
                        {
                            string strBeta_Vh = results.VCEF.Beta_Vh > 1 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VCEF.Beta_Vh.ToString("P", ci)) : results.VCEF.Beta_Vh.ToString("P", ci);
                            // An infinite Beta_Vh replaces the percentage text with a red ∞, since
                            // formatting infinity as a percentage would not give a readable value.
                            if (double.IsPositiveInfinity(results.VCEF.Beta_Vh))
                                strBeta_Vh = "<Span Foreground=\"Red\">∞</Span>";

                            results_VCEF_table = new List<string>
                            {
                                MITALOR.ViewModel.Resources.GeneralResource.RSKippmomentInkl,
                                results.VCEF.Ved[index].ToString("F2", ci),
                                Math.Min(results.VCEF.VRdh, results.VCEF.VRdhM).ToString("F2", ci),
                                strBeta_Vh,
                            }; tableColValue2.Add(results_VCEF_table);
                        }
                    }
                    else //Platzhalter
                    {
                        List<string> results_VCEF_table = new List<string>
                        {
                            CaptionText[0],
                            "n/a",
                            "n/a",
                            "n/a"
                        }; tableColValue2.Add(results_VCEF_table);
                    }
                }
            }

            if (results.VCPF != null)
            {
                CaptionText[0] = MITALOR.ViewModel.Resources.GeneralResource.RSConcretePryOutFailure;
                if (results.VCPF.Relevant == false)
                    tableColValue2.Add(new List<string>(CaptionText));
                else
                {
                    // Pry-out row: VRkcp / GammaMcp as the design resistance, next to Vedcp and
                    // the check's Beta.
                    List<string> results_VCPF_table = new List<string>
                    {
                        CaptionText[0],
                        results.VCPF.Vedcp.ToString("F2", ci),
                        (results.VCPF.VRkcp / results.VCPF.GammaMcp).ToString("F2", ci),
                        results.VCPF.Beta > 1 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VCPF.Beta.ToString("P", ci)) : results.VCPF.Beta.ToString("P", ci),
                    }; tableColValue2.Add(results_VCPF_table);
                }
            }

            #endregion Querkraftversagen Befestigungen

            #region Querkraftversagen Einzelbefestigung - Stahlbruch - Tabelle

            // Writes the shear table with the same layout as the tension table.
            WriteTableBlock(4, "",
                            rowHead2, tableColValue2, null, null,
                            colorResultsMainHeadingFontColor, colorResultsMainHeadingBackground, false, columnwidth, null,
                            "Left", "Left", "Left", "Center");
            #endregion Querkraftversagen Einzelbefestigung - Stahlbruch - Tabelle

            #region Querkraftversagen supplementary reinforced
            if (results.VRSSF != null)
            {
                // The supplementary shear table is written only for elements flagged as
                // supplementary reinforced in shear that also have a non-zero edge code. Otherwise
                // the whole table, header included, is left out.
                if (precastElement.IsSupplementaryReinforcedShear && results.VRSSF.Edge != 0)
                {
                    // This table has an empty first header cell and uses N symbols, because the
                    // row reports the tension force in the supplementary reinforcement.
                    List<string> rowHead3 = new List<string>() { "", "N" + Subscript("Ed", "", false) + " [kN]", "N" + Subscript("Rd", "", false) + " [kN]", MITALOR.ViewModel.Resources.GeneralResource.RSUtilisation };
                    List<List<string>> tableColValue3 = new List<List<string>>();

                    CaptionText[0] = MITALOR.ViewModel.Resources.GeneralResource.RSSupReSSteelFailure;
                    if (results.VRSSF.Relevant == false)
                        tableColValue3.Add(new List<string>(CaptionText));
                    else
                    {
                        string Richtung = "";
                        // Edge codes 1 and 2 take wall-dependent labels that mirror each other,
                        // matching edge directions 0 and 2 above. Code 4 gives "+z" and code 8
                        // gives "-z". Code 3, or any other value, leaves Richtung empty, so the
                        // label ends with an empty direction.
                        switch (results.VRSSF.Edge)
                        {	// (Edge): 1-lft, 2-btm, 3-rgt, 4-top, 0-ohne Rand
                            case 1:
                                switch (nWallCase)
                                {
                                    case 0: //Boden
                                        Richtung = wallIndex == 1 ? "-y" : "+y";
                                        break;
                                    case 1://Dach
                                    case 2://Außenwand
                                        Richtung = wallIndex == 1 ? "+x" : "-x";
                                        break;
                                    case 3:
                                    case 6://beide Innenwände im Abstand (Wand 1 „normal positiv“, ansonsten Wand 1 „negativ“)
                                        Richtung = wallIndex == 1 ? "+y" : "-y";
                                        break;
                                    case 4:
                                    case 5:
                                    case 7:
                                    case 8:
                                        Richtung = wallIndex == 1 ? "+x" : "-x";
                                        break;
                                }
                                break;
                            case 2:
                                switch (nWallCase)
                                {
                                    case 0://Boden
                                        Richtung = wallIndex == 1 ? "+y" : "-y";
                                        break;
                                    case 1://Dach
                                    case 2://Außenwand
                                        Richtung = wallIndex == 1 ? "-x" : "+x";
                                        break;
                                    case 3:
                                    case 6://beide Innenwände im Abstand (Wand 1 „normal positiv“, ansonsten Wand 1 „negativ“)
                                        Richtung = wallIndex == 1 ? "-y" : "+y";
                                        break;
                                    case 4:
                                    case 5:
                                    case 7:
                                    case 8:
                                        Richtung = wallIndex == 1 ? "-x" : "+x";
                                        break;
                                }
                                break;
                            case 4:
                                Richtung = "+z";
                                break;
                            case 8:
                                Richtung = "-z";
                                break;
                            case 3:
                                break;
                        }
                        // The design resistance of the reinforcement is NRkre / GammaMsre. The
                        // utilisation is marked red above 1, like most other rows.
                        List<string> results_VRSSF_table = new List<string>
                        {
                            string.Format("{0} ({2} {1})", CaptionText[0], Richtung, MITALOR.ViewModel.Resources.GeneralResource.RSDirection),
                            results.VRSSF.NEdre.ToString("F2", ci),
                            (results.VRSSF.NRkre / results.VRSSF.GammaMsre).ToString("F2", ci),
                            results.VRSSF.Beta > 1 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VRSSF.Beta.ToString("P", ci)) : results.VRSSF.Beta.ToString("P", ci),
                        }; tableColValue3.Add(results_VRSSF_table);
                    }
                    #region "Querkraftversagen supplementary reinforced - Stahlbruch"
                    // This table is written inside the guard above, so it appears only when that
                    // condition holds.
                    WriteTableBlock(4, "",
                                    rowHead3, tableColValue3, null, null,
                                    colorResultsMainHeadingFontColor, colorResultsMainHeadingBackground, false, columnwidth, null,
                                    "Left", "Left", "Left", "Center");
                    #endregion
                }
            }
            #endregion querkraftversagen supplementary reinforced - Stahlbruch

            #endregion Querkraftversagen

            #region Querkraft- und Zugkombination
            // Interaction table header: the tension utilisation beta N, the shear utilisation beta
            // V and the combined utilisation.
            List<string> rowHead4 = new List<string>() { MITALOR.ViewModel.Resources.GeneralResource.RSCombinedFailure, SymbolCodes.beta + Subscript("N", "", false), SymbolCodes.beta + Subscript("V", "", false), MITALOR.ViewModel.Resources.GeneralResource.RSUtilisation };
            List<List<string>> tableColValue4 = new List<List<string>>();

            #region Kombination Zug_Querkraft - Befestigungen und supplementary reinforced - Stahlbruch
            // The combined steel row is added only when the check exists and is relevant. No
            // placeholder is added for it here.
            if (results.VCTSSF != null && results.VCTSSF.Relevant)
            {
                //die Konstante CaptionText enthält die Nachweisart
                CaptionText[0] = "(N" + Subscript("Ed", "", false) + "/N" + Subscript("Rd,s", "", false) + ")" + Superscript("2", "", false) + " + (V" + Subscript("Ed", "", false) + "/V" + Subscript("Rd,s", "", false) + ")" + Superscript("2", "", false);
                if (!results.VCTSSF.Relevant)
                    tableColValue4.Add(new List<string>(CaptionText));
                else
                {
                    // double.MaxValue in NBeta or VBeta marks an unbounded ratio. It turns that
                    // cell and the combined cell into ∞, while the red marking still depends on
                    // the numeric Beta.
                    string strNBeta = results.VCTSSF.NBeta.ToString("F2", ci);
                    string strVBeta = results.VCTSSF.VBeta.ToString("F2", ci);
                    string betaStr = results.VCTSSF.Beta.ToString("P", ci);
                    if (results.VCTSSF.NBeta == double.MaxValue)
                    {
                        strNBeta = "∞";
                        betaStr = "∞";
                    }
                    if (results.VCTSSF.VBeta == double.MaxValue)
                    {
                        strVBeta = "∞";
                        betaStr = "∞";
                    }
                    List<string> results_VCTSSF_table = new List<string>
                    {
                        CaptionText[0],
                        strNBeta,
                        strVBeta,
                        results.VCTSSF.Beta > 1 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", betaStr) : betaStr,
                    }; tableColValue4.Add(results_VCTSSF_table);
                }
            }

            #endregion Kombination Zug_Querkraft - Befestigungen und supplementary reinforced - Stahlbruch

            #region Kombination Zug_Querkraft - Befestigungen - Ohne Stahlbruch
            if (results.VCTSOF != null && results.VCTSOF.Relevant)
            {
                // The caption shows the form of interaction with the larger value. Example: NBeta
                // 0.5 and VBeta 0.5 give 1.0 / 1.2 = 0.833 against 0.707, so the exponent-1.5
                // caption is used. NBeta 0.9 and VBeta 0.1 give 0.833 against 0.885, so the linear
                // caption is used. "&lt;" is the escaped less-than sign, so the markup shows "<=
                // 1.2".
                if (((results.VCTSOF.NBeta + results.VCTSOF.VBeta) / 1.2) < (Math.Pow(results.VCTSOF.NBeta, 1.5) + Math.Pow(results.VCTSOF.VBeta, 1.5)))
                    CaptionText[0] = string.Format("N{0}/N{1} + V{0}/V{1} &lt;= 1.2", Subscript("Ed", "", false), Subscript("Rd,i", "", false));
                else
                    CaptionText[0] = "(N" + Subscript("Ed", "", false) + "/N" + Subscript("Rd,i", "", false) + ")" + Superscript("1.5", "", false) + " + (V" + Subscript("Ed", "", false) + "/V" + Subscript("Rd,i", "", false) + ")" + Superscript("1.5", "", false);
                // An Alpha within 0.01 of 2/3 overrides either caption above with the exponent-2/3
                // form of the formula.
                if (Math.Abs(results.VCTSOF.Alpha - 2.0 / 3.0) < 0.01)
                    CaptionText[0] = "(N" + Subscript("Ed", "", false) + "/N" + Subscript("Rd,i", "", false) + ")" + Superscript("2/3", "", false) + " + (V" + Subscript("Ed", "", false) + "/V" + Subscript("Rd,i", "", false) + ")" + Superscript("2/3", "", false);
                //die Konstante CaptionText enthält die Nachweisart		
                if (!results.VCTSOF.Relevant)
                    tableColValue4.Add(new List<string>(CaptionText));
                else
                {
                    // The same ∞ handling as the steel combination row: a MaxValue ratio replaces
                    // its own cell and the combined cell.
                    string strNBeta = results.VCTSOF.NBeta.ToString("F2", ci);
                    string strVBeta = results.VCTSOF.VBeta.ToString("F2", ci);
                    string betaStr = results.VCTSOF.Beta.ToString("P", ci);
                    if (results.VCTSOF.NBeta == double.MaxValue)
                    {
                        strNBeta = "∞";
                        betaStr = "∞";
                    }
                    if (results.VCTSOF.VBeta == double.MaxValue)
                    {
                        strVBeta = "∞";
                        betaStr = "∞";
                    }
                    List<string> results_VCTSOF_table = new List<string>
                    {
                        CaptionText[0],
                        strNBeta,
                        strVBeta,
                        results.VCTSOF.Beta > 1 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", betaStr) : betaStr,
                    }; tableColValue4.Add(results_VCTSOF_table);
                }
            }
            //*END* Kombination Zug_Querkraft - Befestigungen - Ohne Stahlbruch

            if (!results.VCTSSF.Relevant && !results.VCTSOF.Relevant)
            {
                // When neither combination is relevant, a single interaction row with n/a cells is
                // added, so the table still has a body.
                CaptionText[0] = MITALOR.ViewModel.Resources.GeneralResource.RSInteraction;
                tableColValue4.Add(new List<string>(CaptionText));
            }
            #endregion 

            #region Zusammenfassung Befestigung - Zug- und Querkraftversagen
            // Writes the interaction table with the same widths and alignment as the other tables.
            WriteTableBlock(4, "",
                           rowHead4, tableColValue4, null, null,
                           colorResultsMainHeadingFontColor, colorResultsMainHeadingBackground, false, columnwidth, null,
                           "Left", "Left", "Left", "Center");

            #endregion Zusammenfassung Befestigung, Kombination - Zug- und Querkraftversagen
            #endregion Querkraft- und Zugkombination

            // The section ends with the line from the RSNA resource, written after all the tables.
            WriteFLine(MITALOR.ViewModel.Resources.GeneralResource.RSNA);
        }

        #endregion
        #endregion
    }
}
