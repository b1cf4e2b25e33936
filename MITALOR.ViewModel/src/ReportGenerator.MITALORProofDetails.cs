/*
 * Builds the proof section of a calculation report for one anchor in one precast element, from
 * results that were already computed. The method reads edge distances and the concrete class, then
 * writes the tension, shear and combined-load proofs in that order. Each proof is written as
 * headings, text lines and four-column formula tables through the class's shared writer helpers
 * and the `sb` markup buffer. Each table row shows a symbol, a general formula, the formula with
 * numbers filled in, and the result. The row list `rows` is shared by every table, so each
 * `WriteTableBlock` call is followed by `rows.Clear()`. Two values are written back into
 * `results`: the decisive edge case, and the edge-failure relevance flag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using PdfSharp.Xps;
using SellaVia.ViewModel;
using SellaVia.ViewModel.Dialog;
using SellaVia.Log;
using SellaVia.Measurement;
using MITALOR.Contracts;
using MITALOR.Services;
using MITALOR.Windows.Interfaces;
using MITALOR.ViewModel.Resources;
using SellaVia.Common;
using WPF = System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;


namespace MITALOR.ViewModel
{
    public partial class ReportGenerator : ResultViewModelBase
    {
        #region REPORT MITALOR ProofDetails

        /// <summary>
        /// Add MITALOR Proof Details To Report
        /// </summary>
        public void AddMITALORProofDetailsToReport(IPrecastCoupler MITALORAnchor, IPrecastElement precastElement, IResults results)
        {
            #region Values
            // The concrete class string gives the strengths used in the formulas. For "C30/37",
            // `IndexOf` finds the slash at index 3, so conc1 parses "37" and conc2 parses "30"
            // from characters 1 and 2. Both start at 0, and `TryParse` leaves them at 0 when the
            // text does not parse. Only conc2 is printed later, as fck in the N°Rk,c and V°Rk,c
            // rows.
            double conc1 = 0;
            double conc2 = 0;
            // If the string has no "/", `IndexOf` returns -1 and `Substring(0)` takes the whole
            // string. Its `TryParse` then fails on a value like "C30" and leaves conc1 at 0.
            int index = precastElement.Concrete.IndexOf("/");
            double.TryParse(precastElement.Concrete.Substring(index + 1), out conc1);
            // `Substring(1, 2)` assumes the digits start at the second character and are exactly
            // two long. A string shorter than three characters throws
            // `ArgumentOutOfRangeException` here. A three-digit cylinder strength would be cut to
            // its first two digits.
            double.TryParse(precastElement.Concrete.Substring(1, 2), out conc2);
            // Caps the parsed strengths at 60 (cube) and 50 (cylinder), so higher classes are
            // printed at the capped value. For "C55/67", conc1 becomes 60 and conc2 stays 50.
            if (conc1 > 60)//fck,cube
                conc1 = 60;
            if (conc2 > 50)//fck,cyl
                conc2 = 50;

            double t = precastElement.Thickness[Linear.mm]; // Bauteildicke
            double cl, cr, cp;
            double C_CL = -1; // kleinere vorhanden Randabst.

            #region HE-K-Edge Parameters
            // `nWallCase` selects which element edge fields stand for the left, right and opposite
            // edges. Case 0 and cases 3 to 8 map C12, C2, C11 and C4. Every other value (1, 2,
            // negative, or 9 and above) falls to the else branch, which maps C1, C2, C3 and C4. C2
            // and C4 feed cr and C_CL in both branches.
            if (nWallCase == 0 || (nWallCase > 2 && nWallCase < 9))
            {
                cl = precastElement.C12[Linear.mm];
                cr = precastElement.C2[Linear.mm];
                cp = precastElement.C11[Linear.mm];
                C_CL = precastElement.C4[Linear.mm];
                // Inside this branch the thickness is taken from an edge field, not from
                // `Thickness`. Cases 0 and 6 use C1; cases 3, 4, 5, 7 and 8 use C3.
                t = nWallCase == 0 || nWallCase == 6 ? precastElement.C1[Linear.mm] : precastElement.C3[Linear.mm];
            }
            else
            {
                // For wall cases 1 and 2, and any value outside 0 to 8, the edges map directly to
                // C1, C2 and C3, and thickness comes from the element's `Thickness`.
                cl = precastElement.C1[Linear.mm];
                cr = precastElement.C2[Linear.mm];
                cp = precastElement.C3[Linear.mm];
                C_CL = precastElement.C4[Linear.mm];
                t = precastElement.Thickness[Linear.mm];
            }

            // A negative edge distance means that edge is absent. These flags record which of the
            // four distances are real (zero or more), so the splitting section only takes a
            // minimum over edges that exist.
            bool usedc4 = C_CL >= 0;
            bool usedc2 = cr >= 0;
            bool usedc3 = cp >= 0;
            bool usedc1 = cl >= 0;
            // Display text for the raw distances. An absent edge (negative value) prints as "∞",
            // otherwise with one decimal through `invC`. For cl = 150 the text is "150.0"; for cl
            // = -1 it is "∞".
            string cl_results = cl < 0 ? "∞" : cl.ToString("0.0", invC);
            string cr_results = cr < 0 ? "∞" : cr.ToString("0.0", invC);
            string cp_results = cp < 0 ? "∞" : cp.ToString("0.0", invC);
            string CL_results = C_CL < 0 ? "∞" : C_CL.ToString("0.0", invC);
            // Capped distances c11 and c12 = min(c, c_cr,N), and an absent edge takes c_cr,N
            // itself. With cl = 150 and C_crN = 225 the text is "150.0"; with cl = -1 it is
            // "225.0".
            string cl_values = cl < 0 ? results.VCCF.C_crN.ToString("0.0", invC) : Math.Min(cl, results.VCCF.C_crN).ToString("0.0", invC);
            string cp_values = cp < 0 ? results.VCCF.C_crN.ToString("0.0", invC) : Math.Min(cp, results.VCCF.C_crN).ToString("0.0", invC);
            // For the two edges along the anchor's length, half of Sef is subtracted before
            // capping, matching the "c2 - sef / 2" formula printed in the c21 and c22 rows. With
            // cr = 300, Sef = 100 and C_crN = 225: 300 - 50 = 250, and min(250, 225) gives
            // "225.0".
            string cr_values = cr < 0 ? results.VCCF.C_crN.ToString("0.0", invC) : Math.Min(cr - MITALORAnchor.Sef / 2, results.VCCF.C_crN).ToString("0.0", invC);
            string CL_values = C_CL < 0 ? results.VCCF.C_crN.ToString("0.0", invC) : Math.Min(C_CL - MITALORAnchor.Sef / 2, results.VCCF.C_crN).ToString("0.0", invC);

            // One row list is reused by every table in the method. `row` is replaced by a new list
            // before each row is built, so rows already added are not changed afterwards.
            List<List<string>> rows = new List<List<string>>();
            List<string> row;
            // Column widths for the four table columns (symbol, formula, numbers, result). They
            // apply to every table up to the reassignment before the supplementary-reinforcement
            // block.
            List<int> VCC_ColWidth = new List<int>() { 65, 310, 270, 105 };
            #endregion
            #endregion

            #region Proof HE-K
            #region Header
            // Writes the main heading in black at size 16. The section headings below use size 14.
            WriteFLine(GeneralResource.RSProofTitleMITALOR, "Black", true, "", "16", false);
            double tL, bL;
            string text;
            #endregion

            #region ZUG
            WriteFLine(GeneralResource.RSProofTitleZug, "Black", true, "", "14", false);
            tL = MITALORAnchor.tR;
            bL = MITALORAnchor.bR;
            text = "";
            #region Proof ZUG
            // When steel failure under tension is not relevant, the whole tension block is skipped
            // with one "n/a" line. That includes the page break at its end, so the shear heading
            // then follows directly on the same page.
            if (!results.VSTF.Relevant)
                WriteFLine("n/a");
            else
            {
                #region 3.1.1 Stahlversagen
                WriteFTextBlock(GeneralResource.RSProofTitleMITALOR311, null, false);
                row = new List<string>();
                // Steel failure row. The design value is computed here as NRk,s / γMs from the
                // stored characteristic value and factor. For NRks = 50.00 and GammaMs = 1.50 the
                // result column shows "= 33.33 kN".
                row.Add(String.Format("N{0}", Subscript("Rd,s", "", false)));
                row.Add(String.Format("= N{0} / {1}", Subscript("Rk,s", "", false), SymbolCodes.gamma + Subscript("Ms", "", false)));
                row.Add(String.Format("= {0} / {1}", results.VSTF.NRks.ToString("0.00", invC), results.VSTF.GammaMs.ToString("0.00", invC)));
                row.Add(String.Format("= {0} kN", (results.VSTF.NRks / results.VSTF.GammaMs).ToString("0.00", invC)));
                rows.Add(row);

                // The same call shape is used for every table: four columns, the shared row list,
                // the current width list, and the column alignments center, left, left, center.
                // Only `rows` and the widths change between calls.
                WriteTableBlock(4, "", null, rows, "", "", "", "", false, VCC_ColWidth, null, "Center", "Left", "Left", "Center", null, null, false);

                // Clearing right after writing keeps the steel row out of the concrete cone table
                // that is built next in the same list.
                rows.Clear();
                #endregion

                #region 3.1.3 Betonversagen
                WriteFTextBlock(GeneralResource.RSProofTitleMITALOR313, null, false);
                row = new List<string>();
                row.Add(String.Format("N{0}", Subscript("Rd,c", "", false)));
                // The cone formula row leaves the numbers column empty. Only the final design
                // value NRk,c / γMc is shown, while each factor of the product gets its own row
                // below.
                row.Add(String.Format("= N°{0} * A{1} / A°{1} * {2} * {3} * {4} * {5} / {6}",
                                        Subscript("Rk,c", "", false),
                                        Subscript("c,N", "", false),
                                        SymbolCodes.psi + Subscript("s,N", "", false),
                                        SymbolCodes.psi + Subscript("re,N", "", false),
                                        SymbolCodes.psi + Subscript("ec,N", "", false),
                                        SymbolCodes.psi + Subscript("M,N", "", false),
                                        SymbolCodes.gamma + Subscript("Mc", "", false)));
                row.Add("");
                // The design value is divided here from the stored `NRkc` and `GammaMc`. For NRkc
                // = 40.00 and GammaMc = 1.50 it prints "= 26.67 kN".
                row.Add(String.Format("= {0} kN", (results.VCCF.NRkc / results.VCCF.GammaMc).ToString("0.00", invC)));
                rows.Add(row);

                // When the anchor's Hef is larger than the Hef stored in the cone results, a prime
                // is added to the s_cr,N and c_cr,N labels below. This marks that the printed
                // spacing and edge values come from the results' smaller Hef. `text` stays ""
                // otherwise.
                if (MITALORAnchor.Hef > results.VCCF.Hef)
                    text = "'";

                string cr_or_ucr = !precastElement.IsCracked ? Subscript("ucr", "", false) : Subscript("cr", "", false);
                row = new List<string>();
                row.Add("N°" + Subscript("Rk,c", "", false));
                row.Add("= k" + Subscript("1", "", false) + " * f" + Subscript("ck", "", false) + Superscript("0.5", "", false) + " * h" + Subscript("ef", "", false) + Superscript("1.5", "", false));
                // The numbers column shows k1, the capped cylinder strength conc2 and the results'
                // Hef. The result column, however, prints the stored `NRkc0`, so the two agree
                // only if the results were computed with the same inputs.
                row.Add(String.Format("= {0} * {1}{2} * {3}{4}",
                            results.VCCF.K_cr.ToString("0.00", invC),
                            conc2.ToString("0.0", invC),
                            Superscript("0.5", "", false),
                            results.VCCF.Hef.ToString("0.0", invC),
                            Superscript("1.5", "", false)));
                row.Add(String.Format("= {0} kN", results.VCCF.NRkc0.ToString("0.00", invC)));
                rows.Add(row);

                row = new List<string>();
                row.Add("A°" + Subscript("c,N", "", false));
                row.Add(String.Format("= s" + text + "{0} * s" + text + "{0}", Subscript("cr,N", "", false)));
                row.Add("");
                // Areas are printed without decimals ("0" format), and distances with one decimal.
                row.Add(String.Format("= {0} mm²", results.VCCF.A_cN0.ToString("0", invC)));
                rows.Add(row);

                row = new List<string>();
                row.Add("s" + text + Subscript("cr,N", "", false));
                row.Add("");
                row.Add("");
                row.Add(String.Format("= {0} mm", results.VCCF.S_crN.ToString("0.0", invC)));
                rows.Add(row);

                row = new List<string>();
                row.Add("c" + text + Subscript("cr,N", "", false));
                row.Add("");
                row.Add("");
                row.Add(String.Format("= {0} mm", results.VCCF.C_crN.ToString("0.0", invC)));
                rows.Add(row);

                double c11;
                if (!usedc1)
                    c11 = results.VCCF.C_crN;
                else
                    c11 = cl;
                double c2;
                if (!usedc3)
                    c2 = results.VCCF.C_crN;
                else
                    c2 = cp;
                double sL = tL;
                if (nWallCase == 0)
                    sL = tL / 2 + c11;
                else if (nWallCase > 1)
                    sL = tL / 2 + c2;

                row = new List<string>();
                row.Add("A" + Subscript("c,N", "", false));
                // The reference area A_c,N is printed only as a stored result. The four c rows
                // that follow show how its edge terms are capped.
                row.Add(String.Format("= (c{0} + c{1}) * (c{2} + s {4} + c{3}) - l{5} * b{5}",
                                        Subscript("11", "", false),
                                        Subscript("12", "", false),
                                        Subscript("21", "", false),
                                        Subscript("22", "", false),
                                        Subscript("ef", "", false),
                                        Subscript("R", "", false)));
                row.Add("");
                row.Add(String.Format("= {0} mm²", results.VCCF.A_cN.ToString("0", invC)));
                rows.Add(row);

                row = new List<string>();
                row.Add("c" + Subscript("11", "", false));
                // c11 row: the raw edge value (or "∞") against c_cr,N, followed by the capped
                // value prepared in `cl_values`. c12 uses cp the same way.
                row.Add(String.Format("= min [c{0}, c{1}]", Subscript("11", "", false), Subscript("cr,N", "", false)));
                row.Add(String.Format("= min [{0}, {1}]", cl_results, results.VCCF.C_crN.ToString("0.0", invC)));
                row.Add(String.Format("= {0} mm", cl_values));
                rows.Add(row);

                row = new List<string>();
                row.Add("c" + Subscript("12", "", false));
                row.Add(String.Format("= min [c{0}, c{1}]", Subscript("12", "", false), Subscript("cr,N", "", false)));
                row.Add(String.Format("= min [{0}, {1}]", cp_results, results.VCCF.C_crN.ToString("0.0", invC)));
                row.Add(String.Format("= {0} mm", cp_values));
                rows.Add(row);

                row = new List<string>();
                row.Add("c" + Subscript("21", "", false));
                // The numbers column repeats the Sef/2 reduction so the reader sees cr - Sef/2
                // before capping. An absent edge keeps "∞" there, while the result column shows
                // c_cr,N from `cr_values`.
                row.Add(String.Format("= min [c{0} - s{2} / 2, c{1}]", Subscript("2", "", false), Subscript("cr,N", "", false), Subscript("ef", "", false)));
                row.Add(String.Format("= min [{0}, {1}]", cr < 0 ? cr_results : (cr - (MITALORAnchor.Sef / 2)).ToString("0.0", invC), results.VCCF.C_crN.ToString("0.0", invC)));
                row.Add(String.Format("= {0} mm", cr_values));
                rows.Add(row);

                row = new List<string>();
                row.Add("c" + Subscript("22", "", false));
                // Same pattern as c21, using C_CL, `CL_values` and the label c4.
                row.Add(String.Format("= min [c{0} - s{2} / 2, c{1}]", Subscript("4", "", false), Subscript("cr,N", "", false), Subscript("ef", "", false)));
                row.Add(String.Format("= min [{0}, {1}]", C_CL < 0 ? CL_results : (C_CL - (MITALORAnchor.Sef / 2)).ToString("0.0", invC), results.VCCF.C_crN.ToString("0.0", invC)));
                row.Add(String.Format("= {0} mm", CL_values));
                rows.Add(row);

                // When the smallest edge distance reaches c_cr,N, the factor is written as 1.0
                // with the critical distance as its reason. Otherwise the numbers are filled in.
                // In both cases the result column prints the stored `Psi_sn`.
                if (results.VCCF.Cmin >= results.VCCF.C_crN)
                {
                    row = new List<string>();
                    row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("s,N", "", false)));
                    row.Add(String.Format("= min [1.0; 0.7 + 0.3 * c / c{0}]", Subscript("cr,N", "", false)));
                    // "&gt;" is written escaped because the row text ends up in flow-document
                    // markup, where a raw ">" or "<" would be read as markup.
                    row.Add(String.Format("= 1.0 (c &gt; c{0}={1})", Subscript("cr,N", "", false), results.VCCF.C_crN.ToString("0.0", invC)));
                    row.Add(String.Format("= {0}", results.VCCF.Psi_sn.ToString("0.00", invC)));
                }
                else
                {
                    row = new List<string>();
                    row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("s,N", "", false)));
                    row.Add(String.Format("= min [1.0; 0.7 + 0.3 * c / c{0}]", Subscript("cr,N", "", false)));
                    // Example: Cmin = 150 and C_crN = 225 give 0.7 + 0.3 × 150 / 225 = 0.90. The
                    // printed result is the stored value, not this expression.
                    row.Add(String.Format("= min [1.0; 0.7 + 0.3 * {0} / {1}]", results.VCCF.Cmin.ToString("0.0", invC), results.VCCF.C_crN.ToString("0.0", invC)));
                    row.Add(String.Format("= {0}", results.VCCF.Psi_sn.ToString("0.00", invC)));
                }
                rows.Add(row);

                row = new List<string>();
                // c is the smallest of the four capped distances and is taken from
                // `results.VCCF.Cmin`. It is placed after the ψs,N row that uses it.
                row.Add("c");
                row.Add(String.Format("= min [c{0}; c{1}; c{2}; c{3}]", Subscript("11", "", false), Subscript("12", "", false), Subscript("21", "", false), Subscript("22", "", false)));
                row.Add("");
                row.Add(String.Format("= {0} mm", results.VCCF.Cmin.ToString("0.0", invC)));
                rows.Add(row);

                // `Reinforcement == 0` prints ψre,N = 1.0 with the wide-reinforcement label. Any
                // other value picks between a fixed 1.0 and the 0.5 + hef/200 form.
                if (precastElement.Reinforcement == 0)
                {
                    row = new List<string>();
                    row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("re,N", "", false)));
                    row.Add(String.Format("= 1.0 ({0})", MenuResource.WideReinforcement));
                    row.Add("");
                    row.Add(String.Format("= {0}", results.VCCF.Psi_ren.ToString("0.00", invC)));
                }
                else
                {
                    // The branch tests the splitting results' Hef against 100, while the filled-in
                    // formula below prints the anchor's Hef. For Hef = 80 the text reads "0.5 +
                    // 80.0 / 200.0", which is 0.9.
                    if (results.VSPF.Hef >= 100)
                    {
                        row = new List<string>();
                        row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("re,N", "", false)));
                        row.Add(String.Format("= 1.0 (h{0} &gt; 100.0)", Subscript("ef", "", false)));
                        row.Add("");
                        row.Add(String.Format("= {0}", results.VCCF.Psi_ren.ToString("0.00", invC)));
                    }
                    else
                    {
                        row = new List<string>();
                        row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("re,N", "", false)));
                        row.Add(String.Format("= min [1.0; 0.5 + h{0} / 200.0]", Subscript("ef", "", false)));
                        row.Add(String.Format("= min [1.0; 0.5 + {0} / 200.0]", MITALORAnchor.Hef.ToString("0.0", invC)));
                        row.Add(String.Format("= {0}", results.VCCF.Psi_ren.ToString("0.00", invC)));
                    }
                }
                rows.Add(row);

                row = new List<string>();
                // ψec,N and ψM,N are printed as fixed 1.0 in this tension table. They are not read
                // from results.
                row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("ec,N", "", false)));
                row.Add("");
                row.Add("");
                row.Add("= 1.0");
                rows.Add(row);

                row = new List<string>();
                row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("M,N", "", false)));
                row.Add("");
                row.Add("");
                row.Add("= 1.0");
                rows.Add(row);

                // With supplementary reinforcement, the cone table is replaced by one line saying
                // the design relies on that reinforcement. The rows built above are then
                // discarded.
                if (!precastElement.IsSupplementaryReinforced)
                    WriteTableBlock(4, "", null, rows, "", "", "", "", false, VCC_ColWidth, null, "Center", "Left", "Left", "Center", null, null, false);
                else
                    WriteFLine(GeneralResource.RSRelyOnSupRe);
                // Clearing happens in both branches, so the unused cone rows cannot leak into the
                // splitting table.
                rows.Clear();
                #endregion

                #region 3.1.2 Herausziehen
                // Pull-out gets a title and a hint line only, with no table.
                WriteFTextBlock(GeneralResource.RSProofTitleMITALOR312, null, false);
                WriteFLine(GeneralResource.RSProofTitleMITALOR312Hint);
                #endregion

                #region b) Spalten via 7.2.1.7
                WriteFTextBlock(GeneralResource.RSProofTitleMITALOR314, null, false);
                // The first four characters of these two resource strings are cut off before
                // printing. Each resource must be at least four characters long, or `Substring(4)`
                // throws.
                WriteFLine(GeneralResource.RSSplittingInstallation.Substring(4));
                WriteFLine(GeneralResource.RSSplittingInstallationHint);
                WriteFLine(GeneralResource.RSSplittingLoading.Substring(4));

                // With splitting reinforcement, the required steel area is printed. In cracked
                // concrete an extra note is written before it.
                if (precastElement.IsSplittingReinforced)
                {
                    if (precastElement.IsCracked)
                        WriteFLine(GeneralResource.RSProofTitle72172b2);

                    WriteFLine(GeneralResource.RSRequiredAsSplitting);
                    row = new List<string>();
                    row.Add(String.Format("A{0}", Subscript("s", "", false)));
                    row.Add(String.Format("= 0.5 * ΣN{0} / (f{1} / {2})", Subscript("Ed", "", false), Subscript("yk", "", false), SymbolCodes.gamma + Subscript("Ms,re", "", false)));
                    // The numbers column shows the largest tension load converted by ×1000 and
                    // fixed values of 500 and 1.15. The "#" format prints nothing for zero and
                    // uses the current culture, not `invC`.
                    row.Add(String.Format("= 0.5 * {0} / (500 / 1.15)", (results.RSNedMax * 1000).ToString("#")));
                    // 434.7826... is 500 / 1.15, so this is As = 0.5 × NEd[N] / (fyk / γ). For
                    // RSNedMax = 20 kN: 0.5 × 20000 / 434.78 = 23 mm².
                    row.Add(String.Format("= {0} mm²", (0.5 * results.RSNedMax * 1000 / 434.7826086956522).ToString("#")));
                    rows.Add(row);

                    WriteTableBlock(4, "", null, rows, "", "", "", "", false, VCC_ColWidth, null, "Center", "Left", "Left", "Center", null, null, false);
                    rows.Clear();
                }

                // This runs unless the concrete is both cracked and splitting-reinforced. When
                // splitting is not relevant, a minimum edge distance is stated instead of a proof;
                // when it is relevant, an introduction line precedes the table below.
                if (!precastElement.IsCracked || !precastElement.IsSplittingReinforced)
                {
                    if (!results.VSPF.Relevant)
                    {
                        WriteFLine(GeneralResource.RSProofTitle72172b1);
                        // The factor multiplies c_cr,sp in the printed requirement. At 1 the line
                        // reads "c >= 1.0c_cr,sp = …" with c_cr,sp itself, for example 300.0 mm.
                        double vc = 1;
                        WriteFLine(String.Format("c &gt;= {0}c{1} = {2} mm", vc.ToString("0.0", invC), Subscript("cr,sp", "", false), (results.VSPF.C_crsp * vc).ToString("0.0", invC)));
                    }
                    else
                        WriteFLine(GeneralResource.RSProofTitle72172);
                }

                // Splitting proof table, built in the same shared list and written at the end of
                // this block.
                if (results.VSPF.Relevant)
                {
                    #region Proof
                    row = new List<string>();
                    row.Add(String.Format("N{0}", Subscript("Rd,sp", "", false)));
                    row.Add(String.Format("= N°{0} * A{1} / A°{1} * {2} * {3} * {4} * {5}/ {6}",
                                            Subscript("Rk,sp", "", false),
                                            Subscript("c,N", "", false),
                                            SymbolCodes.psi + Subscript("s,N", "", false),
                                            SymbolCodes.psi + Subscript("ec,N", "", false),
                                            SymbolCodes.psi + Subscript("re,N", "", false),
                                            SymbolCodes.psi + Subscript("h,sp", "", false),
                                            SymbolCodes.gamma + Subscript("Msp", "", false)));
                    row.Add("");
                    // Design value NRk,sp / γMsp computed from the stored splitting results. For
                    // 36.00 / 1.50 it prints "= 24.00 kN".
                    row.Add(String.Format("= {0} kN", (results.VSPF.NRksp / results.VSPF.GammaMsp).ToString("0.00", invC)));
                    rows.Add(row);

                    double NRk_sp_ohne_RM = results.VCCF.NRkc0;
                    double NRk_sp_ohne_Cmin = results.VPOF.NRkp;

                    row = new List<string>();
                    row.Add("N°" + Subscript("Rk,sp", "", false));
                    row.Add(String.Format("= N°{0}", Subscript("Rk,c", "", false)));
                    row.Add("");
                    // The row states N°Rk,sp = N°Rk,c by formula, but prints the splitting
                    // results' own `NRk0`.
                    row.Add(String.Format("= {0} kN", results.VSPF.NRk0.ToString("0.00", invC)));
                    rows.Add(row);

                    // The prime marker is reset here and set again from the splitting results'
                    // Hef. This keeps the cone section's choice from carrying over.
                    text = "";
                    if (MITALORAnchor.Hef > results.VSPF.Hef)
                        text = "'";

                    row = new List<string>();
                    row.Add("s" + text + Subscript("cr,sp", "", false));
                    row.Add("");
                    row.Add("");
                    row.Add(String.Format("= {0} mm", results.VSPF.S_crsp.ToString("0.0", invC)));
                    rows.Add(row);

                    row = new List<string>();
                    row.Add("c" + text + Subscript("cr,sp", "", false));
                    row.Add("");
                    row.Add("");
                    row.Add(String.Format("= {0} mm", results.VSPF.C_crsp.ToString("0.0", invC)));
                    rows.Add(row);

                    row = new List<string>();
                    row.Add(String.Format("A{0} / A°{0}", Subscript("c,N", "", false)));
                    row.Add("");
                    // Area ratio from the splitting results. A zero A_cN0 gives an infinite or NaN
                    // ratio under double division, which is formatted as text rather than
                    // throwing.
                    row.Add(String.Format("= {0} / {1}", results.VSPF.A_cN.ToString("0.00", invC), results.VSPF.A_cN0.ToString("0.00", invC)));
                    row.Add(String.Format("= {0}", (results.VSPF.A_cN / results.VSPF.A_cN0).ToString("0.00", invC)));
                    rows.Add(row);

                    // Smallest distance over c_cr,sp and every edge that exists; edges flagged
                    // absent are skipped. With C_crsp = 300, cl = 200 and cr = -1, cmin is 200,
                    // giving 0.7 + 0.3 × 200/300 = 0.90 in the numbers column.
                    double cmin = results.VSPF.C_crsp;
                    if (usedc1)
                        cmin = Math.Min(cl, cmin);
                    if (usedc2)
                        cmin = Math.Min(cr, cmin);
                    if (usedc3)
                        cmin = Math.Min(cp, cmin);
                    if (usedc4)
                        cmin = Math.Min(C_CL, cmin);

                    row = new List<string>();
                    row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("s,N", "", false)));
                    row.Add(String.Format("= min [1.0; 0.7 + 0.3 * c / c{0}]", Subscript("cr,sp", "", false)));
                    row.Add(String.Format("= min [1.0; 0.7 + 0.3 * {0} / {1}]", cmin.ToString("0.0", invC), results.VSPF.C_crsp.ToString("0.0", invC)));
                    row.Add(String.Format("= {0}", results.VSPF.Psi_sn.ToString("0.00", invC)));
                    rows.Add(row);

                    row = new List<string>();
                    row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("ec,N", "", false)));
                    row.Add("");
                    row.Add("");
                    row.Add("= 1.0");
                    rows.Add(row);

                    if (precastElement.Reinforcement == 0)
                    {
                        row = new List<string>();
                        row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("re,N", "", false)));
                        row.Add(String.Format("= 1.0 ({0})", MenuResource.WideReinforcement));
                        row.Add("");
                        row.Add(String.Format("= {0}", results.VSPF.Psi_ren.ToString("0.00", invC)));
                    }
                    else
                    {
                        // Same ψre,N choice as in the cone table, but printing the stored
                        // splitting value `VSPF.Psi_ren`.
                        if (results.VSPF.Hef >= 100)
                        {
                            row = new List<string>();
                            row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("re,N", "", false)));
                            row.Add(String.Format("= 1.0 (h{0} &gt; 100.0)", Subscript("ef", "", false)));
                            row.Add("");
                            row.Add(String.Format("= {0}", results.VSPF.Psi_ren.ToString("0.00", invC)));
                        }
                        else
                        {
                            row = new List<string>();
                            row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("re,N", "", false)));
                            row.Add(String.Format("= min [1.0; 0.5 + h{0} / 200.0]", Subscript("ef", "", false)));
                            row.Add(String.Format("= min [1.0; 0.5 + {0} / 200.0]", MITALORAnchor.Hef.ToString("0.0", invC)));
                            row.Add(String.Format("= {0}", results.VSPF.Psi_ren.ToString("0.00", invC)));
                        }
                    }
                    rows.Add(row);

                    row = new List<string>();
                    row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("h,sp", "", false)));
                    // Only the general formula and the stored result are printed for ψh,sp; the
                    // numbers column stays empty.
                    row.Add(String.Format("= min[(h/(2 * h{0})){1}; max[((h{2} + 1.5 * c{3})/(2 * h{2})){1}; 1]; 2]",
                                            Subscript("ef", "", false),
                                            Superscript("2/3", "", false),
                                            Subscript("ef", "", false),
                                            Subscript("1", "", false)));
                    row.Add("");
                    row.Add(String.Format("= {0}", results.VSPF.Psi_hsp.ToString("0.00", invC)));
                    rows.Add(row);

                    // The c1 value shown here takes the minimum over c_cr,sp and only the cl and
                    // cp edges that exist; cr and C_CL do not enter it. With C_crsp = 300, cl = -1
                    // and cp = 180 it prints 180.0.
                    double ccrsp = results.VSPF.C_crsp;
                    if (usedc1)
                        ccrsp = Math.Min(cl, ccrsp);
                    if (usedc3)
                        ccrsp = Math.Min(cp, ccrsp);

                    row = new List<string>();
                    row.Add(String.Format("c{0}", Subscript("1", "", false)));
                    row.Add(String.Format("= min [c{0}; c{1}; c{2} - s{4} / 2; c{3} - s{4} / 2]",
                                            Subscript("11", "", false),
                                            Subscript("12", "", false),
                                            Subscript("2", "", false),
                                            Subscript("4", "", false),
                                            Subscript("ef", "", false)));
                    row.Add("");
                    row.Add(String.Format("= {0} mm", ccrsp.ToString("0.0", invC)));
                    rows.Add(row);

                    WriteTableBlock(4, "", null, rows, "", "", "", "", false, VCC_ColWidth, null, "Center", "Left", "Left", "Center", null, null, false);
                    rows.Clear();
                    #endregion
                }

                #region Randeinfluss
                // Opening a kept-together paragraph with a figure keeps the heading and the edge
                // table on one page. The closing tags appended after the table must stay paired
                // with these two.
                sb.Append("<Paragraph KeepTogether=\"True\">");
                sb.Append("<Figure Margin=\"0,0\" Padding=\"0,0\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");
                WriteFTextBlock(GeneralResource.RSProofTitleMITALOR315, null, false);
                WriteFLine();
                WriteFLine(GeneralResource.RSProofEdgeDistNotRequired);

                double sux, suy;
                // Required edge reference: half the effective depth. For Hef = 120 every row
                // compares against 60.0 mm. suy holds half of Sef and is subtracted from the C21
                // and C22 distances.
                sux = 0.5 * MITALORAnchor.Hef;
                suy = 0.5 * MITALORAnchor.Sef;

                row = new List<string>();
                row.Add("c" + Subscript("11", "", false));
                // Here a distance of zero or less prints "∞", unlike the earlier tables where only
                // a negative value did. Every row ends with the "sufficient" text; no comparison
                // is evaluated.
                row.Add(String.Format("= {0} mm", results.C11 > 0 ? results.C11.ToString("0.0", invC) : "∞") +
                        String.Format(" &gt; 0.5 * h{0} = {1} mm", Subscript("ef", "", false), sux.ToString("0.0", invC)));
                row.Add("");
                row.Add(GeneralResource.RSSufficient);
                rows.Add(row);

                row = new List<string>();
                row.Add("c" + Subscript("12", "", false));
                row.Add(String.Format("= {0} mm", results.C12 > 0 ? results.C12.ToString("0.0", invC) : "∞") +
                        String.Format(" &gt; 0.5 * h{0} = {1} mm", Subscript("ef", "", false), sux.ToString("0.0", invC)));
                row.Add("");
                row.Add(GeneralResource.RSSufficient);
                rows.Add(row);

                row = new List<string>();
                row.Add("c" + Subscript("2", "", false) + " - s" + Subscript("ef", "", false) + " / 2");
                // For the long edges, half the anchor spacing is subtracted before display. C21 =
                // 250 and Sef = 100 print "200.0 mm".
                row.Add(String.Format("= {0}", results.C21 > 0 ? (results.C21 - suy).ToString("0.0", invC) + " mm" : "∞") +
                        String.Format(" &gt; 0.5 * h{0} = {1} mm", Subscript("ef", "", false), sux.ToString("0.0", invC)));
                row.Add("");
                row.Add(GeneralResource.RSSufficient);
                rows.Add(row);

                row = new List<string>();
                row.Add("c" + Subscript("4", "", false) + " - s" + Subscript("ef", "", false) + " / 2");
                row.Add(String.Format("= {0}", results.C22 > 0 ? (results.C22 - suy).ToString("0.0", invC) + " mm" : "∞") +
                        String.Format(" &gt; 0.5 * h{0} = {1} mm", Subscript("ef", "", false), sux.ToString("0.0", invC)));
                row.Add("");
                row.Add(GeneralResource.RSSufficient);
                rows.Add(row);

                WriteTableBlock(4, "", null, rows, "", "", "", "", false, VCC_ColWidth, null, "Center", "Left", "Left", "Center", null, null, false);
                rows.Clear();

                // Closes the figure and paragraph opened at the start of this block, in reverse
                // order.
                sb.Append("</Figure>");
                sb.Append("</Paragraph>");
                #endregion

                // New widths for the following tables: the third column shrinks by 1 and the
                // fourth grows from 105 to 111. The combined steel proof later reassigns them
                // again.
                VCC_ColWidth = new List<int>() { 65, 310, 269, 111 };
                // The stirrup proofs are written only when the element has supplementary
                // reinforcement and the stirrup steel result is relevant.
                if (precastElement.IsSupplementaryReinforced && results.VRTSF.Relevant)
                {
                    #region HE-K-TU
                    #region 7.2.1.9.1 Verkürzungsmaß der HE-K-T als Tragglied im Sinne von Kapitel 4.1.2
                    WriteFTextBlock(GeneralResource.RSProofTitleMITALOR72191, null, false);

                    // The leg count picks the explanatory text: 2 keeps the default, 4 and 6
                    // select the other two. Any other count keeps the default text and adds no
                    // rows, so the table after the count branches gets an empty row list.
                    string temp = GeneralResource.SupReStirrupMITALOR1;
                    if (precastElement.SupReT.ReT_Count == 4)
                        temp = GeneralResource.SupReStirrupMITALOR2;
                    else if (precastElement.SupReT.ReT_Count == 6)
                        temp = GeneralResource.SupReStirrupMITALOR3;
                    WriteFLine(temp);

                    // Two legs: one sum of NRk,re,i over γMs,re, then the per-leg capacity, the
                    // leg count and the bar diameter.
                    if (precastElement.SupReT.ReT_Count == 2)
                    {
                        row = new List<string>();
                        row.Add(String.Format("N{0}", Subscript("Rd,re", "", false)));
                        row.Add(String.Format("= ΣN{0} / {1}", Subscript("Rk,re,i", "", false), SymbolCodes.gamma + Subscript("Ms,re", "", false)));
                        row.Add(String.Format("= {0} / {1}", results.VRTSF.NRkre.ToString("0.00", invC), results.VRTSF.GammaMsre.ToString("0.00", invC)));
                        row.Add(String.Format("= {0} kN", (results.VRTSF.NRkre / results.VRTSF.GammaMsre).ToString("0.00", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("N{0}", Subscript("Rk,re,i", "", false)));
                        row.Add(String.Format("= A{0} * f{1}", Subscript("s,re,i", "", false), Subscript("yk,re", "", false)));
                        row.Add(String.Format("= {0} * {1}", results.VRTSF.As.ToString("0.00", invC), results.VRTSF.Fyk.ToString("0.0", invC)));
                        // As in mm² times fyk in N/mm² gives newtons; /1000 gives kN. For As =
                        // 50.27 and Fyk = 500.0 this is 25.13 kN.
                        row.Add(String.Format("= {0} kN", (results.VRTSF.As * results.VRTSF.Fyk / 1000).ToString("0.00", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("n{0}", Subscript("s,re", "", false)));
                        row.Add("");
                        row.Add("");
                        row.Add(String.Format("= {0}", results.VRTSF.LegNum.ToString("0", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("Φ{0}", Subscript("s,re", "", false)));
                        row.Add("");
                        row.Add("");
                        row.Add(String.Format("= {0} mm", results.VRTSF.Ds.ToString("#", invC)));
                        rows.Add(row);
                    }
                    else if (precastElement.SupReT.ReT_Count == 4)
                    {
                        row = new List<string>();
                        row.Add(String.Format("N{0}", Subscript("Rd,re", "", false)));
                        row.Add(String.Format("= (ΣN{0} + ΣN{1}) / {2}",
                                                Subscript("Rk,reL,i", "", false),
                                                Subscript("Rk,reU,i", "", false),
                                                SymbolCodes.gamma + Subscript("Ms,re", "", false)));
                        row.Add(String.Format("= {0} / {1}", results.VRTSF.NRkre.ToString("0.00", invC), results.VRTSF.GammaMsre.ToString("0.00", invC)));
                        row.Add(String.Format("= {0} kN", (results.VRTSF.NRkre / results.VRTSF.GammaMsre).ToString("0.00", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("N{0}", Subscript("Rk,reL,i", "", false)));
                        row.Add(String.Format("= A{0} * f{1}", Subscript("s,reL,i", "", false), Subscript("yk,re", "", false)));
                        row.Add(String.Format("= {0} * {1}", results.VRTSF.As.ToString("0.00", invC), results.VRTSF.Fyk.ToString("0.0", invC)));
                        row.Add(String.Format("= {0} kN", (results.VRTSF.As * results.VRTSF.Fyk / 1000).ToString("0.00", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("n{0}", Subscript("s,reL", "", false)));
                        row.Add("");
                        row.Add("");
                        row.Add("= 2");
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("N{0}", Subscript("Rk,reU,i", "", false)));
                        row.Add(String.Format("= A{0} * f{1}", Subscript("s,reU,i", "", false), Subscript("yk,re", "", false)));
                        row.Add(String.Format("= {0} * {1}", results.VRTSF.As.ToString("0.00", invC), results.VRTSF.Fyk.ToString("0.0", invC)));
                        row.Add(String.Format("= {0} kN", (results.VRTSF.As * results.VRTSF.Fyk / 1000).ToString("0.00", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("n{0}", Subscript("s,reU", "", false)));
                        row.Add("");
                        row.Add("");
                        row.Add("= 2");
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("Φ{0}", Subscript("s,re", "", false)));
                        row.Add("");
                        row.Add("");
                        row.Add(String.Format("= {0} mm", results.VRTSF.Ds.ToString("#", invC)));
                        rows.Add(row);
                    }
                    else if (precastElement.SupReT.ReT_Count == 6)
                    {
                        row = new List<string>();
                        row.Add(String.Format("N{0}", Subscript("Rd,re", "", false)));
                        row.Add(String.Format("= (ΣN{0} + ΣN{1} + ΣN{2}) / {3}",
                                                Subscript("Rk,reL,i", "", false),
                                                Subscript("Rk,reU1,i", "", false),
                                                Subscript("Rk,reU2,i", "", false),
                                                SymbolCodes.gamma + Subscript("Ms,re", "", false)));
                        row.Add(String.Format("= {0} / {1}", results.VRTSF.NRkre.ToString("0.00", invC), results.VRTSF.GammaMsre.ToString("0.00", invC)));
                        row.Add(String.Format("= {0} kN", (results.VRTSF.NRkre / results.VRTSF.GammaMsre).ToString("0.00", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("N{0}", Subscript("Rk,reL,i", "", false)));
                        row.Add(String.Format("= A{0} * f{1}", Subscript("s,reL,i", "", false), Subscript("yk,re", "", false)));
                        row.Add(String.Format("= {0} * {1}", results.VRTSF.As.ToString("0.00", invC), results.VRTSF.Fyk.ToString("0.0", invC)));
                        row.Add(String.Format("= {0} kN", (results.VRTSF.As * results.VRTSF.Fyk / 1000).ToString("0.00", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("n{0}", Subscript("s,reL", "", false)));
                        row.Add("");
                        row.Add("");
                        row.Add("2");
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("N{0}", Subscript("Rk,reU1,i", "", false)));
                        row.Add(String.Format("= A{0} * f{1}", Subscript("s,reU1,i", "", false), Subscript("yk,re", "", false)));
                        row.Add(String.Format("= {0} * {1}", results.VRTSF.As.ToString("0.00", invC), results.VRTSF.Fyk.ToString("0.0", invC)));
                        row.Add(String.Format("= {0} kN", (results.VRTSF.As * results.VRTSF.Fyk / 1000).ToString("0.00", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("n{0}", Subscript("s,reU1", "", false)));
                        row.Add("");
                        row.Add("");
                        row.Add("2");
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("N{0}", Subscript("Rk,reU2,i", "", false)));
                        row.Add(String.Format("= A{0} * f{1}", Subscript("s,reU2,i", "", false), Subscript("yk,re", "", false)));
                        row.Add(String.Format("= {0} * {1}", results.VRTSF.As.ToString("0.00", invC), results.VRTSF.Fyk.ToString("0.0", invC)));
                        row.Add(String.Format("= {0} kN", (results.VRTSF.As * results.VRTSF.Fyk / 1000).ToString("0.00", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("n{0}", Subscript("s,reU2", "", false)));
                        row.Add("");
                        row.Add("");
                        row.Add("2");
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("Φ{0}", Subscript("s,re", "", false)));
                        row.Add("");
                        row.Add("");
                        row.Add(String.Format("= {0} mm", results.VRTSF.Ds.ToString("#", invC)));
                        rows.Add(row);
                    }

                    // One table covers whichever leg case was chosen; it is cleared before the
                    // anchorage block reuses the list.
                    WriteTableBlock(4, "", null, rows, "", "", "", "", false, VCC_ColWidth, null, "Center", "Left", "Left", "Center", null, null, false);
                    rows.Clear();
                    #endregion

                    #region 7.2.1.9.2 Nachweis HE-K-TU
                    // Keeps the anchorage heading, table and image together on one page; closed
                    // after the image.
                    sb.Append("<Paragraph KeepTogether=\"True\">");
                    sb.Append("<Figure Margin=\"0,0\" Padding=\"0,0\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");
                    WriteFTextBlock(GeneralResource.RSProofTitleMITALOR72192, null, false);

                    // Local factor used only for the steel cap of the anchorage values below.
                    double gammaMc = 1.15;
                    // Upper-leg anchorage length: Hef - cnom - r/1.5 with r = 0.4 × Hef. For Hef =
                    // 200 and cnom = 30: 200 - 30 - 53.33 = 116.67 mm.
                    double lb1_L1 = (MITALORAnchor.Hef - precastElement.Cnom[Linear.mm] - 0.4 * MITALORAnchor.Hef / 1.5);
                    // A length of at most four bar diameters is set to 0. With Ds = 8 the limit is
                    // 32 mm, so 116.67 is kept; 30.0 would become 0. A zero length makes the bond
                    // term zero and switches the l1,U rows to red text.
                    if (lb1_L1 <= results.VRTAF.Ds * 4)
                        lb1_L1 = 0;

                    // Each anchorage value is the smaller of bond (l × π × Ds × fbd, with divisor
                    // 1 matching the α values printed as 1.0) and steel (As × fyk / 1.15), both in
                    // kN. For L1 = 150, Ds = 8 and Fbd = 2.3 the bond term is 8.67 kN.
                    double NRkrsa1L = Math.Min(results.VRTAF.L1 * Math.PI * results.VRTAF.Ds * results.VRTAF.Fbd / 1 / 1000, results.VRTAF.As * precastElement.SupReT.ReT_Fyk / gammaMc / 1000);
                    double NRkrsa2 = Math.Min(lb1_L1 * Math.PI * results.VRTAF.Ds * results.VRTAF.Fbd / 1 / 1000, results.VRTAF.As * precastElement.SupReT.ReT_Fyk / gammaMc / 1000);
                    // This uses the same expression as `NRkrsa1L`, so the two values are equal; it
                    // is printed for the second upper pair in the six-leg case.
                    double NRkrsa1U = Math.Min(results.VRTAF.L1 * Math.PI * results.VRTAF.Ds * results.VRTAF.Fbd / 1 / 1000, results.VRTAF.As * precastElement.SupReT.ReT_Fyk / gammaMc / 1000);

                    // The leg count again picks the rows. The count-4 and count-6 cases chain with
                    // else-if, while count 2 is a separate if.
                    if (precastElement.SupReT.ReT_Count == 2)
                    {
                        WriteFLine();
                        WriteFLine(GeneralResource.RSHEKVRTAFHint1);

                        row = new List<string>();
                        row.Add(String.Format("N{0}", Subscript("Rd,a", "", false)));
                        row.Add(String.Format("= ΣN°{0}", Subscript("Rd,a,i", "", false)));
                        row.Add("");
                        row.Add(String.Format("= {0} kN", results.VRTAF.NRda.ToString("0.00", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("N°{0}", Subscript("Rd,a,i", "", false)));
                        // Printed formula only; the value shown is `NRkrsa1L`, the bond/steel
                        // minimum computed above.
                        row.Add(String.Format("= l{0} * π * Φ{1} * f{2} / {3}{0} / {3}{4}) ≤ A{5} * f{6} / {7}",
                                                Subscript("1", "", false),
                                                Subscript("s,re", "", false),
                                                Subscript("bd", "", false),
                                                SymbolCodes.aplha,
                                                Subscript("2", "", false),
                                                Subscript("s,re,i", "", false),
                                                Subscript("yk,re", "", false),
                                                SymbolCodes.gamma + Subscript("Ms,re", "", false)));
                        row.Add("");
                        row.Add(String.Format("= {0} kN", NRkrsa1L.ToString("0.00", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("l{0}", Subscript("1", "", false)));
                        row.Add(String.Format("= h{0} - c{1} ≥ min l{2}", Subscript("ef", "", false), Subscript("nom", "", false), Subscript("1", "", false)));
                        row.Add("");
                        row.Add(String.Format("= {0} mm", results.VRTAF.L1.ToString("0.0", invC)));
                        rows.Add(row);
                    }
                    if (precastElement.SupReT.ReT_Count == 4)
                    {
                        WriteFLine();
                        WriteFLine(String.Format(GeneralResource.RSHEKVRTAFHint2,
                                                    Subscript("U1", "", false),
                                                    Subscript("ef", "", false)));

                        row = new List<string>();
                        row.Add(String.Format("N{0}", Subscript("Rd,a", "", false)));
                        row.Add(String.Format("= ΣN°{0} + ΣN°{1}",
                                                Subscript("Rd,aL,i", "", false),
                                                Subscript("Rd,aU,i", "", false)));
                        row.Add("");
                        row.Add(String.Format("= {0} kN", results.VRTAF.NRda.ToString("0.00", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("N°{0}", Subscript("Rd,aL,i", "", false)));
                        row.Add(String.Format("= l{0} * π * Φ{1} * f{2} / {3}{4} / {3}{5}) ≤ A{6} * f{7} / {8}",
                                                Subscript("1,L", "", false),
                                                Subscript("s,re", "", false),
                                                Subscript("bd", "", false),
                                                SymbolCodes.aplha,
                                                Subscript("1", "", false),
                                                Subscript("2", "", false),
                                                Subscript("s,reL,i", "", false),
                                                Subscript("yk,re", "", false),
                                                SymbolCodes.gamma + Subscript("Ms,re", "", false)));
                        row.Add("");
                        row.Add(String.Format("= {0} kN", NRkrsa1L.ToString("0.00", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("l{0}", Subscript("1,L", "", false)));
                        row.Add(String.Format("= h{0} - c{1} ≥ min l{2}", Subscript("ef", "", false), Subscript("nom", "", false), Subscript("1", "", false)));
                        row.Add("");
                        row.Add(String.Format("= {0} mm", results.VRTAF.L1.ToString("0.0", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("N°{0}", Subscript("Rd,aU,i", "", false)));
                        row.Add(String.Format("= l{0} * π * Φ{1} * f{2} / {3}{4} / {3}{5}) ≤ A{6} * f{7} / {8}",
                                                Subscript("1,U", "", false),
                                                Subscript("s,re", "", false),
                                                Subscript("bd", "", false),
                                                SymbolCodes.aplha,
                                                Subscript("1", "", false),
                                                Subscript("2", "", false),
                                                Subscript("s,reU,i", "", false),
                                                Subscript("yk,re", "", false),
                                                SymbolCodes.gamma + Subscript("Ms,re", "", false)));
                        row.Add("");
                        // The upper pair uses the shortened length `lb1_L1`, so this value can
                        // drop to 0 when that length falls below four diameters.
                        row.Add(String.Format("= {0} kN", NRkrsa2.ToString("0.00", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("l{0}", Subscript("1,U", "", false)));
                        // When the upper length was zeroed, the formula ends with a red "< min l1"
                        // span to flag that the minimum anchorage length is not reached.
                        row.Add(lb1_L1 > 0 ? String.Format("= h{0} - c{1} - r{2} / 1.5 ≥ min l{3}",
                                                         Subscript("ef", "", false),
                                                         Subscript("nom", "", false),
                                                         Subscript("U", "", false),
                                                         Subscript("1", "", false)) : String.Format("= h{0} - c{1} - r{2} / 1.5 <Span Foreground=\"Red\"> {4} min l{3}</Span>",
                                                                                                     Subscript("ef", "", false),
                                                                                                     Subscript("nom", "", false),
                                                                                                     Subscript("U", "", false),
                                                                                                     Subscript("1", "", false),
                                                                                                     SymbolCodes.LessThan));
                        row.Add("");
                        // The value shows in red when zeroed, so a failing length reads "= 0.0 mm"
                        // in red.
                        row.Add(lb1_L1 > 0 ? String.Format("= {0} mm",
                                                         lb1_L1.ToString("0.0", invC)) : String.Format("= <Span Foreground=\"Red\">{0} mm</Span>",
                                                                                                        lb1_L1.ToString("0.0", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("r{0}", Subscript("U", "", false)));
                        row.Add(String.Format("= 0.4 * h{0}", Subscript("ef", "", false)));
                        row.Add("");
                        // Prints r_U = 0.4 × Hef, the reduction used in `lb1_L1`. For Hef = 200 it
                        // is 80.0 mm.
                        row.Add(String.Format("= {0} mm", (0.4 * MITALORAnchor.Hef).ToString("0.0", invC)));
                        rows.Add(row);
                    }
                    else if (precastElement.SupReT.ReT_Count == 6)
                    {
                        // Two hint strings are joined with a line-break element inside one written
                        // line.
                        WriteFLine();
                        WriteFLine(String.Format(GeneralResource.RSHEKVRTAFHint2, 
                                                    Subscript("U1", "", false), 
                                                    Subscript("ef", "", false)) + 
                                   "<LineBreak/>" + 
                                   GeneralResource.RSHEKVRTAFHint3);

                        row = new List<string>();
                        row.Add(String.Format("N{0}", Subscript("Rd,a", "", false)));
                        row.Add(String.Format("= ΣN°{0} + ΣN°{1} + ΣN°{2}",
                                                Subscript("Rd,aL,i", "", false),
                                                Subscript("Rd,aU1,i", "", false),
                                                Subscript("Rd,aU2,i", "", false)));
                        row.Add("");
                        row.Add(String.Format("= {0} kN", results.VRTAF.NRda.ToString("0.00", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("N°{0}", Subscript("Rd,aL,i", "", false)));
                        row.Add(String.Format("= l{0} * π * Φ{1} * f{2} / {3}{4} / {3}{5}) ≤ A{6} * f{7} / {8}",
                                                Subscript("1,L", "", false),
                                                Subscript("s,re", "", false),
                                                Subscript("bd", "", false),
                                                SymbolCodes.aplha,
                                                Subscript("1", "", false),
                                                Subscript("2", "", false),
                                                Subscript("s,reL,i", "", false),
                                                Subscript("yk,re", "", false),
                                                SymbolCodes.gamma + Subscript("Ms,re", "", false)));
                        row.Add("");
                        row.Add(String.Format("= {0} kN", NRkrsa1L.ToString("0.00", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("l{0}", Subscript("1,L", "", false)));
                        row.Add(String.Format("= h{0} - c{1} ≥ min l{2}",
                                                Subscript("ef", "", false),
                                                Subscript("nom", "", false),
                                                Subscript("1", "", false)));
                        row.Add("");
                        row.Add(String.Format("= {0} mm", results.VRTAF.L1.ToString("0.0", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("N°{0}", Subscript("Rd,aU1,i", "", false)));
                        row.Add(String.Format("= l{0} * π * Φ{1} * f{2} / {3}{4} / {3}{5}) ≤ A{6} * f{7} / {8}",
                                                Subscript("1,U1", "", false),
                                                Subscript("s,re", "", false),
                                                Subscript("bd", "", false),
                                                SymbolCodes.aplha,
                                                Subscript("1", "", false),
                                                Subscript("2", "", false),
                                                Subscript("s,reU1,i", "", false),
                                                Subscript("yk,re", "", false),
                                                SymbolCodes.gamma + Subscript("Ms,re", "", false)));
                        row.Add("");
                        // The first upper pair of six uses the shortened length and `NRkrsa2`; the
                        // second pair below uses L1 and `NRkrsa1U`.
                        row.Add(String.Format("= {0} kN", NRkrsa2.ToString("0.00", invC)));

                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("l{0}", Subscript("1,U1", "", false)));
                        row.Add(lb1_L1 > 0 ? String.Format("= h{0} - c{1} - r{2} / 1.5 ≥ min l{3}",
                                                         Subscript("ef", "", false),
                                                         Subscript("nom", "", false),
                                                         Subscript("U1", "", false),
                                                         Subscript("1", "", false)) : String.Format("= h{0} - c{1} - r{2} / 1.5 <Span Foreground=\"Red\"> {4} min l{3}</Span>",
                                                                                                     Subscript("ef", "", false),
                                                                                                     Subscript("nom", "", false),
                                                                                                     Subscript("U1", "", false),
                                                                                                     Subscript("1", "", false),
                                                                                                     SymbolCodes.LessThan));
                        row.Add("");
                        row.Add(lb1_L1 > 0 ? String.Format("= {0} mm",
                                                         lb1_L1.ToString("0.0", invC)) : String.Format("= <Span Foreground=\"Red\">{0} mm</Span>",
                                                                                                        lb1_L1.ToString("0.0", invC))); 
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("r{0}", Subscript("U1", "", false)));
                        row.Add(String.Format("= 0.4 * h{0}", Subscript("ef", "", false)));
                        row.Add("");
                        row.Add(String.Format("= {0} mm", (0.4 * MITALORAnchor.Hef).ToString("0.0", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("N°{0}", Subscript("Rd,aU2,i", "", false)));
                        row.Add(String.Format("= l{0} * π * Φ{1} * f{2} / {3}{4} / {3}{5}) ≤ A{6} * f{7} / {8}",
                                                Subscript("1,U2", "", false),
                                                Subscript("s,re", "", false),
                                                Subscript("bd", "", false),
                                                SymbolCodes.aplha,
                                                Subscript("1", "", false),
                                                Subscript("2", "", false),
                                                Subscript("s,reU2,i", "", false),
                                                Subscript("yk,re", "", false),
                                                SymbolCodes.gamma + Subscript("Ms,re", "", false)));
                        row.Add("");
                        // The second upper pair uses the full L1 length, so its value equals the
                        // lower pair's.
                        row.Add(String.Format("= {0} kN", NRkrsa1U.ToString("0.00", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("l{0}", Subscript("1,U2", "", false)));
                        row.Add(String.Format("= h{0} - c{1} ≥ min l{2}",
                                                Subscript("ef", "", false),
                                                Subscript("nom", "", false),
                                                Subscript("1", "", false)));
                        row.Add("");
                        row.Add(String.Format("= {0} mm", results.VRTAF.L1.ToString("0.0", invC)));
                        rows.Add(row);
                    }

                    row = new List<string>();
                    // The shared rows below apply to every leg count: min l1 = 4 × Ds (Ds = 8
                    // gives 32.0), the bond strength, and α1 = α2 = 1.0.
                    row.Add("min l" + Subscript("1", "", false));
                    row.Add(String.Format("= 4 * Φ{0}", Subscript("s,re", "", false)));
                    row.Add("");
                    row.Add(String.Format("= {0} mm", (results.VRTAF.Ds * 4).ToString("0.0", invC)));
                    rows.Add(row);

                    row = new List<string>();
                    row.Add(String.Format("f{0}", Subscript("bd", "", false)));
                    row.Add("");
                    row.Add("");
                    // fbd is formatted with the current culture because no `invC` is passed,
                    // unlike the other values.
                    row.Add(String.Format("= {0} N/mm²", results.VRTAF.Fbd.ToString("0.0")));
                    rows.Add(row);

                    row = new List<string>();
                    row.Add(SymbolCodes.aplha + Subscript("1", "", false));
                    row.Add("");
                    row.Add("");
                    row.Add("= 1.0");
                    rows.Add(row);

                    row = new List<string>();
                    row.Add(SymbolCodes.aplha + Subscript("2", "", false));
                    row.Add("");
                    row.Add("");
                    row.Add("= 1.0");
                    rows.Add(row);

                    WriteTableBlock(4, "", null, rows, "", "", "", "", false, VCC_ColWidth, null, "Center", "Left", "Left", "Center", null, null, false);
                    rows.Clear();

                    // A fixed pack URI image from the controls assembly, placed at 350 × 200
                    // inside the kept-together figure.
                    string fileToAdd = "pack://application:,,,/MITALOR.Windows.Controls;component/Images/SupReT_MITALOR.png";
                    WriteImage(fileToAdd, 350, 200);

                    sb.Append("</Figure>");
                    sb.Append("</Paragraph>");
                    #endregion
                    #endregion
                }

                // An empty section with a page break before it starts the shear proofs on a new
                // page. It is written only when the tension block ran.
                sb.Append("<Section BreakPageBefore=\"true\">");
                sb.Append("</Section>");
                #endregion
            }
            #endregion
            #endregion

            #region QUER
            // The shear heading is always written; the body depends on the largest shear load.
            WriteFLine(GeneralResource.RSProofTitleQuer, "Black", true, "", "14", false);

            // A largest shear load of zero or less skips every shear proof with one "not required"
            // line.
            if (results.RSVedMax <= 0)
            {
                WriteFLine(String.Format(GeneralResource.RSNotRequiredVedZero, Subscript("Ed", "", false)));
            }
            else
            {
                #region Proof QUER

                #region 3.2.1 Stahlversagen ohne Hebelarm
                WriteFTextBlock(GeneralResource.RSProofTitleMITALOR321, null, false);
                row = new List<string>();
                row.Add(String.Format("V{0}", Subscript("Rd,s", "", false)));
                // k7 is printed as the literal 1.0 and not multiplied into the result; VRd,s =
                // VRk,s / γMs. For 30.00 / 1.50 it prints 20.00 kN.
                row.Add(String.Format("= k{0} * V°{1} / {2}", Subscript("7", "", false), Subscript("Rk,s", "", false), SymbolCodes.gamma + Subscript("Ms", "", false)));
                row.Add(String.Format("= 1.0 * {0} / {1}", results.VSSF.VRks.ToString("0.00", invC), results.VSSF.GammaMs.ToString("0.00", invC)));
                row.Add(String.Format("= {0} kN", (results.VSSF.VRks / results.VSSF.GammaMs).ToString("0.00", invC)));
                rows.Add(row);

                WriteTableBlock(4, "", null, rows, "", "", "", "", false, VCC_ColWidth, null, "Center", "Left", "Left", "Center", null, null, false);
                rows.Clear();
                #endregion

                #region 3.2.3 Betonversagen ohne Hebelarm
                WriteFTextBlock(GeneralResource.RSProofTitleMITALOR323, null, false);
                text = "";

                row = new List<string>();
                row.Add("V" + Subscript("Rd,cp", "", false));
                // Pry-out design value k × NRk,c / γ from the pry-out results. For K3 = 2.0, NRkc
                // = 40.00 and γ = 1.50 it prints 53.33 kN.
                row.Add(String.Format("= k{0} * N{1} / {2}",
                                        Subscript("8", "", false),
                                        Subscript("Rk,c", "", false),
                                        SymbolCodes.gamma + Subscript("Mc", "", false)));
                row.Add(String.Format("= {0} * {1} / {2}",
                                        results.VCPF.K3.ToString("0.0", invC),
                                        results.VCPF.NRkc.ToString("0.00", invC),
                                        results.VCPF.GammaMcp.ToString("0.00", invC)));

                row.Add(String.Format("= {0} kN", (results.VCPF.K3 * results.VCPF.NRkc / results.VCPF.GammaMcp).ToString("0.00", invC)));
                rows.Add(row);

                row = new List<string>();
                row.Add(String.Format("N{0}", Subscript("Rk,c", "", false)));
                // The cone resistance used by pry-out has no γ divisor here, since it is the
                // characteristic value. Its detail rows below reuse the tension cone results
                // (VCCF) and the edge strings built at the start.
                row.Add(String.Format("= N°{0} * A{1} / A°{1} * {2} * {3} * {4} * {5}",
                                        Subscript("Rk,c", "", false),
                                        Subscript("c,N", "", false),
                                        SymbolCodes.psi + Subscript("s,N", "", false),
                                        SymbolCodes.psi + Subscript("re,N", "", false),
                                        SymbolCodes.psi + Subscript("ec,N", "", false),
                                        SymbolCodes.psi + Subscript("M,N", "", false)));
                row.Add("");
                row.Add(String.Format("= {0} kN", results.VCPF.NRkc.ToString("0.00", invC)));
                rows.Add(row);

                // The prime marker was reset just before and is set again from the cone results'
                // Hef, as in the tension section.
                if (MITALORAnchor.Hef > results.VCCF.Hef)
                    text = "'";

                string cr_or_ucr = !precastElement.IsCracked ? Subscript("ucr", "", false) : Subscript("cr", "", false);
                row = new List<string>();
                row.Add("N°" + Subscript("Rk,c", "", false));
                row.Add("= k" + Subscript("1", "", false) + " * f" + Subscript("ck", "", false) + Superscript("0.5", "", false) + " * h" + Subscript("ef", "", false) + Superscript("1.5", "", false));
                row.Add(String.Format("= {0} * {1}{2} * {3}{4}",
                            results.VCCF.K_cr.ToString("0.00", invC), conc2.ToString("0.0", invC), Superscript("0.5", "", false), results.VCCF.Hef.ToString("0.0", invC), Superscript("1.5", "", false)));
                row.Add(String.Format("= {0} kN", results.VCCF.NRkc0.ToString("0.00", invC)));
                rows.Add(row);

                row = new List<string>();
                row.Add("A°" + Subscript("c,N", "", false));
                row.Add(String.Format("= s" + text + "{0} * s" + text + "{0}", Subscript("cr,N", "", false)));
                row.Add("");
                row.Add(String.Format("= {0} mm²", results.VCCF.A_cN0.ToString("0", invC)));
                rows.Add(row);

                row = new List<string>();
                row.Add("s" + text + Subscript("cr,N", "", false));
                row.Add("");
                row.Add("");
                row.Add(String.Format("= {0} mm", results.VCCF.S_crN.ToString("0.0", invC)));
                rows.Add(row);

                row = new List<string>();
                row.Add("c" + text + Subscript("cr,N", "", false));
                row.Add("");
                row.Add("");
                row.Add(String.Format("= {0} mm", results.VCCF.C_crN.ToString("0.0", invC)));
                rows.Add(row);

                row = new List<string>();
                row.Add("A" + Subscript("c,N", "", false));
                row.Add(String.Format("= (c{0} + c{1}) * (c{2} + s {4} + c{3}) - l{5} * b{5}",
                                        Subscript("11", "", false),
                                        Subscript("12", "", false),
                                        Subscript("21", "", false),
                                        Subscript("22", "", false),
                                        Subscript("ef", "", false),
                                        Subscript("R", "", false)));
                row.Add("");
                row.Add(String.Format("= {0} mm²", results.VCCF.A_cN.ToString("0", invC)));
                rows.Add(row);

                row = new List<string>();
                row.Add("c" + Subscript("11", "", false));
                row.Add(String.Format("= min [c{0}, c{1}]", Subscript("11", "", false), Subscript("cr,N", "", false)));
                row.Add(String.Format("= min [{0}, {1}]", cl_results, results.VCCF.C_crN.ToString("0.0", invC)));
                row.Add(String.Format("= {0} mm", cl_values));
                rows.Add(row);

                row = new List<string>();
                row.Add("c" + Subscript("12", "", false));
                row.Add(String.Format("= min [c{0}, c{1}]", Subscript("12", "", false), Subscript("cr,N", "", false)));
                row.Add(String.Format("= min [{0}, {1}]", cp_results, results.VCCF.C_crN.ToString("0.0", invC)));
                row.Add(String.Format("= {0} mm", cp_values));
                rows.Add(row);

                row = new List<string>();
                row.Add("c" + Subscript("21", "", false));
                row.Add(String.Format("= min [c{0} - s{2} / 2, c{1}]", Subscript("2", "", false), Subscript("cr,N", "", false), Subscript("ef", "", false)));
                row.Add(String.Format("= min [{0}, {1}]", cr < 0 ? cr_results : (cr - (MITALORAnchor.Sef / 2)).ToString("0.0", invC), results.VCCF.C_crN.ToString("0.0", invC)));
                row.Add(String.Format("= {0} mm", cr_values));
                rows.Add(row);

                row = new List<string>();
                row.Add("c" + Subscript("22", "", false));
                row.Add(String.Format("= min [c{0} - s{2} / 2, c{1}]", Subscript("4", "", false), Subscript("cr,N", "", false), Subscript("ef", "", false)));
                row.Add(String.Format("= min [{0}, {1}]", C_CL < 0 ? CL_results : (C_CL - (MITALORAnchor.Sef / 2)).ToString("0.0", invC), results.VCCF.C_crN.ToString("0.0", invC)));
                row.Add(String.Format("= {0} mm", CL_values));
                rows.Add(row);

                if (results.VCCF.Cmin >= results.VCCF.C_crN)
                {
                    row = new List<string>();
                    row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("s,N", "", false)));
                    row.Add(String.Format("= min [1.0; 0.7 + 0.3 * c / c{0}]", Subscript("cr,N", "", false)));
                    row.Add(String.Format("= 1.0 (c &gt; c{0}={1})", Subscript("cr,N", "", false), results.VCCF.C_crN.ToString("0.0", invC)));
                    row.Add(String.Format("= {0}", results.VCCF.Psi_sn.ToString("0.00", invC)));
                }
                else
                {
                    row = new List<string>();
                    row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("s,N", "", false)));
                    row.Add(String.Format("= min [1.0; 0.7 + 0.3 * c / c{0}]", Subscript("cr,N", "", false)));
                    row.Add(String.Format("= min [1.0; 0.7 + 0.3 * {0} / {1}]", results.VCCF.Cmin.ToString("0.0", invC), results.VCCF.C_crN.ToString("0.0", invC)));
                    row.Add(String.Format("= {0}", results.VCCF.Psi_sn.ToString("0.00", invC)));
                }
                rows.Add(row);

                row = new List<string>();
                row.Add("c");
                row.Add(String.Format("= min [c{0}; c{1}; c{2}; c{3}]", Subscript("11", "", false), Subscript("12", "", false), Subscript("21", "", false), Subscript("22", "", false)));
                row.Add("");
                row.Add(String.Format("= {0} mm", results.VCCF.Cmin.ToString("0.0", invC)));
                rows.Add(row);

                if (precastElement.Reinforcement == 0)
                {
                    row = new List<string>();
                    row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("re,N", "", false)));
                    row.Add(String.Format("= 1.0 ({0})", MenuResource.WideReinforcement));
                    row.Add("");
                    row.Add(String.Format("= {0}", results.VCCF.Psi_ren.ToString("0.00", invC)));
                }
                else
                {
                    if (results.VSPF.Hef >= 100)
                    {
                        row = new List<string>();
                        row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("re,N", "", false)));
                        row.Add(String.Format("= 1.0 (h{0} &gt; 100.0)", Subscript("ef", "", false)));
                        row.Add("");
                        row.Add(String.Format("= {0}", results.VCCF.Psi_ren.ToString("0.00", invC)));
                    }
                    else
                    {
                        row = new List<string>();
                        row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("re,N", "", false)));
                        row.Add(String.Format("= min [1.0; 0.5 + h{0} / 200.0]", Subscript("ef", "", false)));
                        row.Add(String.Format("= min [1.0; 0.5 + {0} / 200.0]", MITALORAnchor.Hef.ToString("0.0", invC)));
                        row.Add(String.Format("= {0}", results.VCCF.Psi_ren.ToString("0.00", invC)));
                    }
                }
                rows.Add(row);

                row = new List<string>();
                row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("ec,N", "", false)));
                row.Add("");
                row.Add("");
                // Unlike the tension table, ψec,N here prints the stored `Psi_ecn` instead of a
                // fixed 1.0.
                row.Add(String.Format("= {0}", results.VCCF.Psi_ecn.ToString("0.00", invC)));
                rows.Add(row);

                row = new List<string>();
                row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("M,N", "", false)));
                row.Add("");
                row.Add("");
                row.Add("= 1.0");
                rows.Add(row);

                WriteTableBlock(4, "", null, rows, "", "", "", "", false, VCC_ColWidth, null, "Center", "Left", "Left", "Center", null, null, false);
                rows.Clear();
                #endregion

                #region 3.2.2 Betonausbruch auf der lastabgewandten Seite
                WriteFTextBlock(GeneralResource.RSProofTitleMITALOR322, null, false);

                // Edge failure is proved only when it is relevant and no supplementary shear
                // reinforcement is set. The else branch explains why it is skipped.
                if (results.VCEF.Relevant && !precastElement.IsSupplementaryReinforcedShear)
                {
                    // `kase` indexes the four per-direction arrays in VCEF; `where` holds the
                    // direction label and stays "" if no direction wins.
                    int kase = 0;
                    string where = "";
                    double maximumBeta = 0;

                    // The decisive direction has the largest Beta among the four. A direction is
                    // skipped when `VRSSF.Edge` names it (1, 8, 2 and 4 for indices 0 to 3).
                    // Strict ">" keeps the earlier index on ties, and starting from 0 means a Beta
                    // of 0 or less never wins.
                    if (results.VCEF.Beta[0] > maximumBeta && results.VRSSF.Edge != 1 /* MITALOR-S Stahlbruch Richtung +x: */)
                    {
                        kase = 0;
                        maximumBeta = results.VCEF.Beta[0];

                        // The label for index 0 depends on wall case and `wallIndex`: a
                        // `wallIndex` of 1 flips the sign. For nWallCase 0 and wallIndex 1 the
                        // label is "-y". Wall cases outside 0 to 8 leave `where` unset here.
                        switch (nWallCase)
                        {
                            case 0:
                                where = wallIndex != 1 ? "+y" : "-y";
                                break;
                            case 1:
                            case 2:
                                where = wallIndex != 1 ? "-x" : "+x";
                                break;
                            case 3:
                            case 6:
                                where = wallIndex != 1 ? "-y" : "+y";
                                break;
                            case 4:
                            case 5:
                            case 7:
                            case 8:
                                where = wallIndex != 1 ? "-x" : "+x";
                                break;
                        }
                    }
                    // Index 1 always reads "-z", regardless of wall case.
                    if (results.VCEF.Beta[1] > maximumBeta && results.VRSSF.Edge != 8 /* MITALOR-S Stahlbruch Richtung -z: */)
                    {
                        kase = 1;
                        maximumBeta = results.VCEF.Beta[1];
                        where = "-z";
                    }
                    // Index 2 mirrors index 0 with the opposite sign for each wall case.
                    if (results.VCEF.Beta[2] > maximumBeta && results.VRSSF.Edge != 2 /* MITALOR-S Stahlbruch Richtung -x: */)
                    {
                        kase = 2;
                        maximumBeta = results.VCEF.Beta[2];

                        switch (nWallCase)
                        {
                            case 0:
                                where = wallIndex != 1 ? "-y" : "+y";
                                break;
                            case 1:
                            case 2:
                                where = wallIndex != 1 ? "+x" : "-x";
                                break;
                            case 3:
                            case 6:
                                where = wallIndex != 1 ? "+y" : "-y";
                                break;
                            case 4:
                            case 5:
                            case 7:
                            case 8:
                                where = wallIndex != 1 ? "+x" : "-x";
                                break;
                        }
                    }
                    // Index 3 always reads "+z".
                    if (results.VCEF.Beta[3] > maximumBeta && results.VRSSF.Edge != 4 /* MITALOR-S Stahlbruch Richtung +z: */)
                    {
                        kase = 3;
                        maximumBeta = results.VCEF.Beta[3];
                        where = "+z";
                    }

                    // An empty label means no direction qualified. The else branch then writes a
                    // reliance note and sets relevance to false.
                    if (where != "" && results.VCEF.Relevant)
                    {
                        // The chosen index is stored back into the results, so any later reader of
                        // `DecisiveCase` sees the direction this report used.
                        results.VCEF.DecisiveCase = kase;
                        WriteFLine(String.Format("{0} ({1} {2}):", GeneralResource.RSDecisiveSituation, GeneralResource.RSDirection, where));
                        text = String.Format("c{0}", Subscript("1", "", false));
                        // When the two edge distances for this case differ by more than
                        // `TOLERANCE`, the label becomes the primed c'1, used in every formula
                        // below.
                        if (Math.Abs(results.VCEF.C1[kase] - results.VCEF.C_1[kase]) > TOLERANCE)
                            text = String.Format("c'{0}", Subscript("1", "", false));

                        row = new List<string>();
                        row.Add(String.Format("V{0}", Subscript("Rd,c", "", false)));
                        row.Add(String.Format("= V°{0} * A{1} / A°{1} * {2} * {3} * {4} * {5} * {6} / {7}",
                                                Subscript("Rk,c", "", false),
                                                Subscript("c,V", "", false),
                                                SymbolCodes.psi + Subscript("s,V", "", false),
                                                SymbolCodes.psi + Subscript("h,V", "", false),
                                                SymbolCodes.psi + Subscript("ec,V", "", false),
                                                SymbolCodes.psi + Subscript(SymbolCodes.aplha + ",V", "", true),
                                                SymbolCodes.psi + Subscript("re,V", "", false),
                                                SymbolCodes.gamma + Subscript("Mc", "", false)));
                        row.Add("");
                        row.Add(String.Format("= {0} kN", (results.VCEF.VRkc[kase] / results.VCEF.GammaMce).ToString("0.00", invC)));
                        rows.Add(row);

                        // The k9 factor depends on whether the element is cracked; it is printed
                        // with two decimals in the numbers column.
                        double k9 = !precastElement.IsCracked ? MITALORAnchor.k9_ucr : MITALORAnchor.k9_cr;

                        row = new List<string>();
                        row.Add(String.Format("V°{0}", Subscript("Rk,c", "", false)));
                        row.Add(String.Format("= k{8} * d{0}{1} * l{2}{3} * f{4}{5} * {6}{7}",
                                                Subscript("nom", "", false),
                                                Superscript(SymbolCodes.aplha, "", true),
                                                Subscript("f", "", false),
                                                Superscript(SymbolCodes.beta, "", true),
                                                Subscript("ck", "", false),
                                                Superscript("0.5", "", false),
                                                text,
                                                Superscript("1.5", "", false),
                                                Subscript("9", "", false)));
                        // The numbers column fills dnom^α × lf^β × fck^0.5 × c1^1.5 with the
                        // case's exponents. conc2 is passed as a raw double, so it is formatted
                        // with the current culture.
                        row.Add(String.Format("= {8:F2} * {0}{1} * {2}{3} * {4}{5} * {6}{7}",
                                                results.VCEF.Dnom.ToString("0.0", invC),
                                                Superscript(results.VCEF.Alpha_v[kase].ToString("0.000", invC), "", false),
                                                results.VCEF.Lf.ToString("0.0", invC),
                                                Superscript(results.VCEF.Beta_v[kase].ToString("0.000", invC), "", false),
                                                conc2, Superscript("0.5", "", false),
                                                results.VCEF.C_1[kase].ToString("0.0", invC),
                                                Superscript("1.5", "", false),
                                                k9));
                        row.Add(String.Format("= {0} kN", results.VCEF.VRkc0[kase].ToString("0.00", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add("c" + Subscript("1", "", false));
                        row.Add("");
                        row.Add("");
                        row.Add(String.Format("= {0} mm", results.VCEF.C1[kase].ToString("0.0", invC)));
                        rows.Add(row);

                        // The extra primed row appears on any exact difference, while the label
                        // above switches only beyond `TOLERANCE`. Differences inside the tolerance
                        // add this row under the unprimed label.
                        if (results.VCEF.C1[kase] != results.VCEF.C_1[kase])
                        {
                            row = new List<string>();
                            row.Add(text);
                            row.Add("");
                            row.Add("");
                            row.Add(String.Format("= {0} mm", results.VCEF.C_1[kase].ToString("0.0", invC)));
                            rows.Add(row);
                        }

                        // The side distance c2 is listed only when it is positive.
                        if (results.VCEF.C2[kase] > 0)
                        {
                            row = new List<string>();
                            row.Add("c" + Subscript("2", "", false));
                            row.Add("");
                            row.Add("");
                            row.Add(String.Format("= {0} mm", results.VCEF.C2[kase].ToString("0.0", invC)));
                            rows.Add(row);
                        }

                        row = new List<string>();
                        row.Add(String.Format("{0}", SymbolCodes.aplha));
                        row.Add(String.Format("= 0.1 * (l{0} / {1}){2}", Subscript("f", "", false), text, Superscript("0.5", "", false)));
                        row.Add(String.Format("= 0.1 * ({0} / {1}){2}", results.VCEF.Lf.ToString("0.0", invC), results.VCEF.C_1[kase].ToString("0.0", invC), Superscript("0.5", "", false)));
                        row.Add(String.Format("= {0}", results.VCEF.Alpha_v[kase].ToString("0.000", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("{0}", SymbolCodes.beta));
                        row.Add(String.Format("= 0.1 * (d{0} / {1}){2}", Subscript("nom", "", false), text, Superscript("0.2", "", false)));
                        row.Add(String.Format("= 0.1 * ({0} / {1}){2}", results.VCEF.Dnom.ToString("0.0", invC), results.VCEF.C_1[kase].ToString("0.0", invC), Superscript("0.2", "", false)));
                        row.Add(String.Format("= {0}", results.VCEF.Beta_v[kase].ToString("0.000", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add("A°" + Subscript("c,V", "", false));
                        // A°c,V = 4.5 × c1². For C_1 = 100 it is 45000 mm², printed from the
                        // stored `A_cV0`.
                        row.Add(String.Format("= 4.5 * c{0}{1}", Subscript("1", "", false), Superscript("2", "", false)));
                        row.Add(String.Format("= 4.5 * {0}{1}", results.VCEF.C_1[kase].ToString("0.00", invC), Superscript("2", "", false)));
                        row.Add(String.Format("= {0} mm²", results.VCEF.A_cV0[kase].ToString("0", invC)));
                        rows.Add(row);

                        // For z directions, the A_c,V formula labels the side terms c11 and c12;
                        // for x and y directions it keeps c21 and c22.
                        string c21 = Subscript("21", "", false);
                        if (!where.Contains("z"))
                            c21 = Subscript("21", "", false);
                        else
                            c21 = Subscript("11", "", false);

                        string c22 = Subscript("22", "", false);
                        if (!where.Contains("z"))
                            c22 = Subscript("22", "", false);
                        else
                            c22 = Subscript("12", "", false);

                        row = new List<string>();
                        row.Add("A" + Subscript("c,V", "", false));
                        row.Add(String.Format("= h * (c{0} + c{1}) - A{2}",
                                                c21,
                                                c22,
                                                Subscript("R,V", "", false)));
                        row.Add("");
                        row.Add(String.Format("= {0} mm²", results.VCEF.A_cV[kase].ToString("0", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add("h");
                        row.Add(String.Format("= min[1.5 * c{0}; h]",
                                                Subscript("1", "", false)));
                        row.Add("");
                        row.Add(String.Format("= {0} mm", results.VCEF.Hc[kase].ToString("0.0", invC)));
                        rows.Add(row);

                        double min_c_neg_z;

                        // For z directions, each side width is min(1.5 × c1, edge), with an absent
                        // edge (negative) counting as unlimited. C_1 = 100 and C11 = -1 give
                        // 150.0.
                        if (where.Contains("z"))
                        {
                            double c12_a = 1.5 * results.VCEF.C_1[kase];
                            // `double.MaxValue` stands in for an absent edge so `Math.Min` always
                            // picks 1.5 × c1.
                            double c12_b = results.C11 < 0 ? double.MaxValue : results.C11;
                            double c12 = Math.Min(c12_a, c12_b);

                            double temp2_a = 1.5 * results.VCEF.C_1[kase];
                            double temp2_b = results.C12 < 0 ? double.MaxValue : results.C12;
                            double temp2 = Math.Min(temp2_a, temp2_b);

                            row = new List<string>();
                            row.Add("c" + Subscript("11", "", false));
                            row.Add(String.Format("= min[1.5 * c{0}; c{2}]",
                                                    Subscript("1", "", false),
                                                    Subscript("ef", "", false),
                                                    Subscript("11", "", false)));
                            row.Add("");
                            row.Add(String.Format("= {0}", c12.ToString("0.0", invC)));
                            rows.Add(row);

                            row = new List<string>();
                            row.Add("c" + Subscript("12", "", false));
                            row.Add(String.Format("= min[1.5 * c{0}; c{2}]",
                                                    Subscript("1", "", false),
                                                    Subscript("ef", "", false),
                                                    Subscript("12", "", false)));
                            row.Add("");
                            row.Add(String.Format("= {0}", temp2.ToString("0.0", invC)));
                            rows.Add(row);
                        }
                        else
                        {
                            // The same capping applies for x and y directions with the C21 and C22
                            // distances. C_1 = 100 and C21 = 120 give 120.0.
                            double c21_a = 1.5 * results.VCEF.C_1[kase];
                            double c21_b = results.C21 < 0 ? double.MaxValue : results.C21;
                            double c21_value = Math.Min(c21_a, c21_b);

                            double c22_a = 1.5 * results.VCEF.C_1[kase];
                            double c22_b = results.C22 < 0 ? double.MaxValue : results.C22;
                            double c22_value = Math.Min(c22_a, c22_b);

                            row = new List<string>();
                            row.Add("c" + c21);
                            row.Add(String.Format("= min[1.5 * c{0} + s{1} / 2; c{2}]",
                                                    Subscript("1", "", false),
                                                    Subscript("ef", "", false),
                                                    Subscript("2", "", false)));
                            row.Add("");
                            row.Add(String.Format("= {0}", c21_value.ToString("0.0", invC)));
                            rows.Add(row);

                            row = new List<string>();
                            row.Add("c" + c22);
                            row.Add(String.Format("= min[1.5 * c{0} + s{1} / 2; c{2}]",
                                                    Subscript("1", "", false),
                                                    Subscript("ef", "", false),
                                                    Subscript("4", "", false)));
                            row.Add("");
                            row.Add(String.Format("= {0}", c22_value.ToString("0.0", invC)));
                            rows.Add(row);
                        }

                        // The reduction area comes from the results and is printed rounded to
                        // whole mm².
                        min_c_neg_z = results.VCEF.A_RV[kase];
                        row = new List<string>();
                        row.Add("A" + Subscript("R,V", "", false));
                        row.Add(String.Format("= min[1.5 * c{0}; h; h{1}] * b{1}",
                                                Subscript("1", "", false),
                                                Subscript("R", "", false)));
                        row.Add("");
                        row.Add(String.Format("= {0} mm²", min_c_neg_z.ToString("0", invC)));
                        rows.Add(row);

                        // The filled-in ψs,V text uses c2 and 1.5 × c1. For C_1 = 100 and C2 = 120
                        // it reads "0.7 + 0.3 × 120.0 / (1.5 × 100.0)", which is 0.94.
                        string psiText = String.Format("= min [1.0; 0.7 + 0.3 * {1} / (1.5 * {0})]",
                                                results.VCEF.C_1[kase].ToString("0.0", invC),
                                                results.VCEF.C2[kase].ToString("0.0", invC));
                        // A negative c2 (no side edge) blanks the numbers column; only the stored
                        // result is shown.
                        if (results.VCEF.C2[kase] < 0)
                            psiText = String.Empty;

                        row = new List<string>();
                        row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("s,V", "", false)));
                        row.Add(String.Format("= min [1.0; 0.7 + 0.3 * c{0} / (1.5 * {1})]",
                                                Subscript("2", "", false), text));
                        row.Add(String.Format("{0}", psiText));
                        row.Add(String.Format("= {0}", results.VCEF.Psi_sv[kase].ToString("0.00", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("h,V", "", false)));
                        row.Add(String.Format("= max [1.0; (1.5 * {0} / h){1}]",
                                                text, Superscript("0.5", "", false)));
                        row.Add(String.Format("= max [1.0; (1.5 * {0} / {1}){2}]",
                                                results.VCEF.C_1[kase].ToString("0.0", invC),
                                                results.VCEF.Hc[kase].ToString("0.0", invC),
                                                Superscript("0.5", "", false)));
                        row.Add(String.Format("= {0}", results.VCEF.Psi_hv[kase].ToString("0.00", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("ec,V", "", false)));
                        row.Add("");
                        row.Add("");
                        row.Add(String.Format("= {0}", results.VCEF.Psi_ecv[kase].ToString("0.00", invC)));
                        rows.Add(row);

                        row = new List<string>();
                        row.Add(String.Format("{0}", SymbolCodes.psi + Subscript(SymbolCodes.aplha + ",V", "", true)));
                        row.Add(String.Format("= max [1.0; (1 / ((cos{0}{1}){2} + (0.4 * sin{0}{1}){2})){3}]",
                                                SymbolCodes.aplha,
                                                Subscript("V", "", false),
                                                Superscript("2", "", false),
                                                Superscript("0.5", "", false)));
                        row.Add("");
                        row.Add(String.Format("= {0}", results.VCEF.Psi_alphav[kase].ToString("0.00", invC)));
                        rows.Add(row);

                        // The ψre,V label names the concrete state: uncracked, or cracked with
                        // straight edge bars (1), bars with stirrups (2), or no edge reinforcement
                        // (any other value).
                        string whichCrack = MenuResource.UncrackedConcrete;
                        if (precastElement.IsCracked)
                        {
                            if (precastElement.EdgeReinforcement == 1)
                                whichCrack = MenuResource.CrackedConcrete + ", " + MenuResource.StraightEdgeReinforcement;
                            else if (precastElement.EdgeReinforcement == 2)
                                whichCrack = MenuResource.CrackedConcrete + ", " + MenuResource.StraightEdgeReinforcementAndStirrups;
                            else
                                whichCrack = MenuResource.CrackedConcrete + ", " + MenuResource.NoEdgeReinforcement;
                        }

                        row = new List<string>();
                        row.Add(String.Format("{0}", SymbolCodes.psi + Subscript("re,V", "", false)));
                        row.Add(String.Format("({0})", whichCrack));
                        row.Add("");
                        row.Add(String.Format("= {0}", results.VCEF.Psi_rev[kase].ToString("0.00", invC)));
                        rows.Add(row);

                        WriteTableBlock(4, "", null, rows, "", "", "", "", false, VCC_ColWidth, null, "Center", "Left", "Left", "Center", null, null, false);
                        rows.Clear();
                    }
                    else
                    {
                        // No qualifying direction: the reliance note is printed and
                        // `VCEF.Relevant` is set to false. This is a change to the passed results
                        // that stays after the method returns.
                        WriteFLine(String.Format("n/a ({0})", GeneralResource.RSRelyOnSupRe));
                        results.VCEF.Relevant = false;
                    }
                }
                else
                {
                    // The reason text is added only when supplementary shear reinforcement is set,
                    // its steel result is relevant and a direction code is present; otherwise just
                    // "n/a".
                    if (precastElement.IsSupplementaryReinforcedShear && results.VRSSF.Relevant && results.VRSSF.Edge != 0)
                        WriteFLine(String.Format("n/a ({0})", GeneralResource.RSRelyOnSupRe));
                    else
                        WriteFLine("n/a");
                }
                #endregion

                // The reinforcement proofs for shear use the same three conditions as the reason
                // text above.
                if (precastElement.IsSupplementaryReinforcedShear && results.VRSSF.Relevant && results.VRSSF.Edge != 0)
                {
                    #region GQ-T 4.1
                    #region VRSSA
                    WriteFTextBlock(GeneralResource.RSProofTitleMITALOR72191, null, false);
                    string a = "";
                    // The direction code maps to a label: 1 and 2 give x or y depending on
                    // `pos2report.ApplicationCase`, 4 gives "+z", 8 gives "-z". Code 3 and any
                    // unlisted code leave the label empty.
                    switch (results.VRSSF.Edge)
                    {
                        case 1:
                            a = pos2report.ApplicationCase != 0 ? "+x" : "+y";
                            break;
                        case 2:
                            a = pos2report.ApplicationCase != 0 ? "-x" : "-y";
                            break;
                        case 4:
                            a = "+z";
                            break;
                        case 8:
                            a = "-z";
                            break;
                        case 3:
                            break;
                    }

                    WriteFLine(String.Format("{0} ({1} {2}):", GeneralResource.RSDecisiveSituation, GeneralResource.RSDirection, a));

                    // Bar cross-section π·d²/4; Ds = 10 gives 78.54 mm².
                    double AS_RE_MAX = Math.Pow(results.VRSSF.Ds, 2) * Math.PI / 4; //mm²

                    row = new List<string>();
                    row.Add("N" + Subscript("Rd,re", "", false));
                    row.Add(String.Format("= N{0} / {1}", Subscript("Rk,re", "", false), SymbolCodes.gamma + Subscript("Ms,re", "", false)));
                    row.Add(String.Format("= {0} / {1}", results.VRSSF.NRkre.ToString("0.00", invC), results.VRSSF.GammaMsre.ToString("0.00", invC)));
                    row.Add(String.Format("= {0} kN", (results.VRSSF.NRkre / results.VRSSF.GammaMsre).ToString("0.00", invC)));
                    rows.Add(row);

                    row = new List<string>();
                    row.Add("N" + Subscript("Rk,re", "", false));
                    row.Add(String.Format("= k{0} * n * A{1} * f{2}", Subscript("6", "", false), Subscript("s", "", false), Subscript("yk", "", false)));
                    // The numbers column shows k6 × legs × area × fyk / 1000, but the result
                    // prints the stored `NRkre`. With k6 = 0.5, 2 legs, 78.54 mm² and 500 N/mm²
                    // the expression gives 39.27 kN.
                    row.Add(String.Format("= {0} * {1} * {2} * {3} / 1000.0", results.VRSSF.k6.ToString("0.0", invC), results.VRSSF.LegNum.ToString("0", invC), AS_RE_MAX.ToString("0.00", invC), results.VRSSF.Fyk.ToString("0.0", invC)));
                    row.Add(String.Format("= {0} kN", results.VRSSF.NRkre.ToString("0.00", invC)));
                    rows.Add(row);

                    WriteTableBlock(4, "", null, rows, "", "", "", "", false, VCC_ColWidth, null, "Center", "Left", "Left", "Center", null, null, false);
                    rows.Clear();
                    #endregion

                    #region VRSAA
                    WriteFTextBlock(GeneralResource.RSProofTitleMITALOR72192, null, false);
                    WriteFLine(GeneralResource.RSProofHint72263);

                    sb.Append("<Paragraph KeepTogether=\"True\">");
                    sb.Append("<Figure Margin=\"0,0\" Padding=\"0,0\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");
                    WriteFLine(GeneralResource.RSProofTitle842_S1);
                    WriteFLine(String.Format("{0} ({1} {2}):", GeneralResource.RSDecisiveSituation, GeneralResource.RSDirection, a));

                    // The design anchorage length is the larger of α × lb,rqd and lb,min. For
                    // Alpha = 0.7 and Lbrqd = 400, lb2 = 280.
                    double lb2 = results.VRSAF.Alpha * results.VRSAF.Lbrqd;
                    // lb,min = max(10 × Ds, 100, 0.3 × lb,rqd). Ds = 10 and Lbrqd = 400 give
                    // max(100, 100, 120) = 120, so lbd prints 280.0.
                    double lbmin3 = Math.Max(10 * results.VRSAF.Ds, 100);
                    lbmin3 = Math.Max(lbmin3, 0.3 * results.VRSAF.Lbrqd);

                    row = new List<string>();
                    row.Add("l" + Subscript("bd", "", false));
                    row.Add(String.Format("= max [{0}{1} * l{2}; l{3}]",
                                            SymbolCodes.aplha,
                                            Subscript("1", "", false),
                                            Subscript("b,rqd", "", false),
                                            Subscript("b,min", "", false)));
                    row.Add(String.Format("= max [{0} * {1}; {2}]",
                                            results.VRSAF.Alpha.ToString("0.0", invC),
                                            results.VRSAF.Lbrqd.ToString("0.0", invC),
                                            lbmin3.ToString("0.0", invC)));

                    // The value turns red when the results flag the anchorage length as too long;
                    // the number itself is the same.
                    row.Add(results.VRSAF.LdbTooLong == false ? String.Format("= {0} mm", Math.Max(lbmin3, (lb2)).ToString("0.0", invC)) : String.Format("<Span Foreground=\"Red\">= {0} mm</Span>", Math.Max(lbmin3, lb2).ToString("0.0", invC)));
                    rows.Add(row);

                    row = new List<string>();
                    row.Add("l" + Subscript("b,min", "", false));
                    row.Add(String.Format("= max [0.3 * l{0}; 10 * d{1}; 100.0]", 
                                            Subscript("b,rqd", "", false),
                                            Subscript("s", "", false)));
                    row.Add(String.Format("= max [0.3 * {0}; 10.0 * {1}; 100.0]",
                                            results.VRSAF.Lbrqd.ToString("0.0", invC),
                                            results.VRSAF.Ds.ToString("0.0", invC)));
                    row.Add(String.Format("= {0} mm", lbmin3.ToString("0.0", invC)));
                    rows.Add(row);

                    // The provided area counts half the legs: 4 legs of 78.54 mm² give 157.1 mm²,
                    // the denominator of the As,erf / As,vorh ratio.
                    double As = 0.5 * results.VRSAF.LegNum * results.VRSAF.As;
                    row = new List<string>();
                    row.Add("l" + Subscript("b,rqd", "", false));
                    row.Add(String.Format("= d{0} / 4.0 * f{1} / ({5} * f{2}) * A{3} / A{4}",
                                            Subscript("s", "", false),
                                            Subscript("yk", "", false),
                                            Subscript("bd", "", false),
                                            Subscript("s,re,erf", "", false),
                                            Subscript("s,re,vorh", "", false),
                                            SymbolCodes.gamma + Subscript("Ms,re", "", false)));
                    row.Add(String.Format("= {0} / 4.0 * {1} / ({5} * {2}) * {3} / {4}",
                                            results.VRSAF.Ds.ToString("0.0", invC),
                                            results.VRSAF.Fyk.ToString("0.0", invC),
                                            results.VRSAF.Fbd.ToString("0.00", invC),
                                            results.VRSAF.Asrqd.ToString("0.0", invC),
                                            As.ToString("0.0", invC),
                                            results.VRSSF.GammaMsre.ToString("F2")));
                    row.Add(String.Format("= {0} mm", results.VRSAF.Lbrqd.ToString("0.0", invC)));
                    rows.Add(row);

                    WriteTableBlock(4, "", null, rows, "", "", "", "", false, VCC_ColWidth, null, "Center", "Left", "Left", "Center", null, null, false);
                    rows.Clear();

                    // The image follows the anchor name: a "T" is checked first, so a name with
                    // both letters gets the T image. A name with neither adds no image.
                    if (MITALORAnchor.Name.Contains("T"))
                    {
                        string fileToAdd1 = "pack://application:,,,/MITALOR.Windows.Controls;component/Images/SupReS_MITALOR_T.png";
                        WriteImage(fileToAdd1, 350, 200);
                    }
                    else if (MITALORAnchor.Name.Contains("L"))
                    {
                        string fileToAdd2 = "pack://application:,,,/MITALOR.Windows.Controls;component/Images/SupReS_MITALOR_L.png";
                        WriteImage(fileToAdd2, 350, 200);
                    }

                    sb.Append("</Figure>");
                    sb.Append("</Paragraph>");
                    #endregion
                    #endregion
                }

                #endregion
            }
            // This page break is written after the shear part whether or not any shear proof ran.
            sb.Append("<Section BreakPageBefore=\"true\">");
            sb.Append("</Section>");
            #endregion

            #region COMBI
            // Combined tension and shear follows, with separate steel and other-failure proofs,
            // each only when its result exists and is relevant.
            WriteFLine(GeneralResource.RSProofTitleMITALORCombi, "Black", true, "", "14", false);
            if (results.VCTSSF != null && results.VCTSSF.Relevant)
            {
                #region Proof COMBI - Steel
                WriteFTextBlock(GeneralResource.RSProofTitle723Steel, null, false);
                // Text forms of the ratios; an infinite ratio (stored as `double.MaxValue`) is
                // replaced by "∞" below.
                string NBeta = results.VCTSSF.NBeta.ToString("F2", invC);
                string VBeta = results.VCTSSF.VBeta.ToString("F2", invC);
                string beta = results.VCTSSF.Beta.ToString("0.000", invC);

                // An infinite ratio on either side also makes the combined value print as "∞".
                if (results.VCTSSF.NBeta == double.MaxValue)
                {
                    NBeta = "∞";
                    beta = "∞";
                }
                if (results.VCTSSF.VBeta == double.MaxValue)
                {
                    VBeta = "∞";
                    beta = "∞";
                }

                row = new List<string>();
                row.Add(String.Format("(N{0}/N{1}){2} + (V{0}/V{1}){2} ≤ 1", Subscript("Ed", "", false), Subscript("Rd,s", "", false), Superscript("2", "", false)));
                row.Add(String.Format("= ({0}/{1}){2} + ({3}/{4}){2}",
                                        results.VSTF.Neds.ToString("0.00", invC),
                                        (results.VSTF.NRks / results.VSTF.GammaMs).ToString("0.00", invC),
                                        Superscript("2", "", false),
                                        results.VSSF.Veds.ToString("0.00", invC),
                                        (results.VSSF.VRks / results.VSSF.GammaMs).ToString("0.00", invC)));
                row.Add("");
                // Combined values above 1 are shown in red, based on the stored `Beta` and not on
                // the printed text.
                text = results.VCTSSF.Beta > 1 ? String.Format("<Span Foreground=\"Red\">= {0}</Span>", beta) : String.Format("= {0}", beta);
                row.Add(text);
                rows.Add(row);

                // This width change persists into the other-failure table. That table uses 310,
                // 269, 70, 106 only when the steel proof was written, and 65, 310, 269, 111
                // otherwise.
                VCC_ColWidth = new List<int>() { 310, 269, 70, 106 };
                WriteTableBlock(4, "", null, rows, "", "", "", "", false, VCC_ColWidth, null, "Center", "Left", "Left", "Center", null, null, false);
                rows.Clear();
                #endregion
            }

            if (results.VCTSOF != null && results.VCTSOF.Relevant)
            {
                #region Proof COMBI - Other
                WriteFTextBlock(GeneralResource.RSProofTitle723Other, null, false);
                string NBeta = results.VCTSOF.NBeta.ToString("F2", invC);
                string VBeta = results.VCTSOF.VBeta.ToString("F2", invC);

                // Starting tension resistance: splitting when relevant, otherwise concrete cone,
                // both as design values (NRk / γ).
                double NRk = results.VSPF.Relevant ? results.VSPF.NRksp / results.VSPF.GammaMsp : results.VCCF.NRkc / results.VCCF.GammaMc;

                #region Calculate NRk
                // With supplementary reinforcement, the tension resistance is capped by twice the
                // stirrup steel and twice the anchorage values. For 30.00 start, 12.00 stirrup and
                // 20.00 anchorage: min(30, 24, 40) = 24.
                if (precastElement.IsSupplementaryReinforced)
                {
                    NRk = Math.Min(NRk, results.VRTSF.NRkre / results.VRTSF.GammaMsre * 2);
                    NRk = Math.Min(NRk, results.VRTAF.NRda * 2);
                }
                else
                {
                    // Without supplementary reinforcement, the cone value is taken into the
                    // minimum again. This leaves the result unchanged when the cone was the start
                    // value, and caps a splitting start value.
                    NRk = Math.Min(NRk, results.VCCF.NRkc / results.VCCF.GammaMc);
                }
                #endregion

                #region Calculate VRk
                // Starting shear resistance is the pry-out design value.
                double VRk = results.VCPF.VRkcp / results.VCPF.GammaMcp;

                if (precastElement.IsSupplementaryReinforcedShear)
                {
                    VRk = Math.Min(VRk, results.VRSSF.NRkre / results.VRSSF.GammaMsre);
                }
                else
                {
                    // Largest edge-failure value over the directions not excluded by `VRSSF.Edge`,
                    // using the same exclusion codes as the decisive-case search.
                    double VRkc = 0;

                    if (results.VCEF.VRkc[0] > VRkc && results.VRSSF.Edge != 1)
                        VRkc = results.VCEF.VRkc[0];
                    if (results.VCEF.VRkc[1] > VRkc && results.VRSSF.Edge != 8)
                        VRkc = results.VCEF.VRkc[1];
                    if (results.VCEF.VRkc[2] > VRkc && results.VRSSF.Edge != 2)
                        VRkc = results.VCEF.VRkc[2];
                    if (results.VCEF.VRkc[3] > VRkc && results.VRSSF.Edge != 4)
                        VRkc = results.VCEF.VRkc[3];

                    // If every direction is excluded or 0, VRkc stays 0 and the shear resistance
                    // becomes 0.
                    VRk = Math.Min(VRk, VRkc / results.VCEF.GammaMce);
                }
                #endregion

                // Infinite ratios print as "∞"; unlike the steel block, no combined value is
                // replaced.
                if (results.VCTSOF.NBeta == double.MaxValue)
                {
                    NBeta = "∞";
                }
                if (results.VCTSOF.VBeta == double.MaxValue)
                {
                    VBeta = "∞";
                }


                // An exponent within 0.01 of 2/3 selects the 2/3 form. Any other exponent uses the
                // 1.5 form with a linear ≤ 1.2 alternative.
                if (Math.Abs(results.VCTSOF.Alpha - (2.0 / 3.0)) < 0.01)
                {
                    WriteFLine(GeneralResource.RSProofTitle7232);
                    // The checked value is computed from the stored ratios, not from the printed
                    // loads and resistances. For NBeta = VBeta = 0.5: 2 × 0.63 = 1.26, printed in
                    // red.
                    double beta_n_beta_v_alpha_value = Math.Pow(results.VCTSOF.NBeta, (2 / 3.0)) + Math.Pow(results.VCTSOF.VBeta, (2 / 3.0));
                    row = new List<string>();
                    row.Add(String.Format("(N{0}/N{1}){2} + (V{0}/V{1}){2} ≤ 1", Subscript("Ed", "", false), Subscript("Rd,i", "", false), Superscript("2/3", "", false)));
                    row.Add(String.Format("= ({0}/{1}){2} + ({3}/{4}){2}",
                                            results.RSNedMax.ToString("0.00", invC),
                                            NRk.ToString("0.00", invC),
                                            Superscript("2/3", "", false),
                                            results.RSVedMax.ToString("0.00", invC),
                                            VRk.ToString("0.00", invC)));
                    row.Add("");
                    row.Add(beta_n_beta_v_alpha_value > 1.0 ? String.Format("<Span Foreground=\"Red\"> = {0:F2}</Span>", beta_n_beta_v_alpha_value) : String.Format("= {0:F2}", beta_n_beta_v_alpha_value));
                    rows.Add(row);

                    row = new List<string>();
                    row.Add(SymbolCodes.beta + Subscript("N", "", false));
                    row.Add("= N" + Subscript("Ed", "", false) + "/N" + Subscript("Rd,i", "", false) + " ≤ 1");
                    row.Add("");
                    row.Add("= " + NBeta);
                    rows.Add(row);

                    row = new List<string>();
                    row.Add("N" + Subscript("Rd,i", "", false));
                    // The text for NRd,i follows the supplementary-reinforcement flag, matching
                    // the two minimum paths used to compute NRk above.
                    row.Add(precastElement.IsSupplementaryReinforced ? "= min[N" + Subscript("Rd,sp", "", false) + ", 2*N" + Subscript("Rd,re", "", false) + ", 2*N" + Subscript("Rd,a", "", false) + "]" : "= min[N" + Subscript("Rd,c", "", false) + ", N" + Subscript("Rd,sp", "", false) + "]");
                    row.Add("");
                    row.Add("= " + NRk.ToString("F2", invC) + " kN");
                    rows.Add(row);

                    row = new List<string>();
                    row.Add(SymbolCodes.beta + Subscript("V", "", false));
                    row.Add("= V" + Subscript("Ed", "", false) + "/V" + Subscript("Rd,i", "", false) + " ≤ 1");
                    row.Add("");
                    row.Add("= " + VBeta);
                    rows.Add(row);

                    row = new List<string>();
                    row.Add("V" + Subscript("Rd,i", "", false));
                    row.Add(precastElement.IsSupplementaryReinforcedShear ? "= min[V" + Subscript("Rd,cp", "", false) + ", N" + Subscript("Rd,re", "", false) + "]" : "= min[V" + Subscript("Rd,c", "", false) + ", V" + Subscript("Rd,cp", "", false) + "]");
                    row.Add("");
                    row.Add("= " + VRk.ToString("F2", invC) + " kN");
                    rows.Add(row);
                }
                else
                {
                    // 1.5 form: NBeta = VBeta = 0.5 give 2 × 0.354 = 0.71, not red.
                    double beta_n_beta_v_alpha_value = Math.Pow(results.VCTSOF.NBeta, 1.5) + Math.Pow(results.VCTSOF.VBeta, 1.5);
                    row = new List<string>();
                    row.Add(String.Format("(N{0}/N{1}){2} + (V{0}/V{1}){2} ≤ 1", Subscript("Ed", "", false), Subscript("Rd,i", "", false), Superscript("1.5", "", false)));
                    row.Add(String.Format("= ({0}/{1}){2} + ({3}/{4}){2}",
                                            results.RSNedMax.ToString("0.00", invC),
                                            NRk.ToString("0.00", invC),
                                            Superscript("1.5", "", false),
                                            results.RSVedMax.ToString("0.00", invC),
                                            VRk.ToString("0.00", invC)));
                    row.Add("");
                    row.Add(beta_n_beta_v_alpha_value > 1.0 ? String.Format("<Span Foreground=\"Red\"> = {0}</Span>", beta_n_beta_v_alpha_value.ToString("0.00", invC)) : String.Format("= {0}", beta_n_beta_v_alpha_value.ToString("0.00", invC)));
                    rows.Add(row);

                    row = new List<string>();
                    row.Add(GeneralResource.RSOr);
                    row.Add("");
                    row.Add("");
                    row.Add("");
                    rows.Add(row);

                    // Linear alternative, shown after an "or" row: the plain sum of the ratios
                    // against 1.2. For 0.5 + 0.5 = 1.00 it stays black.
                    beta_n_beta_v_alpha_value = results.VCTSOF.NBeta + results.VCTSOF.VBeta;
                    row = new List<string>();
                    row.Add(String.Format("N{0}/N{1} + V{0}/V{1} ≤ 1.2", Subscript("Ed", "", false), Subscript("Rd,i", "", false)));
                    row.Add(String.Format("= ({0}/{1}) + ({2}/{3})",
                                            results.RSNedMax.ToString("0.00", invC),
                                            NRk.ToString("0.00", invC),
                                            results.RSVedMax.ToString("0.00", invC),
                                            VRk.ToString("0.00", invC)));
                    row.Add("");
                    row.Add(beta_n_beta_v_alpha_value > 1.2 ? String.Format("<Span Foreground=\"Red\"> = {0}</Span>", beta_n_beta_v_alpha_value.ToString("0.00", invC)) : String.Format("= {0}", beta_n_beta_v_alpha_value.ToString("0.00", invC)));
                    rows.Add(row);

                    row = new List<string>();
                    row.Add("N" + Subscript("Rd,i", "", false));
                    // In this branch the NRd,i and VRd,i labels are fixed, whatever the
                    // reinforcement flags.
                    row.Add("= min[N" + Subscript("Rd,c", "", false) + ", N" + Subscript("Rd,sp", "", false) + "]");
                    row.Add("");
                    row.Add("= " + NRk.ToString("F2", invC) + " kN");
                    rows.Add(row);

                    row = new List<string>();
                    row.Add("V" + Subscript("Rd,i", "", false));
                    row.Add("= min[V" + Subscript("Rd,c", "", false) + ", V" + Subscript("Rd,cp", "", false) + "]");
                    row.Add("");
                    row.Add("= " + VRk.ToString("F2", invC) + " kN");
                    rows.Add(row);
                }

                // One table holds whichever interaction form was chosen, and is cleared after
                // writing.
                WriteTableBlock(4, "", null, rows, "", "", "", "", false, VCC_ColWidth, null, "Center", "Left", "Left", "Center", null, null, false);
                rows.Clear();
                #endregion
            }

            // "n/a" is written only when neither combined proof is relevant.
            if (!results.VCTSSF.Relevant && !results.VCTSOF.Relevant)
            {
                WriteFLine("n/a");
            }
            #endregion
            #endregion
        }

        #endregion
    }
}
