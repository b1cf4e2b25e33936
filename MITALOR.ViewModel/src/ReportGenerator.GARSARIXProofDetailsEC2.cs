/*
 * Renders the EC2 anchor proof as report text and tables in three chapters: tension (steel,
 * concrete cone, pull-out, splitting, edge distances, blow-out, supplementary tension
 * reinforcement), shear (steel with and without lever arm, pry-out, concrete edge, tilting,
 * supplementary shear reinforcement) and combined loading. Edge distances and a thickness value
 * are picked once from the wall case. They then feed the splitting, edge-distance, blow-out and
 * supplementary shear sections. Most printed results are read from the result objects, and a few
 * display values such as capped fck, k factors, minimum edges and anchorage lengths are derived
 * here. All tables share one row buffer and one width list, and the buffer is emptied after every
 * table. The method also writes VCEF.DecisiveCase back into results and can set VCEF.Relevant to
 * false.
 */
using SellaVia.Report;
using MITALOR.Contracts;
using MITALOR.Contracts.Helpers;
using MITALOR.Services;
using MITALOR.ViewModel.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;

namespace MITALOR.ViewModel
{
    /// <summary>
    /// class ReportGenerator
    /// </summary>
    public partial class ReportGenerator : ResultViewModelBase
    {
        #region Methods

        /// <summary>
        /// Report für GARSARIX Dübel oder Sicherheitstechnischen Dübel für EC2
        /// </summary>
        public void AddGARSARIXProofDetailsToReport_EC2(IGarsarixAnchor GARSARIXAnchor, IPrecastElement precastElement, IResults results)
        {
            // This flag is a local that is never reassigned, so every fire-case branch below stays
            // inactive and only the normal-temperature texts and formulas render. The branches
            // keep the fire variant laid out next to the normal one.
            bool isTycRes = false;

            // One shared row buffer feeds every table. It must be cleared after each
            // WriteTableBlock call, or rows from one check would show up again in the next table.
            List<List<string>> rows = new List<List<string>>();
            // These are the column widths for the four-column formula tables: symbol, formula,
            // substituted values, result. They are replaced further down for the edge-distance
            // tables, and later tables keep using whatever was set last.
            List<int> pWidth = new List<int>() { 65, 310, 270, 105 };

            // This is the default slab thickness. Both branches below overwrite it, so it only
            // matters if neither branch assigns it.
            double thickness = precastElement.Thickness[SellaVia.Measurement.Linear.mm];
            // edge1 to edge3 need no initial value because both branches of the wall-case test
            // assign them. edge4 starts at -1, the value the presence flags below treat as "no
            // edge", although both branches overwrite it as well.
            double edge1, edge2, edge3;
            double edge4 = -1;
            // Wall cases below 4 take their edges from C12, C2, C11 and C4. Their thickness comes
            // from C3, or from C1 for case 3. Higher cases use C1 to C4 and the element thickness
            // directly.
            if (nWallCase < 4)
            {
                // In wall cases below 4, edge1 comes from C12 and edge3 from C11. In the
                // edge-distance table these two appear under the right-edge and left-edge
                // captions, and edge2 and edge4 appear as bottom and top.
                edge1 = precastElement.C12[SellaVia.Measurement.Linear.mm];
                edge2 = precastElement.C2[SellaVia.Measurement.Linear.mm];
                edge3 = precastElement.C11[SellaVia.Measurement.Linear.mm];
                edge4 = precastElement.C4[SellaVia.Measurement.Linear.mm];
                // For wall case 3 the thickness comes from C1; for cases 0 to 2 it comes from C3.
                // The value is used later in the ψh,sp substitution and as h in the lever arm d of
                // the supplementary shear reinforcement, where a negative value is printed as ∞.
                thickness = nWallCase != 3 ? precastElement.C3[SellaVia.Measurement.Linear.mm] : precastElement.C1[SellaVia.Measurement.Linear.mm];
            }
            else
            {
                // For wall case 4 and above, the four edges map directly to C1, C2, C3 and C4, in
                // the same right, bottom, left and top order used by the edge and blow-out tables.
                edge1 = precastElement.C1[SellaVia.Measurement.Linear.mm];
                edge2 = precastElement.C2[SellaVia.Measurement.Linear.mm];
                edge3 = precastElement.C3[SellaVia.Measurement.Linear.mm];
                edge4 = precastElement.C4[SellaVia.Measurement.Linear.mm];
                // This reassigns the same value as the default above. Any negative thickness here
                // stays negative and is handled later as an unbounded member.
                thickness = precastElement.Thickness[SellaVia.Measurement.Linear.mm];
            }
            // A negative edge distance means there is no edge on that side. Every later check
            // tests these flags instead of the raw value.
            bool hasEdge4 = edge4 >= 0;
            // An edge distance of exactly 0 counts as present, because only strictly negative
            // values clear a flag. The four flags are read again for the splitting cmin, the
            // edge-distance rows and the blow-out neighbour test.
            bool hasEdge2 = edge2 >= 0;
            bool hasEdge3 = edge3 >= 0;
            bool hasEdge1 = edge1 >= 0;

            #region Überschrift

            // The main title uses the size argument "16", and each chapter heading below uses
            // "14". Only the title text changes between the normal and fire variants.
            WriteFLine(GeneralResource.RSProofTitleEC2, "Black", true, "", "16");
            if (!isTycRes)
                WriteFLine(GeneralResource.RSProofTitle721, "Black", true, "", "14");
            else
                WriteFLine(GeneralResource.RSProofTitleD42, "Black", true, "", "14");
            #endregion

            // fck is read from the two characters after the first character of the concrete class
            // string; for example "C30/37" gives 30. If parsing fails, fckc stays 0, and a string
            // shorter than three characters makes Substring throw.
            double.TryParse(precastElement.Concrete.Substring(1, 2), out double fckc);
            // fck is capped at 50 for all resistance formulas in this report, so C55/67 is
            // reported with 50.
            if (fckc > 50)
                fckc = 50;
            // In the fire case a fixed 20 replaces the parsed strength.
            if (isTycRes)
                fckc = 20;

            #region Zugbeanspruchung
            // ef carries the prime marker prefixed to the ef, cr,N and cr,sp subscripts. It is
            // declared outside the tension branch because the pry-out section of the shear chapter
            // reuses it after resetting it.
            string ef = "";
            // When steel tension failure is not relevant, the whole tension chapter collapses to a
            // single "n/a" line, including cone, pull-out, splitting and edge checks.
            if (!results.VSTF.Relevant)
            {
                // The supplementary tension reinforcement section also sits inside the else
                // branch, so it is skipped here as well. The shear and combined-load chapters
                // still follow.
                WriteFLine("n/a");
            }
            else
            {
                #region Nachweis Stahlversagen bei Zugbeanspruchung
                // Each section opens with a heading line written before its table, so the heading
                // appears even when the section's table is later suppressed.
                if (!isTycRes)
                    WriteFLine(GeneralResource.RSProofTitle7213);
                else
                    WriteFLine(GeneralResource.RSProofTitleD421);
                // Every row built in this method holds exactly four strings: symbol, formula,
                // substituted values and result. This matches the column count 4, the four widths
                // and the four alignments passed to WriteTableBlock.
                List<string> steelValues = new List<string>();
                if (!isTycRes)
                    steelValues.Add(string.Format("N{0}", Subscript("Rd,s", "", false)));
                else
                    steelValues.Add(string.Format("N{0}", Subscript("Rd,s,fi", "", false)));
                // The formula cell is plain text with embedded subscript markup from Subscript.
                // The partial factor symbol is built by concatenating SymbolCodes.gamma with its
                // subscript.
                if (!isTycRes)
                    steelValues.Add(string.Format("= N{0} / {1}", Subscript("Rk,s", "", false), SymbolCodes.gamma + Subscript("Ms", "", false)));
                else
                    steelValues.Add(string.Format("= N{0} / {1}", Subscript("Rk,s,fi", "", false), SymbolCodes.gamma + Subscript("Ms,fi", "", false)));
                // The substituted values are the characteristic resistance and the partial factor.
                // The result column divides them again rather than reading a stored design value;
                // for example 20.00 / 1.50 gives 13.33 kN.
                steelValues.Add(string.Format(
                    "= {0} / {1}",
                    results.VSTF.NRks.ToString("0.00", CultureInfo.InvariantCulture),
                    results.VSTF.GammaMs.ToString("0.00", CultureInfo.InvariantCulture)));
                steelValues.Add(string.Format(
                    "= {0} kN",
                    (results.VSTF.NRks / results.VSTF.GammaMs).ToString("0.00", CultureInfo.InvariantCulture)));
                rows.Add(steelValues);
                // The symbol and result columns are centred and both formula columns left-aligned.
                // The two null arguments and the final false mean no caption row and no bold
                // weights, unlike the blow-out tables further down.
                WriteTableBlock(
                    4, "", null, rows,
                    "", "", "", "", false,
                    pWidth, null,
                    "Center", "Left", "Left", "Center",
                    null, null,
                    false);
                // Clearing here keeps the steel row out of the concrete cone table that follows.
                rows.Clear();
                #endregion
                #region Nachweis Betonausbruch bei Zugbeanspruchung
                // The prime marker is reset for each check, because each check compares the anchor
                // depth against its own reduced depth.
                ef = "";
                // Only the heading differs between the normal and fire cone variants. The rows
                // that follow are chosen by the same flag.
                if (!isTycRes)
                    WriteFLine(GeneralResource.RSProofTitle7214);
                else
                    WriteFLine(GeneralResource.RSProofTitleD422);

                // The fire formula string places the ψM,N argument before the fire partial factor,
                // by writing {6} ahead of {5} in the template.
                if (isTycRes)
                {
                    List<string> noEValues = new List<string>();
                    noEValues.Add(string.Format("N{0}", Subscript("Rd,c,fi", "", false)));
                    // The N° symbol is written literally before the subscript, so the reference
                    // resistance reads N°Rk,c,fi in the report.
                    noEValues.Add(string.Format(
                            "= N°{0} * A{1} / A°{1} * {2} * {3} * {4} * {6} / {5}",
                            Subscript("Rk,c,fi", "", false),
                            Subscript("c,N", "", false),
                            SymbolCodes.psi + Subscript("s,N", "", false),
                            SymbolCodes.psi + Subscript("re,N", "", false),
                            SymbolCodes.psi + Subscript("ec,N", "", false),
                            SymbolCodes.gamma + Subscript("Mc", "", false) + Subscript(",fi", "", false),
                            SymbolCodes.psi + Subscript("M,N", "", false)
                            ));
                    // The design row leaves the substitution column empty and prints only the
                    // quotient in the result column.
                    noEValues.Add("");
                    noEValues.Add(string.Format(
                        "= {0} kN",
                        (results.VCCF.NRkc / results.VCCF.GammaMc).ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(noEValues);
                }
                else
                {
                    // The normal design row lists every factor of the cone formula, including
                    // ψM,N, which is printed as 1.00 further down.
                    List<string> values = new List<string>();
                    values.Add(string.Format("N{0}", Subscript("Rd,c", "", false)));
                    // Placeholders {5} and {6} appear in order here, so ψM,N comes before the
                    // division by γMc.
                    values.Add(string.Format(
                        "= N°{0} * A{1} / A°{1} * {2} * {3} * {4} * {5} / {6}",
                        Subscript("Rk,c", "", false),
                        Subscript("c,N", "", false),
                        SymbolCodes.psi + Subscript("s,N", "", false),
                        SymbolCodes.psi + Subscript("re,N", "", false),
                        SymbolCodes.psi + Subscript("ec,N", "", false),
                        SymbolCodes.psi + Subscript("M,N", "", false),
                        SymbolCodes.gamma + Subscript("Mc", "", false)
                        ));
                    // As with the fire variant, no substituted values are shown for the design
                    // cone row; only the result is given.
                    values.Add("");
                    // The design cone resistance is characteristic divided by partial factor. The
                    // printed value is NRk,c / γMc of the cone results.
                    values.Add(string.Format(
                        "= {0} kN",
                        (results.VCCF.NRkc / results.VCCF.GammaMc).ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(values);
                }

                // A prime (h'ef, s'cr,N, c'cr,N) is shown only when the cone check worked with a
                // reduced embedment depth smaller than the anchor's nominal hef.
                if (GARSARIXAnchor.Hef > results.VCCF.Hef)
                    ef = "'";

                // In the fire branch, two reference rows are written: the reduced N°Rk,c,fi and
                // the unreduced N°Rk,c that it is derived from.
                if (isTycRes)
                {
                    // sep is an empty string, so the fire formula reads min [h'ef / 200 * N°Rk,c;
                    // N°Rk,c] with the prime only when ef is set.
                    string sep = "";

                    List<string> noEValues = new List<string>();
                    noEValues.Add(string.Format("N°{0}", Subscript("Rk,c,fi", "", false)));
                    noEValues.Add(string.Format(
                        "= min [{0}{1} / 200 * {2}; {2}]",
                        sep,
                        "h" + ef + Subscript("ef", "", false),
                        string.Format("N°{0}", Subscript("Rk,c", "", false))
                        ));
                    noEValues.Add("");
                    noEValues.Add(string.Format(
                        "= {0} kN",
                        (results.VCCF.NRkc0).ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(noEValues);

                    // The second fire row repeats the k1 · fck^0.5 · hef^1.5 form but computes its
                    // result locally from K_cr, fckc and VCCF.Hef rather than reading the stored
                    // value.
                    List<string> noEValues2 = new List<string>();
                    noEValues2.Add(string.Format("N°{0}", Subscript("Rk,c", "", false)));
                    noEValues2.Add(string.Format(
                        "= k{0} * f{1}{2} * h{3}{4}",
                        Subscript("1", "", false),
                        Subscript("ck", "", false),
                        Superscript("0.5", "", false),
                        Subscript("ef", "", false),
                        Superscript("1.5", "", false)
                        ));
                    // K_cr and hef are printed with one decimal, so a factor like 7.70 appears as
                    // 7.7. The result column uses unrounded values.
                    noEValues2.Add(string.Format(
                        "= {0} * {1}{2} * {3}{4}",
                        results.VCCF.K_cr.ToString("0.0", CultureInfo.InvariantCulture),
                        fckc.ToString("0.0", CultureInfo.InvariantCulture),
                        Superscript("0.5", "", false),
                        results.VCCF.Hef.ToString("0.0", CultureInfo.InvariantCulture),
                        Superscript("1.5", "", false)
                        ));
                    // This is k1 · √fck · hef^1.5 in newtons, divided by 1000 for kN. For example,
                    // 7.7 · √30 · 100^1.5 / 1000 ≈ 42.17 kN.
                    noEValues2.Add(string.Format(
                        "= {0} kN",
                        (results.VCCF.K_cr * Math.Sqrt(fckc) * Math.Pow(results.VCCF.Hef, 1.5) / 1000).ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(noEValues2);
                }
                else
                {
                    // The normal reference-cone row shows the formula with the cone check's own k
                    // factor and embedment depth.
                    List<string> noEValues = new List<string>();
                    noEValues.Add(string.Format("N°{0}", Subscript("Rk,c", "", false)));
                    noEValues.Add(string.Format(
                        "= k{0} * f{1}{2} * h{3}{4}",
                        Subscript("1", "", false),
                        Subscript("ck", "", false),
                        Superscript("0.5", "", false),
                        Subscript("ef", "", false),
                        Superscript("1.5", "", false)
                        ));
                    // fckc here is the parsed and capped strength. For example, C55/67 appears as
                    // 50.0, while hef is the cone check's possibly reduced depth.
                    noEValues.Add(string.Format(
                        "= {0} * {1}{2} * {3}{4}",
                        results.VCCF.K_cr.ToString("0.0", CultureInfo.InvariantCulture),
                        fckc.ToString("0.0", CultureInfo.InvariantCulture),
                        Superscript("0.5", "", false),
                        results.VCCF.Hef.ToString("0.0", CultureInfo.InvariantCulture),
                        Superscript("1.5", "", false)
                        ));
                    // The normal case prints the stored N°Rk,c rather than recomputing it, so it
                    // matches the value the cone resistance was based on.
                    noEValues.Add(string.Format(
                        "= {0} kN",
                        (results.VCCF.NRkc0).ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(noEValues);
                }

                // These three rows list the depth and the critical spacing and edge distance the
                // cone check used. They carry only a symbol and a result, and the middle columns
                // stay blank.
                List<string> hefNRc = new List<string>();
                hefNRc.Add(string.Format("h{0}", ef + Subscript("ef", "", false))); // h'ef
                hefNRc.Add("");
                hefNRc.Add("");
                hefNRc.Add(string.Format("= {0} mm", results.VCCF.Hef.ToString("0.0", CultureInfo.InvariantCulture)));
                rows.Add(hefNRc);

                // s_cr,N is read from the cone results and printed with one decimal, for example
                // 300.0 mm when hef is 100 mm.
                List<string> scrNValues = new List<string>();
                scrNValues.Add(string.Format("s{0}", ef + Subscript("cr,N", "", false))); // s'cr,N
                scrNValues.Add("");
                scrNValues.Add("");
                scrNValues.Add(string.Format("= {0} mm", results.VCCF.S_crN.ToString("0.0", CultureInfo.InvariantCulture)));
                rows.Add(scrNValues);

                // c_cr,N is shown in the same way. It is also the comparison value that decides
                // which ψs,N row is printed below.
                List<string> ccrNValues = new List<string>();
                ccrNValues.Add(string.Format("c{0}", ef + Subscript("cr,N", "", false))); // c'cr,N
                ccrNValues.Add("");
                ccrNValues.Add("");
                ccrNValues.Add(string.Format("= {0} mm", results.VCCF.C_crN.ToString("0.0", CultureInfo.InvariantCulture)));
                rows.Add(ccrNValues);

                // The area ratio row prints both projected areas with two decimals and computes
                // their quotient here. For example, 90000.00 / 90000.00 gives 1.00.
                List<string> isNValues = new List<string>();
                isNValues.Add(string.Format("A{0} / A°{0}", Subscript("c,N", "", false)));
                isNValues.Add("");
                isNValues.Add(string.Format("= {0} / {1}",
                    results.VCCF.A_cN.ToString("0.00", CultureInfo.InvariantCulture),
                    results.VCCF.A_cN0.ToString("0.00", CultureInfo.InvariantCulture)));
                // The quotient is taken from the unrounded areas, so it can differ in the last
                // digit from dividing the two printed values.
                isNValues.Add(string.Format("= {0}", (results.VCCF.A_cN / results.VCCF.A_cN0).ToString("0.00", CultureInfo.InvariantCulture)));
                rows.Add(isNValues);

                // When the smallest edge distance reaches c_cr,N, the edge factor is shown as 1.0
                // without substitution. Otherwise the minimum edge and c_cr,N are substituted into
                // 0.7 + 0.3 · c / c_cr,N, for example 0.7 + 0.3 · 90 / 150 = 0.88.
                if (results.VCCF.Cmin >= results.VCCF.C_crN)
                {
                    // Equality also takes this branch, although the text shows ">". The &gt;
                    // entity becomes the > sign when the cell text is read as markup.
                    List<string> psiCValues = new List<string>();
                    psiCValues.Add(string.Format("{0}", SymbolCodes.psi + Subscript("s,N", "", false))); // s,N
                    psiCValues.Add(string.Format("= min [1.0; 0.7 + 0.3 * c / c{0}]", Subscript("cr,N", "", false)));
                    // In this branch no edge value is substituted. Only the c_cr,N value is shown
                    // inside the parentheses.
                    psiCValues.Add(string.Format("= 1.0 (c &gt; c{0}={1})", Subscript("cr,N", "", false), results.VCCF.C_crN.ToString("0.00", CultureInfo.InvariantCulture)));
                    psiCValues.Add(string.Format("= {0}", results.VCCF.Psi_sn.ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(psiCValues);
                }
                else
                {
                    // Here the smallest edge distance from the cone results is substituted. The
                    // result column still shows the stored Psi_sn, not a value computed from the
                    // printed numbers.
                    List<string> psiCValues = new List<string>();
                    psiCValues.Add(string.Format("{0}", SymbolCodes.psi + Subscript("s,N", "", false))); // s,N
                    psiCValues.Add(string.Format("= min [1.0; 0.7 + 0.3 * c / c{0}]", Subscript("cr,N", "", false)));
                    // Both values use two decimals. For example, Cmin = 90 and C_crN = 150 print
                    // as "0.7 + 0.3 * 90.00 / 150.00".
                    psiCValues.Add(string.Format("= min [1.0; 0.7 + 0.3 * {0} / {1}]",
                        results.VCCF.Cmin.ToString("0.00", CultureInfo.InvariantCulture),
                        results.VCCF.C_crN.ToString("0.00", CultureInfo.InvariantCulture)));
                    psiCValues.Add(string.Format("= {0}", results.VCCF.Psi_sn.ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(psiCValues);
                }

                // Reinforcement code 0 is printed as wide reinforcement with ψre,N = 1.0. Any
                // other code goes through the dense-reinforcement formula.
                if (precastElement.Reinforcement == 0)
                {
                    // The wide-reinforcement row has no substitution. The result column shows the
                    // stored cone factor Psi_ren, which is expected to read 1.00 next to the "=
                    // 1.0" text.
                    List<string> values = new List<string>();
                    values.Add(string.Format("{0}", SymbolCodes.psi + Subscript("re,N", "", false)));
                    // The label text comes from MenuResource, so its wording follows the resource
                    // for the current UI language.
                    values.Add(string.Format("= 1.0 ({0})", Resources.MenuResource.WideReinforcement));
                    values.Add("");
                    values.Add(string.Format("= {0}", results.VCCF.Psi_ren.ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(values);
                }
                else
                {
                    // The 100 mm threshold is tested on the splitting-check embedment depth; the
                    // substituted line shows the anchor's hef. For hef = 60 the formula gives 0.5
                    // + 60 / 200 = 0.80.
                    if (results.VSPF.Hef >= 100)
                    {
                        // This row states that ψre,N is 1.0 because hef exceeds 100. An hef of
                        // exactly 100 also lands here.
                        List<string> values = new List<string>();
                        values.Add(string.Format("{0}", SymbolCodes.psi + Subscript("re,N", "", false)));
                        values.Add(string.Format("= 1.0 (h{0} &gt; 100.0)", Subscript("ef", "", false)));
                        values.Add("");
                        values.Add(string.Format("= {0}", results.VCCF.Psi_ren.ToString("0.00", CultureInfo.InvariantCulture)));
                        rows.Add(values);
                    }
                    else
                    {
                        // For dense reinforcement with hef below 100, the formula 0.5 + hef / 200
                        // is written out with the dense-reinforcement label appended.
                        List<string> values = new List<string>();
                        values.Add(string.Format("{0}", SymbolCodes.psi + Subscript("re,N", "", false)));
                        values.Add(string.Format("= min [1.0; 0.5 + h{0} / 200.0]({1})", Subscript("ef", "", false), Resources.MenuResource.DenseReinforcement));
                        // The substituted hef is the anchor's nominal value. For example, Hef = 80
                        // prints "0.5 + 80.0 / 200.0", which is 0.90.
                        values.Add(string.Format("= min [1.0; 0.5 + {0} / 200.0]", GARSARIXAnchor.Hef.ToString("0.0", CultureInfo.InvariantCulture)));
                        values.Add(string.Format("= {0}", results.VCCF.Psi_ren.ToString("0.00", CultureInfo.InvariantCulture)));
                        rows.Add(values);
                    }
                }

                // The eccentricity row substitutes EcN with one decimal and S_crN with two. For
                // example, 0 eccentricity gives 1.0 / (1.0 + 0), so the factor is 1.00.
                List<string> eNValues = new List<string>();
                eNValues.Add(string.Format("{0}", SymbolCodes.psi + Subscript("ec,N", "", false))); // ec,N
                // The formula text uses the subscript N for the eccentricity and cr,N for the
                // spacing, matching the cone-check values substituted next.
                eNValues.Add(string.Format("= min [1.0; 1.0 / (1.0 + 2.0 * e{0} / s{1})]", Subscript("N", "", false), Subscript("cr,N", "", false)));
                eNValues.Add(string.Format("= min [1.0; 1.0 / (1.0 + 2.0 * {0} / {1})]",
                    results.VCCF.EcN.ToString("0.0", CultureInfo.InvariantCulture),
                    results.VCCF.S_crN.ToString("0.00", CultureInfo.InvariantCulture)
                    ));
                eNValues.Add(string.Format("= {0}", results.VCCF.Psi_ecn.ToString("0.00", CultureInfo.InvariantCulture)));
                rows.Add(eNValues);

                // ψM,N is always printed as 1.00. No result value is read for it.
                List<string> meValues = new List<string>(); //= 1
                meValues.Add(string.Format("{0}", SymbolCodes.psi + Subscript("M,N", "", false))); // M,N
                meValues.Add("");
                meValues.Add("");
                meValues.Add(string.Format("= {0}", "1.00")); // 1.00
                rows.Add(meValues);

                // With supplementary tension reinforcement the cone table is suppressed and a note
                // states that the reinforcement carries the load instead. The fire case always
                // prints the table.
                if (!precastElement.IsSupplementaryReinforced || isTycRes)
                    WriteTableBlock(
                        4, "", null, rows,
                        "", "", "", "", false,
                        pWidth, null,
                        "Center", "Left", "Left", "Center",
                        null, null,
                        false);
                else
                    WriteFLine(string.Format("n/a ({0})", GeneralResource.RSRelyOnSupRe));
                // The buffer is cleared even when the table was not written, so the suppressed
                // cone rows cannot leak into the pull-out table.
                rows.Clear();

                #endregion
                #region Nachweis Herausziehen bei Zugbeanspruchung
                // Pull-out has no suppression condition. Its table is written whenever the tension
                // chapter is shown.
                if (!isTycRes)
                    WriteFLine(GeneralResource.RSProofTitle7215);
                else
                    WriteFLine(GeneralResource.RSProofTitleD423);
                // The design row lists N_Rd,p as characteristic pull-out resistance over a partial
                // factor, and the fire variant adds the ",fi" suffixes.
                List<string> values2 = new List<string>();
                if (!isTycRes)
                    values2.Add(string.Format("N{0}", Subscript("Rd,p", "", false)));
                else
                    values2.Add(string.Format("N{0}", Subscript("Rd,p,fi", "", false)));
                if (!isTycRes)
                    values2.Add(string.Format("= N{0} / {1}", Subscript("Rk,p", "", false), SymbolCodes.gamma + Subscript("Mc", "", false)));
                else
                    values2.Add(string.Format("= N{0} / {1}", Subscript("Rk,p,fi", "", false), SymbolCodes.gamma + Subscript("Mc,fi", "", false)));
                // Both substituted values come from the pull-out results. For example, 22.50 /
                // 1.50 prints as the substitution and gives 15.00 kN in the next cell.
                values2.Add(string.Format(
                    "= {0} / {1}",
                    results.VPOF.NRkp.ToString("0.00", CultureInfo.InvariantCulture),
                    results.VPOF.GammaMp.ToString("0.00", CultureInfo.InvariantCulture)));
                values2.Add(string.Format(
                    "= {0} kN",
                    (results.VPOF.NRkp / results.VPOF.GammaMp).ToString("0.00", CultureInfo.InvariantCulture)));
                rows.Add(values2);
                // k2 is 7.5 for cracked concrete (and the fire case) and 10.5 for uncracked
                // concrete. The same k is reused in the splitting section below.
                double k = precastElement.IsCracked || isTycRes ? 7.5 : 10.5; // Faktor für Betonausbruch

                // This row recomputes N_Rk,p from the local k, the anchor's head area AH and the
                // capped fck instead of reading VPOF.NRkp.
                List<string> valuesPShear = new List<string>();
                valuesPShear.Add(string.Format("N{0}", Subscript("Rk,p", "", false)));
                valuesPShear.Add(string.Format("= k{0} * A{1} * f{2}", Subscript("2", "", false), Subscript("h", "", false), Subscript("ck", "", false)));
                valuesPShear.Add(string.Format("= {0} * {1} * {2}", k.ToString("0.0", CultureInfo.InvariantCulture), GARSARIXAnchor.AH.ToString("0.00", CultureInfo.InvariantCulture),
                    fckc.ToString("0.0", CultureInfo.InvariantCulture)));
                // Pull-out is k2 · Ah · fck in newtons, divided by 1000. For example, 7.5 · 100.00
                // · 30 / 1000 = 22.50 kN.
                valuesPShear.Add(string.Format("= {0} kN", (k * GARSARIXAnchor.AH * fckc / 1000).ToString("0.00", CultureInfo.InvariantCulture)));
                rows.Add(valuesPShear);

                // In the fire variant, a third row shows the fire-reduced pull-out value. Without
                // it the pull-out table has two rows.
                if (isTycRes)
                {
                    // This 0.25 fire reduction factor is only shown as text. The result column
                    // prints the stored NRk,p.
                    double gammac = 0.25;
                    List<string> noEValues = new List<string>();
                    noEValues.Add(string.Format("N{0}", Subscript("Rk,p,fi", "", false)));
                    noEValues.Add(string.Format("= {1} * N{0} ", Subscript("Rk,p", "", false), gammac.ToString("0.00", CultureInfo.InvariantCulture)));
                    noEValues.Add("");
                    noEValues.Add(string.Format(
                        "= {0} kN",
                        (results.VPOF.NRkp).ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(noEValues);
                }

                // The pull-out table is written unconditionally, and the buffer is cleared right
                // after so the splitting rows start empty.
                WriteTableBlock(
                        4, "", null, rows,
                        "", "", "", "", false,
                        pWidth, null,
                        "Center", "Left", "Left", "Center",
                        null, null,
                        false);
                rows.Clear();
                #endregion
                #region Nachweis Spalten bei Zugbeanspruchung
                // Splitting is not checked in the fire case, and both fire headings print "n/a".
                if (isTycRes)
                {
                    // The fire case writes two headings, each followed by "n/a", and skips the
                    // whole splitting and edge block.
                    WriteFLine(GeneralResource.RSProofTitleD424);
                    WriteFLine("n/a");
                    WriteFLine(GeneralResource.RSProofTitleD425);
                    WriteFLine("n/a");
                }
                else
                {
                    // In the normal case, the splitting heading and three fixed text lines about
                    // installation and loading come first, before any table or statement.
                    WriteFLine(GeneralResource.RSProofTitle7217);
                    WriteFLine(GeneralResource.RSSplittingInstallation);
                    WriteFLine(GeneralResource.RSSplittingInstallationHint);
                    WriteFLine(GeneralResource.RSSplittingLoading);

                    // With splitting reinforcement, the required bar area is 0.5 · ΣNEd / (500 /
                    // 1.15), using fixed fyk = 500 and γMs,re = 1.15. For example, NEd = 20 kN
                    // gives 0.5 · 20000 / 434.78 ≈ 23 mm².
                    if (precastElement.IsSplittingReinforced)
                    {
                        // The extra cracked-concrete statement is written only when the element is
                        // also splitting-reinforced, and it comes before the required bar area.
                        if (precastElement.IsCracked)
                            WriteFLine(GeneralResource.RSProofTitle72172b2);
                        // This line introduces the As table that follows. The table has a single
                        // row and is cleared right after it is written.
                        WriteFLine(GeneralResource.RSRequiredAsSplitting);
                        List<string> values4 = new List<string>();
                        values4.Add(string.Format("A{0}", Subscript("s", "", false)));
                        values4.Add(string.Format(
                            "= 0.5 * ΣN{0} / (f{1} / {2})",
                            Subscript("Ed", "", false),
                            Subscript("yk", "", false),
                            SymbolCodes.gamma + Subscript("Ms,re", "", false)));
                        // The "#" format prints whole numbers without grouping and without a
                        // culture argument. The load is converted from kN to N by the factor 1000.
                        values4.Add(string.Format(
                            "= 0.5 * {0} / (500 / {1})",
                            (results.RSNedMax * 1000).ToString("#"),
                            1.15.ToString("F2", CultureInfo.InvariantCulture)));
                        values4.Add(string.Format(
                            "= {0} mm²",
                            (0.5 * results.RSNedMax * 1000 / (500.0 / 1.15)).ToString("#")));
                        rows.Add(values4);

                        // This table holds only the As row and uses the normal formula widths.
                        WriteTableBlock(
                            4, "", null, rows,
                            "", "", "", "", false,
                            pWidth, null,
                            "Center", "Left", "Left", "Center",
                            null, null,
                            false);
                        rows.Clear();
                    }
                    // The no-splitting or edge-distance text appears unless the element is both
                    // cracked and splitting-reinforced. In that combined case only the
                    // reinforcement statement above applies.
                    if (!precastElement.IsCracked || !precastElement.IsSplittingReinforced)
                    {
                        // When the splitting check is not relevant, the report states the
                        // no-splitting condition and prints the minimum edge distance, instead of
                        // the resistance table below.
                        if (!results.VSPF.Relevant)
                        {
                            WriteFLine(GeneralResource.RSProofTitle72172b1);
                            // With ψh fixed at 1.0, the printed minimum edge distance equals
                            // c_cr,sp.
                            double psi_h = 1;
                            // For example, C_crsp = 150 prints "c >= 1.0c_cr,sp = 150.0 mm". The
                            // &gt; entity becomes ">" in the rendered text.
                            WriteFLine(string.Format("c &gt;= {0}c{1} = {2} mm",
                                psi_h.ToString("0.0", CultureInfo.InvariantCulture),
                                Subscript("cr,sp", "", false),
                                (results.VSPF.C_crsp * psi_h).ToString("0.0", CultureInfo.InvariantCulture)
                                ));
                        }
                        else
                            WriteFLine(GeneralResource.RSProofTitle72172);
                    }
                    // The full splitting resistance table is printed only when the splitting check
                    // is relevant, independent of the splitting-reinforcement branch above.
                    if (results.VSPF.Relevant)
                    {
                        // The splitting design row shows only the quotient of the stored
                        // characteristic resistance and its partial factor. For example, 18.00 /
                        // 1.50 gives 12.00 kN.
                        List<string> values3 = new List<string>();
                        values3.Add(string.Format("N{0}", Subscript("Rd,sp", "", false)));
                        // The template has no space before "/" ahead of the partial factor. The
                        // factor list runs ψs,N, ψec,N, ψre,N and ψh,sp.
                        values3.Add(string.Format(
                            "= N°{0} * A{1} / A°{1} * {2} * {3} * {4} * {5}/ {6}",
                            Subscript("Rk,sp", "", false),
                            Subscript("c,N", "", false),
                            SymbolCodes.psi + Subscript("s,N", "", false),
                            SymbolCodes.psi + Subscript("ec,N", "", false),
                            SymbolCodes.psi + Subscript("re,N", "", false),
                            SymbolCodes.psi + Subscript("h,sp", "", false),
                            SymbolCodes.gamma + Subscript("Msp", "", false)
                            ));
                        values3.Add("");
                        values3.Add(string.Format(
                            "= {0} kN",
                            (results.VSPF.NRksp / results.VSPF.GammaMsp).ToString("0.00", CultureInfo.InvariantCulture)));
                        rows.Add(values3);

                        // The pull-out row is repeated inside the splitting table, using the same
                        // k, AH and fckc as the pull-out section. It feeds the minimum in the
                        // N°Rk,sp row below.
                        List<string> values5 = new List<string>();
                        values5.Add(string.Format("N{0}", Subscript("Rk,p", "", false)));
                        values5.Add(string.Format("= k{0} * A{1} * f{2}", Subscript("2", "", false), Subscript("h", "", false), Subscript("ck", "", false)));
                        values5.Add(string.Format("= {0} * {1} * {2}", k.ToString("0.0", CultureInfo.InvariantCulture), GARSARIXAnchor.AH.ToString("0.00", CultureInfo.InvariantCulture),
                            fckc.ToString("0.0", CultureInfo.InvariantCulture)));
                        values5.Add(string.Format("= {0} kN", (k * GARSARIXAnchor.AH * fckc / 1000).ToString("0.00", CultureInfo.InvariantCulture)));
                        rows.Add(values5);

                        // The splitting reference cone resistance uses the cone check's k factor
                        // with the splitting check's embedment depth, in kN.
                        double Nrch = results.VCCF.K_cr * Math.Sqrt(fckc) * Math.Pow(results.VSPF.Hef, 1.5) / 1000;

                        // This row prints K_cr with two decimals, where the cone section used one.
                        // The result is the locally computed Nrch, not a stored value.
                        List<string> rcNValues = new List<string>();
                        rcNValues.Add(string.Format("N°{0}", Subscript("Rk,sp", "", false)));
                        rcNValues.Add(string.Format(
                            "= k{0} * f{1}{2} * h{3}{4}",
                            Subscript("1", "", false),
                            Subscript("ck", "", false),
                            Superscript("0.5", "", false),
                            Subscript("ef", "", false),
                            Superscript("1.5", "", false)
                            ));
                        // The substituted depth is the splitting check's hef. For example, K_cr
                        // 7.70, fck 30.0 and hef 100.0 give Nrch ≈ 42.17 kN.
                        rcNValues.Add(string.Format(
                            "= {0} * {1}{2} * {3}{4}",
                            results.VCCF.K_cr.ToString("0.00", CultureInfo.InvariantCulture),
                            fckc.ToString("0.0", CultureInfo.InvariantCulture),
                            Superscript("0.5", "", false),
                            results.VSPF.Hef.ToString("0.0", CultureInfo.InvariantCulture),
                            Superscript("1.5", "", false)
                            ));
                        rcNValues.Add(string.Format("= {0} kN", Nrch.ToString("0.00", CultureInfo.InvariantCulture)));
                        rows.Add(rcNValues);

                        // The N°Rk,sp row takes the smaller of the pull-out and reference-cone
                        // values. The pull-out value is first multiplied by VPOF.Psi_c.
                        List<string> rcValues1 = new List<string>();
                        rcValues1.Add(string.Format("N°{0}", Subscript("Rk,sp", "", false)));
                        rcValues1.Add(string.Format("= min [N{0}; N°{1}]", Subscript("Rk,p", "", false), Subscript("Rk,c", "", false)));
                        rcValues1.Add("");
                        // For example, NRkp = 22.50, Psi_c = 1.00 and Nrch = 42.17 give min(22.50,
                        // 42.17) = 22.50 kN.
                        rcValues1.Add(string.Format("= {0} kN",
                            Math.Min(results.VPOF.NRkp * results.VPOF.Psi_c, Nrch).ToString("0.00", CultureInfo.InvariantCulture)));
                        rows.Add(rcValues1);

                        // The prime marker is re-evaluated against the splitting check's own
                        // reduced depth.
                        ef = "";
                        if (GARSARIXAnchor.Hef > results.VSPF.Hef)
                            ef = "'";

                        // The depth, spacing and edge-distance rows below use the splitting
                        // results and the ef marker just re-evaluated for VSPF.Hef.
                        List<string> rcValues2 = new List<string>();
                        rcValues2.Add(string.Format("h{0}", ef + Subscript("ef", "", false)));
                        rcValues2.Add("");
                        rcValues2.Add("");
                        rcValues2.Add(string.Format("= {0} mm", results.VSPF.Hef.ToString("0.0", CultureInfo.InvariantCulture)));
                        rows.Add(rcValues2);

                        // s_cr,sp is read from the splitting results with one decimal, for example
                        // 300.0 mm.
                        List<string> srValues = new List<string>();
                        srValues.Add(string.Format("s{0}", ef + Subscript("cr,sp", "", false)));
                        srValues.Add("");
                        srValues.Add("");
                        srValues.Add(string.Format("= {0} mm", results.VSPF.S_crsp.ToString("0.0", CultureInfo.InvariantCulture)));
                        rows.Add(srValues);

                        // c_cr,sp here matches the cap used in the cmin calculation below and the
                        // distance printed in the not-relevant branch above.
                        List<string> crValues = new List<string>();
                        crValues.Add(string.Format("c{0}", ef + Subscript("cr,sp", "", false)));
                        crValues.Add("");
                        crValues.Add("");
                        crValues.Add(string.Format("= {0} mm", results.VSPF.C_crsp.ToString("0.0", CultureInfo.InvariantCulture)));
                        rows.Add(crValues);

                        // The splitting check keeps its own projected areas, separate from the
                        // cone check's, and the ratio is computed here from them.
                        List<string> anValues = new List<string>();
                        anValues.Add(string.Format("A{0} / A°{0}", Subscript("c,N", "", false)));
                        anValues.Add("");
                        anValues.Add(string.Format("= {0} / {1}",
                            results.VSPF.A_cN.ToString("0.00", CultureInfo.InvariantCulture),
                            results.VSPF.A_cN0.ToString("0.00", CultureInfo.InvariantCulture)));
                        anValues.Add(string.Format("= {0}", (results.VSPF.A_cN / results.VSPF.A_cN0).ToString("0.00", CultureInfo.InvariantCulture)));
                        rows.Add(anValues);

                        // The smallest existing edge distance is capped at c_cr,sp. Sides without
                        // an edge (negative distance) are skipped, so with no edges at all the
                        // value stays c_cr,sp and the factor is 1.0.
                        double c_rcre = results.VSPF.C_crsp;
                        double cmin = hasEdge1 ? Math.Min(edge1, c_rcre) : c_rcre;
                        // For example, edges 80, -1, 200, 300 and c_cr,sp = 150 give min(80, 150)
                        // = 80. Edge 2 is skipped, and 200 and 300 do not lower it, so cmin = 80.
                        cmin = hasEdge2 ? Math.Min(edge2, cmin) : cmin;
                        cmin = hasEdge3 ? Math.Min(edge3, cmin) : cmin;
                        cmin = hasEdge4 ? Math.Min(edge4, cmin) : cmin;

                        // The substitution column uses the locally derived cmin, while the result
                        // column prints the stored VSPF.Psi_sn.
                        List<string> psiCValues = new List<string>();
                        psiCValues.Add(string.Format("{0}", SymbolCodes.psi + Subscript("s,N", "", false))); // s,N
                        psiCValues.Add(string.Format("= min [1.0; 0.7 + 0.3 * c / c{0}]", Subscript("cr,sp", "", false)));
                        // For example, cmin = 80 and C_crsp = 150 print "0.7 + 0.3 * 80.00 /
                        // 150.00", which evaluates to 0.86.
                        psiCValues.Add(string.Format("= min [1.0; 0.7 + 0.3 * {0} / {1}]", cmin.ToString("0.00", CultureInfo.InvariantCulture), results.VSPF.C_crsp.ToString("0.00", CultureInfo.InvariantCulture)));
                        psiCValues.Add(string.Format("= {0}", results.VSPF.Psi_sn.ToString("0.00", CultureInfo.InvariantCulture)));
                        rows.Add(psiCValues);

                        // Eccentricity is fixed at 0 for the displayed substitution, so this line
                        // always reads 1.0 / (1.0 + 0). The result column still shows the stored
                        // factor.
                        double eN = 0;
                        // The eccentricity formula uses the splitting spacing s_cr,sp as the
                        // reference.
                        List<string> spEcNValues = new List<string>();
                        spEcNValues.Add(string.Format("{0}", SymbolCodes.psi + Subscript("ec,N", "", false))); // ec,N
                        spEcNValues.Add(string.Format("= min [1.0; 1.0 / (1.0 + 2.0 * e{0} / s{1})]", Subscript("N", "", false), Subscript("cr,sp", "", false)));
                        spEcNValues.Add(string.Format("= min [1.0; 1.0 / (1.0 + 2.0 * {0} / {1})]",
                            eN.ToString("0.0", CultureInfo.InvariantCulture),
                            results.VSPF.S_crsp.ToString("0.00", CultureInfo.InvariantCulture)
                            ));
                        // The stored splitting factor is printed regardless of the zero
                        // eccentricity shown in the substitution.
                        spEcNValues.Add(string.Format("= {0}", results.VSPF.Psi_ecn.ToString("0.00", CultureInfo.InvariantCulture)));
                        rows.Add(spEcNValues);

                        // The ψre,N rows repeat the cone-section logic but print the splitting
                        // check's stored Psi_ren.
                        if (precastElement.Reinforcement == 0)
                        {
                            List<string> values = new List<string>();
                            values.Add(string.Format("{0}", SymbolCodes.psi + Subscript("re,N", "", false)));
                            values.Add(string.Format("= 1.0 ({0})", Resources.MenuResource.WideReinforcement));
                            values.Add("");
                            values.Add(string.Format("= {0}", results.VSPF.Psi_ren.ToString("0.00", CultureInfo.InvariantCulture)));
                            rows.Add(values);
                        }
                        else
                        {
                            // As in the cone table, the 100 mm test uses VSPF.Hef, while the dense
                            // formula below substitutes the anchor's nominal hef.
                            if (results.VSPF.Hef >= 100)
                            {
                                List<string> values = new List<string>();
                                values.Add(string.Format("{0}", SymbolCodes.psi + Subscript("re,N", "", false)));
                                values.Add(string.Format("= 1.0 (h{0} &gt; 100.0)", Subscript("ef", "", false)));
                                values.Add("");
                                values.Add(string.Format("= {0}", results.VSPF.Psi_ren.ToString("0.00", CultureInfo.InvariantCulture)));
                                rows.Add(values);
                            }
                            else
                            {
                                List<string> values = new List<string>();
                                values.Add(string.Format("{0}", SymbolCodes.psi + Subscript("re,N", "", false)));
                                values.Add(string.Format("= min [1.0; 0.5 + h{0} / 200.0]({1})", Subscript("ef", "", false), Resources.MenuResource.DenseReinforcement));
                                values.Add(string.Format("= min [1.0; 0.5 + {0} / 200.0]", GARSARIXAnchor.Hef.ToString("0.0", CultureInfo.InvariantCulture)));
                                values.Add(string.Format("= {0}", results.VSPF.Psi_ren.ToString("0.00", CultureInfo.InvariantCulture)));
                                rows.Add(values);
                            }
                        }

                        // psi_h,sp
                        double c1 = GARSARIXAnchor.Hnom + precastElement.Cnom[SellaVia.Measurement.Linear.mm];
                        // By default c1 is hnom + cnom; for example, 60 + 25 gives 85 mm. For the
                        // highLoadPlasticAnchor type it is replaced by 2 · hef, so hef = 50 gives
                        // 100 mm.
                        if (((IFastener)GARSARIXAnchor).AnchorType == EAnchorType.highLoadPlasticAnchor) //Spezialfall plastizierungs Anker
                            c1 = 2 * GARSARIXAnchor.Hef;
                        // A negative thickness means an unbounded member and is printed as ∞.
                        string sep2 = thickness < 0 ? "∞" : thickness.ToString("0.0", CultureInfo.InvariantCulture);
                        // The ψh,sp row shows a min/max formula. The substitution divides the
                        // thickness and 2 · hef by c1, each raised to 2/3.
                        List<string> psiValues = new List<string>();
                        psiValues.Add(string.Format("{0}", SymbolCodes.psi + Subscript("h,sp", "", false))); // h,sp
                        psiValues.Add(string.Format("= min[(h/h{0}){1}; max[((h{2} + 1.5 * c{3})/h{0}){1}; 1]; 2]", Subscript("min", "", false), Superscript("2/3", "", false), Subscript("ef", "", false), Subscript("1", "", false)));
                        // For example, thickness 200.0, c1 85.00 and hef 50.0 print "(200.0 /
                        // 85.00)^2/3; (2.0 * 50.0 / 85.00)^2/3". Thickness becomes "∞" when
                        // negative.
                        psiValues.Add(string.Format("= min [({0} / {1}){2}; (2.0 * {3} / {1}){2}]",
                            sep2,
                            c1.ToString("0.00", CultureInfo.InvariantCulture),
                            Superscript("2/3", "", false),
                            GARSARIXAnchor.Hef.ToString("0.0", CultureInfo.InvariantCulture)
                            ));
                        // The result column shows the stored VSPF.Psi_hsp, not a value evaluated
                        // from the substituted terms.
                        psiValues.Add(string.Format("= {0}", results.VSPF.Psi_hsp.ToString("0.00", CultureInfo.InvariantCulture)));
                        rows.Add(psiValues);

                        // The splitting resistance table is written only inside this relevant
                        // branch, so its many rows never reach the edge-distance table that
                        // follows.
                        WriteTableBlock(
                            4, "", null, rows,
                            "", "", "", "", false,
                            pWidth, null,
                            "Center", "Left", "Left", "Center",
                            null, null,
                            false);
                        rows.Clear();
                    }
                    #region Nachweis der Randabstände
                    // The edge-distance section is written for every non-fire case, whether or not
                    // splitting was relevant.
                    WriteFLine(GeneralResource.RSProofTitle7218);
                    // Missing edges become double.MaxValue, so they can never fall below the
                    // limit. The 0.5 · hef limit means, for example, that hef = 80 mm requires at
                    // least 40 mm.
                    double cF1 = hasEdge1 ? edge1 : double.MaxValue;
                    // As with cF1, cF2 to cF4 use MaxValue for absent edges. This also lets the
                    // blow-out loop and neighbour minimum treat absent edges as far away.
                    double cF2 = hasEdge2 ? edge2 : double.MaxValue;
                    double cF3 = hasEdge3 ? edge3 : double.MaxValue;
                    double cF4 = hasEdge4 ? edge4 : double.MaxValue;
                    double c2Limit = 0.5 * GARSARIXAnchor.Hef;

                    // This stays true unless at least one edge is both too close and under
                    // blow-out tension. Only then is the "not required" note suppressed.
                    bool notRequired = true;
                    // The four blocks below repeat the same three-way classification for edges 1
                    // to 4. They use Nedcb indices 0 to 3 and the right, bottom, left and top
                    // captions.
                    if (hasEdge1)
                    {
                        // An edge is insufficient only when it is closer than 0.5 · hef and
                        // carries a positive blow-out load. A close edge with no such load, or an
                        // edge exactly at the limit, is listed as a compression zone (n/a).
                        if (cF1 < c2Limit && results.VBOF.Nedcb[0] > 0)
                        {
                            // An insufficient row shows the caption, the actual distance and the
                            // limit. For example, "c1 = 30.0 mm" next to "< 40.0 mm" when hef is
                            // 80.
                            rows.Add(new List<string>() {
                                GeneralResource.RSRightEdge,
                                string.Format("c{0} = {1} mm", Subscript("1", "", false), cF1.ToString("0.0", CultureInfo.InvariantCulture)),
                                string.Format("&lt; {0} mm", c2Limit.ToString("0.0", CultureInfo.InvariantCulture)),
                                GeneralResource.RSInsufficient
                            });
                            // Clearing the flag suppresses the "not required" note. The same edge
                            // also qualifies for a blow-out table in the loop below.
                            notRequired = false;
                        }
                        else
                        {
                            // The strict comparison sends an edge exactly equal to the limit to
                            // the n/a row, even when it is unloaded.
                            if (cF1 > c2Limit)
                                rows.Add(new List<string>() {
                                    GeneralResource.RSRightEdge,
                                    string.Format("c{0} = {1} mm", Subscript("1", "", false), cF1.ToString("0.0", CultureInfo.InvariantCulture)),
                                    string.Format("&gt; {0} mm", c2Limit.ToString("0.0", CultureInfo.InvariantCulture)),
                                    GeneralResource.RSSufficient
                                });
                            else
                                rows.Add(new List<string>() {
                                    GeneralResource.RSRightEdge,
                                    "",
                                    "",
                                    "n/a (" + GeneralResource.RSCompressionZone + ")"
                                });
                        }
                    }

                    // The bottom edge uses edge2 and blow-out load index 1, with the same strict
                    // limit comparisons as the right edge.
                    if (hasEdge2)
                    {
                        if (cF2 < c2Limit && results.VBOF.Nedcb[1] > 0)
                        {
                            // The insufficient bottom row labels its distance c2, matching the
                            // index shown in the blow-out formulas.
                            rows.Add(new List<string>() {
                                GeneralResource.RSBottomEdge,
                                string.Format("c{0} = {1} mm", Subscript("2", "", false), cF2.ToString("0.0", CultureInfo.InvariantCulture)),
                                string.Format("&lt; {0} mm", c2Limit.ToString("0.0", CultureInfo.InvariantCulture)),
                                GeneralResource.RSInsufficient
                            });
                            notRequired = false;
                        }
                        else
                        {
                            // A close but unloaded bottom edge falls to the compression-zone row,
                            // just as for the right edge.
                            if (cF2 > c2Limit)
                                rows.Add(new List<string>() {
                                    GeneralResource.RSBottomEdge,
                                    string.Format("c{0} = {1} mm", Subscript("2", "", false), cF2.ToString("0.0", CultureInfo.InvariantCulture)),
                                    string.Format("&gt; {0} mm", c2Limit.ToString("0.0", CultureInfo.InvariantCulture)),
                                    GeneralResource.RSSufficient
                                });
                            else
                                rows.Add(new List<string>() {
                                    GeneralResource.RSBottomEdge,
                                    "",
                                    "",
                                    "n/a (" + GeneralResource.RSCompressionZone + ")"
                                });
                        }
                    }

                    // The left edge uses edge3 and blow-out load index 2.
                    if (hasEdge3)
                    {
                        if (cF3 < c2Limit && results.VBOF.Nedcb[2] > 0)
                        {
                            rows.Add(new List<string>() {
                                GeneralResource.RSLeftEdge,
                                string.Format("c{0} = {1} mm", Subscript("3", "", false), cF3.ToString("0.0", CultureInfo.InvariantCulture)),
                                string.Format("&lt; {0} mm", c2Limit.ToString("0.0", CultureInfo.InvariantCulture)),
                                GeneralResource.RSInsufficient
                            });
                            notRequired = false;
                        }
                        else
                        {
                            // For example, a left edge of 50 mm against a 40 mm limit is listed as
                            // sufficient with "> 40.0 mm".
                            if (cF3 > c2Limit)
                                rows.Add(new List<string>() {
                                    GeneralResource.RSLeftEdge,
                                    string.Format("c{0} = {1} mm", Subscript("3", "", false), cF3.ToString("0.0", CultureInfo.InvariantCulture)),
                                    string.Format("&gt; {0} mm", c2Limit.ToString("0.0", CultureInfo.InvariantCulture)),
                                    GeneralResource.RSSufficient
                                });
                            else
                                rows.Add(new List<string>() {
                                    GeneralResource.RSLeftEdge,
                                    "",
                                    "",
                                    "n/a (" + GeneralResource.RSCompressionZone + ")"
                                });
                        }
                    }

                    // The top edge uses edge4 and blow-out load index 3.
                    if (hasEdge4)
                    {
                        if (cF4 < c2Limit && results.VBOF.Nedcb[3] > 0)
                        {
                            rows.Add(new List<string>() {
                                GeneralResource.RSTopEdge,
                                string.Format("c{0} = {1} mm", Subscript("4", "", false), cF4.ToString("0.0", CultureInfo.InvariantCulture)),
                                string.Format("&lt; {0} mm", c2Limit.ToString("0.0", CultureInfo.InvariantCulture)),
                                GeneralResource.RSInsufficient
                            });
                            notRequired = false;
                        }
                        else
                        {
                            // The top edge follows the same sufficient-or-compression-zone choice
                            // when it is not both close and loaded.
                            if (cF4 > c2Limit)
                                rows.Add(new List<string>() {
                                    GeneralResource.RSTopEdge,
                                    string.Format("c{0} = {1} mm", Subscript("4", "", false), cF4.ToString("0.0", CultureInfo.InvariantCulture)),
                                    string.Format("&gt; {0} mm", c2Limit.ToString("0.0", CultureInfo.InvariantCulture)),
                                    GeneralResource.RSSufficient
                                });
                            else
                                rows.Add(new List<string>() {
                                    GeneralResource.RSTopEdge,
                                    "",
                                    "",
                                    "n/a (" + GeneralResource.RSCompressionZone + ")"
                                });
                        }
                    }
                    // The heading appears only when at least one edge exists. With no edges the
                    // table stays empty and only the "not required" note is printed.
                    if (hasEdge1 || hasEdge2 || hasEdge3 || hasEdge4)
                        WriteFLine(string.Format("{1} c{0} &gt; 0.5 * h{2}:", Subscript("i", "", false), GeneralResource.RSProofEdgeDist, Subscript("ef", "", false)));
                    // The width change persists for every later table in this method, including
                    // the supplementary-reinforcement and shear tables.
                    pWidth = new List<int>() { 150, 100, 100, 200 };
                    // Each existing edge adds exactly one row above, so the buffer is non-empty
                    // only when at least one edge exists. The empty-table call is skipped
                    // otherwise.
                    if (rows.Count > 0)
                        WriteTableBlock(
                            4, "", null, rows,
                            "", "", "", "", false,
                            pWidth, null,
                            "Center", "Left", "Left", "Center",
                            null, null,
                            false);
                    rows.Clear();
                    // The note is printed when no edge is both too close and loaded. That covers
                    // the no-edge case and the all-sufficient or compression-zone case.
                    if (notRequired)
                        WriteFLine(GeneralResource.RSProofEdgeDistNotRequired);
                    #endregion
                    #region Nachweis Betonausbruch am Rand für Zugbeanspruchung
                    // These widths replace the edge-table widths for the blow-out tables. They
                    // stay in effect through the supplementary tension tables and the shear
                    // chapter until reassigned.
                    pWidth = new List<int>() { 70, 310, 269, 106 };
                    // The list order right, bottom, left, top must match the index order of Nedcb,
                    // NRkcb and the other blow-out arrays.
                    List<double> cList = new List<double>() { cF1, cF2, cF3, cF4 };
                    // The loop index i is both the position in cList and the index into every VBOF
                    // array. Edge i + 1 is the number shown in the formulas.
                    for (int i = 0; i < 4; i++)
                    {
                        // A blow-out table is produced only for edges that failed the
                        // edge-distance check above, one table per edge.
                        if (cList[i] < c2Limit && results.VBOF.Nedcb[i] > 0)
                        {
                            // Each blow-out table starts with its design row. The result is
                            // NRkcb[i] divided by the single GammaMc shared by all edges.
                            List<string> values = new List<string>();
                            values.Add(string.Format("N{0}", Subscript("Rd,cb", "", false)));
                            // The factor list in the template runs ψs,Nb, ψg,Nb and ψec,Nb,
                            // followed by the division by γMcb.
                            values.Add(string.Format(
                            "= N°{0} * A{1} / A°{1} * {2} * {3} * {4} / {6}",
                            Subscript("Rk,cb", "", false),
                            Subscript("c,Nb", "", false),
                            SymbolCodes.psi + Subscript("s,Nb", "", false),
                            SymbolCodes.psi + Subscript("g,Nb", "", false),
                            SymbolCodes.psi + Subscript("ec,Nb", "", false),
                            SymbolCodes.psi + Subscript("ucr,N", "", false),
                            SymbolCodes.gamma + Subscript("Mcb", "", false)
                            ));
                            values.Add("");
                            // For example, NRkcb[i] = 30.00 and GammaMc = 1.50 print "= 20.00 kN".
                            values.Add(string.Format(
                                "= {0} kN",
                                (results.VBOF.NRkcb[i] / results.VBOF.GammaMc).ToString("0.00", CultureInfo.InvariantCulture)));
                            rows.Add(values);

                            // The reference blow-out row shows k5 · c_i · Ah^0.5 · fck^0.5, where
                            // c_i takes the subscript of the current edge number.
                            List<string> valuesBKA = new List<string>();
                            valuesBKA.Add(string.Format("N°{0}", Subscript("Rk,cb", "", false)));
                            valuesBKA.Add(string.Format(
                                "= k{5} * c{0} * A{1}{2} * f{3}{4}",
                                Subscript((i + 1).ToString(), "", false),
                                Subscript("h", "", false),
                                Superscript("0.5", "", false),
                                Subscript("ck", "", false),
                                Superscript("0.5", "", false),
                                Subscript("5", "", false))
                            );
                            // The value printed in the k5 position is VBOF.Psi_ucrn[i]. For
                            // example, 8.7, c = 30.0, Ah = 100.00 and fck = 30.0 read "= 8.7 *
                            // 30.0 * 100.00^0.5 * 30.0^0.5".
                            valuesBKA.Add(string.Format(
                                "= {5} * {0} * {1}{2} * {3}{4}",
                                cList[i].ToString("0.0", CultureInfo.InvariantCulture),
                                GARSARIXAnchor.AH.ToString("0.00", CultureInfo.InvariantCulture),
                                Superscript("0.5", "", false),
                                fckc.ToString("0.0", CultureInfo.InvariantCulture),
                                Superscript("0.5", "", false),
                                results.VBOF.Psi_ucrn[i].ToString("0.0", CultureInfo.InvariantCulture)
                                ));
                            // The result column shows the stored NRkcb0[i], not the product of the
                            // substituted terms.
                            valuesBKA.Add(string.Format("= {0} kN", (results.VBOF.NRkcb0[i]).ToString("0.00", CultureInfo.InvariantCulture)));
                            rows.Add(valuesBKA);

                            // The blow-out area ratio uses the per-edge arrays A_cN[i] and
                            // A_cN0[i], computing their quotient here.
                            List<string> acbValues = new List<string>();
                            acbValues.Add(string.Format("A{0} / A°{0}", Subscript("c,Nb", "", false)));
                            acbValues.Add("");
                            acbValues.Add(string.Format("= {0} / {1}",
                                results.VBOF.A_cN[i].ToString("0.00", CultureInfo.InvariantCulture),
                                results.VBOF.A_cN0[i].ToString("0.00", CultureInfo.InvariantCulture)));
                            acbValues.Add(string.Format("= {0}", (results.VBOF.A_cN[i] / results.VBOF.A_cN0[i]).ToString("0.00", CultureInfo.InvariantCulture)));
                            rows.Add(acbValues);

                            // These are 1-based edge numbers. cNext is the current edge; cPrev and
                            // cNextAtt are the two edges perpendicular to it. For example, i = 0
                            // gives edge 1 with neighbours 4 and 2, and i = 1 gives edge 2 with
                            // neighbours 1 and 3.
                            int cNext = i + 1;
                            int cPrev = i == 0 ? 4 : i;
                            // The same numbering holds at the other end: i = 2 gives edge 3 with
                            // neighbours 2 and 4, and i = 3 gives edge 4 with neighbours 3 and 1.
                            int cNextAtt = i == 3 ? 1 : i + 2;

                            // The edge-spacing formula is shown only when a perpendicular edge
                            // exists: edges 1/3 for the bottom and top rows, edges 2/4 for the
                            // right and left rows.
                            if (((i == 1 || i == 3) && (hasEdge3 || hasEdge1)) || ((i == 0 || i == 2) && (hasEdge4 || hasEdge2)))
                            {
                                // For example, edge 1 at 30 mm with edge 4 absent and edge 2 at
                                // 200 mm substitutes min(MaxValue, 200) = 200, giving "0.7 + 0.3 *
                                // 200.0 / (2 * 30.0)".
                                List<string> psiCValues = new List<string>();
                                psiCValues.Add(string.Format("{0}", SymbolCodes.psi + Subscript("s,Nb", "", false))); // s,N
                                psiCValues.Add(string.Format("= min [1.0; 0.7 + 0.3 * min [c{1}, c{2}] / (2 * c{0})]", Subscript($"{cNext}", "", false), Subscript($"{cPrev}", "", false), Subscript($"{cNextAtt}", "", false)));
                                // A missing neighbour is MaxValue, so the minimum picks the
                                // existing neighbour.
                                psiCValues.Add(string.Format("= min [1.0; 0.7 + 0.3 * {0} / (2 * {1})]",
                                    Math.Min(cList[cPrev - 1], cList[cNextAtt - 1]).ToString("0.0", CultureInfo.InvariantCulture),
                                    cList[i].ToString("0.0", CultureInfo.InvariantCulture)));
                                psiCValues.Add(string.Format("= {0}", results.VBOF.Psi_snb[i].ToString("0.00", CultureInfo.InvariantCulture)));
                                rows.Add(psiCValues);
                            }
                            else
                            {
                                // Without a perpendicular edge, the row shows only the stored
                                // Psi_snb[i] and leaves both formula columns blank.
                                List<string> psiCValues = new List<string>();
                                psiCValues.Add(string.Format("{0}", SymbolCodes.psi + Subscript("s,Nb", "", false))); // s,N
                                psiCValues.Add("");
                                psiCValues.Add("");
                                psiCValues.Add(string.Format("= {0}", results.VBOF.Psi_snb[i].ToString("0.00", CultureInfo.InvariantCulture)));
                                rows.Add(psiCValues);
                            }

                            // The group factor row shows the formula text only. The result is the
                            // stored Psi_gnb[i], and the substitution column stays empty.
                            List<string> psiGValues = new List<string>();
                            psiGValues.Add(string.Format("{0}", SymbolCodes.psi + Subscript("g,Nb", "", false)));
                            psiGValues.Add(string.Format("= max [1.0; n{0} + (1 - n{0}) * s{2} /(4 * c{1})]",
                                Superscript("0.5", "", false),
                                Subscript($"{cNext}", "", false),
                                Subscript("2", "", false)
                                ));
                            psiGValues.Add("");
                            psiGValues.Add(string.Format("= {0}", results.VBOF.Psi_gnb[i].ToString("0.00", CultureInfo.InvariantCulture)));
                            rows.Add(psiGValues);

                            // Eccentricity is fixed at 0 for display, so the substituted factor
                            // always reduces to 1.
                            double eN2 = 0;
                            // The blow-out eccentricity uses 4 · c of the current edge as its
                            // reference length.
                            List<string> VBKAeNValues = new List<string>();
                            VBKAeNValues.Add(string.Format("{0}", SymbolCodes.psi + Subscript("ec,Nb", "", false))); // ec,N
                            VBKAeNValues.Add(string.Format("= 1 / (1 + 2 * e{0} / (4 * c{1}))", Subscript("N", "", false), Subscript($"{cNext}", "", false)));
                            // For example, edge 30.0 prints "1 / (1 + 2 * 0.0 / (4 * 30.0))",
                            // while the result column shows the stored Psi_ecnb[i].
                            VBKAeNValues.Add(string.Format("= 1 / (1 + 2 * {0} / (4 * {1}))",
                                eN2.ToString("0.0", CultureInfo.InvariantCulture),
                                cList[i].ToString("0.0", CultureInfo.InvariantCulture)
                                ));
                            VBKAeNValues.Add(string.Format("= {0}", results.VBOF.Psi_ecnb[i].ToString("0.00", CultureInfo.InvariantCulture)));
                            rows.Add(VBKAeNValues);

                            // The caption text comes from a resource with the 1-based edge number
                            // formatted in, for example 1 for the right edge.
                            string quadrant = string.Format(GeneralResource.RSControlBlowOutAt, (i + 1));
                            List<string> quadrantValues = new List<string>();
                            quadrantValues.Add(quadrant);
                            quadrantValues.Add("");
                            quadrantValues.Add("");
                            quadrantValues.Add("");
                            // The per-edge caption row is passed as the bold row. The first weight
                            // value applies it to the first column, and the final true flag
                            // enables this caption handling.
                            List<string> noBolded = quadrantValues;
                            List<int> boldWords = new List<int>() { 4, 0, 0, 0 };

                            // Unlike the other tables, this call passes "Black" in the eighth
                            // argument, left-aligns the first column and supplies the caption row
                            // with its weights. The caption row is not part of rows itself.
                            WriteTableBlock(
                            4, "", null, rows,
                            "", "", "", "Black", false,
                            pWidth, null,
                            "Left", "Left", "Left", "Center",
                            noBolded, boldWords,
                            true);
                            // Clearing inside the loop keeps each edge's rows in its own table, so
                            // a second failing edge starts fresh.
                            rows.Clear();
                        }
                    }
                    #endregion
                }
                #endregion
                #region Nachweis der Anordnung von zusätzlicher Zugbewährung nach EN 1992-4:2018
                // Supplementary tension reinforcement is verified only when it is present, the
                // check is relevant and the case is not fire.
                if (precastElement.IsSupplementaryReinforced && results.VRTSF.Relevant && !isTycRes)
                {
                    // The supplementary tension section runs after the whole splitting and edge
                    // block, and it is not reached when VSTF is not relevant.
                    WriteFLine(GeneralResource.RSProofTitle72191);
                    // The design row divides the stored NRkre by GammaMsre. For example, 50.27 /
                    // 1.15 gives 43.71 kN.
                    List<string> values11 = new List<string>();
                    values11.Add(string.Format("N{0}", Subscript("Rd,re", "", false)));
                    values11.Add(string.Format("= N{0} / {1}", Subscript("Rk,re", "", false), SymbolCodes.gamma + Subscript("Ms,re", "", false)));
                    values11.Add(string.Format(
                        "= {0} / {1}",
                        results.VRTSF.NRkre.ToString("0.00", CultureInfo.InvariantCulture),
                        results.VRTSF.GammaMsre.ToString("0.00", CultureInfo.InvariantCulture)));
                    values11.Add(string.Format(
                        "= {0} kN",
                        (results.VRTSF.NRkre / results.VRTSF.GammaMsre).ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(values11);

                    // The characteristic row writes legs · As · fyk / 1000 as its substitution,
                    // but prints the stored NRkre as the result.
                    List<string> values12 = new List<string>();
                    values12.Add(string.Format("N{0}", Subscript("Rk,re", "", false)));
                    values12.Add(string.Format(
                        "= n{2} * A{0} * f{1}",
                        Subscript("s", "", false),
                        Subscript("yk", "", false),
                        Subscript("re", "", false)));
                    // The /1000 converts N to kN: legs · bar area (mm²) · fyk (N/mm²). For
                    // example, 2 · 50.27 · 500 / 1000 = 50.27 kN.
                    values12.Add(string.Format(
                        "= {0} * {1} * {2} / 1000.0",
                        results.VRTSF.LegNum.ToString("0", CultureInfo.InvariantCulture),
                        results.VRTSF.As.ToString("0.00", CultureInfo.InvariantCulture),
                        results.VRTSF.Fyk.ToString("0.0", CultureInfo.InvariantCulture)));
                    // NRkre is printed with two decimals, independent of the three substituted
                    // factors.
                    values12.Add(string.Format(
                        "= {0} kN",
                        (results.VRTSF.NRkre).ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(values12);

                    // This table holds only the two reinforcement resistance rows and uses the
                    // blow-out widths set before the loop.
                    WriteTableBlock(
                        4, "", null, rows,
                        "", "", "", "", false,
                        pWidth, null,
                        "Center", "Left", "Left", "Center",
                        null, null,
                        false
                        );
                    rows.Clear();
                    // The anchorage check of the supplementary tension reinforcement follows, with
                    // its own heading and table.
                    WriteFLine(GeneralResource.RSProofTitle72192);

                    // The anchorage resistance formula uses legs, l1, π, ds and fbd over α1 · α2.
                    List<string> valuesRTAF1 = new List<string>();
                    valuesRTAF1.Add(string.Format("N{0}", Subscript("Rd,a", "", false))); // NRd,a =
                    valuesRTAF1.Add(
                        string.Format(
                            "= n{5} * l{0} * π * d{1} * f{2} / ({3}{0} * {3}{4})",
                            Subscript("1", "", false),
                            Subscript("s", "", false),
                            Subscript("bd", "", false),
                            SymbolCodes.aplha,
                            Subscript("2", "", false),
                            Subscript("re", "", false)));
                    // α1 and α2 are printed as the fixed texts "0.7" and "1.0", not read from
                    // results. For example, "2 * 55.00 * π * 10.0 * 2.25 / (0.7 * 1.0)".
                    valuesRTAF1.Add(
                        string.Format(
                            "= {0} * {1} * π * {2} * {3} / ({4} * {5})",
                            results.VRTAF.LegNum.ToString("0", CultureInfo.InvariantCulture),
                            results.VRTAF.L1.ToString("0.00", CultureInfo.InvariantCulture),
                            results.VRTAF.Ds.ToString("0.0", CultureInfo.InvariantCulture),
                            results.VRTAF.Fbd.ToString("0.00", CultureInfo.InvariantCulture),
                            "0.7",
                            "1.0")
                            );
                    // The result column shows the stored NRda rather than evaluating the
                    // substituted expression.
                    valuesRTAF1.Add(string.Format("= {0} kN", results.VRTAF.NRda.ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(valuesRTAF1);

                    // l1 is the larger of hef − r / 1.5 − cnom and 4 · ds. For example, 100 − 30 /
                    // 1.5 − 25 = 55 against 4 · 10 = 40 gives 55 mm.
                    List<string> valuesRTAF2 = new List<string>();
                    valuesRTAF2.Add(string.Format("l{0}", Subscript("1", "", false))); // l1 =
                    valuesRTAF2.Add(
                        string.Format(
                            "= max [h{0} - r /1.5  - c{1}; 4.0 * d{2}]",
                            Subscript("ef", "", false),
                            Subscript("nom", "", false),
                            Subscript("s", "", false)
                            )
                        );
                    // hef here is the anchor's nominal value, and cnom is read from the element in
                    // mm. The result prints the stored L1.
                    valuesRTAF2.Add(
                        string.Format(
                            "= max [{0} - {1} / 1.5 - {2}; 4.0 * {3}]",
                            GARSARIXAnchor.Hef.ToString("0.0", CultureInfo.InvariantCulture),
                            results.VRTAF.R.ToString("0.0", CultureInfo.InvariantCulture),
                            precastElement.Cnom[SellaVia.Measurement.Linear.mm].ToString("0.0", CultureInfo.InvariantCulture),
                            results.VRTAF.Ds.ToString("0.0", CultureInfo.InvariantCulture)
                            )
                        );
                    valuesRTAF2.Add(string.Format("= {0} mm", results.VRTAF.L1.ToString("0.0", CultureInfo.InvariantCulture)));
                    rows.Add(valuesRTAF2);

                    // The bending-radius row prints its description from a resource and the stored
                    // radius R.
                    List<string> valuesRTAF3 = new List<string>();
                    valuesRTAF3.Add("r");
                    valuesRTAF3.Add(string.Format("= {0}", GeneralResource.RSVRTAF_R));
                    valuesRTAF3.Add("");
                    valuesRTAF3.Add(string.Format("= {0} mm", results.VRTAF.R.ToString("0.0", CultureInfo.InvariantCulture)));
                    rows.Add(valuesRTAF3);

                    WriteTableBlock(
                        4, "", null, rows,
                        "", "", "", "", false,
                        pWidth, null,
                        "Center", "Left", "Left", "Center",
                        null, null,
                        false
                        );
                    rows.Clear();

                    // The anchorage-length block of the tension reinforcement gets its own heading
                    // and a three-row table.
                    WriteFLine(GeneralResource.RSProofTitle842_T);
                    // lb,min = max(10 · ds, 100, 0.3 · α · lb,rqd), and lbd is the larger of α ·
                    // lb,rqd and lb,min. For example, ds = 10, α = 1.0 and lb,rqd = 400 give
                    // lb,min = 120 and lbd = 400 mm.
                    double lneededTension = results.VRTAF.Alpha * results.VRTAF.Lbrqd;
                    double lminTension = Math.Max(10 * results.VRTAF.Ds, 100);
                    // Another example: ds = 8, α = 0.7 and lb,rqd = 200 give lb,min = max(80, 100,
                    // 42) = 100 and lbd = max(100, 140) = 140 mm.
                    lminTension = Math.Max(lminTension, 0.3 * results.VRTAF.Alpha * results.VRTAF.Lbrqd);

                    // The lbd row substitutes α, lb,rqd and the lb,min derived above, and its
                    // result is the larger of the two local values.
                    List<string> lbAValues = new List<string>();
                    lbAValues.Add(string.Format("l{0}", Subscript("bd", "", false))); // l_bd
                    lbAValues.Add(string.Format("= max [{0}{1} * l{2}; l{3}]", SymbolCodes.aplha, Subscript("1", "", false), Subscript("b,rqd", "", false), Subscript("b,min", "", false)));
                    // The α · lb,rqd product is not evaluated in the text; α and lb,rqd are
                    // printed separately with one decimal.
                    lbAValues.Add(string.Format("= max [{0} * {1}; {2}]",
                        results.VRTAF.Alpha.ToString("0.0", CultureInfo.InvariantCulture),
                        results.VRTAF.Lbrqd.ToString("0.0", CultureInfo.InvariantCulture),
                        lminTension.ToString("0.0", CultureInfo.InvariantCulture)
                        ));
                    // The result is wrapped in a red Span when the anchorage length is flagged too
                    // long. The string is embedded as XAML, so it must stay well-formed markup.
                    lbAValues.Add(results.VRTAF.LdbTooLong ?
                        string.Format("<Span Foreground=\"Red\">= {0} mm</Span>", Math.Max(lminTension, lneededTension).ToString("0.0", CultureInfo.InvariantCulture)) :
                        string.Format("= {0} mm", Math.Max(lminTension, lneededTension).ToString("0.0", CultureInfo.InvariantCulture))
                        );
                    rows.Add(lbAValues);

                    // The lb,min row substitutes the same three candidates used in lminTension, so
                    // its result matches the value inside the lbd row.
                    List<string> lbValues = new List<string>();
                    lbValues.Add(string.Format("l{0}", Subscript("b,min", "", false))); // l_b,min
                    lbValues.Add(string.Format("= max [0.3 * {0}{1} * l{2}; 10 * d{3}; 100.0]",
                        SymbolCodes.aplha, Subscript("1", "", false), Subscript("b,rqd", "", false), Subscript("s", "", false)));
                    lbValues.Add(string.Format("= max [0.3 * {0} * {1}; 10.0 * {2}; 100.0]",
                        results.VRTAF.Alpha.ToString("0.0", CultureInfo.InvariantCulture),
                        results.VRTAF.Lbrqd.ToString("0.0", CultureInfo.InvariantCulture),
                        results.VRTAF.Ds.ToString("0.0", CultureInfo.InvariantCulture))
                        );
                    lbValues.Add(string.Format("= {0} mm", lminTension.ToString("0.0", CultureInfo.InvariantCulture)));
                    rows.Add(lbValues);

                    // The provided area is the number of legs times the single-bar area, and it
                    // goes into the As,re,erf / As,re,vorh ratio.
                    double asexist = results.VRTAF.LegNum * results.VRTAF.As;

                    // lb,rqd is written as ds / 4 · fyk / (γMs,re · fbd) · As,erf / As,vorh, with
                    // As,vorh taken from asexist.
                    List<string> lbRqdValues = new List<string>();
                    lbRqdValues.Add(string.Format("l{0}", Subscript("b,rqd", "", false))); // l_b,rqd
                    lbRqdValues.Add(string.Format(
                        "= d{0} / 4.0 * f{1} / ({5} * f{2}) * A{3} / A{4}",
                        Subscript("s", "", false),
                        Subscript("yk", "", false),
                        Subscript("bd", "", false),
                        Subscript("s,re,erf", "", false),
                        Subscript("s,re,vorh", "", false),
                        SymbolCodes.gamma + Subscript("Ms,re", "", false)));
                    // The γMs,re value is taken from the supplementary tension resistance results
                    // (VRTSF), while the other terms come from the anchorage results (VRTAF).
                    lbRqdValues.Add(string.Format(
                        "= {0} / 4.0 * {1} / ({5} * {2}) * {3} / {4}",
                        results.VRTAF.Ds.ToString("0.0", CultureInfo.InvariantCulture),
                        results.VRTAF.Fyk.ToString("0.0", CultureInfo.InvariantCulture),
                        results.VRTAF.Fbd.ToString("0.00", CultureInfo.InvariantCulture),
                        results.VRTAF.Asrqd.ToString("0.0", CultureInfo.InvariantCulture),
                        asexist.ToString("0.0", CultureInfo.InvariantCulture),
                        results.VRTSF.GammaMsre.ToString("F2", CultureInfo.InvariantCulture)));
                    lbRqdValues.Add(string.Format("= {0} mm", results.VRTAF.Lbrqd.ToString("0.0", CultureInfo.InvariantCulture)));
                    rows.Add(lbRqdValues);

                    WriteTableBlock(
                        4, "", null, rows,
                        "", "", "", "", false,
                        pWidth, null,
                        "Center", "Left", "Left", "Center",
                        null, null,
                        false
                        );
                    rows.Clear();

                    // WriteFTextBlock takes a list of lines. Here the list holds the single hint
                    // resource under its own title.
                    List<string> hintl = new List<string>();
                    hintl.Add(GeneralResource.RSSupReTHint);
                    List<string> hint = hintl;
                    // The hint and image are placed in a Figure inside a KeepTogether paragraph,
                    // so the text and picture stay on one page. The opening and closing tags must
                    // stay paired.
                    sb.Append("<Paragraph KeepTogether=\"True\">");
                    sb.Append("<Figure CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"-12\">");
                    // The hint block is written between the Paragraph and Figure opening tags
                    // above and the closing tags after the image.
                    WriteFTextBlock(GeneralResource.RSSupReTHintTitle, hint);
                    // The pack URI names a resource compiled into the MITALOR.Windows.Controls
                    // assembly. Renaming or moving the image there would break this path.
                    string uri = $"pack://application:,,,/MITALOR.Windows.Controls;component/Images/Zugbewehrung.png";
                    // The image is written with the numbers 450 and 300 inside the same Figure as
                    // the hint text.
                    WriteImage(uri, 450, 300);
                    // The closing tags must follow in reverse order of opening: Figure first, then
                    // Paragraph.
                    sb.Append("</Figure>");
                    sb.Append("</Paragraph>");
                }
                #endregion
            }
            #endregion

            #region Querbeanspruchung
            // An empty section with BreakPageBefore forces each load chapter to start on a new
            // page.
            sb.Append("<Section BreakPageBefore=\"true\">");
            sb.Append("</Section>");
            // The shear chapter heading uses the same size argument "14" as the tension chapter.
            if (!isTycRes)
                WriteFLine(GeneralResource.RSProofTitle722, "Black", true, "", "14");
            else
                WriteFLine(GeneralResource.RSProofTitleD43, "Black", true, "", "14");
            // When the design shear is zero or negative, the whole shear chapter is replaced by
            // the not-required line.
            if (results.VSSF.Veds <= 0)
            {
                // The resource is a format string whose placeholder receives the "Ed" subscript,
                // so the line names V_Ed.
                WriteFLine(string.Format(GeneralResource.RSNotRequiredVedZero, Subscript("Ed", "", false)));
            }
            else
            {
                #region Nachweis Stahlversagen bei Querbeanspruchung ohne Hebelarm
                // The steel shear section writes two headings: the section title and the subtitle
                // for the case without lever arm.
                if (!isTycRes)
                    WriteFLine(GeneralResource.RSProofTitle7223);
                else
                    WriteFLine(GeneralResource.RSProofTitleD431);
                if (!isTycRes)
                    WriteFLine(GeneralResource.RSProofTitle72231);
                else
                    WriteFLine(GeneralResource.RSProofTitleD4311);

                // The no-lever-arm table reads the separate _nolever resistance and partial factor
                // from VSSF.
                List<string> valuesV00 = new List<string>();
                if (!isTycRes)
                    valuesV00.Add(string.Format("V{0}", Subscript("Rd,s", "", false)));
                else
                    valuesV00.Add(string.Format("V{0}", Subscript("Rd,s,fi", "", false)));
                if (!isTycRes)
                    valuesV00.Add(string.Format("= V{0} / {1}", Subscript("Rk,s", "", false), SymbolCodes.gamma + Subscript("Ms", "", false)));
                else
                    valuesV00.Add(string.Format("= V{0} / {1}", Subscript("Rk,s,fi", "", false), SymbolCodes.gamma + Subscript("Ms,fi", "", false)));
                // For example, 25.00 / 1.25 appears in the substitution and 20.00 kN in the
                // result.
                valuesV00.Add(string.Format(
                        "= {0} / {1}",
                        results.VSSF.VRks_nolever.ToString("0.00", CultureInfo.InvariantCulture),
                        results.VSSF.GammaMs_nolever.ToString("0.00", CultureInfo.InvariantCulture)));
                valuesV00.Add(string.Format(
                        "= {0} kN",
                        (results.VSSF.VRks_nolever / results.VSSF.GammaMs_nolever).ToString("0.00", CultureInfo.InvariantCulture)));
                rows.Add(valuesV00);
                // This table has a single row and is written before the lever-arm case.
                WriteTableBlock(
                    4, "", null, rows,
                    "", "", "", "", false,
                    pWidth, null,
                    "Center", "Left", "Left", "Center",
                    null, null,
                    false);
                rows.Clear();
                #endregion
                #region Nachweis Stahlversagen bei Querbeanspruchung mit Hebelarm
                // The lever-arm subsection writes its own heading before either branch.
                if (!isTycRes)
                    WriteFLine(GeneralResource.RSProofTitle72232);
                else
                    WriteFLine(GeneralResource.RSProofTitleD4312);
                // When the lever-arm steel resistance is zero or negative, the table prints
                // literal zeros instead of dividing, so a zero partial factor path never reaches
                // the output.
                if (results.VSSF.VRks <= 0)
                {
                    // The zero branch still writes both rows, the design row and the
                    // characteristic formula row, but with literal zero results.
                    List<string> valuesV0 = new List<string>();
                    if (!isTycRes)
                        valuesV0.Add(string.Format("V{0}", Subscript("Rd,s", "", false)));
                    else
                        valuesV0.Add(string.Format("V{0}", Subscript("Rd,s,fi", "", false)));
                    if (!isTycRes)
                        valuesV0.Add(string.Format("= V{0} / {1}", Subscript("Rk,s", "", false), SymbolCodes.gamma + Subscript("Ms", "", false)));
                    else
                        valuesV0.Add(string.Format("= V{0} / {1}", Subscript("Rk,s,fi", "", false), SymbolCodes.gamma + Subscript("Ms,fi", "", false)));
                    // The partial factor is still printed from GammaMs, next to the literal "0.00"
                    // resistance.
                    valuesV0.Add(string.Format(
                            "= {0} / {1}",
                            "0.00",
                            results.VSSF.GammaMs.ToString("0.00", CultureInfo.InvariantCulture)));
                    // The design result is the fixed text "= 0.00 kN".
                    valuesV0.Add("= 0.00 kN");
                    rows.Add(valuesV0);

                    // The formula row still substitutes αM, M°Rk,s, NEd, NRd,s and the lever arm,
                    // even though its result is fixed at zero.
                    List<string> valuesV1 = new List<string>();
                    if (!isTycRes)
                        valuesV1.Add(string.Format("V{0}", Subscript("Rk,s", "", false)));
                    else
                        valuesV1.Add(string.Format("V{0}", Subscript("Rk,s,fi", "", false)));
                    if (!isTycRes)
                        valuesV1.Add(string.Format(
                        "= {0} * M°{1} * (1 - N{2} / N{3}) / l{4}",
                        SymbolCodes.aplha + Subscript("M", "", false),
                        Subscript("Rk,s", "", false),
                        Subscript("Ed", "", false),
                        Subscript("Rd,s", "", false),
                        Subscript("a", "", false)
                        ));
                    else
                        valuesV1.Add(string.Format(
                        "= {0} * M°{1} * (1 - N{2} / N{3}) / l{4}",
                        SymbolCodes.aplha + Subscript("M", "", false),
                        Subscript("Rk,s,fi", "", false),
                        Subscript("Ed", "", false),
                        Subscript("Rd,s,fi", "", false),
                        Subscript("a", "", false)
                        ));
                    // αM and the lever arm use one decimal, and the moment and forces use two.
                    valuesV1.Add(string.Format(
                        "= {0} * {1} * (1 - {2} / {3}) / {4}",
                        results.VSSF.AlphaM.ToString("0.0", CultureInfo.InvariantCulture),
                        results.VSSF.MRks0.ToString("0.00", CultureInfo.InvariantCulture),
                        results.VSSF.Neds.ToString("0.00", CultureInfo.InvariantCulture),
                        results.VSSF.Nrds.ToString("0.00", CultureInfo.InvariantCulture),
                        results.VSSF.Lever.ToString("0.0", CultureInfo.InvariantCulture))
                        );
                    valuesV1.Add("= 0.00 kN");
                    rows.Add(valuesV1);
                }
                else
                {
                    // With a positive VRks, the design row divides it by GammaMs.
                    List<string> valuesV0 = new List<string>();
                    if (!isTycRes)
                        valuesV0.Add(string.Format("V{0}", Subscript("Rd,s", "", false)));
                    else
                        valuesV0.Add(string.Format("V{0}", Subscript("Rd,s,fi", "", false)));
                    if (!isTycRes)
                        valuesV0.Add(string.Format("= V{0} / {1}", Subscript("Rk,s", "", false), SymbolCodes.gamma + Subscript("Ms", "", false)));
                    else
                        valuesV0.Add(string.Format("= V{0} / {1}", Subscript("Rk,s,fi", "", false), SymbolCodes.gamma + Subscript("Ms,fi", "", false)));
                    // For example, 3.00 / 1.25 prints as substitution, and the next cell gives
                    // 2.40 kN.
                    valuesV0.Add(string.Format(
                            "= {0} / {1}",
                            results.VSSF.VRks.ToString("0.00", CultureInfo.InvariantCulture),
                            results.VSSF.GammaMs.ToString("0.00", CultureInfo.InvariantCulture)));
                    valuesV0.Add(string.Format(
                            "= {0} kN",
                            (results.VSSF.VRks / results.VSSF.GammaMs).ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(valuesV0);

                    // The characteristic row repeats the formula and substitution of the zero
                    // branch, but prints the stored VRks.
                    List<string> valuesV1 = new List<string>();
                    if (!isTycRes)
                        valuesV1.Add(string.Format("V{0}", Subscript("Rk,s", "", false)));
                    else
                        valuesV1.Add(string.Format("V{0}", Subscript("Rk,s,fi", "", false)));
                    if (!isTycRes)
                        valuesV1.Add(string.Format(
                        "= {0} * M°{1} * (1 - N{2} / N{3}) / l{4}",
                        SymbolCodes.aplha + Subscript("M", "", false),
                        Subscript("Rk,s", "", false),
                        Subscript("Ed", "", false),
                        Subscript("Rd,s", "", false),
                        Subscript("a", "", false)
                        ));
                    else
                        valuesV1.Add(string.Format(
                        "= {0} * M°{1} * (1 - N{2} / N{3}) / l{4}",
                        SymbolCodes.aplha + Subscript("M", "", false),
                        Subscript("Rk,s,fi", "", false),
                        Subscript("Ed", "", false),
                        Subscript("Rd,s,fi", "", false),
                        Subscript("a", "", false)
                        ));
                    // For example, "2.0 * 60.00 * (1 - 5.00 / 20.00) / 30.0" evaluates to 3.00,
                    // the value expected in the stored VRks.
                    valuesV1.Add(string.Format(
                        "= {0} * {1} * (1 - {2} / {3}) / {4}",
                        results.VSSF.AlphaM.ToString("0.0", CultureInfo.InvariantCulture),
                        results.VSSF.MRks0.ToString("0.00", CultureInfo.InvariantCulture),
                        results.VSSF.Neds.ToString("0.00", CultureInfo.InvariantCulture),
                        results.VSSF.Nrds.ToString("0.00", CultureInfo.InvariantCulture),
                        results.VSSF.Lever.ToString("0.0", CultureInfo.InvariantCulture))
                        );
                    // The result shows VRks itself, not the product evaluated from the substituted
                    // values.
                    valuesV1.Add(string.Format(
                        "= {0} kN",
                        results.VSSF.VRks.ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(valuesV1);
                }
                // A single table write covers both branches, and the buffer is cleared afterwards
                // for the pry-out rows.
                WriteTableBlock(
                    4, "", null, rows,
                    "", "", "", "", false,
                    pWidth, null,
                    "Center", "Left", "Left", "Center",
                    null, null,
                    false);
                rows.Clear();
                #endregion
                #region Nachweis Betonausbruch bei Querbeanspruchung
                // The pry-out section shares its layout with the tension cone section, but reads
                // VCPF.
                if (!isTycRes)
                    WriteFLine(GeneralResource.RSProofTitle7224);
                else
                    WriteFLine(GeneralResource.RSProofTitleD432);
                // The prime marker is reset again and compared with the pry-out check's reduced
                // depth.
                ef = "";
                if (GARSARIXAnchor.Hef > results.VCPF.Hef)
                    ef = "'";

                // In the fire branch three rows are built: the pry-out design value, the reduced
                // cone value and the reference cone value.
                if (isTycRes)
                {
                    List<string> noEValues = new List<string>();
                    noEValues.Add(string.Format("V{0}", Subscript("Rd,cp,fi", "", false)));
                    noEValues.Add(string.Format(
                            "= k{0} * N{1} / {2}",
                            Subscript("8", "", false),
                            Subscript("Rk,c", "", false) + Subscript(",fi", "", false),
                            SymbolCodes.gamma + Subscript("Mc", "", false) + Subscript(",fi", "", false)
                            ));
                    // The value printed next to the k8 label is VCPF.K3. For example, 2.0 * 20.00
                    // / 1.50 gives 26.67 kN.
                    noEValues.Add(string.Format(
                            "= {0} * {1} / {2}",
                            results.VCPF.K3.ToString("0.0", CultureInfo.InvariantCulture),
                            results.VCPF.NRkc.ToString("0.00", CultureInfo.InvariantCulture),
                            results.VCPF.GammaMcp.ToString("0.00", CultureInfo.InvariantCulture)));
                    noEValues.Add(string.Format(
                            "= {0} kN",
                            (results.VCPF.K3 * results.VCPF.NRkc / results.VCPF.GammaMcp).ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(noEValues);

                    List<string> noEValues2 = new List<string>();
                    noEValues2.Add(string.Format("N{0}", Subscript("Rk,c", "", false) + Subscript(",fi", "", false)));
                    noEValues2.Add(string.Format(
                        "= N°{0} * A{1} / A°{1} * {2} * {3} * {4} * {5}",
                        Subscript("Rk,c", "", false) + Subscript(",fi", "", false),
                        Subscript("c,N", "", false),
                        SymbolCodes.psi + Subscript("s,N", "", false),
                        SymbolCodes.psi + Subscript("re,N", "", false),
                        SymbolCodes.psi + Subscript("ec,N", "", false),
                        SymbolCodes.psi + Subscript("M,N", "", false)
                            ));
                    noEValues2.Add("");
                    noEValues2.Add(string.Format(
                            "= {0} kN",
                            (results.VCPF.NRkc).ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(noEValues2);

                    // The third fire row prints the tension cone's stored NRkc0 from VCCF, not a
                    // pry-out value.
                    List<string> noEValues3 = new List<string>();
                    noEValues3.Add(string.Format("N°{0}", Subscript("Rk,c", "", false) + Subscript(",fi", "", false)));
                    noEValues3.Add(string.Format(
                        "= min [{0}{1} / 200 * {2}; {2}]",
                        "",
                        "h" + ef + Subscript("ef", "", false),
                        string.Format("N°{0}", Subscript("Rk,c", "", false))
                        ));
                    noEValues3.Add("");
                    noEValues3.Add(string.Format(
                        "= {0} kN",
                        (results.VCCF.NRkc0).ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(noEValues3);
                }
                else
                {
                    // The normal design row computes K3 · NRkc / GammaMcp from the pry-out
                    // results.
                    List<string> values = new List<string>();
                    values.Add(string.Format("V{0}", Subscript("Rd,cp", "", false)));
                    values.Add(string.Format(
                            "= k{0} * N{1} / {2}",
                            Subscript("8", "", false),
                            Subscript("Rk,c", "", false),
                            SymbolCodes.gamma + Subscript("Mc", "", false)
                            ));
                    // K3 is printed with one decimal and the other two values with two.
                    values.Add(string.Format(
                            "= {0} * {1} / {2}",
                            results.VCPF.K3.ToString("0.0", CultureInfo.InvariantCulture),
                            results.VCPF.NRkc.ToString("0.00", CultureInfo.InvariantCulture),
                            results.VCPF.GammaMcp.ToString("0.00", CultureInfo.InvariantCulture)));
                    values.Add(string.Format(
                            "= {0} kN",
                            (results.VCPF.K3 * results.VCPF.NRkc / results.VCPF.GammaMcp).ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(values);

                    // The characteristic cone row for pry-out leaves its substitution empty and
                    // prints VCPF.NRkc.
                    List<string> noEValues = new List<string>();
                    noEValues.Add(string.Format("N{0}", Subscript("Rk,c", "", false)));
                    noEValues.Add(string.Format(
                        "= N°{0} * A{1} / A°{1} * {2} * {3} * {4} * {5}",
                        Subscript("Rk,c", "", false),
                        Subscript("c,N", "", false),
                        SymbolCodes.psi + Subscript("s,N", "", false),
                        SymbolCodes.psi + Subscript("re,N", "", false),
                        SymbolCodes.psi + Subscript("ec,N", "", false),
                        SymbolCodes.psi + Subscript("M,N", "", false)
                            ));
                    noEValues.Add("");
                    noEValues.Add(string.Format(
                            "= {0} kN",
                            (results.VCPF.NRkc).ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(noEValues);
                }

                // k1 is shown as 12.7 for uncracked concrete and 8.9 for cracked concrete or the
                // fire case. The printed result is the one that the pry-out check stored.
                double k1 = 12.7;
                if (precastElement.IsCracked || isTycRes)
                    k1 = 8.9;
                // The printed k1 comes from the local value set just above, while the result is
                // the stored VCPF.NRkc0.
                List<string> NBAQValues = new List<string>();
                NBAQValues.Add(string.Format("N°{0}", Subscript("Rk,c", "", false)));
                NBAQValues.Add(string.Format(
                    "= k{0} * f{1}{2} * h{3}{4}",
                    Subscript("1", "", false),
                    Subscript("ck", "", false),
                    Superscript("0.5", "", false),
                    Subscript("ef", "", false),
                    Superscript("1.5", "", false)
                    ));
                // For example, "12.7 * 30.0^0.5 * 100.0^1.5" for uncracked concrete, with fck
                // capped at 50.
                NBAQValues.Add(string.Format(
                    "= {0} * {1}{2} * {3}{4}",
                    k1.ToString("0.0", CultureInfo.InvariantCulture),
                    fckc.ToString("0.0", CultureInfo.InvariantCulture),
                    Superscript("0.5", "", false),
                    results.VCPF.Hef.ToString("0.0", CultureInfo.InvariantCulture),
                    Superscript("1.5", "", false)
                    ));
                // The result column does not evaluate the substitution; it shows NRkc0 with two
                // decimals.
                NBAQValues.Add(string.Format(
                    "= {0} kN",
                    (results.VCPF.NRkc0).ToString("0.00", CultureInfo.InvariantCulture)));
                rows.Add(NBAQValues);

                // The depth, spacing and edge-distance rows repeat the cone-section pattern using
                // VCPF values and the ef marker set for VCPF.Hef.
                List<string> hNpValues = new List<string>();
                hNpValues.Add(string.Format("h{0}", ef + Subscript("ef", "", false))); // h'ef
                hNpValues.Add("");
                hNpValues.Add("");
                hNpValues.Add(string.Format("= {0} mm", results.VCPF.Hef.ToString("0.0", CultureInfo.InvariantCulture)));
                rows.Add(hNpValues);

                List<string> sNpValues = new List<string>();
                sNpValues.Add(string.Format("s{0}", ef + Subscript("cr,N", "", false))); // s'cr,N
                sNpValues.Add("");
                sNpValues.Add("");
                sNpValues.Add(string.Format("= {0} mm", results.VCPF.S_crN.ToString("0.0", CultureInfo.InvariantCulture)));
                rows.Add(sNpValues);

                List<string> cNpValues = new List<string>();
                cNpValues.Add(string.Format("c{0}", ef + Subscript("cr,N", "", false))); // c'cr,N
                cNpValues.Add("");
                cNpValues.Add("");
                cNpValues.Add(string.Format("= {0} mm", results.VCPF.C_crN.ToString("0.0", CultureInfo.InvariantCulture)));
                rows.Add(cNpValues);

                // The pry-out area ratio is computed here from VCPF's two projected areas.
                List<string> isNpValues = new List<string>();
                isNpValues.Add(string.Format("A{0} / A°{0}", Subscript("c,N", "", false)));
                isNpValues.Add("");
                isNpValues.Add(string.Format("= {0} / {1}",
                    results.VCPF.A_cN.ToString("0.00", CultureInfo.InvariantCulture),
                    results.VCPF.A_cN0.ToString("0.00", CultureInfo.InvariantCulture)));
                isNpValues.Add(string.Format("= {0}", (results.VCPF.A_cN / results.VCPF.A_cN0).ToString("0.00", CultureInfo.InvariantCulture)));
                rows.Add(isNpValues);

                // The ψs,N choice mirrors the tension cone section but compares VCPF.Cmin with
                // VCPF.C_crN.
                if (results.VCPF.Cmin >= results.VCPF.C_crN)
                {
                    List<string> psiCValues = new List<string>();
                    psiCValues.Add(string.Format("{0}", SymbolCodes.psi + Subscript("s,N", "", false))); // s,N
                    psiCValues.Add(string.Format("= min [1.0; 0.7 + 0.3 * c / c{0}]", Subscript("cr,N", "", false)));
                    psiCValues.Add(string.Format("= 1.0 (c &gt; c{0}={1})", Subscript("cr,N", "", false), results.VCPF.C_crN.ToString("0.00", CultureInfo.InvariantCulture)));
                    psiCValues.Add(string.Format("= {0}", results.VCPF.Psi_sn.ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(psiCValues);
                }
                else
                {
                    List<string> psiCValues = new List<string>();
                    psiCValues.Add(string.Format("{0}", SymbolCodes.psi + Subscript("s,N", "", false))); // s,N
                    psiCValues.Add(string.Format("= min [1.0; 0.7 + 0.3 * c / c{0}]", Subscript("cr,N", "", false)));
                    psiCValues.Add(string.Format("= min [1.0; 0.7 + 0.3 * {0} / {1}]",
                        results.VCPF.Cmin.ToString("0.00", CultureInfo.InvariantCulture),
                        results.VCPF.C_crN.ToString("0.00", CultureInfo.InvariantCulture)));
                    psiCValues.Add(string.Format("= {0}", results.VCPF.Psi_sn.ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(psiCValues);
                }

                // Here only the reinforcement code decides, with no hef ≥ 100 branch. Any non-zero
                // code shows the dense-reinforcement formula.
                if (precastElement.Reinforcement == 0)
                {
                    List<string> values = new List<string>();
                    values.Add(string.Format("{0}", SymbolCodes.psi + Subscript("re,N", "", false))); // re,N
                    values.Add(string.Format("= 1.0 ({0})", Resources.MenuResource.WideReinforcement));
                    values.Add("");
                    values.Add(string.Format("= {0}", results.VCPF.Psi_ren.ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(values);
                }
                else
                {
                    // The dense row substitutes the anchor's nominal hef. For example, 60.0 gives
                    // 0.5 + 60.0 / 200.0 = 0.80.
                    List<string> values = new List<string>();
                    values.Add(string.Format("{0}", SymbolCodes.psi + Subscript("re,N", "", false))); // re,N
                    values.Add(string.Format("= min [1.0; 0.5 + h{0} / 200.0]({1})", Subscript("ef", "", false), Resources.MenuResource.DenseReinforcement));
                    values.Add(string.Format("= min [1.0; 0.5 + {0} / 200.0]", GARSARIXAnchor.Hef.ToString("0.0", CultureInfo.InvariantCulture)));
                    values.Add(string.Format("= {0}", results.VCPF.Psi_ren.ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(values);
                }

                // No values are substituted in the eccentricity row. The formula uses the
                // subscript V for the eccentricity.
                List<string> eNValues = new List<string>();
                eNValues.Add(string.Format("{0}", SymbolCodes.psi + Subscript("ec,N", "", false))); // ec,N
                eNValues.Add(string.Format("= min [1.0; 1.0 / (1.0 + 2.0 * e{0} / s{1})]", Subscript("V", "", false), Subscript("cr,N", "", false)));
                eNValues.Add("");
                // The eccentricity factor printed is the product of the two pry-out eccentricity
                // factors. For example, 0.90 · 0.95 = 0.86.
                eNValues.Add(string.Format("= {0}", (results.VCPF.Psi_evc1 * results.VCPF.Psi_evc2).ToString("0.00", CultureInfo.InvariantCulture)));
                rows.Add(eNValues);

                // As in the cone section, ψM,N is written as the fixed text 1.00.
                List<string> meValues = new List<string>(); //= 1
                meValues.Add(string.Format("{0}", SymbolCodes.psi + Subscript("M,N", "", false))); // M,N
                meValues.Add("");
                meValues.Add("");
                meValues.Add(string.Format("= {0}", "1.00")); // 1.00
                rows.Add(meValues);

                // This table closes the pry-out section, and the buffer is cleared before the
                // concrete edge section.
                WriteTableBlock(
                    4, "", null, rows,
                    "", "", "", "", false,
                    pWidth, null,
                    "Center", "Left", "Left", "Center",
                    null, null,
                    false);
                rows.Clear();
                #endregion
                #region Nachweis Betonausbruch am Rand bei Querbeanspruchung
                // The concrete edge section starts with its heading in every case, whether or not
                // the check is relevant.
                if (!isTycRes)
                    WriteFLine(GeneralResource.RSProofTitle7225);
                else
                    WriteFLine(GeneralResource.RSProofTitleD433);
                // When the concrete edge check is not relevant, the note cites supplementary shear
                // reinforcement only if that reinforcement is active on an edge outside the fire
                // case.
                if (!results.VCEF.Relevant)
                {
                    // This is the same condition that later opens the supplementary shear section,
                    // so the note appears exactly when that section follows.
                    if (precastElement.IsSupplementaryReinforcedShear && results.VRSSF.Relevant && results.VRSSF.Edge != 0 && !isTycRes)
                        WriteFLine(string.Format("n/a ({0})", GeneralResource.RSRelyOnSupRe));
                    else
                        WriteFLine("n/a");
                }
                else
                {
                    #region select crossmember
                    // The decisive edge is the one with the highest utilisation Beta, skipping any
                    // edge already covered by supplementary shear reinforcement. The coverage
                    // codes are 1, 8, 2 and 4 for indices 0, 1, 2 and 3. Strict comparison keeps
                    // the earlier index on ties.
                    int checkThis = 0;
                    // edge stays empty unless some index is selected and, for indices 0 and 2, the
                    // wall case matches a switch label.
                    string edge = "";
                    // Beta starts at 0, so only strictly positive utilisations can become
                    // decisive.
                    double Beta = 0;
                    // For example, Beta = [0.4, 0.6, 0.6, 0.2] with VRSSF.Edge = 8: index 0 is
                    // taken, index 1 is skipped as covered, index 2 wins with 0.6 > 0.4, and index
                    // 3 stays below.
                    if (results.VCEF.Beta[0] > Beta)
                    {
                        // Index 0 is skipped when the supplementary shear reinforcement covers
                        // code 1.
                        if (!(results.VRSSF.Edge == 1))
                        {
                            checkThis = 0;
                            Beta = results.VCEF.Beta[0];

                            // The direction label for the side edges depends on wall case and wall
                            // index. The ±z edges are fixed.
                            switch (nWallCase)
                            {
                                // A wall case missing from this switch leaves edge unchanged. If
                                // no later index replaces it, the decisive-case branch below is
                                // not entered.
                                case (int) EnumWallCaseApp.b1P1toP7:
                                    edge = wallIndex == 1 ? "-y" : "+y";
                                    break;
                                case (int) EnumWallCaseApp.b2P1toP6:
                                case (int) EnumWallCaseApp.b2P4toP7:
                                    edge = wallIndex == 1 ? "+x" : "-x";
                                    break;
                                case (int) EnumWallCaseApp.b3P2to5:
                                case (int) EnumWallCaseApp.b6P2to5_90deg:
                                    edge = wallIndex == 1 ? "+y" : "-y";
                                    break;
                                case (int) EnumWallCaseApp.b4P3P4:
                                case (int) EnumWallCaseApp.b5P3P4_90deg:
                                case (int) EnumWallCaseApp.b7P4toP7:
                                case (int) EnumWallCaseApp.b8P4to7_90deg:
                                    edge = wallIndex == 1 ? "+x" : "-x";
                                    break;
                            }
                        }
                    }
                    // Index 1 is skipped for code 8, and its direction is fixed at "-z".
                    if (results.VCEF.Beta[1] > Beta)
                    {
                        if (!(results.VRSSF.Edge == 8))
                        {
                            checkThis = 1;
                            Beta = results.VCEF.Beta[1];
                            edge = "-z";
                        }
                    }
                    // Index 2 is skipped for code 2. Its side labels are the opposite sign of
                    // index 0 for the same wall case and wall index.
                    if (results.VCEF.Beta[2] > Beta)
                    {
                        if (!(results.VRSSF.Edge == 2))
                        {
                            checkThis = 2;
                            Beta = results.VCEF.Beta[2];

                            // The same wall-case groups as for index 0 select the axis, and
                            // wallIndex 1 picks the first label.
                            switch (nWallCase)
                            {
                                case (int) EnumWallCaseApp.b1P1toP7:
                                    edge = wallIndex == 1 ? "+y" : "-y";
                                    break;
                                case (int) EnumWallCaseApp.b2P1toP6:
                                case (int) EnumWallCaseApp.b2P4toP7:
                                    edge = wallIndex == 1 ? "-x" : "+x";
                                    break;
                                case (int) EnumWallCaseApp.b3P2to5:
                                case (int) EnumWallCaseApp.b6P2to5_90deg:
                                    edge = wallIndex == 1 ? "-y" : "+y";
                                    break;
                                case (int) EnumWallCaseApp.b4P3P4:
                                case (int) EnumWallCaseApp.b5P3P4_90deg:
                                case (int) EnumWallCaseApp.b7P4toP7:
                                case (int) EnumWallCaseApp.b8P4to7_90deg:
                                    edge = wallIndex == 1 ? "-x" : "+x";
                                    break;
                            }
                        }
                    }
                    // Index 3 is skipped for code 4, and its direction is fixed at "+z".
                    if (results.VCEF.Beta[3] > Beta)
                    {
                        if (!(results.VRSSF.Edge == 4))
                        {
                            checkThis = 3;
                            Beta = results.VCEF.Beta[3];
                            edge = "+z";
                        }
                    }
                    #endregion
                    // If no Beta is positive or every candidate is covered, edge stays empty. The
                    // else branch then reports reliance on reinforcement and marks the check not
                    // relevant.
                    if (edge != "" && results.VCEF.Relevant)
                    {
                        // This writes the chosen edge index back into the results object, so later
                        // consumers of the results see the decisive case picked for this report.
                        results.VCEF.DecisiveCase = checkThis;
                        // The decisive heading shows the direction label chosen above, for example
                        // "(direction -z)" when index 1 wins.
                        WriteFLine(string.Format("{0} ({1} {2}):", GeneralResource.RSDecisiveSituation, GeneralResource.RSDirection, edge));
                        #region Randabstaende

                        // A primed c'1 is used in all formulas whenever the reduced edge distance
                        // differs from the actual one. Both values are then listed.
                        string tmp = string.Format("c{0}", Subscript("1", "", false));
                        if (results.VCEF.C1[checkThis] != results.VCEF.C_1[checkThis])
                            tmp = string.Format("c'{0}", Subscript("1", "", false));
                        // The actual edge distance c1 of the decisive case is always listed first.
                        List<string> values1 = new List<string>();
                        values1.Add(string.Format("c{0}", Subscript("1", "", false)));
                        values1.Add("");
                        values1.Add("");
                        values1.Add(string.Format("= {0} mm", results.VCEF.C1[checkThis].ToString("0.0", CultureInfo.InvariantCulture)));
                        rows.Add(values1);

                        // The reduced c'1 gets its own row only when the two stored values differ,
                        // by exact comparison.
                        if (results.VCEF.C1[checkThis] != results.VCEF.C_1[checkThis])
                        {
                            List<string> values2 = new List<string>();
                            values2.Add(tmp);
                            values2.Add("");
                            values2.Add("");
                            values2.Add(string.Format("= {0} mm", results.VCEF.C_1[checkThis].ToString("0.0", CultureInfo.InvariantCulture)));
                            rows.Add(values2);
                        }
                        // c2 is listed only when a second edge is present (positive value).
                        if (results.VCEF.C2[checkThis] > 0)
                        {
                            List<string> values3 = new List<string>();
                            values3.Add(string.Format("c{0}", Subscript("2", "", false)));
                            values3.Add("");
                            values3.Add("");
                            values3.Add(string.Format("= {0} mm", results.VCEF.C2[checkThis].ToString("0.0", CultureInfo.InvariantCulture)));
                            rows.Add(values3);
                        }
                        #endregion
                        #region V°Rk,c
                        // symbol holds only the subscript. The V° prefix is added inside the
                        // format strings below.
                        string symbol;
                        if (!isTycRes)
                            symbol = Subscript("Rk,c", "", false);
                        else
                            symbol = Subscript("Rk,c,fi", "", false);
                        // NRkc is a local string holding that subscript, not a number, and fills
                        // placeholder {0} of the formulas.
                        string NRkc = symbol;
                        if (isTycRes)
                        {
                            // The fire design row uses the same factor list as the normal row,
                            // with ",fi" appended to γMc.
                            List<string> visfisValues = new List<string>();
                            visfisValues.Add(string.Format("V{0}", Subscript("Rd,c,fi", "", false))); // VRd,c =
                            visfisValues.Add(string.Format(
                                "= V°{0} * A{1} / A°{1} * {2} * {3} * {4} * {5} * {6} / {7}",
                                NRkc,
                                Subscript("c,V", "", false),
                                SymbolCodes.psi + Subscript("s,V", "", false),
                                SymbolCodes.psi + Subscript("h,V", "", false),
                                SymbolCodes.psi + Subscript("ec,V", "", false),
                                SymbolCodes.psi + Subscript(SymbolCodes.aplha + ",V", "", true),
                                SymbolCodes.psi + Subscript("re,V", "", false),
                                SymbolCodes.gamma + Subscript("Mc", "", false) + Subscript(",fi", "", false)));
                            visfisValues.Add("");
                            // Both variants divide the stored VRkc of the decisive index by the
                            // single GammaMce.
                            visfisValues.Add(string.Format("= {0} kN", (results.VCEF.VRkc[checkThis] / results.VCEF.GammaMce).ToString("0.00", CultureInfo.InvariantCulture)));
                            rows.Add(visfisValues);
                        }
                        else
                        {
                            // For example, VRkc = 15.00 and GammaMce = 1.50 print "= 10.00 kN".
                            List<string> visValues = new List<string>();
                            visValues.Add(string.Format("V{0}", Subscript("Rd,c", "", false))); // VRd,c =
                            visValues.Add(string.Format(
                                "= V°{0} * A{1} / A°{1} * {2} * {3} * {4} * {5} * {6} / {7}",
                                NRkc,
                                Subscript("c,V", "", false),
                                SymbolCodes.psi + Subscript("s,V", "", false),
                                SymbolCodes.psi + Subscript("h,V", "", false),
                                SymbolCodes.psi + Subscript("ec,V", "", false),
                                SymbolCodes.psi + Subscript(SymbolCodes.aplha + ",V", "", true),
                                SymbolCodes.psi + Subscript("re,V", "", false),
                                SymbolCodes.gamma + Subscript("Mc", "", false)));
                            visValues.Add("");
                            visValues.Add(string.Format("= {0} kN", (results.VCEF.VRkc[checkThis] / results.VCEF.GammaMce).ToString("0.00", CultureInfo.InvariantCulture)));
                            rows.Add(visValues);
                        }

                        if (isTycRes)
                        {
                            // fiFactor is printed as 0.20 in the V°Rk,c,fi formula and is used
                            // again below to recover the unreduced value.
                            double fiFactor = 0.2;
                            // The fire row shows the reduced reference resistance as the stored
                            // VRkc0 of the decisive index.
                            List<string> vRkc0FiValues = new List<string>();
                            vRkc0FiValues.Add(string.Format("V°{0}", Subscript("Rk,c", "", false) + Subscript(",fi", "", false)));
                            vRkc0FiValues.Add(string.Format("= {0} * {1}",
                                fiFactor.ToString("0.00", CultureInfo.InvariantCulture),
                                string.Format("V°{0}", Subscript("Rk,c", "", false))));
                            vRkc0FiValues.Add("");
                            vRkc0FiValues.Add(string.Format("= {0} kN", results.VCEF.VRkc0[checkThis].ToString("0.00", CultureInfo.InvariantCulture)));
                            rows.Add(vRkc0FiValues);

                            List<string> vRkc0Values = new List<string>();
                            vRkc0Values.Add(string.Format("V°{0}", Subscript("Rk,c", "", false)));
                            // The formula uses d_nom^α · l_f^β · fck^0.5 · c1^1.5 with k9. The c1
                            // symbol is primed when the reduced distance is in use.
                            vRkc0Values.Add(string.Format(
                                "= k{8} * d{0}ᵅ * l{2}ᵝ * f{4}{5} * {6}{7}",
                                Subscript("nom", "", false),
                                Superscript(SymbolCodes.aplha, "", false),
                                Subscript("f", "", false),
                                Superscript(SymbolCodes.beta, "", false),
                                Subscript("ck", "", false),
                                Superscript("0.5", "", false),
                                tmp,
                                Superscript("1.5", "", false),
                                Subscript("9", "", false)));
                            vRkc0Values.Add(string.Format(
                                "= {8} * {0}{1} * {2}{3} * {4}{5} * {6}{7}",
                                results.VCEF.Dnom.ToString("0.0", CultureInfo.InvariantCulture),
                                Superscript(results.VCEF.Alpha_v[checkThis].ToString("0.000", CultureInfo.InvariantCulture), "", false),
                                results.VCEF.Lf.ToString("0.0", CultureInfo.InvariantCulture),
                                Superscript(results.VCEF.Beta_v[checkThis].ToString("0.000", CultureInfo.InvariantCulture), "", false),
                                fckc,
                                Superscript("0.5", "", false),
                                results.VCEF.C_1[checkThis].ToString("0.0", CultureInfo.InvariantCulture),
                                Superscript("1.5", "", false),
                                results.VCEF.K9));
                            // The stored value is already fire-reduced, so dividing by 0.2 shows
                            // the unreduced V°Rk,c. For example, 3.00 / 0.2 = 15.00 kN.
                            vRkc0Values.Add(string.Format("= {0} kN", (results.VCEF.VRkc0[checkThis] / fiFactor).ToString("0.00", CultureInfo.InvariantCulture)));
                            rows.Add(vRkc0Values);
                        }
                        else
                        {
                            // The normal V°Rk,c row shows the same formula. Its result is the
                            // stored VRkc0 without scaling.
                            List<string> vRkc0Values = new List<string>();
                            vRkc0Values.Add(string.Format("V°{0}", Subscript("Rk,c", "", false)));
                            vRkc0Values.Add(string.Format(
                                "= k{8}* d{0}ᵅ * l{2}ᵝ * f{4}{5} * {6}{7}",
                                Subscript("nom", "", false),
                                Superscript(SymbolCodes.aplha, "", false),
                                Subscript("f", "", false),
                                Superscript(SymbolCodes.beta, "", false),
                                Subscript("ck", "", false),
                                Superscript("0.5", "", false),
                                tmp,
                                Superscript("1.5", "", false),
                                Subscript("9", "", false)));
                            // α and β are printed with three decimals as superscripts, and c1 is
                            // the reduced distance C_1.
                            vRkc0Values.Add(string.Format(
                                "= {8} * {0}{1} * {2}{3} * {4}{5} * {6}{7}",
                                results.VCEF.Dnom.ToString("0.0", CultureInfo.InvariantCulture),
                                Superscript(results.VCEF.Alpha_v[checkThis].ToString("0.000", CultureInfo.InvariantCulture), "", false),
                                results.VCEF.Lf.ToString("0.0", CultureInfo.InvariantCulture),
                                Superscript(results.VCEF.Beta_v[checkThis].ToString("0.000", CultureInfo.InvariantCulture), "", false),
                                fckc,
                                Superscript("0.5", "", false),
                                results.VCEF.C_1[checkThis].ToString("0.0", CultureInfo.InvariantCulture),
                                Superscript("1.5", "", false),
                                results.VCEF.K9));
                            // The normal result column shows VRkc0 directly, with no fire factor
                            // applied.
                            vRkc0Values.Add(string.Format("= {0} kN", results.VCEF.VRkc0[checkThis].ToString("0.00", CultureInfo.InvariantCulture)));
                            rows.Add(vRkc0Values);
                        }

                        // α = 0.1 · (lf / c1)^0.5. For example, lf = 80 and c1 = 100 give 0.1 ·
                        // 0.894 = 0.089.
                        List<string> valuesAlpha = new List<string>();
                        valuesAlpha.Add(string.Format("{0}", SymbolCodes.aplha));
                        valuesAlpha.Add(string.Format("= 0.1 * (l{0} / {1}){2}", Subscript("f", "", false), tmp, Superscript("0.5", "", false)));
                        valuesAlpha.Add(string.Format("= 0.1 * ({0} / {1}){2}",
                            results.VCEF.Lf.ToString("0.0", CultureInfo.InvariantCulture),
                            results.VCEF.C_1[checkThis].ToString("0.0", CultureInfo.InvariantCulture),
                            Superscript("0.5", "", false)));
                        valuesAlpha.Add(string.Format("= {0}", results.VCEF.Alpha_v[checkThis].ToString("0.000", CultureInfo.InvariantCulture)));
                        rows.Add(valuesAlpha);

                        // β = 0.1 · (dnom / c1)^0.2. For example, dnom = 12 and c1 = 100 give 0.1
                        // · 0.654 = 0.065.
                        List<string> valuesBeta = new List<string>();
                        valuesBeta.Add(string.Format("{0}", SymbolCodes.beta));
                        valuesBeta.Add(string.Format("= 0.1 * (d{0} / {1}){2}", Subscript("nom", "", false), tmp, Superscript("0.2", "", false)));
                        valuesBeta.Add(string.Format("= 0.1 * ({0} / {1}){2}",
                            results.VCEF.Dnom.ToString("0.0", CultureInfo.InvariantCulture),
                            results.VCEF.C_1[checkThis].ToString("0.0", CultureInfo.InvariantCulture),
                            Superscript("0.2", "", false)));
                        valuesBeta.Add(string.Format("= {0}", results.VCEF.Beta_v[checkThis].ToString("0.000", CultureInfo.InvariantCulture)));
                        rows.Add(valuesBeta);

                        // The shear area ratio is computed from the decisive index's A_cV and
                        // A_cV0.
                        List<string> valuesACV = new List<string>();
                        valuesACV.Add(string.Format("A{0} / A°{0}", Subscript("c,V", "", false)));
                        valuesACV.Add("");
                        valuesACV.Add(string.Format("= {0} / {1}",
                            results.VCEF.A_cV[checkThis].ToString("0.00", CultureInfo.InvariantCulture),
                            results.VCEF.A_cV0[checkThis].ToString("0.00", CultureInfo.InvariantCulture)));
                        valuesACV.Add(string.Format("= {0}", (results.VCEF.A_cV[checkThis] / results.VCEF.A_cV0[checkThis]).ToString("0.00", CultureInfo.InvariantCulture)));
                        rows.Add(valuesACV);

                        // The substituted ψs,V uses the reduced c'1 and the actual c2. A negative
                        // c2 means there is no second edge and leaves the column blank.
                        string psiSundi = string.Format("= min [1.0; 0.7 + 0.3 * {1} / (1.5 * {0})]",
                            results.VCEF.C_1[checkThis].ToString("0.0", CultureInfo.InvariantCulture),
                            results.VCEF.C2[checkThis].ToString("0.0", CultureInfo.InvariantCulture));
                        if (results.VCEF.C2[checkThis] < 0)
                            psiSundi = "";
                        // The ψs,V row prints its formula with the primed or plain c1 symbol,
                        // depending on tmp.
                        List<string> valuesC2_2 = new List<string>();
                        valuesC2_2.Add(string.Format("{0}", SymbolCodes.psi + Subscript("s,V", "", false))); // Psi_sv
                        valuesC2_2.Add(string.Format("= min [1.0; 0.7 + 0.3 * c{0} / (1.5 * {1})]", Subscript("2", "", false), tmp));
                        valuesC2_2.Add(psiSundi);
                        valuesC2_2.Add(string.Format("= {0}", results.VCEF.Psi_sv[checkThis].ToString("0.00", CultureInfo.InvariantCulture)));
                        rows.Add(valuesC2_2);

                        // ψh,V = max[1; (1.5 · c1 / h)^0.5]. For example, c1 = 100 and h = 100
                        // give √1.5 ≈ 1.22.
                        List<string> valuesC2_1 = new List<string>();
                        valuesC2_1.Add(string.Format("{0}", SymbolCodes.psi + Subscript("h,V", "", false))); // Psi_hv
                        valuesC2_1.Add(string.Format("= max [1.0; (1.5 * {0} / h){1}]", tmp, Superscript("0.5", "", false)));
                        valuesC2_1.Add(string.Format("= max [1.0; (1.5 * {0} / {1}){2}]",
                            results.VCEF.C_1[checkThis].ToString("0.0", CultureInfo.InvariantCulture),
                            results.VCEF.Hc[checkThis].ToString("0.0", CultureInfo.InvariantCulture),
                            Superscript("0.5", "", false)));
                        valuesC2_1.Add(string.Format("= {0}", results.VCEF.Psi_hv[checkThis].ToString("0.00", CultureInfo.InvariantCulture)));
                        rows.Add(valuesC2_1);

                        // ψec,V = 1 / (1 + 2 · eV / (3 · c1)). For example, eV = 0 gives 1.00 for
                        // any c1.
                        List<string> valuesE2 = new List<string>();
                        valuesE2.Add(string.Format("{0}", SymbolCodes.psi + Subscript("ec,V", "", false))); // Psi_ecv
                        valuesE2.Add(string.Format("= min [1.0; (1 / (1 + 2 * e{0} / (3 * {1}))]", Subscript("v", "", false), tmp));
                        valuesE2.Add(string.Format("= min [1.0; (1 / (1 + 2 * {0} / (3 * {1}))]",
                            results.VCEF.EcV[checkThis].ToString("0.0", CultureInfo.InvariantCulture),
                            results.VCEF.C_1[checkThis].ToString("0.0", CultureInfo.InvariantCulture)
                            ));
                        valuesE2.Add(string.Format("= {0}", results.VCEF.Psi_ecv[checkThis].ToString("0.00", CultureInfo.InvariantCulture)));
                        rows.Add(valuesE2);

                        // The load-direction factor row shows the formula only, with the stored
                        // Psi_alphav as result.
                        List<string> valuesRefject = new List<string>();
                        valuesRefject.Add(string.Format("{0}", SymbolCodes.psi + Subscript(SymbolCodes.aplha + ",V", "", true)));
                        valuesRefject.Add(string.Format("= max [1.0; (1 / (cos{0}{1}{2} + 0.5 * sin{0}{1}{2})){3}]", SymbolCodes.aplha, Subscript("V", "", false), Superscript("2", "", false), Superscript("0.5", "", false)));
                        valuesRefject.Add("");
                        valuesRefject.Add(string.Format("= {0}", results.VCEF.Psi_alphav[checkThis].ToString("0.00", CultureInfo.InvariantCulture)));
                        rows.Add(valuesRefject);

                        // The ψre,V note is built from crack state and edge-reinforcement code: 1
                        // is straight bars, 2 is bars with stirrups plus the hef versus 2.5 · cnom
                        // comparison, and anything else is no edge reinforcement.
                        string cracked = MITALOR.ViewModel.Resources.MenuResource.UncrackedConcrete;
                        // Uncracked concrete keeps the uncracked label whatever the edge
                        // reinforcement code.
                        if (precastElement.IsCracked)
                        {
                            // Code 1 appends the straight-bar label to the cracked-concrete text.
                            if (precastElement.EdgeReinforcement == 1)
                                cracked = MITALOR.ViewModel.Resources.MenuResource.CrackedConcrete + ", " + MITALOR.ViewModel.Resources.MenuResource.StraightEdgeReinforcement;
                            else if (precastElement.EdgeReinforcement == 2)
                            {
                                cracked = MITALOR.ViewModel.Resources.MenuResource.CrackedConcrete + ", " + MITALOR.ViewModel.Resources.MenuResource.StraightEdgeReinforcementAndStirrups;
                                // For example, hef = 60 and cnom = 30 give 60 < 75, so the "less
                                // than 2.5c_nom" text is appended.
                                if (GARSARIXAnchor.Hef < 2.5 * precastElement.Cnom[SellaVia.Measurement.Linear.mm])
                                    cracked += " h" + Subscript("ef", "", false) + SymbolCodes.LessThan + "2.5c" + Subscript("nom", "", false);
                                else
                                    cracked += " h" + Subscript("ef", "", false) + "≥2.5c" + Subscript("nom", "", false);
                            }
                            else
                                cracked = MITALOR.ViewModel.Resources.MenuResource.CrackedConcrete + ", " + MITALOR.ViewModel.Resources.MenuResource.NoEdgeReinforcement;
                        }
                        // The ψre,V row shows only the descriptive text in parentheses and the
                        // stored Psi_rev.
                        List<string> values4 = new List<string>();
                        values4.Add(string.Format("{0}", SymbolCodes.psi + Subscript("re,V", "", false)));
                        values4.Add(string.Format("({0})", cracked));
                        values4.Add("");
                        values4.Add(string.Format("= {0}", results.VCEF.Psi_rev[checkThis].ToString("0.00", CultureInfo.InvariantCulture)));
                        rows.Add(values4);
                        // The fire tables use wider formula columns, and that width then also
                        // applies to the later tables.
                        if (isTycRes)
                        {
                            pWidth = new List<int>() { 65, 330, 260, 100 };
                        }
                        // The concrete edge table is written once for the decisive case only.
                        WriteTableBlock(
                            4, "", null, rows,
                            "", "", "", "", false,
                            pWidth, null,
                            "Center", "Left", "Left", "Center",
                            null, null,
                            false);
                        rows.Clear();
                        #endregion
                        //OP Kippmoment
                        double refMometHSarf = Math.Min(GARSARIXAnchor.Hef * 10, GARSARIXAnchor.Dnom * 60);
                        // The tilting check runs only when c1 is below min(10 · hef, 60 · dnom).
                        // For example, hef 50 and dnom 12 give min(500, 720) = 500 mm.
                        if (results.VCEF.C1[checkThis] < refMometHSarf)
                        {
                            // A positive Beta_Vh produces the tilting table; otherwise a hint
                            // block is written.
                            if (results.VCEF.Beta_Vh > 0)
                            {
                                WriteFLine(GeneralResource.RSProofTitleDAfStb615);
                                // The thread size is parsed from the thread name after its first
                                // character, for example "M12" gives 12. A parse failure leaves it
                                // 0, and hef then limits to 0.
                                double.TryParse(((IFastener)GARSARIXAnchor).Thread.Substring(1), out double size);

                                // hef is capped at 6 · d for this check. For example, hef = 80
                                // with M12 gives min(80, 72) = 72 mm.
                                double hef = Math.Min(GARSARIXAnchor.Hef, 6 * size);

                                // αh = (hef − a3) / (e1 + hef). For example, (72 − 10) / (20 + 72)
                                // ≈ 0.67.
                                double K = (hef - results.VCEF.A3) / (results.VSSF.Lever + hef);

                                // The VRd,h,M row shows its formula and the stored VRdhM, with no
                                // substitution.
                                List<string> VVRckMValues = new List<string>();
                                VVRckMValues.Add(string.Format("V{0}", Subscript("Rd,h,M", "", false))); // VRd,h =
                                VVRckMValues.Add(string.Format("= ({0}{1} * M{2} / (e{3} + a{4})) / {5}{6}", SymbolCodes.aplha, Subscript("M", "", false), Subscript("Rk,s", "", false), Subscript("1", "", false), Subscript("3", "", false), SymbolCodes.gamma, Subscript("Ms", "", false)));
                                VVRckMValues.Add("");
                                VVRckMValues.Add(string.Format("= {0} kN", results.VCEF.VRdhM.ToString("0.00", CultureInfo.InvariantCulture)));
                                rows.Add(VVRckMValues);

                                // The αh substituted here is the locally computed K. VRdh is
                                // printed from results.
                                List<string> VVRckValues = new List<string>();
                                VVRckValues.Add(string.Format("V{0}", Subscript("Rd,h", "", false))); // VRd,h =
                                VVRckValues.Add(string.Format("= {0}{1} * V{2}", SymbolCodes.aplha, Subscript("h", "", false), Subscript("Rd,min", "", false)));
                                VVRckValues.Add(string.Format("= {0} * {1}",
                                    K.ToString("0.00", CultureInfo.InvariantCulture),
                                    results.VCEF.VRdmin.ToString("0.00", CultureInfo.InvariantCulture)));
                                VVRckValues.Add(string.Format("= {0} kN", results.VCEF.VRdh.ToString("0.00", CultureInfo.InvariantCulture)));
                                rows.Add(VVRckValues);

                                // VRd,min is the smallest of the three design shear resistances
                                // and is printed from the stored value.
                                List<string> min1Values = new List<string>();
                                min1Values.Add(string.Format("V{0}", Subscript("Rd,min", "", false)));
                                min1Values.Add(string.Format("= min[V{0}/{1}{2}; V{3}/{1}{4}; V{5}/{1}{4}]", Subscript("Rk,s", "", false), SymbolCodes.gamma, Subscript("Ms", "", false), Subscript("Rk,c", "", false), Subscript("Mc", "", false), Subscript("Rk,cp", "", false)));
                                min1Values.Add("");
                                min1Values.Add(string.Format("= {0} kN", results.VCEF.VRdmin.ToString("0.00", CultureInfo.InvariantCulture)));
                                rows.Add(min1Values);

                                // The αh row repeats the local computation. For example, "(72.0 -
                                // 10.0) / (20.0 + 72.0)" gives 0.67.
                                List<string> VVRckMksc1Values = new List<string>();
                                VVRckMksc1Values.Add(string.Format("{0}{1}", SymbolCodes.aplha, Subscript("h", "", false)));
                                VVRckMksc1Values.Add(
                                    string.Format(
                                        "= (h{0} - a{1}) / (e{2} + h{0})",
                                        Subscript("ef","",false),
                                        Subscript("3","",false),
                                        Subscript("1","",false)
                                        )
                                    );
                                VVRckMksc1Values.Add(
                                    string.Format(
                                        "= ({0} - {1}) / ({2} + {0})",
                                        hef.ToString("0.0", CultureInfo.InvariantCulture),
                                        results.VCEF.A3.ToString("0.0", CultureInfo.InvariantCulture),
                                        results.VSSF.Lever.ToString("0.0", CultureInfo.InvariantCulture)
                                        )
                                    );
                                VVRckMksc1Values.Add(string.Format("= {0}", K.ToString("0.00", CultureInfo.InvariantCulture)));
                                rows.Add(VVRckMksc1Values);

                                // The hef row shows the anchor's hef and 6 · d, with the capped
                                // result.
                                List<string> hefValues = new List<string>();
                                hefValues.Add(string.Format("h{0}", Subscript("ef", "", false)));
                                hefValues.Add(string.Format("≤ 6 x d", Subscript("ef","",false)));
                                hefValues.Add(
                                    string.Format(
                                        "= min [{0}; 6.0 x {1}]",
                                        GARSARIXAnchor.Hef.ToString("0.0"),
                                        size.ToString("0.0", CultureInfo.InvariantCulture)
                                        )
                                    );
                                hefValues.Add(string.Format("= {0} mm", hef.ToString("0.0", CultureInfo.InvariantCulture)));
                                rows.Add(hefValues);

                                // The tilting table ends the decisive-case block, and the buffer
                                // is cleared for the supplementary shear section.
                                WriteTableBlock(
                                    4, "", null, rows,
                                    "", "", "", "", false,
                                    pWidth, null,
                                    "Center", "Left", "Left", "Center",
                                    null, null,
                                    false);
                                rows.Clear();
                            }
                            else
                            {
                                // When no tilting resistance is available, the hint text depends
                                // on whether the extended program variant is enabled.
                                if (IsPlusVersionEnabled)
                                {
                                    // The two hint variants differ only in the hint resource,
                                    // RSKippmomentHint or RSKippmomentHint2.
                                    string headLine = GeneralResource.RSHintLinesHeader;
                                    List<string> hint = new List<string>();
                                    hint.Add(GeneralResource.RSKippmomentHint);
                                    WriteFTextBlock(headLine, hint);
                                }
                                else
                                {
                                    string headLine = GeneralResource.RSHintLinesHeader;
                                    List<string> hint = new List<string>();
                                    hint.Add(GeneralResource.RSKippmomentHint2);
                                    WriteFTextBlock(headLine, hint);
                                }
                            }
                        }
                    }
                    else
                    {
                        // This branch is reached when no edge label was set. The report then
                        // states reliance on the supplementary reinforcement.
                        WriteFLine(string.Format("n/a ({0})", GeneralResource.RSRelyOnSupRe));
                        // This write-back makes later readers of results see the edge check as not
                        // relevant.
                        results.VCEF.Relevant = false;
                    }
                }
                #endregion
                #region Nachweis der Anordnung von zusätzlicher Querbewehrung nach EN 1992-4:2018
                // The widths are reset for the supplementary shear tables regardless of whether
                // the fire branch changed them.
                pWidth = new List<int>() { 70, 310, 269, 106 };
                // The supplementary shear section requires reinforcement, a relevant check and a
                // non-zero edge code, and is skipped in the fire case.
                if (precastElement.IsSupplementaryReinforcedShear && results.VRSSF.Relevant && results.VRSSF.Edge != 0 && !isTycRes)
                {
                    WriteFLine(GeneralResource.RSProofTitle72262);
                    // crossmember stays empty for any code other than 1, 2, 4 or 8, leaving the
                    // direction blank in the heading.
                    string crossmember = "";
                    // Edge codes 1 and 2 map to ±y in application case 0 and to ±x otherwise.
                    // Codes 4 and 8 are +z and −z. Any other code leaves the label empty.
                    switch (results.VRSSF.Edge)
                    {
                        case 1:
                            // The ±y or ±x choice depends only on pos2report.ApplicationCase being
                            // 0.
                            crossmember = pos2report.ApplicationCase == 0 ? "+y" : "+x";
                            break;
                        case 2:
                            crossmember = pos2report.ApplicationCase == 0 ? "-y" : "-x";
                            break;
                        // Codes 4 and 8 give the fixed z directions, the same as indices 3 and 1
                        // in the edge selection above.
                        case 4:
                            crossmember = "+z";
                            break;
                        case 8:
                            crossmember = "-z";
                            break;
                    }
                    // This heading is written twice in the section, once before the resistance
                    // table and again before the anchorage table.
                    WriteFLine(string.Format("{0} ({1} {2}):", GeneralResource.RSDecisiveSituation, GeneralResource.RSDirection, crossmember));
                    // The single-bar area is π · ds² / 4. For example, ds = 10 gives 78.54 mm².
                    double As = Math.Pow(results.VRSSF.Ds, 2.0) * Math.PI / 4;
                    // The design row divides NRkre by GammaMsre from the shear reinforcement
                    // results.
                    List<string> valuesRTFK0 = new List<string>();
                    valuesRTFK0.Add(string.Format("N{0}", Subscript("Rd,re", "", false))); // NRd,re =
                    valuesRTFK0.Add(string.Format("= N{0} / {1}", Subscript("Rk,re", "", false), SymbolCodes.gamma + Subscript("Ms,re", "", false)));
                    valuesRTFK0.Add(string.Format(
                        "= {0} / {1}",
                        results.VRSSF.NRkre.ToString("0.00", CultureInfo.InvariantCulture),
                        results.VRSSF.GammaMsre.ToString("0.00", CultureInfo.InvariantCulture)));
                    valuesRTFK0.Add(string.Format(
                        "= {0} kN",
                        (results.VRSSF.NRkre / results.VRSSF.GammaMsre).ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(valuesRTFK0);

                    // The characteristic row prints k6 in the k10 position, then legs, As and fyk
                    // over 1000. For example, 0.5 · 2 · 78.54 · 500 / 1000 = 39.27 kN.
                    List<string> valuesRTFK = new List<string>();
                    valuesRTFK.Add(string.Format("N{0}", Subscript("Rk,re", "", false))); // NRk,re = ;
                    valuesRTFK.Add(string.Format(
                        "= k{0} * n{3} * A{1} * f{2}",
                        Subscript("10", "", false), // k10
                        Subscript("s,re,i", "", false), // As,re,i
                        Subscript("yk,re", "", false), // f'yk,re
                        Subscript("re", "", false)
                        ));
                    // The result column prints the stored NRkre, not the product of the
                    // substituted terms.
                    valuesRTFK.Add(string.Format(
                        "= {0} * {1} * {2} * {3} / 1000.0",
                        results.VRSSF.k6.ToString("0.0", CultureInfo.InvariantCulture),
                        results.VRSSF.LegNum.ToString("0", CultureInfo.InvariantCulture),
                        As.ToString("0.00", CultureInfo.InvariantCulture),
                        results.VRSSF.Fyk.ToString("0.0", CultureInfo.InvariantCulture)));
                    valuesRTFK.Add(string.Format(
                        "= {0} kN",
                        (results.VRSSF.NRkre).ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(valuesRTFK);

                    // es = cnom + ds / 2, and d = min(h − es, 2 · c1, 2 · hef), with z taken as
                    // 0.85 · d. A negative thickness becomes MaxValue, so the thickness term drops
                    // out. For example, min(200 − 35, 300, 160) = 160 gives z = 136 mm.
                    double c1p = precastElement.Cnom[SellaVia.Measurement.Linear.mm] + results.VRSSF.Ds / 2;
                    double edgeAxis = thickness < 0 ? double.MaxValue : thickness;
                    string height = thickness < 0 ? "∞" : thickness.ToString("0.0", CultureInfo.InvariantCulture);
                    double zmax = edgeAxis - (precastElement.Cnom[SellaVia.Measurement.Linear.mm] + results.VRSSF.Ds / 2);
                    // Perm1 is the reinforcement result's c1, used both as a cap for d and in the
                    // printed d formula.
                    double Perm1 = results.VRSSF.C1;
                    zmax = Math.Min(zmax, 2 * Perm1);
                    zmax = Math.Min(zmax, 2 * GARSARIXAnchor.Hef);

                    // NEd,re = (es / z + 1) · VEd. For example, es 35, z 136 and VEd 10 give 12.57
                    // kN. The result column shows the stored NEdre.
                    List<string> WaterHammer = new List<string>();
                    WaterHammer.Add(string.Format("N{0}", Subscript("Ed,re", "", false)));
                    WaterHammer.Add(string.Format(
                       "= (e{0} / z + 1) * V{1}",
                       Subscript("s", "", false),
                       Subscript("Ed", "", false)));
                    // z is printed as 0.85 · zmax with one decimal, and VEd with two.
                    WaterHammer.Add(string.Format(
                        "= ({0} / {1} + 1) * {2}",
                       c1p.ToString("0.0", CultureInfo.InvariantCulture),
                       (zmax * 0.85).ToString("0.0", CultureInfo.InvariantCulture),
                       results.VRSSF.VEd.ToString("0.00", CultureInfo.InvariantCulture)));
                    WaterHammer.Add(string.Format(
                        "= {0} kN",
                       results.VRSSF.NEdre.ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(WaterHammer);

                    // es is printed with two decimals in the result and one in the substitution.
                    List<string> WaterHammer2 = new List<string>();
                    WaterHammer2.Add(string.Format("e{0}", Subscript("s", "", false)));
                    WaterHammer2.Add(string.Format(
                        "= c{0} + d{1} / 2",
                        Subscript("nom", "", false),
                        Subscript("s", "", false)));
                    WaterHammer2.Add(string.Format(
                        "= {0} + {1} / 2",
                       precastElement.Cnom[SellaVia.Measurement.Linear.mm].ToString("0.0", CultureInfo.InvariantCulture),
                       results.VRSSF.Ds.ToString("0.0", CultureInfo.InvariantCulture)));
                    WaterHammer2.Add(string.Format(
                        "= {0} mm",
                       (c1p).ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(WaterHammer2);

                    // The z row shows 0.85 · d with the d derived above.
                    List<string> WaterHammer3 = new List<string>();
                    WaterHammer3.Add("z");
                    WaterHammer3.Add(string.Format(
                       "≈ 0.85 * d"));
                    WaterHammer3.Add(string.Format(
                        "= 0.85 * {0}",
                        zmax.ToString("0.0", CultureInfo.InvariantCulture)));
                    WaterHammer3.Add(string.Format(
                        "= {0} mm",
                       (0.85 * zmax).ToString("0.00", CultureInfo.InvariantCulture)));
                    rows.Add(WaterHammer3);

                    // The d row lists h − es, 2 · hef and 2 · c1 in the order they are applied in
                    // zmax.
                    List<string> Underpressure4 = new List<string>();
                    Underpressure4.Add("d");
                    Underpressure4.Add(string.Format(
                        "= min [h - e{0}; 2 * h{1}; 2 * c{2}]",
                        Subscript("s", "", false),
                        Subscript("ef", "", false),
                        Subscript("1", "", false)

                    ));
                    // For example, "min [200.0 - 35.0; 2 * 80.0; 2 * 150.0]" gives d = 160.0 mm.
                    Underpressure4.Add(string.Format(
                        "= min [{0} - {1}; 2 * {2}; 2 * {3}]",
                        height,
                        c1p.ToString("0.0", CultureInfo.InvariantCulture),
                        GARSARIXAnchor.Hef.ToString("0.0", CultureInfo.InvariantCulture),
                        Perm1.ToString("0.0", CultureInfo.InvariantCulture)
                    ));
                    Underpressure4.Add(string.Format(
                        "= {0} mm",
                       (zmax).ToString("0.0", CultureInfo.InvariantCulture)));
                    rows.Add(Underpressure4);

                    // This table holds the five resistance and lever-arm rows of the supplementary
                    // shear reinforcement.
                    WriteTableBlock(
                        4, "", null, rows,
                        "", "", "", "", false,
                        pWidth, null,
                        "Center", "Left", "Left", "Center",
                        null, null,
                        false);
                    rows.Clear();

                    // After the table come the anchorage heading, a hint, the anchorage-length
                    // title and the decisive direction again.
                    WriteFLine(GeneralResource.RSProofTitle72263, "Black", false, "", "", true);
                    WriteFLine(GeneralResource.RSProofHint72263);
                    WriteFLine(GeneralResource.RSProofTitle842_S);
                    // crossmember from the switch above is reused here for the anchorage part.
                    WriteFLine(string.Format("{0} ({1} {2}):", GeneralResource.RSDecisiveSituation, GeneralResource.RSDirection, crossmember));
                    // The needed length is α · lb,rqd from the shear anchorage results.
                    double lneededShear = results.VRSAF.Alpha * results.VRSAF.Lbrqd;
                    // For example, α 1.0, lb,rqd 300 and ds 12 give lb,min = max(120, 100, 90) =
                    // 120 and lbd = max(120, 300) = 300 mm.
                    double lminShear = Math.Max(10 * results.VRSAF.Ds, 100);
                    // Unlike the tension case, this lb,min uses 0.3 · lb,rqd without the α factor.
                    // The displayed formula on the next lines matches that.
                    lminShear = Math.Max(lminShear, 0.3 * results.VRSAF.Lbrqd);

                    // As in the tension case, the lbd result turns red when VRSAF.LdbTooLong is
                    // set.
                    List<string> valuesRSAF1 = new List<string>();
                    valuesRSAF1.Add(string.Format("l{0}", Subscript("bd", "", false))); // l_bd
                    valuesRSAF1.Add(string.Format("= max [{0}{1} * l{2}; l{3}]", SymbolCodes.aplha, Subscript("1", "", false), Subscript("b,rqd", "", false), Subscript("b,min", "", false)));
                    valuesRSAF1.Add(string.Format("= max [{0} * {1}; {2}]",
                        results.VRSAF.Alpha.ToString("0.0", CultureInfo.InvariantCulture),
                        results.VRSAF.Lbrqd.ToString("0.0", CultureInfo.InvariantCulture),
                        lminShear.ToString("0.0", CultureInfo.InvariantCulture)
                        ));
                    // The red Span is embedded markup in the cell text and must stay well-formed.
                    valuesRSAF1.Add(results.VRSAF.LdbTooLong ?
                        string.Format("<Span Foreground=\"Red\">= {0} mm</Span>", Math.Max(lminShear, lneededShear).ToString("0.0", CultureInfo.InvariantCulture)) :
                        string.Format("= {0} mm", Math.Max(lminShear, lneededShear).ToString("0.0", CultureInfo.InvariantCulture))
                        );
                    rows.Add(valuesRSAF1);

                    // The shear lb,min row shows 0.3 · lb,rqd without α, consistent with
                    // lminShear.
                    List<string> valuesRSAF2 = new List<string>();
                    valuesRSAF2.Add(string.Format("l{0}", Subscript("b,min", "", false))); // l_b,min
                    valuesRSAF2.Add(string.Format("= max [0.3 * l{0}; 10 * d{1}; 100.0]", Subscript("b,rqd", "", false), Subscript("s", "", false)));
                    valuesRSAF2.Add(string.Format("= max [0.3 * {0}; 10.0 * {1}; 100.0]",
                        results.VRSAF.Lbrqd.ToString("0.0", CultureInfo.InvariantCulture),
                        results.VRSAF.Ds.ToString("0.0", CultureInfo.InvariantCulture)));
                    valuesRSAF2.Add(string.Format("= {0} mm", lminShear.ToString("0.0", CultureInfo.InvariantCulture)));
                    rows.Add(valuesRSAF2);

                    // Only half the legs count as provided area for the shear anchorage. For
                    // example, 4 legs · 78.54 / 2 = 157.1 mm².
                    double asexist2 = 0.5 * results.VRSAF.LegNum * results.VRSAF.As;

                    // The lb,rqd row uses asexist2, the halved provided area, as As,vorh.
                    List<string> valuesRSAF3 = new List<string>();
                    valuesRSAF3.Add(string.Format("l{0}", Subscript("b,rqd", "", false))); // l_b,rqd
                    valuesRSAF3.Add(string.Format(
                        "= d{0} / 4.0 * f{1} / ({5} * f{2}) * A{3} / A{4}",
                        Subscript("s", "", false),
                        Subscript("yk", "", false),
                        Subscript("bd", "", false),
                        Subscript("s,re,erf", "", false),
                        Subscript("s,re,vorh", "", false),
                        SymbolCodes.gamma + Subscript("Ms,re", "", false)));
                    // γMs,re is read from the shear resistance results (VRSSF), and the remaining
                    // values from VRSAF.
                    valuesRSAF3.Add(string.Format(
                        "= {0} / 4.0 * {1} / ({5} * {2}) * {3} / {4}",
                        results.VRSAF.Ds.ToString("0.0", CultureInfo.InvariantCulture),
                        results.VRSAF.Fyk.ToString("0.0", CultureInfo.InvariantCulture),
                        results.VRSAF.Fbd.ToString("0.00", CultureInfo.InvariantCulture),
                        results.VRSAF.Asrqd.ToString("0.0", CultureInfo.InvariantCulture),
                        asexist2.ToString("0.0", CultureInfo.InvariantCulture),
                        results.VRSSF.GammaMsre.ToString("F2")));
                    valuesRSAF3.Add(string.Format("= {0} mm", results.VRSAF.Lbrqd.ToString("0.0", CultureInfo.InvariantCulture)));
                    rows.Add(valuesRSAF3);

                    WriteTableBlock(
                        4, "", null, rows,
                        "", "", "", "", false,
                        pWidth, null,
                        "Center", "Left", "Left", "Center",
                        null, null,
                        false
                        );
                    rows.Clear();

                    // The shear hint follows the same pattern as the tension hint, with its own
                    // title and image.
                    List<string> hintl = new List<string>();
                    hintl.Add(GeneralResource.RSSupReSHint);
                    List<string> hint = hintl;
                    // The Paragraph and Figure tags opened here are closed in reverse order after
                    // the image.
                    sb.Append("<Paragraph KeepTogether=\"True\">");
                    sb.Append("<Figure CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"-12\">");
                    WriteFTextBlock(GeneralResource.RSSupReSHintTitle, hint);
                    // The pack URI points to a resource compiled into the MITALOR.Windows.Controls
                    // assembly.
                    string uri = $"pack://application:,,,/MITALOR.Windows.Controls;component/Images/Zusatzbewehrung_shear.png";
                    WriteImage(uri, 300, 500);
                    sb.Append("</Figure>");
                    sb.Append("</Paragraph>");
                }
                #endregion
            }
            #endregion

            #region Querzug-Zugbeanspruchung
            // This empty section with BreakPageBefore starts the combined-load chapter on a new
            // page.
            sb.Append("<Section BreakPageBefore=\"true\">");
            sb.Append("</Section>");
            // The combined-load heading also uses size argument "14".
            if (!isTycRes)
                WriteFLine(GeneralResource.RSProofTitle723, "Black", true, "", "14");
            else
                WriteFLine(GeneralResource.RSProofTitleD44, "Black", true, "", "14");
            // A missing combined-load result skips its subsection entirely, without an n/a line.
            if (results.VCTSSF != null)
            {
                // The steel interaction subsection writes its heading whenever its result object
                // exists.
                WriteFLine(GeneralResource.RSProofTitle7231);
                // A non-relevant steel interaction prints n/a with the lever-arm hint.
                if (results.VCTSSF.Relevant == true)
                {
                    // Both "F3" and "0.000" give three decimals, so 0.5 prints as "0.500" in every
                    // cell.
                    string s1, s2, s3;
                    s1 = results.VCTSSF.NBeta.ToString("F3", CultureInfo.InvariantCulture);
                    s2 = results.VCTSSF.VBeta.ToString("F3", CultureInfo.InvariantCulture);
                    s3 = results.VCTSSF.Beta.ToString("0.000", CultureInfo.InvariantCulture);
                    // An unbounded utilisation, either MaxValue or +∞, is printed as ∞, and the
                    // sum is then also shown as ∞.
                    if (results.VCTSSF.NBeta == Double.MaxValue || Double.IsPositiveInfinity(results.VCTSSF.NBeta))
                    {
                        s1 = "∞";
                        s3 = "∞";
                    }
                    if (results.VCTSSF.VBeta == Double.MaxValue || Double.IsPositiveInfinity(results.VCTSSF.VBeta))
                    {
                        s2 = "∞";
                        s3 = "∞";
                    }

                    // The steel interaction uses the squares of βN and βV. The sum column prints
                    // the stored Beta, or ∞.
                    List<string> betaApproach = new List<string>();
                    betaApproach.Add(string.Format("{0}{1}{2} + {0}{1}{3}", SymbolCodes.beta, Superscript("2"), Subscript("N"), Subscript("V")));
                    betaApproach.Add(string.Format("= (N{0}/N{1}){2} + (V{0}/V{1}){2}", Subscript("Ed"), Subscript("Rd,s"), Superscript("2")));
                    // An infinite part appears as "∞" with the ² superscript.
                    betaApproach.Add(string.Format("= {0}{2} + {1}{2}", s1, s2, Superscript("2")));
                    betaApproach.Add("= " + s3);
                    rows.Add(betaApproach);

                    // The single-row interaction table uses whatever widths were set last.
                    WriteTableBlock(
                        4, "", null, rows,
                        "", "", "", "", false,
                        pWidth, null,
                        "Center", "Left", "Left", "Center",
                        null, null,
                        false);
                    rows.Clear();
                }
                else
                {
                    // The note appends the lever-arm hint resource in parentheses after "n/a".
                    string s = "n/a";
                    s += " (" + GeneralResource.RSCombiWithLeverHint + ")";
                    WriteFLine(s);
                }
            }
            // The concrete interaction subsection is skipped without output when its result object
            // is null.
            if (results.VCTSOF != null)
            {
                WriteFLine(GeneralResource.RSProofTitle7232);
                // A non-relevant concrete interaction prints plain "n/a" without a hint.
                if (results.VCTSOF.Relevant == true)
                {
                    // The three strings are formatted the same way as for steel, including the ∞
                    // overrides.
                    string s1, s2, s3;
                    s1 = results.VCTSOF.NBeta.ToString("F3", CultureInfo.InvariantCulture);
                    s2 = results.VCTSOF.VBeta.ToString("F3", CultureInfo.InvariantCulture);
                    s3 = results.VCTSOF.Beta.ToString("0.000", CultureInfo.InvariantCulture);
                    if (results.VCTSOF.NBeta == Double.MaxValue || Double.IsPositiveInfinity(results.VCTSOF.NBeta))
                    {
                        s1 = "∞";
                        s3 = "∞";
                    }
                    if (results.VCTSOF.VBeta == Double.MaxValue || Double.IsPositiveInfinity(results.VCTSOF.VBeta))
                    {
                        s2 = "∞";
                        s3 = "∞";
                    }

                    List<string> betaApproach = new List<string>();
                    // The linear sum is printed when (βN + βV) / 1.2 is smaller than βN^1.5 +
                    // βV^1.5. Otherwise the 1.5 power form is shown. For example, βN = βV = 0.5
                    // gives 0.83 < 0.71 false, so the 1.5 form is used.
                    if (((results.VCTSOF.NBeta + results.VCTSOF.VBeta) / 1.2) < (Math.Pow(results.VCTSOF.NBeta, 1.5) + Math.Pow(results.VCTSOF.VBeta, 1.5)))
                    {
                        // The linear form sums βN and βV here. For example, 0.40 + 0.30 prints "=
                        // 0.700".
                        betaApproach.Add(string.Format("{0}{1} + {0}{2}", SymbolCodes.beta, Subscript("N"), Subscript("V")));
                        betaApproach.Add(string.Format("= N{0}/N{1} + V{0}/V{1}", Subscript("Ed"), Subscript("Rd,i")));
                        // s1 and s2 are the already formatted parts, or ∞.
                        betaApproach.Add(string.Format("= {0} + {1}", s1, s2));
                        // When either part is infinite, the linear total is printed as ∞ instead
                        // of summing MaxValue.
                        betaApproach.Add(s3 == "∞" ?
                            "= " + s3 :
                            string.Format("= {0}", (results.VCTSOF.NBeta + results.VCTSOF.VBeta).ToString("0.000", CultureInfo.InvariantCulture)));
                    }
                    else
                    {
                        // The 1.5-power form prints the stored Beta rather than computing the sum.
                        betaApproach.Add(string.Format("{0}{2}{1} + {0}{3}{1}", SymbolCodes.beta, Superscript("1.5"), Subscript("N"), Subscript("V")));
                        betaApproach.Add(string.Format("= (N{0}/N{1}){2} + (V{0}/V{1}){2}", Subscript("Ed"), Subscript("Rd,i"), Superscript("1.5")));
                        betaApproach.Add(string.Format("= {0}{2} + {1}{2}", s1, s2, Superscript("1.5")));
                        betaApproach.Add("= " + s3);
                    }

                    // An exponent α of about 2/3, within 0.01, overrides the displayed form with
                    // the 2/3 power interaction outside the fire case. The result column keeps the
                    // stored Beta.
                    if (Math.Abs(results.VCTSOF.Alpha - (2.0 / 3.0)) < 0.01 && !isTycRes)
                    {
                        // The 2/3-power form replaces whichever row was built above. For example,
                        // α = 0.665 is within 0.01 and triggers it.
                        betaApproach = new List<string>();
                        betaApproach.Add(string.Format("{0}{2}{1} + {0}{3}{1}", SymbolCodes.beta, Superscript("2/3"), Subscript("N"), Subscript("V")));
                        betaApproach.Add(string.Format("= (N{0}/N{1}){2} + (V{0}/V{1}){2}", Subscript("Ed"), Subscript("Rd,i"), Superscript("2/3")));
                        betaApproach.Add(string.Format("= {0}{2} + {1}{2}", s1, s2, Superscript("2/3")));
                        betaApproach.Add("= " + s3);
                    }
                    // Only one interaction row goes into the table, after any 2/3 override.
                    rows.Add(betaApproach);

                    WriteTableBlock(
                        4, "", null, rows,
                        "", "", "", "", false,
                        pWidth, null,
                        "Center", "Left", "Left", "Center",
                        null, null,
                        false);
                    rows.Clear();
                }
                else
                {
                    // Unlike the steel subsection, no hint is appended to this "n/a".
                    string s = "n/a";
                    WriteFLine(s);
                }
            }
            #endregion
        }
        #endregion
    }
}
