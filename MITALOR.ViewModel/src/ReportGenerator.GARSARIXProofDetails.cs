/*
 * Writes the tension, shear and combined tension-shear proof parts of a calculation report for one
 * anchor in a precast element. It turns values already held in results into formula rows of
 * symbol, formula, substituted numbers and result. The single method parses the concrete strength
 * and maps the edge distances by wall case. It then writes the tension checks, a page-break
 * section, the shear checks, another page break and the interaction check. Rows collect in one
 * shared list that is cleared after each table, and the column widths change twice. The shear edge
 * check also writes its decisive case, and possibly a false relevance flag, back into results.
 */
using SellaVia;
using SellaVia.Measurement;
using MITALOR.Contracts;
using MITALOR.Services;
using MITALOR.ViewModel.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MITALOR.ViewModel
{
    public partial class ReportGenerator
    {
        #region Public Methods
        /// <summary>
        /// None of the arguments is null-checked. precastElement.Concrete, the anchor and every
        /// result group used below are dereferenced directly; only the two combined-interaction
        /// groups are tested for null. The method also reads the class members nWallCase,
        /// pos2report, invC and sb, so these must hold usable values before it runs.
        /// </summary>
        public void AddGARSARIXProofDetailsToReport(IGarsarixAnchor GARSARIXAnchor, IPrecastElement precastElement, IResults results)
        {
            // The first heading is written with size "16" and the second with "14", the same size
            // the shear and combined headings use further down.
            WriteFLine(GeneralResource.RSProofTitle, "Black", true, "", "16", false);
            WriteFLine(GeneralResource.RSProofTitle62, "Black", true, "", "14", false);

            // The cube strength is taken from the text after the first "/" in the concrete grade,
            // so "C30/37" gives 37. With no "/", IndexOf returns -1 and Substring(0) parses the
            // whole string. If parsing fails, TryParse leaves fck_cube at 0. This TryParse uses
            // the current culture, not invC. Values of 60 or more are set to 60, so "C55/67" is
            // reported as 60.0 in every formula below.
            int nCount = precastElement.Concrete.IndexOf("/");
            double fck_cube;
            double.TryParse(precastElement.Concrete.Substring(nCount + 1), out fck_cube);
            if (fck_cube >= 60.0) fck_cube = 60.0;

            // Both branches below assign thickness again, so this first read never reaches the
            // report.
            double thickness = precastElement.Thickness[Linear.mm];
            double c11;
            double c2;
            double c12;
            // mindist starts at -1, but both branches assign it from C4, so the starting value
            // never survives.
            double mindist = -1.0;
            // For wall cases below 4, C12, C11 and C4 feed the distances tested by the Top, Right
            // and Bottom flags. Thickness then comes from C1 in case 3 and from C3 in the other
            // cases. For case 4 and above, C1 and C3 take the Top and Right places and the
            // element's own Thickness is used. C2 feeds the Left flag in every case.
            if (nWallCase < 4)
            {
                c12 = precastElement.C12[Linear.mm];
                c2 = precastElement.C2[Linear.mm];
                c11 = precastElement.C11[Linear.mm];
                mindist = precastElement.C4[Linear.mm];
                if (nWallCase == 3) thickness = precastElement.C1[Linear.mm];
                else thickness = precastElement.C3[Linear.mm];
            }
            else
            {
                c12 = precastElement.C1[Linear.mm];
                c2 = precastElement.C2[Linear.mm];
                c11 = precastElement.C3[Linear.mm];
                mindist = precastElement.C4[Linear.mm];
                thickness = precastElement.Thickness[Linear.mm];
            }
            // A distance counts as given when it is zero or more; a negative value marks that edge
            // as absent. These flags decide which edges enter the splitting minimum, the
            // edge-distance table and the blow-out loop. In the blow-out loop an absent edge
            // becomes double.MaxValue.
            bool DistanceToBottomGiven = mindist >= 0;
            bool DistanceToLeftGiven = c2 >= 0;
            bool DistanceToRightGiven = c11 >= 0;
            bool DistanceToTopGiven = c12 >= 0;

            // StSv holds the rows of the table being built, and each row is a list of cell
            // strings, usually four. The same list instance is reused for every table in the
            // method, so each WriteTableBlock call is followed by StSv.Clear(). Without the Clear,
            // earlier rows would repeat in the next table. ColWd holds the four column widths used
            // until the edge-distance table replaces it.
            List<List<string>> StSv = new List<List<string>>();
            List<string> row = new List<string>();
            List<int> ColWd = new List<int>();
            ColWd.Add(65);
            ColWd.Add(310);
            ColWd.Add(270);
            ColWd.Add(105);

            // When the steel tension result is not relevant, the whole tension part shrinks to one
            // "n/a" line and every tension check below is skipped. The shear and combined parts
            // after the page break are still written.
            if (results.VSTF.Relevant == false)
            {
                WriteFLine("n/a");
            }
            else
            {
                #region 6.2.3.1 Steel failure
                WriteFLine(GeneralResource.RSProofTitle623);
                // Each proof row is built in two stages. The collection initializer fills the
                // symbol and symbolic formula cells, then Add appends the substituted numbers and
                // the result. Here the design value is computed on the spot as NRks / GammaMs, for
                // example 50.00 / 1.50 = 33.33 kN, rather than read from a stored design
                // resistance.
                row = new List<string>() { String.Format("N{0}", Subscript("Rd,s", "", false)),
                                            String.Format("= N{0} / {1}", Subscript("Rk,s", "", false), SymbolCodes.gamma + Subscript("Ms", "", false))};

                row.Add(string.Format("= {0} / {1}", results.VSTF.NRks.ToString("0.00", invC), results.VSTF.GammaMs.ToString("0.00", invC)));
                row.Add(string.Format("= {0} kN", (results.VSTF.NRks / results.VSTF.GammaMs).ToString("0.00", invC)));
                StSv.Add(row);
                // The single steel row is written as its own table. The list is then cleared so
                // the pull-out table starts empty.
                WriteTableBlock(4, "", null, StSv, "", "", "", "", false, ColWd);
                StSv.Clear();
                #endregion

                #region 6.2.4.1 Pull-out failure

                WriteFLine(GeneralResource.RSProofTitle624);
                row = new List<string>() { String.Format("N{0}", Subscript("Rd,p", "", false)),
                                            String.Format("= N{0} * {2} / {1}", Subscript("Rk,p", "", false),
                                            SymbolCodes.gamma + Subscript("Mc", "", false), SymbolCodes.psi + Subscript("c", "", false)) };

                // The format puts placeholder {2} before {1}, so the psi factor prints in the
                // middle and the partial factor last, as in the formula cell. The result
                // multiplies before it divides: NRkp 20.00, Psi_c 1.10 and GammaMp 1.50 give 20 *
                // 1.1 / 1.5 = 14.67 kN.
                row.Add(string.Format("= {0} * {2} / {1}", results.VPOF.NRkp.ToString("0.00", invC),
                                                            results.VPOF.GammaMp.ToString("0.00", invC), results.VPOF.Psi_c.ToString("0.00", invC)));
                row.Add(string.Format("= {0} kN", (results.VPOF.NRkp * results.VPOF.Psi_c / results.VPOF.GammaMp).ToString("0.00", invC)));
                StSv.Add(row);
                WriteTableBlock(4, "", null, StSv, "", "", "", "", false, ColWd);
                StSv.Clear();

                #endregion

                #region 6.2.5.1 Concrete cone failure

                // Declared empty here. The cone rows set it once before using it, and the
                // splitting rows reset it and compare it again with their own depth.
                string sAnchMoved = "";
                WriteFLine(GeneralResource.RSProofTitle625);

                //Concrete cone failure
                row = new List<string>() { String.Format("N{0}", Subscript("Rd,c", "", false)),
                                            String.Format("= N°{0} * A{1} / A°{1} * {2} * {3} * {4} / {5}",
                    Subscript("Rk,c", "", false), Subscript("c,N", "", false), SymbolCodes.psi + Subscript("s,N", "", false),
                    SymbolCodes.psi + Subscript("re,N", "", false), SymbolCodes.psi + Subscript("ec,N", "", false),
                    SymbolCodes.gamma + Subscript("Mc", "", false)),
                                            ""};
                // The first cone row was created with three cells, the last one empty, so this Add
                // supplies the fourth cell. That cell is the design value NRkc / GammaMc, for
                // example 40.00 / 1.50 = 26.67 kN. The numbers cell stays blank because the rows
                // that follow break the factors down.
                row.Add(string.Format("= {0} kN", (results.VCCF.NRkc / results.VCCF.GammaMc).ToString("0.00", invC)));
                StSv.Add(row);

                // The prime mark is used when the anchor's own Hef is larger than the Hef stored
                // with the cone result. The hef, scr,N and ccr,N rows then read h'ef, s'cr,N and
                // c'cr,N; otherwise the labels stay plain.
                if (GARSARIXAnchor.Hef > results.VCCF.Hef) sAnchMoved = "'";
                row = new List<string>() { String.Format("N°{0}", Subscript("Rk,c", "", false)),
                                            String.Format("= k{0} * f{1}{2} * h{3}{4}",
                    Subscript("cr", "", false), Subscript("ck,cube", "", false), Superscript("0.5", "", false), Subscript("ef", "", false), Superscript("1.5", "", false)) };
                // The substituted cell repeats K_cr, fck_cube and the cone Hef with one decimal.
                // The result cell is the stored NRkc0 and is not recomputed from the printed
                // factors.
                row.Add(string.Format("= {0} * {1}{2} * {3}{4}", results.VCCF.K_cr.ToString("0.0", invC), fck_cube.ToString("0.0", invC), Superscript("0.5", "", false),
                                            results.VCCF.Hef.ToString("0.0", invC), Superscript("1.5", "", false)));
                row.Add(string.Format("= {0} kN", results.VCCF.NRkc0.ToString("0.00", invC)));
                StSv.Add(row);

                // The three dimension rows carry only a label and a result. The two empty cells
                // keep the four-column layout.
                row = new List<string>() { String.Format("h" + sAnchMoved + "{0}", Subscript("ef", "", false)), "", "" };
                row.Add(string.Format("= {0} mm", results.VCCF.Hef.ToString("0.0", invC)));
                StSv.Add(row);

                row = new List<string>() { String.Format("s" + sAnchMoved + "{0}", Subscript("cr,N", "", false)), "", "" };
                row.Add(string.Format("= {0} mm", results.VCCF.S_crN.ToString("0.0", invC)));
                StSv.Add(row);

                row = new List<string>() { String.Format("c" + sAnchMoved + "{0}", Subscript("cr,N", "", false)), "", "" };
                row.Add(string.Format("= {0} mm", results.VCCF.C_crN.ToString("0.0", invC)));
                StSv.Add(row);

                // The area-ratio row starts with two cells, then gets the two areas and their
                // quotient, for example 90000.00 / 90000.00 = 1.00. The quotient uses double
                // division here, so an A_cN0 of zero prints the invariant culture's infinity or
                // NaN text instead of throwing.
                row = new List<string>() { String.Format("A{0} / A°{0}", Subscript("c,N", "", false)), "" };
                row.Add(string.Format("= {0} / {1}", results.VCCF.A_cN.ToString("0.00", invC), results.VCCF.A_cN0.ToString("0.00", invC)));
                row.Add(string.Format("= {0}", (results.VCCF.A_cN / results.VCCF.A_cN0).ToString("0.00", invC)));
                StSv.Add(row);

                // Both branches print the same symbolic formula and the stored Psi_sn; only the
                // substituted cell differs. When the smallest edge distance reaches ccr,N, the
                // text states 1.0 with the critical distance. Otherwise it shows the numbers: Cmin
                // 100.0 and C_crN 150.0 give 0.7 + 0.3 * 100 / 150 = 0.90.
                if (results.VCCF.Cmin >= results.VCCF.C_crN)
                {

                    row = new List<string>() { String.Format("{0}", SymbolCodes.psi + Subscript("s,N", "", false)),
                                            String.Format("= min [1.0; 0.7 + 0.3 * c / c{0}]", Subscript("cr,N", "", false))};
                    row.Add(string.Format("= 1.0 (c &gt; c{0}={1})", Subscript("cr,N", "", false), results.VCCF.C_crN.ToString("0.0", invC)));
                    row.Add(string.Format("= {0}", results.VCCF.Psi_sn.ToString("0.00", invC)));
                    StSv.Add(row);
                }
                else
                {
                    row = new List<string>() { String.Format("{0}", SymbolCodes.psi + Subscript("s,N", "", false)),
                                            String.Format("= min [1.0; 0.7 + 0.3 * c / c{0}]", Subscript("cr,N", "", false))};
                    row.Add(string.Format("= min [1.0; 0.7 + 0.3 * {0} / {1}]", results.VCCF.Cmin.ToString("0.0", invC), results.VCCF.C_crN.ToString("0.0", invC)));
                    row.Add(string.Format("= {0}", results.VCCF.Psi_sn.ToString("0.00", invC)));
                    StSv.Add(row);
                }

                // When Reinforcement is 0, the row prints 1.0 with the resource text and no
                // formula. Otherwise the threshold test reads the splitting result's Hef. At 100
                // or more the row states 1.0. Below 100 the formula is filled with the anchor's
                // own Hef, so 80.0 gives 0.5 + 80 / 200 = 0.90. In all three cases the result cell
                // is the stored Psi_ren.
                if (precastElement.Reinforcement == 0)
                {
                    row = new List<string>()
                    {
                        String.Format("{0}",SymbolCodes.psi + Subscript("re,N", "", false)),
                        "= 1.0 (" + MenuResource.WideReinforcement + ")",
                        ""
                    };
                    row.Add(string.Format("= {0}", results.VCCF.Psi_ren.ToString("0.00", invC)));
                    StSv.Add(row);
                }
                else
                {
                    if (results.VSPF.Hef >= 100)
                    {
                        row = new List<string>() { String.Format("{0}", SymbolCodes.psi + Subscript("re,N", "", false)),
                        "= 1.0 (h" + Subscript("ef", "", false) + " &gt; 100.0)" ,
                        ""};
                        row.Add(string.Format("= {0}", results.VCCF.Psi_ren.ToString("0.00", invC)));
                        StSv.Add(row);
                    }
                    else
                    {
                        row = new List<string>() { String.Format("{0}", SymbolCodes.psi + Subscript("re,N", "", false)),
                        "= min [1.0; 0.5 + h" + Subscript("ef", "", false) + " / 200.0]" };
                        row.Add(string.Format("= min [1.0; 0.5 + {0} / 200.0]", GARSARIXAnchor.Hef.ToString("0.0", invC)));
                        row.Add(string.Format("= {0}", results.VCCF.Psi_ren.ToString("0.00", invC)));
                        StSv.Add(row);
                    }
                }

                // For example, EcN 50.0 and S_crN 300.0 give 1 / (1 + 2 * 50 / 300) = 0.75. With
                // zero eccentricity the factor is 1.00.
                row = new List<string>() { String.Format("{0}", SymbolCodes.psi + Subscript("ec,N", "", false)),
                                            String.Format("= min [1.0; 1.0 / (1.0 + 2.0 * e{0} / s{1})]", Subscript("N", "", false), Subscript("cr,N", "", false))};
                row.Add(string.Format("= min [1.0; 1.0 / (1.0 + 2.0 * {0} / {1})]", results.VCCF.EcN.ToString("0.0", invC), results.VCCF.S_crN.ToString("0.0", invC)));
                row.Add(string.Format("= {0}", results.VCCF.Psi_ecn.ToString("0.00", invC)));
                StSv.Add(row);

                // All cone rows are built in either case. With supplementary reinforcement they
                // are discarded by the Clear that follows, and only an n/a line naming that
                // reinforcement is written.
                if (!precastElement.IsSupplementaryReinforced)
                    WriteTableBlock(4, "", null, StSv, "", "", "", "", false, ColWd);
                else
                    WriteFLine("n/a (" + GeneralResource.RSRelyOnSupRe + ")");
                StSv.Clear();

                #endregion

                #region 6.2.6.3.1 Splitting Failure
                // These four introductory lines are written whenever the tension part is relevant,
                // before any splitting branch is chosen.
                WriteFLine(GeneralResource.RSProofTitle626);
                WriteFLine(GeneralResource.RSSplittingInstallation);
                WriteFLine(GeneralResource.RSSplittingInstallationHint);
                WriteFLine(GeneralResource.RSSplittingLoading);

                //check if supplementary reinforcement exists or not
                if (precastElement.IsSplittingReinforced)
                {
                    // With splitting reinforcement the report shows only the required bar area.
                    // RSNedMax is scaled by 1000 and formatted with "#", which rounds to a whole
                    // number and prints nothing for zero. The fixed 500 and 1.15 appear both in
                    // the text and in the computed value, so RSNedMax 20 gives 0.5 * 20000 / (500
                    // / 1.15) ≈ 23 mm². The row uses its own list, row2, but the shared StSv.
                    WriteFLine(GeneralResource.RSProofTitle6262b);
                    WriteFLine(GeneralResource.RSRequiredAsSplitting);
                    List<string> row2 = new List<string>() { String.Format("A{0}", Subscript("s", "", false)),
                                            String.Format("= 0.5 * ΣN{0} / (f{1} / {2})", Subscript("Ed", "", false), Subscript("yk", "", false),
                                            SymbolCodes.gamma + Subscript("Ms,re", "", false))};

                    row2.Add(string.Format("= 0.5 * {0} / (500 / 1.15)", (results.RSNedMax * 1000.0).ToString("#")));
                    row2.Add(string.Format("= {0} mm²", (0.5 * (results.RSNedMax * 1000.0) / (500.0 / 1.15)).ToString("#")));
                    StSv.Add(row2);
                    WriteTableBlock(4, "", null, StSv, "", "", "", "", false, ColWd);
                    StSv.Clear();
                }

                else
                {
                    // Without splitting reinforcement, a splitting check that is not relevant is
                    // shown only as the edge condition c >= 1.0 ccr,sp. fFactor is fixed at 1.0,
                    // so the printed limit always equals C_crsp; 240.0 prints 240.0 mm. A relevant
                    // check writes only its title here and its table in the block below.
                    if (results.VSPF.Relevant == false)
                    {
                        WriteFLine(GeneralResource.RSProofTitle6262a);
                        var fFactor = 1.0;
                        WriteFLine(string.Format("c &gt;= {0}c{1} = {2} mm",
                                                    fFactor.ToString("0.0", invC), Subscript("cr,sp", "", false), (results.VSPF.C_crsp * fFactor).ToString("0.0", invC)));
                    }
                    else WriteFLine(GeneralResource.RSProofTitle6262);
                }

                // This is the same case as the relevant branch just above: no splitting
                // reinforcement and a relevant splitting result. The title and the table therefore
                // always appear together.
                if (!precastElement.IsSplittingReinforced && results.VSPF.Relevant)
                {
                    row = new List<string>() { String.Format("N{0}", Subscript("Rd,sp", "", false)),
                                            String.Format("= N°{0} * A{1} / A°{1} * {2} * {3} * {4} * {5}/ {6}",
                                            Subscript("Rk", "", false), Subscript("c,N", "", false), SymbolCodes.psi + Subscript("s,N", "", false),
                                            SymbolCodes.psi + Subscript("ec,N", "", false), SymbolCodes.psi + Subscript("re,N", "", false),
                                            SymbolCodes.psi + Subscript("h,sp", "", false), SymbolCodes.gamma + Subscript("Msp", "", false)),
                                            ""};
                    // The design splitting resistance is computed here as NRksp / GammaMsp, for
                    // example 30.00 / 1.50 = 20.00 kN.
                    row.Add(string.Format("= {0} kN",
                        (results.VSPF.NRksp / results.VSPF.GammaMsp).ToString("0.00", invC)));
                    StSv.Add(row);

                    // Unlike the cone section, the basic splitting resistance is recomputed from
                    // the capped fck_cube and the splitting Hef rather than read from results. The
                    // division by 1000 gives the kN figure: K_cr 8.0, fck_cube 25.0 and Hef 100.0
                    // give 8 * 5 * 1000 / 1000 = 40.00 kN. K_cr prints with two decimals here,
                    // against one in the cone rows.
                    var vCon = results.VCCF.K_cr * Math.Sqrt(fck_cube) * Math.Pow(results.VSPF.Hef, 1.5) / 1000.0;

                    row = new List<string>() { String.Format("N°{0}", Subscript("Rk", "", false)),
                                            String.Format("= k{0} * f{1}{2} * h{3}{4}",
                    Subscript("cr", "", false), Subscript("ck,cube", "", false), Superscript("0.5", "", false), Subscript("ef", "", false), Superscript("1.5", "", false)) };
                    row.Add(string.Format("= {0} * {1}{2} * {3}{4}", results.VCCF.K_cr.ToString("0.00", invC),
                                                fck_cube.ToString("0.0", invC), Superscript("0.5", "", false),
                                                results.VSPF.Hef.ToString("0.0", invC), Superscript("1.5", "", false)));
                    row.Add(string.Format("= {0} kN",
                        vCon.ToString("0.00", invC)));
                    StSv.Add(row);

                    // The prime mark is reset and compared with the splitting Hef, which is held
                    // apart from the cone Hef in results.
                    sAnchMoved = "";
                    if (GARSARIXAnchor.Hef > results.VSPF.Hef) sAnchMoved = "'";

                    row = new List<string>() { String.Format("h" + sAnchMoved + "{0}", Subscript("ef", "", false)), "", "" };
                    row.Add(string.Format("= {0} mm",
                        results.VSPF.Hef.ToString("0.0", invC)));
                    StSv.Add(row);

                    row = new List<string>() { String.Format("s" + sAnchMoved + "{0}", Subscript("cr,sp", "", false)), "", "" };
                    row.Add(string.Format("= {0} mm",
                        results.VSPF.S_crsp.ToString("0.0", invC)));
                    StSv.Add(row);

                    row = new List<string>() { String.Format("c" + sAnchMoved + "{0}", Subscript("cr,sp", "", false)), "", "" };
                    row.Add(string.Format("= {0} mm",
                        results.VSPF.C_crsp.ToString("0.0", invC)));
                    StSv.Add(row);

                    row = new List<string>() { String.Format("A{0} / A°{0}", Subscript("c,N", "", false)), "" };
                    row.Add(string.Format("= {0} / {1}", results.VSPF.A_cN.ToString("0.00", invC), results.VSPF.A_cN0.ToString("0.00", invC)));
                    row.Add(string.Format("= {0}", (results.VSPF.A_cN / results.VSPF.A_cN0).ToString("0.00", invC)));
                    StSv.Add(row);

                    // The distance shown in psi_s,N is the smallest of ccr,sp and every given edge
                    // distance. It never exceeds ccr,sp, so the printed ratio stays at or below 1.
                    // For example, C_crsp 240, an absent bottom edge, left 150, right 300 and top
                    // 200 print 150.00 / 240.00. The result cell still shows the stored Psi_sn.
                    var Cmin_temp = results.VSPF.C_crsp;
                    Cmin_temp = DistanceToBottomGiven ? Math.Min(mindist, Cmin_temp) : Cmin_temp;
                    Cmin_temp = DistanceToLeftGiven ? Math.Min(c2, Cmin_temp) : Cmin_temp;
                    Cmin_temp = DistanceToRightGiven ? Math.Min(c11, Cmin_temp) : Cmin_temp;
                    Cmin_temp = DistanceToTopGiven ? Math.Min(c12, Cmin_temp) : Cmin_temp;
                    row = new List<string>() { String.Format("{0}", SymbolCodes.psi + Subscript("s,N", "", false)),
                                            String.Format("= min [1.0; 0.7 + 0.3 * c / c{0}]", Subscript("cr,sp", "", false))};
                    row.Add(string.Format("= min [1.0; 0.7 + 0.3 * {0} / {1}]",
                        Cmin_temp.ToString("0.00", invC), results.VSPF.C_crsp.ToString("0.00", invC)));
                    row.Add(string.Format("= {0}", results.VSPF.Psi_sn.ToString("0.00", invC)));
                    StSv.Add(row);

                    // NEdsp is a local 0.0, so the substituted eccentricity always prints 0.0.
                    // Only the result cell comes from results.
                    var NEdsp = 0.0;
                    row = new List<string>() { String.Format("{0}", SymbolCodes.psi + Subscript("ec,N", "", false)),
                                            String.Format("= min [1.0; 1.0 / (1.0 + 2.0 * e{0} / s{1})]",
                                            Subscript("N", "", false), Subscript("cr,sp", "", false))};

                    row.Add(string.Format("= min [1.0; 1.0 / (1.0 + 2.0 * {0} / {1})]",
                        NEdsp.ToString("0.0", invC), results.VSPF.S_crsp.ToString("0.00", invC)));
                    row.Add(string.Format("= {0}", results.VSPF.Psi_ecn.ToString("0.00", invC)));
                    StSv.Add(row);

                    // This is the same three-way psi_re,N choice as in the cone section, with the
                    // stored splitting Psi_ren as the result.
                    if (precastElement.Reinforcement == 0)
                    {
                        row = new List<string>() { String.Format("{0}",SymbolCodes.psi + Subscript("re,N", "", false)),
                        "= 1.0 (" + MenuResource.WideReinforcement + ")" ,
                        ""};
                        row.Add(string.Format("= {0}", results.VSPF.Psi_ren.ToString("0.00", invC)));
                        StSv.Add(row);
                    }
                    else
                    {
                        if (results.VSPF.Hef >= 100)
                        {
                            row = new List<string>() { String.Format("{0}",SymbolCodes.psi + Subscript("re,N", "", false)),
                            "= 1.0 (h" + Subscript("ef", "", false) + " &gt; 100.0)" ,
                            ""};
                            row.Add(string.Format("= {0}", results.VSPF.Psi_ren.ToString("0.00", invC)));
                            StSv.Add(row);
                        }
                        else
                        {
                            row = new List<string>() { String.Format("{0}",SymbolCodes.psi + Subscript("re,N", "", false)),
                            "= min [1.0; 0.5 + h"+Subscript("ef","",false)+" / 200.0]" };
                            row.Add(string.Format("= min [1.0; 0.5 + {0} / 200.0]",
                                GARSARIXAnchor.Hef.ToString("0.0", invC)));
                            row.Add(string.Format("= {0}",results.VSPF.Psi_ren.ToString("0.00", invC)));
                            StSv.Add(row);
                        }
                    }

                    // The denominator shown for psi_h,sp is the anchor's Hnom plus the element's
                    // nominal cover, for example 110.0 + 30.0 = 140.00. HIT_V anchors use twice
                    // Hef instead. The value appears only in the text; the result cell is the
                    // stored Psi_hsp.
                    var h_def = GARSARIXAnchor.Hnom + precastElement.Cnom[Linear.mm];
                    if (GARSARIXAnchor.AnchorType == EAnchorType.HIT_V)//for HIT V
                    {
                        h_def = 2 * GARSARIXAnchor.Hef;
                    }
                    // A negative thickness is printed as ∞ rather than as a number.
                    string h;
                    if (thickness >= 0)
                        h = thickness.ToString("0.0", invC);
                    else
                        h = "∞";
                    row = new List<string>(){String.Format("{0}",SymbolCodes.psi + Subscript("h,sp", "", false)),String.Format("= min [(h / h{0}){1};  (2.0 * h{2} / h{0}){1}]",
                                            Subscript("min", "", false), Superscript("2/3", "", false), Subscript("ef", "", false))};

                    row.Add(string.Format("= min [({0} / {1}){2}; (2.0 * {3} / {1}){2}]",
                                                        h, h_def.ToString("0.00", invC), Superscript("2/3", "", false), GARSARIXAnchor.Hef.ToString("0.0", invC)));
                    row.Add(string.Format("= {0}", results.VSPF.Psi_hsp.ToString("0.00", invC)));
                    StSv.Add(row);

                    // The whole splitting breakdown goes into one table, then the list is cleared
                    // before the edge checks.
                    WriteTableBlock(4, "", null, StSv, "", "", "", "", false, ColWd);
                    StSv.Clear();
                }
                #endregion
                #region 6.2.7 Edge failure
                WriteFLine(GeneralResource.RSProofTitle627);

                // An absent edge becomes double.MaxValue, so it can never fall below the limit in
                // the blow-out loop further down.
                var c_1_temp = DistanceToTopGiven ? c12 : double.MaxValue;
                var c_2_temp = DistanceToLeftGiven ? c2 : double.MaxValue;
                var c_3_temp = DistanceToRightGiven ? c11 : double.MaxValue;
                var c_4_temp = DistanceToBottomGiven ? mindist : double.MaxValue;

                // The edge-distance limit is half the anchor's Hef, so Hef 100.0 gives 50.0 mm.
                var S_cr = 0.5 * GARSARIXAnchor.Hef;
                // controlBlowOut stays true unless some edge is too close while carrying tension.
                // It decides whether the "not required" line is written after the table.
                var controlBlowOut = true;

                //c1
                if (DistanceToTopGiven)
                {
                    // Each edge check has three outcomes. A distance below the limit with a
                    // positive load at the same Nedcb index is insufficient and clears
                    // controlBlowOut. A distance strictly above the limit is sufficient. Any other
                    // case gets an n/a compression-zone row with empty distance cells: a short
                    // distance with zero or negative load, or a distance exactly at the limit.
                    // Nedcb[0] pairs with c1, the c12 distance.
                    if (c_1_temp < S_cr && results.VBOF.Nedcb[0] > 0)
                    {
                        row = new List<string>() { GeneralResource.RSRightEdge, String.Format("c{0} = {1} mm", Subscript("1", "", false), c_1_temp.ToString("0.0", invC)) };
                        row.Add(String.Format("&lt; {0} mm", S_cr.ToString("0.0", invC)));
                        row.Add(GeneralResource.RSInsufficient);
                        StSv.Add(row);
                        controlBlowOut = false;
                    }
                    else
                    {
                        if (c_1_temp > S_cr)
                        {
                            row = new List<string>() { GeneralResource.RSRightEdge, String.Format("c{0} = {1} mm", Subscript("1", "", false), c_1_temp.ToString("0.0", invC)) };
                            row.Add(String.Format("&gt; {0} mm", S_cr.ToString("0.0", invC)));
                            row.Add(GeneralResource.RSSufficient);
                        }
                        else
                        {
                            row = new List<string>() { GeneralResource.RSRightEdge, "","" ,"n/a (" +  GeneralResource.RSCompressionZone + ")"};
                        }
                        StSv.Add(row);
                    }
                }

                //c2
                if (DistanceToLeftGiven)
                {
                    // This is the same check for c2, paired with Nedcb[1].
                    if (c_2_temp < S_cr && results.VBOF.Nedcb[1] > 0)
                    {
                        row = new List<string>() { GeneralResource.RSBottomEdge, String.Format("c{0} = {1} mm", Subscript("2", "", false), c_2_temp.ToString("0.0", invC)) };
                        row.Add(String.Format("&lt; {0} mm", S_cr.ToString("0.0", invC)));
                        row.Add(GeneralResource.RSInsufficient);
                        StSv.Add(row);
                        controlBlowOut = false;
                    }
                    else
                    {
                        if (c_2_temp > S_cr)
                        {
                            row = new List<string>() { GeneralResource.RSBottomEdge, String.Format("c{0} = {1} mm", Subscript("2", "", false), c_2_temp.ToString("0.0", invC)) };
                            row.Add(String.Format("&gt; {0} mm", S_cr.ToString("0.0", invC)));
                            row.Add(GeneralResource.RSSufficient);
                        }
                        else
                        {
                            row = new List<string>() { GeneralResource.RSBottomEdge, "", "","n/a (" +  GeneralResource.RSCompressionZone + ")" };
                        }
                        StSv.Add(row);
                    }
                }

                //c3
                if (DistanceToRightGiven)
                {
                    // This is the same check for c3, the c11 distance, paired with Nedcb[2].
                    if (c_3_temp < S_cr && results.VBOF.Nedcb[2] > 0)
                    {
                        row = new List<string>() { GeneralResource.RSLeftEdge, String.Format("c{0} = {1} mm", Subscript("3", "", false), c_3_temp.ToString("0.0", invC)) };
                        row.Add(String.Format("&lt; {0} mm", S_cr.ToString("0.0", invC)));
                        row.Add(GeneralResource.RSInsufficient);
                        StSv.Add(row);
                        controlBlowOut = false;
                    }
                    else
                    {
                        if (c_3_temp > S_cr)
                        {
                            row = new List<string>() { GeneralResource.RSLeftEdge, String.Format("c{0} = {1} mm", Subscript("3", "", false), c_3_temp.ToString("0.0", invC)) };
                            row.Add(String.Format("&gt; {0} mm", S_cr.ToString("0.0", invC)));
                            row.Add(GeneralResource.RSSufficient);
                        }
                        else
                        {
                            row = new List<string>() { GeneralResource.RSLeftEdge, "", "","n/a (" +  GeneralResource.RSCompressionZone + ")" };
                        }
                        StSv.Add(row);
                    }
                }

                //c4
                if (DistanceToBottomGiven)
                {
                    // This is the same check for c4, the mindist value, paired with Nedcb[3].
                    if (c_4_temp < S_cr && results.VBOF.Nedcb[3] > 0)
                    {
                        row = new List<string>() { GeneralResource.RSTopEdge, String.Format("c{0} = {1} mm", Subscript("4", "", false), c_4_temp.ToString("0.0", invC)) };
                        row.Add(String.Format("&lt; {0} mm", S_cr.ToString("0.0", invC)));
                        row.Add(GeneralResource.RSInsufficient);
                        StSv.Add(row);
                        controlBlowOut = false;
                    }
                    else
                    {
                        if (c_4_temp > S_cr)
                        {
                            row = new List<string>() { GeneralResource.RSTopEdge, String.Format("c{0} = {1} mm", Subscript("4", "", false), c_4_temp.ToString("0.0", invC)) };
                            row.Add(String.Format("&gt; {0} mm", S_cr.ToString("0.0", invC)));
                            row.Add(GeneralResource.RSSufficient);
                        }
                        else
                        {
                            row = new List<string>() { GeneralResource.RSTopEdge, "", "","n/a (" +  GeneralResource.RSCompressionZone + ")" };
                        }
                        StSv.Add(row);
                    }
                }

                // The heading is written when at least one edge is given. The non-short-circuit |
                // evaluates all four plain booleans, which gives the same result as ||.
                if (DistanceToBottomGiven | DistanceToLeftGiven | DistanceToRightGiven | DistanceToTopGiven)
                    WriteFLine($"{GeneralResource.RSProofEdgeDist} c{Subscript("i", "", false)} &gt; 0.5 * h{Subscript("ef", "", false)}:");
                // A new list with different widths replaces ColWd for the edge table instead of
                // the old list being changed, and it is replaced again just after.
                ColWd = new List<int>(); ColWd.Add(150); ColWd.Add(100); ColWd.Add(100); ColWd.Add(200);
                // With no edge given, the list is empty and no table is written at all.
                if (StSv.Count > 0)
                    WriteTableBlock(4, "", null, StSv, "", "", "", "", false, ColWd);
                StSv.Clear();
                // This line is written when no edge is marked insufficient, which includes the
                // case where no edge is given.
                if (controlBlowOut) WriteFLine(GeneralResource.RSProofEdgeDistNotRequired);

                // These widths apply to every table from here to the end of the method, including
                // the shear and combined parts.
                ColWd = new List<int>(); ColWd.Add(70); ColWd.Add(310); ColWd.Add(269); ColWd.Add(106);
                // The order c1 to c4 matches the indices of Nedcb and of the per-edge blow-out
                // arrays, so i addresses the same edge in both.
                var cList = new List<double>() { c_1_temp, c_2_temp, c_3_temp, c_4_temp };

                for (int i = 0; i < 4; i++)
                {
                    // The loop repeats the insufficiency test from the rows above. A detailed
                    // blow-out table is therefore written for exactly those edges marked
                    // insufficient, each after a heading with its 1-based edge number.
                    if (cList[i] < S_cr && results.VBOF.Nedcb[i] > 0)
                    {
                        WriteFLine(string.Format(GeneralResource.RSControlBlowOutAt, i + 1));

                        row = new List<string>() { String.Format("N{0}", Subscript("Rd,cb", "", false)),
                                        String.Format("= N°{0} * A{1} / A°{1} * {2} * {3} * {4} * {5}/ {6}",Subscript("Rk,cb", "", false), Subscript("c,Nb", "", false),
                                        SymbolCodes.psi + Subscript("s,Nb", "", false), SymbolCodes.psi + Subscript("g,Nb", "", false),
                                        SymbolCodes.psi + Subscript("ec,Nb", "", false), SymbolCodes.psi + Subscript("ucr,N", "", false),
                                        SymbolCodes.gamma + Subscript("Mcb", "", false)), ""};
                        // The design value is computed as NRkcb[i] / GammaMc, for example 60.00 /
                        // 1.50 = 40.00 kN.
                        row.Add(string.Format("= {0} kN", (results.VBOF.NRkcb[i] / results.VBOF.GammaMc).ToString("0.00", invC)));
                        StSv.Add(row);

                        row = new List<string>() { String.Format("N°{0}", Subscript("Rk,cb", "", false)),
                                        String.Format("= 8 * c{0} * A{1}{2} * f{3}{4}",
                        Subscript((i+1).ToString(), "", false), Subscript("h", "", false), Superscript("0.5", "", false), Subscript("ck,cube", "", false), Superscript("0.5", "", false))};

                        // The substituted cell shows the edge distance, AH and fck_cube; the
                        // result is the stored NRkcb0[i].
                        row.Add(string.Format("= 8 * {0} * {1}{2} * {3}{4}", cList[i], GARSARIXAnchor.AH.ToString("0.00", invC), Superscript("0.5", "", false),
                            fck_cube.ToString("0.0", invC), Superscript("0.5", "", false)));
                        row.Add(string.Format("= {0} kN", results.VBOF.NRkcb0[i].ToString("0.00", invC)));
                        StSv.Add(row);

                        row = new List<string>() { String.Format("A{0} / A°{0}", Subscript("c,Nb", "", false)), "" };
                        row.Add(string.Format("= {0} / {1}", results.VBOF.A_cN[i].ToString("0.00", invC), results.VBOF.A_cN0[i].ToString("0.00", invC)));
                        row.Add($"= {(results.VBOF.A_cN[i] / results.VBOF.A_cN0[i]).ToString("0.00", invC)}");
                        StSv.Add(row);

                        // These are 1-based edge numbers. For i = 0 they are 4, 2 and 3; for i = 1
                        // they are 1, 3 and 4; for i = 2 they are 2, 4 and 1; for i = 3 they are
                        // 3, 1 and 2. The formula text names all three. The printed number is the
                        // minimum of c(i+1) and the two neighbours, indexed by number minus one,
                        // divided by c(i+1). For example, i = 0 with c1 40, c4 30 and an absent c2
                        // prints 30.0 / 40.00.
                        var otherside1 = i != 0 ? i : 4;
                        var otherside2 = i != 3 ? i + 2 : 1;
                        var oppside = i + 3 <= 4 ? i + 3 : i - 1;
                        row = new List<string>() { String.Format("{0}", SymbolCodes.psi + Subscript("s,Nb", "", false))};
                        row.Add(string.Format("= min [1.0; 0.7 + 0.3 * min [c{0}, c{1}, c{2}] / c{3}]", otherside1, otherside2, oppside, i + 1));
                        row.Add(string.Format("= min [1.0; 0.7 + 0.3 * {0} / {1}]",
                            Math.Min(cList[i], Math.Min(cList[otherside1 - 1], cList[otherside2 - 1])).ToString("0.0", invC),
                            cList[i].ToString("0.00", invC)));
                        row.Add(string.Format("= {0}", results.VBOF.Psi_snb[i].ToString("0.00", invC)));
                        StSv.Add(row);

                        // psi_g,Nb shows its formula with an empty numbers cell and the stored
                        // result.
                        row = new List<string>() { String.Format("{0}", SymbolCodes.psi + Subscript("g,Nb", "", false)),
                                        String.Format("= min [1.0; n{0} + (1 - n{0}) * s1 /(4 * c{1})]", Superscript("0.5", "", false), i + 1),""};
                        row.Add(string.Format("= {0}", results.VBOF.Psi_gnb[i].ToString("0.00", invC)));
                        StSv.Add(row);

                        // NEdcb is a local zero, so the printed eccentricity term is 0.0 / (4 *
                        // c). The result cell is the stored Psi_ecnb[i].
                        double NEdcb = 0;
                        row = new List<string>() { String.Format("{0}", SymbolCodes.psi + Subscript("ec,Nb", "", false)),
                                        String.Format("= 1 / (1 + 2 * e{0} / (4 * c{1}))", Subscript("N", "", false), i + 1)};
                        row.Add(string.Format("= 1 / (1 + 2 * {0} / (4 * {1}))", NEdcb.ToString("0.0", invC), cList[i].ToString("0.0", invC)));
                        row.Add(string.Format("= {0}", results.VBOF.Psi_ecnb[i].ToString("0.00", invC)));
                        StSv.Add(row);

                        // The cracked flag only chooses the label text; the factor printed is the
                        // stored Psi_ucrn[i].
                        string CrackTxt = MenuResource.UncrackedConcrete;
                        if (precastElement.IsCracked)
                            CrackTxt = MenuResource.CrackedConcrete;
                        row = new List<string>() { String.Format("{0}", SymbolCodes.psi + Subscript("ucr,N", "", false)),
                                        "(" + CrackTxt + ")" ,"" , String.Format("= {0}", results.VBOF.Psi_ucrn[i].ToString("0.00", invC))};
                        StSv.Add(row);

                        WriteTableBlock(4, "", null, StSv, "", "", "", "", false, ColWd);
                        StSv.Clear();
                    }
                }

                #endregion
                // The anchor-reinforcement tension sections appear only when the element is marked
                // as supplementary reinforced and that result is relevant. Otherwise the tension
                // part ends after the blow-out tables.
                if (precastElement.IsSupplementaryReinforced && results.VRTSF.Relevant)
                {
                    #region 6.2.8.1 Resist force due to anchor reinforcement tension failure
                    WriteFLine(GeneralResource.RSProofTitle628);

                    // For example, NRkre 100.54 and GammaMsre 1.15 give 87.43 kN.
                    row = new List<string>() { String.Format("N{0}", Subscript("Rd,re", "", false)),
                                                String.Format("= N{0} / {1}", Subscript("Rk,re", "", false), SymbolCodes.gamma + Subscript("Ms,re", "", false))};
                    row.Add(string.Format("= {0} / {1}", results.VRTSF.NRkre.ToString("0.00", invC), results.VRTSF.GammaMsre.ToString("0.00", invC)));
                    row.Add(string.Format("= {0} kN", (results.VRTSF.NRkre / results.VRTSF.GammaMsre).ToString("0.00", invC)));
                    StSv.Add(row);

                    row = new List<string>() { String.Format("N{0}", Subscript("Rk,re", "", false)),
                                                String.Format("= n * A{0} * f{1}", Subscript("s", "", false), Subscript("yk", "", false))};
                    // The legs, bar area and yield strength are shown with the division by 1000
                    // written out, for example 4 * 50.27 * 500.0 / 1000.0 = 100.54 kN. The result
                    // is the stored NRkre.
                    row.Add(string.Format("= {0} * {1} * {2} / 1000.0", results.VRTSF.LegNum.ToString("0", invC), results.VRTSF.As.ToString("0.00", invC),
                        results.VRTSF.Fyk.ToString("0.0", invC)));
                    row.Add(string.Format("= {0} kN", results.VRTSF.NRkre.ToString("0.00", invC)));
                    StSv.Add(row);

                    WriteTableBlock(4, "", null, StSv, "", "", "", "", false, ColWd);
                    StSv.Clear();
                    #endregion

                    #region 6.2.8.2 Resist force due to anchor reinforcement anchorage failure
                    WriteFLine(GeneralResource.RSProofTitle629);

                    row = new List<string>() { String.Format("N{0}", Subscript("Rd,a", "", false)),
                                            String.Format("= n * (l{0} * π * d{1} * f{2} / {3})",Subscript("1", "", false), Subscript("s", "", false),
                                            Subscript("bd", "", false), SymbolCodes.aplha)};
                    // The value shown for the alpha term is the literal text "0.7", not a
                    // variable. The result cell is the stored NRda.
                    row.Add(string.Format("= {0} * ({1} * π * {2} * {3} / {4})", results.VRTAF.LegNum.ToString("0", invC),
                        results.VRTAF.L1.ToString("0.00", invC), results.VRTAF.Ds.ToString("0.0", invC), results.VRTAF.Fbd.ToString("0.00", invC), "0.7"));
                    row.Add(string.Format("= {0} kN", results.VRTAF.NRda.ToString("0.00", invC)));
                    StSv.Add(row);

                    row = new List<string>() { String.Format("l{0}", Subscript("1", "", false)),
                                            String.Format("= max [h{0} - r /1.5  - c{1}; 4.0 * d{2}]", Subscript("ef", "", false), Subscript("nom", "", false), Subscript("s", "", false)),
                                            ""};
                    // The l1 numbers come from the anchor's Hef, the stored R, the element cover
                    // and Ds. The result is the stored L1, and the r row after it shows a resource
                    // description with the stored R.
                    row.Add(string.Format("= max [{0} - {1} / 1.5 - {2}; 4.0 * {3}]", GARSARIXAnchor.Hef.ToString("0.0", invC), results.VRTAF.R.ToString("0.0", invC),
                        precastElement.Cnom[Linear.mm].ToString("0.0", invC), results.VRTAF.Ds.ToString("0.0", invC)));
                    row.Add(string.Format("= {0} mm", results.VRTAF.L1.ToString("0.0", invC)));
                    StSv.Add(row);

                    row = new List<string>() { "r" , "= " + GeneralResource.RSVRTAF_R , "",string.Format("= {0} mm", results.VRTAF.R.ToString("0.0", invC)) };
                    StSv.Add(row);

                    WriteTableBlock(4, "", null, StSv, "", "", "", "", false, ColWd);
                    StSv.Clear();
                    #endregion
                    #region 6.2.8.4 Anchorage length
                    WriteFLine(GeneralResource.RSProofTitle842_T);
                    // lbd and lb,min are computed here for display. lb,min is max(10 * Ds, 100,
                    // 0.3 * Alpha * Lbrqd), and lbd is max(lb,min, Alpha * Lbrqd). With Ds 12.0,
                    // Alpha 0.7 and Lbrqd 400.0, Lbq1 is 280 and lb,min is max(120, 100, 84) =
                    // 120, so lbd prints 280.0 mm. Only the red highlight depends on results,
                    // through LdbTooLong.
                    var Lbq1 = results.VRTAF.Alpha * results.VRTAF.Lbrqd;
                    var Lbqmin1 = Math.Max(10.0 * results.VRTAF.Ds, 100);
                    Lbqmin1 = Math.Max(Lbqmin1, 0.3 * results.VRTAF.Alpha * results.VRTAF.Lbrqd);

                    row = new List<string>() { String.Format("l{0}", Subscript("bd", "", false)),
                                            String.Format("= max [{0}{1} * l{2}; l{3}]", SymbolCodes.aplha, Subscript("1", "", false), Subscript("b,rqd", "", false), Subscript("b,min", "", false)),
                                            String.Format("= max [{0} * {1}; {2}]", results.VRTAF.Alpha.ToString("0.0", invC), results.VRTAF.Lbrqd.ToString("0.0", invC), Lbqmin1.ToString("0.0", invC))};
                    // When the results mark the length as too long, the value is wrapped in a red
                    // Span, so the table text must be flow-document markup. For the same reason
                    // the comparison signs elsewhere are written as &gt; and &lt;.
                    row.Add(results.VRTAF.LdbTooLong ?
                        String.Format("<Span Foreground=\"Red\"> = {0} mm</Span>", Math.Max(Lbqmin1, Lbq1).ToString("0.0", invC)) :
                        String.Format("= {0} mm", Math.Max(Lbqmin1, Lbq1).ToString("0.0", invC)));
                    StSv.Add(row);

                    row = new List<string>() { String.Format("l{0}", Subscript("b,min", "", false)),
                                            String.Format("= max [0.3 * {0}{1} * l{2}; 10 * d{3}; 100.0]", SymbolCodes.aplha,
                                            Subscript("1", "", false), Subscript("b,rqd", "", false), Subscript("s", "", false)),
                                            String.Format("= max [0.3 * {0} * {1}; 10.0 * {2}; 100.0]", results.VRTAF.Alpha.ToString("0.0", invC),
                                            results.VRTAF.Lbrqd.ToString("0.0", invC), results.VRTAF.Ds.ToString("0.0", invC))};
                    row.Add(string.Format("= {0} mm", Lbqmin1.ToString("0.0", invC)));
                    StSv.Add(row);

                    // The available area printed as the denominator is LegNum * As, for example 4
                    // * 50.27 = 201.1. The result cell is the stored Lbrqd, not recomputed from
                    // the printed ratio.
                    var AsAvail = results.VRTAF.LegNum * results.VRTAF.As;
                    row = new List<string>() { String.Format("l{0}", Subscript("b,rqd", "", false)),
                                                String.Format("= d{0} / 4.0 * f{1} / (1.15 * f{2}) * A{3} / A{4}", Subscript("s", "", false),
                                                Subscript("yk", "", false), Subscript("bd", "", false), Subscript("s,re,erf", "", false), Subscript("s,re,vorh", "", false)),
                                                String.Format("= {0} / 4.0 * {1} / (1.15 * {2}) * {3} / {4}",
                        results.VRTAF.Ds.ToString("0.0", invC), results.VRTAF.Fyk.ToString("0.0", invC), results.VRTAF.Fbd.ToString("0.00", invC),
                        results.VRTAF.Asrqd.ToString("0.0", invC), AsAvail.ToString("0.0", invC))};

                    row.Add(String.Format("= {0} mm", results.VRTAF.Lbrqd.ToString("0.0", invC)));
                    StSv.Add(row);
                    WriteTableBlock(4, "", null, StSv, "", "", "", "", false, ColWd);
                    StSv.Clear();
                    #endregion
                }
            }

            #region  Partial safety factors need to account for shear with or without a lever arm
            //manual split
            sb.Append("<Section BreakPageBefore=\"true\">");
            sb.Append("</Section>");

            // The empty Section with BreakPageBefore, appended to sb just before this heading,
            // starts the shear part on a new page in the flow document. It goes straight into sb
            // rather than through WriteFLine.
            WriteFLine(GeneralResource.RSProofTitle63, "Black", true, "", "14", false);
            // A maximum shear load of zero or less replaces the whole shear part with one "not
            // required" line. That covers pry-out and the shear reinforcement check as well.
            if (results.RSVedMax <= 0.0)
            {
                WriteFLine(String.Format(GeneralResource.RSNotRequiredVedZero, Subscript("Ed", "", false)));
            }
            else
            {

                #region 6.3.3.1 Steel failure
                // The steel check is reported twice. This first version uses its own no-lever
                // values, for example 40.00 / 1.25 = 32.00 kN.
                WriteFLine(GeneralResource.RSProofTitle633);

                WriteFLine(GeneralResource.RSProofTitle6331);

                row = new List<string>() { String.Format("V{0}", Subscript("Rd,s", "", false)),
                                            String.Format("= V{0} / {1}", Subscript("Rk,s", "", false), SymbolCodes.gamma + Subscript("Ms", "", false))};

                row.Add(string.Format("= {0} / {1}",
                                                    results.VSSF.VRks_nolever.ToString("0.00", invC),
                                                    results.VSSF.GammaMs_nolever.ToString("0.00", invC)));
                row.Add(string.Format("= {0} kN", (results.VSSF.VRks_nolever / results.VSSF.GammaMs_nolever).ToString("0.00", invC)));
                StSv.Add(row);
                WriteTableBlock(4, "", null, StSv, "", "", "", "", false, ColWd);
                StSv.Clear();

                WriteFLine(GeneralResource.RSProofTitle6332);
                // In the lever-arm version, a VRks of zero or less prints 0.00 in both the numbers
                // and the result cell, while the VRk,s breakdown still shows its inputs. Otherwise
                // VRd,s is VRks / GammaMs and the breakdown result is the stored VRks. For
                // example, AlphaM 2.0, MRks0 100.00, Neds 10.00, Nrds 40.00 and Lever 50.0 print 2
                // * 100 * (1 - 10 / 40) / 50 = 3.00.
                if (results.VSSF.VRks <= 0.0)
                {
                    row = new List<string>() { String.Format("V{0}", Subscript("Rd,s", "", false)),
                                            String.Format("= V{0} / {1}", Subscript("Rk,s", "", false), SymbolCodes.gamma + Subscript("Ms", "", false))};

                    row.Add(string.Format("= {0} / {1}",
                                                        "0.00",
                                                        results.VSSF.GammaMs.ToString("0.00", invC)));
                    row.Add("= 0.00 kN");
                    StSv.Add(row);
                    row = new List<string>() { String.Format("V{0}", Subscript("Rk,s", "", false)),
                   String.Format("= {0} * M°{1} * (1 - N{2} / N{3}) / l", SymbolCodes.aplha +Subscript("M","",false) , Subscript("Rk,s", "", false),
                                    Subscript("Ed", "", false), Subscript("Rd,s", "", false))};

                    row.Add(string.Format("= {0} * {1} * (1 - {2} / {3}) / {4}", results.VSSF.AlphaM.ToString("0.0", invC),
                                                                                results.VSSF.MRks0.ToString("0.00", invC),
                                                                                results.VSSF.Neds.ToString("0.00", invC),
                                                                                results.VSSF.Nrds.ToString("0.00", invC),
                                                                                results.VSSF.Lever.ToString("0.0", invC)));
                    row.Add(string.Format("= 0.00 kN", results.VSSF.VRks.ToString("0.00", invC)));
                    StSv.Add(row);
                }
                else
                {
                    row = new List<string>() { String.Format("V{0}", Subscript("Rd,s", "", false)),
                                            String.Format("= V{0} / {1}", Subscript("Rk,s", "", false), SymbolCodes.gamma + Subscript("Ms", "", false))};

                    row.Add(string.Format("= {0} / {1}",
                                                        results.VSSF.VRks.ToString("0.00", invC),
                                                        results.VSSF.GammaMs.ToString("0.00", invC)));
                    row.Add(string.Format("= {0} kN", (results.VSSF.VRks / results.VSSF.GammaMs).ToString("0.00", invC)));
                    StSv.Add(row);

                    row = new List<string>() { String.Format("V{0}", Subscript("Rk,s", "", false)),
                    String.Format("= {0} * M°{1} * (1 - N{2} / N{3}) / l{4}", SymbolCodes.aplha +Subscript("M","",false) , Subscript("Rk,s", "", false),
                                    Subscript("Ed", "", false), Subscript("Rd,s", "", false), Subscript("a", "", false))};

                    row.Add(string.Format("= {0} * {1} * (1 - {2} / {3}) / {4}", results.VSSF.AlphaM.ToString("0.0", invC),
                                                                                results.VSSF.MRks0.ToString("0.00", invC),
                                                                                results.VSSF.Neds.ToString("0.00", invC),
                                                                                results.VSSF.Nrds.ToString("0.00", invC),
                                                                                results.VSSF.Lever.ToString("0.0", invC)));
                    row.Add(string.Format("= {0} kN", results.VSSF.VRks.ToString("0.00", invC)));
                    StSv.Add(row);
                }
                WriteTableBlock(4, "", null, StSv, "", "", "", "", false, ColWd);
                StSv.Clear();
                #endregion

                #region 6.3.4.1 Concrete Edge failure
                WriteFLine(GeneralResource.RSProofTitle635);

                // When concrete edge failure is not relevant, the n/a line names supplementary
                // reinforcement only if shear reinforcement is present, relevant and assigned to
                // an edge. That is the same test that later opens the reinforcement section.
                if (!results.VCEF.Relevant)
                {
                    if (precastElement.IsSupplementaryReinforcedShear && results.VRSSF.Relevant && results.VRSSF.Edge != (int)EPrecastEdgeNames.NoDistance)
                        WriteFLine("n/a (" + GeneralResource.RSRelyOnSupRe + ")");
                    else
                        WriteFLine("n/a");
                }
                else
                {
                    // The decisive edge is the index from 0 to 3 with the largest positive Beta,
                    // skipping the index matched to the edge carrying the supplementary shear
                    // reinforcement. The comparisons are strict and cmax starts at 0, so ties keep
                    // the lower index and zero or negative values never win. For example, Beta
                    // {0.3, 0.5, 0.5, 0.2} with no reinforced edge picks index 1, direction "-z".
                    var cat5 = 0;
                    string ccorr = "";
                    double cmax = 0;
                    if (results.VCEF.Beta[0] > cmax && results.VRSSF.Edge != (int)EPrecastEdgeNames.PosX_NegZ)
                    {
                        cat5 = 0;
                        cmax = results.VCEF.Beta[0];
                        // Indices 0 and 2 get direction labels that depend on the wall case and
                        // are opposite to each other. A wall case outside 0 to 8 leaves ccorr as
                        // it was, which for index 0 means still empty.
                        switch (nWallCase)
                        {
                            case 0:
                                ccorr = "+y";
                                break;
                            case 1:
                            case 2:
                                ccorr = "-x";
                                break;
                            case 3:
                            case 6:
                                ccorr = "-y";
                                break;
                            case 4:
                            case 5:
                            case 7:
                            case 8:
                                ccorr = "+x";
                                break;
                        }
                    }
                    if (results.VCEF.Beta[1] > cmax && results.VRSSF.Edge != (int)EPrecastEdgeNames.PosZ)
                    {
                        cat5 = 1;
                        cmax = results.VCEF.Beta[1];
                        ccorr = "-z";
                    }
                    if (results.VCEF.Beta[2] > cmax && results.VRSSF.Edge != (int)EPrecastEdgeNames.NegX_NegZ)
                    {
                        cat5 = 2;
                        cmax = results.VCEF.Beta[2];
                        switch (nWallCase)
                        {
                            case 0:
                                ccorr = "-y";
                                break;
                            case 1:
                            case 2:
                                ccorr = "+x";
                                break;
                            case 3:
                            case 6:
                                ccorr = "+y";
                                break;
                            case 4:
                            case 5:
                            case 7:
                            case 8:
                                ccorr = "-x";
                                break;
                        }
                    }
                    if (results.VCEF.Beta[3] > cmax && results.VRSSF.Edge != (int)EPrecastEdgeNames.NegZ)
                    {
                        cat5 = 3;
                        cmax = results.VCEF.Beta[3];
                        ccorr = "+z";
                    }
                    // An empty ccorr means no edge qualified. The else branch then prints n/a and
                    // sets VCEF.Relevant to false. Otherwise the chosen index is stored in
                    // VCEF.DecisiveCase. Both are writes into results, not just report text.
                    if (ccorr != "" && results.VCEF.Relevant)
                    {
                        results.VCEF.DecisiveCase = cat5;
                        WriteFLine(string.Format("{0} ({1} {2}):", GeneralResource.RSDecisiveSituation, GeneralResource.RSDirection, ccorr));

                        // When C_1, the distance used in the formulas, differs from C1, both are
                        // listed. The primed symbol c'1 then appears in every later formula cell
                        // of this table.
                        string cusd = string.Format("c{0}", Subscript("1", "", false));
                        if (results.VCEF.C1[cat5] != results.VCEF.C_1[cat5])
                            cusd = string.Format("c'{0}", Subscript("1", "", false));
                        row = new List<string>() { String.Format("c{0}", Subscript("1", "", false)), "","" ,
                        String.Format("= {0} mm", results.VCEF.C1[cat5].ToString("0.0", invC))};
                        StSv.Add(row);
                        if (results.VCEF.C1[cat5] != results.VCEF.C_1[cat5])
                        {
                            row = new List<string>() { cusd, "", "" ,
                        String.Format("= {0} mm", results.VCEF.C_1[cat5].ToString("0.0", invC))};
                            StSv.Add(row);
                        }
                        // c2 is listed only when it is positive.
                        if (results.VCEF.C2[cat5] > 0)
                        {
                            row = new List<string>() { String.Format("c{0}", Subscript("2", "", false)), "", "",
                            String.Format("= {0} mm", results.VCEF.C2[cat5].ToString("0.0", invC))};
                            StSv.Add(row);
                        }

                        row = new List<string>() { String.Format("V{0}", Subscript("Rd,c", "", false)),
                                        String.Format("= V°{0} * A{1} / A°{1} * {2} * {3} * {4} * {5} * {6} / {7}",Subscript("Rk,c", "", false),
                                        Subscript("c,V", "", false), SymbolCodes.psi + Subscript("s,V", "", false),
                                        SymbolCodes.psi + Subscript("h,V", "", false), SymbolCodes.psi + Subscript("ec,V", "", false),
                                        SymbolCodes.psi + Subscript(SymbolCodes.aplha + ",V", "", true),
                                        SymbolCodes.psi + Subscript("re,V", "", false), SymbolCodes.gamma + Subscript("Mc", "", false)), ""};
                        // VRd,c is VRkc / GammaMce for the decisive index, for example 15.00 /
                        // 1.50 = 10.00 kN.
                        row.Add(string.Format("= {0} kN", (results.VCEF.VRkc[cat5] / results.VCEF.GammaMce).ToString("0.00", invC)));
                        StSv.Add(row);

                        row = new List<string>() { String.Format("V°{0}", Subscript("Rk,c", "", false)),
                                        String.Format("= 1.6 * d{0}ᵅ * l{2}ᵝ * f{4}{5} * {6}{7}", Subscript("nom", "", false), Superscript(SymbolCodes.aplha, "", true), Subscript("f", "", false),
                                        Superscript(SymbolCodes.beta, "", true), Subscript("ck,cube", "", false), Superscript("0.5", "", false), cusd, Superscript("1.5", "", false))};

                        // The substituted cell takes its exponents from the stored Alpha_v and
                        // Beta_v at three decimals, with C_1 as the distance. The result is the
                        // stored VRkc0.
                        row.Add(string.Format("= 1.6 * {0}{1} * {2}{3} * {4}{5} * {6}{7}", results.VCEF.Dnom.ToString("0.0", invC),
                                                Superscript(results.VCEF.Alpha_v[cat5].ToString("0.000", invC), "", false),
                                                results.VCEF.Lf.ToString("0.0", invC),
                                                Superscript(results.VCEF.Beta_v[cat5].ToString("0.000", invC), "", false),
                                                fck_cube, Superscript("0.5", "", false), results.VCEF.C_1[cat5].ToString("0.0", invC),
                                                Superscript("1.5", "", false)));
                        row.Add(string.Format("= {0} kN", results.VCEF.VRkc0[cat5].ToString("0.00", invC)));
                        StSv.Add(row);

                        // For example, Lf 100.0 and C_1 400.0 give 0.1 * (100 / 400)^0.5 = 0.050.
                        // The printed result is the stored Alpha_v.
                        row = new List<string>() { String.Format("{0}", SymbolCodes.aplha),
                                        String.Format("= 0.1 * (l{0} / {1}){2}", Subscript("f", "", false), cusd, Superscript("0.5", "", false))};

                        row.Add(string.Format("= 0.1 * ({0} / {1}){2}", results.VCEF.Lf.ToString("0.0", invC), results.VCEF.C_1[cat5].ToString("0.0", invC),
                                                Superscript("0.5", "", false)));
                        row.Add($"= {results.VCEF.Alpha_v[cat5].ToString("0.000", invC)}");
                        StSv.Add(row);

                        row = new List<string>() { String.Format("{0}", SymbolCodes.beta),
                                        String.Format("= 0.1 * (d{0} / {1}){2}", Subscript("nom", "", false), cusd, Superscript("0.2", "", false))};

                        row.Add(string.Format("= 0.1 * ({0} / {1}){2}", results.VCEF.Dnom.ToString("0.0", invC), results.VCEF.C_1[cat5].ToString("0.0", invC),
                                                Superscript("0.2", "", false)));
                        row.Add($"= {results.VCEF.Beta_v[cat5].ToString("0.000", invC)}");
                        StSv.Add(row);

                        row = new List<string>() { String.Format("A{0} / A°{0}", Subscript("c,V", "", false)), "" };
                        row.Add(string.Format("= {0} / {1}", results.VCEF.A_cV[cat5].ToString("0.00", invC), results.VCEF.A_cV0[cat5].ToString("0.00", invC)));
                        row.Add($"= {(results.VCEF.A_cV[cat5] / results.VCEF.A_cV0[cat5]).ToString("0.00", invC)}");
                        StSv.Add(row);

                        // The {1}/{0} order puts C2 before the 1.5 * C_1 term, so C2 150.0 and C_1
                        // 200.0 read 0.7 + 0.3 * 150 / 300 = 0.85. A negative C2 blanks the
                        // numbers cell, but the row remains.
                        var c2f = string.Format("= min [1.0; 0.7 + 0.3 * {1} / (1.5 * {0})]",
                                results.VCEF.C_1[cat5].ToString("0.0", invC), results.VCEF.C2[cat5].ToString("0.0", invC));

                        if (results.VCEF.C2[cat5] < 0)
                            c2f = "";
                        row = new List<string>() { String.Format("{0}", SymbolCodes.psi + Subscript("s,V", "", false)),
                                        String.Format("= min [1.0; 0.7 + 0.3 * c{0} / (1.5 * {1})]", Subscript("2", "", false), cusd)};
                        row.Add(c2f);
                        row.Add(string.Format("= {0}", results.VCEF.Psi_sv[cat5].ToString("0.00", invC)));
                        StSv.Add(row);

                        // For example, C_1 200.0 and Hc 200.0 give (1.5 * 200 / 200)^0.5 = 1.22.
                        row = new List<string>() { String.Format("{0}", SymbolCodes.psi + Subscript("h,V", "", false)),
                                        String.Format("= max [1.0; (1.5 * {0} / h){1}]", cusd, Superscript("0.5", "", false))};
                        row.Add(string.Format("= max [1.0; (1.5 * {0} / {1}){2}]", results.VCEF.C_1[cat5].ToString("0.0", invC),
                                                results.VCEF.Hc[cat5].ToString("0.0", invC), Superscript("0.5", "", false)));
                        row.Add(string.Format("= {0}", results.VCEF.Psi_hv[cat5].ToString("0.00", invC)));
                        StSv.Add(row);

                        // With EcV 0.0 the substituted text gives 1.00 for any distance; the
                        // result is the stored Psi_ecv.
                        row = new List<string>() { String.Format("{0}", SymbolCodes.psi + Subscript("ec,V", "", false)),
                                        String.Format("= min [1.0; (1 / (1 + 2 * e{0} / (3 * {1}))]", Subscript("v", "", false), cusd)};
                        row.Add(string.Format("= min [1.0; (1 / (1 + 2 * {0} / (3 * {1}))]", results.VCEF.EcV[cat5].ToString("0.0", invC), results.VCEF.C_1[cat5].ToString("0.0", invC)));
                        row.Add(string.Format("= {0}", results.VCEF.Psi_ecv[cat5].ToString("0.00", invC)));
                        StSv.Add(row);

                        // Only the formula and the stored Psi_alphav are shown; the numbers cell
                        // stays empty.
                        row = new List<string>() { String.Format("{0}", SymbolCodes.psi + Subscript(SymbolCodes.aplha + ",V", "", true)),
                                        String.Format("= max [1.0; (1 / (cos{0}{1}{2} + 0.4 * sin{0}{1}{2})){3}]", SymbolCodes.aplha, Subscript("V", "", false), Superscript("2", "", false), Superscript("0.5", "", false)),
                                        ""};
                        row.Add(string.Format("= {0}", results.VCEF.Psi_alphav[cat5].ToString("0.00", invC)));
                        StSv.Add(row);

                        // The edge reinforcement values 1 and 2 choose two descriptions, and any
                        // other value reads as no edge reinforcement. These are used only with
                        // cracked concrete.
                        string CrackTxt = MenuResource.UncrackedConcrete;
                        if (precastElement.IsCracked)
                        {
                            if (precastElement.EdgeReinforcement == 1)
                                CrackTxt = MenuResource.CrackedConcrete + ", " + MenuResource.StraightEdgeReinforcement;
                            else if (precastElement.EdgeReinforcement == 2)
                                CrackTxt = MenuResource.CrackedConcrete + ", " + MenuResource.StraightEdgeReinforcementAndStirrups;
                            else
                                CrackTxt = MenuResource.CrackedConcrete + ", " + MenuResource.NoEdgeReinforcement;
                        }
                        row = new List<string>() { String.Format("{0}", SymbolCodes.psi + Subscript("re,V", "", false)), "(" + CrackTxt + ")", "",
                                                    String.Format("= {0}", results.VCEF.Psi_rev[cat5].ToString("0.00", invC))};
                        StSv.Add(row);
                        // The concrete edge breakdown goes into one table, then the list is
                        // cleared for pry-out.
                        WriteTableBlock(4, "", null, StSv, "", "", "", "", false, ColWd);
                        StSv.Clear();
                    }
                    else
                    {
                        WriteFLine("n/a (" + GeneralResource.RSRelyOnSupRe + ")");
                        results.VCEF.Relevant = false;
                    }
                }
                #endregion

                #region 6.3.5.1 Concrete pry-out failure
                WriteFLine(GeneralResource.RSProofTitle634);
                // This sAnchMoved is a separate local in this block. It gets the prime mark when
                // the anchor's Hef exceeds the pry-out Hef.
                string sAnchMoved = "";
                if (GARSARIXAnchor.Hef > results.VCPF.Hef) sAnchMoved = "'";

                // VRd,cp is computed here as K3 * NRkc / GammaMcp, for example 2.0 * 30.00 / 1.50
                // = 40.00 kN.
                row = new List<string>() { String.Format("V{0}", Subscript("Rd,cp", "", false)),
                                            String.Format("= k{0} * N{1} / {2}", Subscript("3", "", false), Subscript("Rk,c", "", false), SymbolCodes.gamma + Subscript("Mc", "", false))};
                row.Add(string.Format("= {0} * {1} / {2}", results.VCPF.K3.ToString("0.0", invC), results.VCPF.NRkc.ToString("0.00", invC), results.VCPF.GammaMcp.ToString("0.00", invC)));
                row.Add(string.Format("= {0} kN", (results.VCPF.K3 * results.VCPF.NRkc / results.VCPF.GammaMcp).ToString("0.00", invC)));
                StSv.Add(row);

                //Concrete cone failure
                row = new List<string>() { String.Format("N{0}", Subscript("Rk,c", "", false)),
                                            String.Format("= N°{0} * A{1} / A°{1} * {2} * {3} * {4}",
                    Subscript("Rk,c", "", false), Subscript("c,N", "", false), SymbolCodes.psi + Subscript("s,N", "", false),
                    SymbolCodes.psi + Subscript("re,N", "", false), SymbolCodes.psi + Subscript("ec,N", "", false)),
                                            ""};
                // The pry-out cone row shows only its formula and the stored NRkc; its factors
                // follow in the next rows.
                row.Add(string.Format("= {0} kN", results.VCPF.NRkc.ToString("0.00", invC)));
                StSv.Add(row);

                row = new List<string>() { String.Format("N°{0}", Subscript("Rk,c", "", false)),
                                            String.Format("= k{0} * f{1}{2} * h{3}{4}",
                    Subscript("cr", "", false), Subscript("ck,cube", "", false), Superscript("0.5", "", false), Subscript("ef", "", false), Superscript("1.5", "", false)) };
                // The k factor in the substituted text is picked from two constants by the cracked
                // flag rather than read from results. The result cell is the stored NRkc0.
                var cssr = 11.9;
                if (precastElement.IsCracked) cssr = 8.5;
                row.Add(string.Format("= {0} * {1}{2} * {3}{4}", cssr.ToString("0.0", invC),
                                            fck_cube.ToString("0.0", invC), Superscript("0.5", "", false),
                                            results.VCPF.Hef.ToString("0.0", invC), Superscript("1.5", "", false)));
                row.Add(string.Format("= {0} kN", results.VCPF.NRkc0.ToString("0.00", invC)));
                StSv.Add(row);

                row = new List<string>() { String.Format("h" + sAnchMoved + "{0}", Subscript("ef", "", false)), "", "" };
                row.Add(string.Format("= {0} mm", results.VCPF.Hef.ToString("0.0", invC)));
                StSv.Add(row);

                row = new List<string>() { String.Format("s" + sAnchMoved + "{0}", Subscript("cr,N", "", false)), "", "" };
                row.Add(string.Format("= {0} mm", results.VCPF.S_crN.ToString("0.0", invC)));
                StSv.Add(row);

                row = new List<string>() { String.Format("c" + sAnchMoved + "{0}", Subscript("cr,N", "", false)), "", "" };
                row.Add(string.Format("= {0} mm", results.VCPF.C_crN.ToString("0.0", invC)));
                StSv.Add(row);

                row = new List<string>() { String.Format("A{0} / A°{0}", Subscript("c,N", "", false)), "" };
                row.Add(string.Format("= {0} / {1}", results.VCPF.A_cN.ToString("0.00", invC), results.VCPF.A_cN0.ToString("0.00", invC)));
                row.Add(string.Format("= {0}", (results.VCPF.A_cN / results.VCPF.A_cN0).ToString("0.00", invC)));
                StSv.Add(row);

                // These are the same two display branches as in the tension cone section, using
                // the pry-out results.
                if (results.VCPF.Cmin >= results.VCPF.C_crN)
                {
                    row = new List<string>() { String.Format("{0}", SymbolCodes.psi + Subscript("s,N", "", false)),
                                            String.Format("= min [1.0; 0.7 + 0.3 * c / c{0}]", Subscript("cr,N", "", false))};
                    row.Add(string.Format("= 1.0 (c &gt; c{0}={1})", Subscript("cr,N", "", false), results.VCPF.C_crN.ToString("0.0", invC)));
                    row.Add(string.Format("= {0}", results.VCPF.Psi_sn.ToString("0.00", invC)));
                    StSv.Add(row);
                }
                else
                {
                    row = new List<string>() { String.Format("{0}", SymbolCodes.psi + Subscript("s,N", "", false)),
                                            String.Format("= min [1.0; 0.7 + 0.3 * c / c{0}]", Subscript("cr,N", "", false))};
                    row.Add(string.Format("= min [1.0; 0.7 + 0.3 * {0} / {1}]", results.VCPF.Cmin.ToString("0.0", invC), results.VCPF.C_crN.ToString("0.0", invC)));
                    row.Add(string.Format("= {0}", results.VCPF.Psi_sn.ToString("0.00", invC)));
                    StSv.Add(row);
                }

                // Unlike the tension sections, there is no hef of 100 or more case here. Any
                // nonzero Reinforcement shows the formula with the anchor's Hef.
                if (precastElement.Reinforcement == 0)
                {
                    row = new List<string>() { String.Format("{0}",SymbolCodes.psi + Subscript("re,N", "", false)),
                    "= 1.0 (" + MenuResource.WideReinforcement + ")" ,
                    ""};
                    row.Add(string.Format("= {0}", results.VCPF.Psi_ren.ToString("0.00", invC)));
                    StSv.Add(row);
                }
                else
                {
                    row = new List<string>() { String.Format("{0}",SymbolCodes.psi + Subscript("re,N", "", false)),
                    "= min [1.0; 0.5 + h"+Subscript("ef","",false)+" / 200.0]" };
                    row.Add(string.Format("= min [1.0; 0.5 + {0} / 200.0]", GARSARIXAnchor.Hef.ToString("0.0", invC)));
                    row.Add(string.Format("= {0}", results.VCPF.Psi_ren.ToString("0.00", invC)));
                    StSv.Add(row);
                }
                // The row shows one factor, which is the product of two stored factors, for
                // example 0.90 * 0.80 = 0.72.
                row = new List<string>() { String.Format("{0}",SymbolCodes.psi + Subscript("ec,N", "", false)),
                                            String.Format("= min [1.0; 1.0 / (1.0 + 2.0 * e{0} / s{1})]", Subscript("V", "", false), Subscript("cr,N", "", false)),"" };
                row.Add(string.Format("= {0}", (results.VCPF.Psi_evc1 * results.VCPF.Psi_evc2).ToString("0.00", invC)));
                StSv.Add(row);

                WriteTableBlock(4, "", null, StSv, "", "", "", "", false, ColWd);
                StSv.Clear();

                #endregion
                #region 6.3.6 Resist force due to anchor reinforcement in shear and tension
                // The anchor-reinforcement shear section needs the same three conditions that
                // chose the reinforcement n/a line above.
                if (precastElement.IsSupplementaryReinforcedShear && results.VRSSF.Relevant && results.VRSSF.Edge != (int)EPrecastEdgeNames.NoDistance)
                {
                    string supreDir = "";

                    WriteFLine(GeneralResource.RSProofTitle6353);

                    // The direction label depends on the reinforced edge and, for the two edges
                    // with X in their name, on pos2report.ApplicationCase. An edge value not
                    // listed leaves the label empty.
                    switch (results.VRSSF.Edge)
                    {
                        case (int)EPrecastEdgeNames.PosX_NegZ:
                            if (pos2report.ApplicationCase == 0)
                                supreDir = "+y";
                            else
                                supreDir = "+x";
                            break;
                        case (int)EPrecastEdgeNames.PosZ:
                            supreDir = "-z";
                            break;
                        case (int)EPrecastEdgeNames.NegX_NegZ:
                            if (pos2report.ApplicationCase == 0)
                                supreDir = "-y";
                            else
                                supreDir = "-x";
                            break;
                        case (int)EPrecastEdgeNames.NegZ:
                            supreDir = "+z";
                            break;
                    }
                    WriteFLine(string.Format("{0} ({1} {2}):", GeneralResource.RSDecisiveSituation, GeneralResource.RSDirection, supreDir));
                    // Asr is the area of one bar of diameter Ds, computed here rather than read
                    // from results; 12.0 gives 113.10 mm².
                    var Asr = Math.Pow(results.VRSSF.Ds, 2.0) * Math.PI / 4.0;
                    row = new List<string>() { String.Format("N{0}", Subscript("Rd,re", "", false)),
                                            String.Format("= N{0} / {1}", Subscript("Rk,re", "", false), SymbolCodes.gamma + Subscript("Ms,re", "", false))};
                    row.Add(string.Format("= {0} / {1}", results.VRSSF.NRkre.ToString("0.00", invC), results.VRSSF.GammaMsre.ToString("0.00", invC)));
                    row.Add($"= {(results.VRSSF.NRkre / results.VRSSF.GammaMsre).ToString("0.00", invC)} kN");
                    StSv.Add(row);

                    row = new List<string>() { String.Format("N{0}", Subscript("Rk,re", "", false)),
                                                String.Format("= k{0} * n * A{1} * f{2}", Subscript("6", "", false), Subscript("s", "", false),
                                                    Subscript("yk", "", false))};
                    row.Add(string.Format("= {0} * {1} * {2} * {3} / 1000.0", results.VRSSF.k6.ToString("0.0", invC),
                                                results.VRSSF.LegNum.ToString("0", invC), Asr.ToString("0.00", invC), results.VRSSF.Fyk.ToString("0.0", invC)));
                    row.Add($"= {results.VRSSF.NRkre.ToString("0.00", invC)} kN");
                    StSv.Add(row);

                    // hmin is the cover plus half the bar diameter, printed as es, for example
                    // 30.0 + 12.0 / 2 = 36.00 mm.
                    var hmin = precastElement.Cnom[Linear.mm] + results.VRSSF.Ds / 2.0;
                    double thEFF;
                    // A negative thickness becomes double.MaxValue, so the thickness term never
                    // limits the lever arm; its text is ∞.
                    if (thickness >= 0)
                        thEFF = thickness;
                    else
                        thEFF = Double.MaxValue;
                    var hmax = thEFF;
                    string h;
                    if (thickness >= 0)
                        h = thickness.ToString("0.0", invC);
                    else
                        h = "∞";
                    // lever is min(h - es, 2 * c1, 2 * Hef) and z is 0.85 * lever. With h 200, es
                    // 36, c1 100 and Hef 90, the candidates are 164, 200 and 180, so d is 164.0
                    // and z is 139.40 mm. Subtracting es from double.MaxValue still leaves a huge
                    // value, so without a thickness the other two limits decide.
                    var lever = hmax - (precastElement.Cnom[Linear.mm] + results.VRSSF.Ds / 2.0);
                    var c1v = results.VRSSF.C1;
                    lever = Math.Min(lever, 2.0 * c1v);
                    lever = Math.Min(lever, 2.0 * GARSARIXAnchor.Hef);
                    var z = 0.85 * lever;

                    row = new List<string>() { String.Format("N{0}", Subscript("Ed,re", "", false)),
                                            String.Format("= (e{0} / z + 1) * V{1}", Subscript("s", "", false), Subscript("Ed", "", false))};
                    // The substituted text uses the locally computed es and z, while the result is
                    // the stored NEdre. For example, VEd 10.00 with es 36.0 and z 139.4 reads (36
                    // / 139.4 + 1) * 10 ≈ 12.58.
                    row.Add(string.Format("= ({0} / {1} + 1) * {2}", hmin.ToString("0.0", invC), z.ToString("0.0", invC),
                        results.VRSSF.VEd.ToString("0.00", invC)));
                    row.Add(String.Format("= {0} kN", results.VRSSF.NEdre.ToString("0.00", invC)));
                    StSv.Add(row);

                    row = new List<string>() { String.Format("e{0}", Subscript("s", "", false)),
                                            String.Format("= c{0} + d{1} / 2", Subscript("nom", "", false), Subscript("s", "", false))};
                    row.Add(string.Format("= {0} + {1} / 2", precastElement.Cnom[Linear.mm].ToString("0.0", invC), results.VRSSF.Ds.ToString("0.0", invC)));
                    row.Add(String.Format("= {0} mm", hmin.ToString("0.00", invC)));
                    StSv.Add(row);

                    // The z row computes 0.85 * lever again, giving the same value as z above.
                    row = new List<string>() { "z" , "≈ 0.85 * d", string.Format("= 0.85 * {0}", lever.ToString("0.0", invC)) };
                    row.Add(string.Format("= {0} mm", (0.85 * lever).ToString("0.00", invC)));
                    StSv.Add(row);

                    row = new List<string>() { "d",
                                            String.Format("= min [h - e{0}; 2 * h{1}; 2 * c{2}]", Subscript("s", "", false), Subscript("ef", "", false), Subscript("1", "", false))};
                    row.Add(string.Format("= min [{0} - {1}; 2 * {2}; 2 * {3}]",
                                h, hmin.ToString("0.0", invC), GARSARIXAnchor.Hef.ToString("0.0", invC), c1v.ToString("0.0", invC)));
                    row.Add(string.Format("= {0} mm", lever.ToString("0.0", invC)));
                    StSv.Add(row);

                    WriteTableBlock(4, "", null, StSv, "", "", "", "", false, ColWd);
                    StSv.Clear();

                    // A separately styled heading and a hint come before the shear anchorage
                    // length check, which repeats the decisive direction.
                    WriteFLine(GeneralResource.RSProofTitle6354, "Black", false, "", "", true);
                    WriteFLine(GeneralResource.RSProofHint6354);
                    WriteFLine(GeneralResource.RSProofTitle842_S);
                    WriteFLine(string.Format("{0} ({1} {2}):", GeneralResource.RSDecisiveSituation, GeneralResource.RSDirection, supreDir));
                    // These rows are computed like the tension anchorage rows, with two
                    // differences. Lbqmin takes 0.3 * Lbrqd without Alpha, and the available area
                    // is half of LegNum * As, so 4 legs of 50.27 print 100.5. With Ds 12, Lbrqd
                    // 400 and Alpha 0.7, lb,min is max(120, 100, 120) = 120 and lbd is max(120,
                    // 280) = 280.0 mm.
                    var Lbq = results.VRSAF.Alpha * results.VRSAF.Lbrqd;
                    var Lbqmin = Math.Max(10.0 * results.VRSAF.Ds, 100);
                    Lbqmin = Math.Max(Lbqmin, 0.3 * results.VRSAF.Lbrqd);
                    row = new List<string>() { String.Format("l{0}", Subscript("bd", "", false)),
                                            String.Format("= max [{0}{1} * l{2}; l{3}]", SymbolCodes.aplha, Subscript("1", "", false), Subscript("b,rqd", "", false), Subscript("b,min", "", false)),
                                            String.Format("= max [{0} * {1}; {2}]", results.VRSAF.Alpha.ToString("0.0", invC), results.VRSAF.Lbrqd.ToString("0.0", invC), Lbqmin.ToString("0.0", invC))};
                    row.Add(results.VRSAF.LdbTooLong ?
                        String.Format("<Span Foreground=\"Red\"> = {0} mm</Span>", Math.Max(Lbqmin, Lbq).ToString("0.0", invC)) :
                        String.Format("= {0} mm", Math.Max(Lbqmin, Lbq).ToString("0.0", invC)));

                    StSv.Add(row);

                    row = new List<string>() { String.Format("l{0}", Subscript("b,min", "", false)),
                                            String.Format("= max [0.3 * l{0}; 10 * d{1}; 100.0]", Subscript("b,rqd", "", false), Subscript("s", "", false)),
                                            String.Format("= max [0.3 * {0}; 10.0 * {1}; 100.0]", results.VRSAF.Lbrqd.ToString("0.0", invC), results.VRSAF.Ds.ToString("0.0", invC))};
                    row.Add($"= {Lbqmin.ToString("0.0", invC)} mm");
                    StSv.Add(row);

                    var AsAvail = 0.5 * results.VRSAF.LegNum * results.VRSAF.As;
                    row = new List<string>() { String.Format("l{0}", Subscript("b,rqd", "", false)),
                                                String.Format("= d{0} / 4.0 * f{1} / (1.15 * f{2}) * A{3} / A{4}", Subscript("s", "", false),
                                                Subscript("yk", "", false), Subscript("bd", "", false), Subscript("s,re,erf", "", false), Subscript("s,re,vorh", "", false)),
                                                String.Format("= {0} / 4.0 * {1} / (1.15 * {2}) * {3} / {4}",
                        results.VRSAF.Ds.ToString("0.0", invC), results.VRSAF.Fyk.ToString("0.0", invC), results.VRSAF.Fbd.ToString("0.00", invC),
                        results.VRSAF.Asrqd.ToString("0.0", invC), AsAvail.ToString("0.0", invC))};

                    row.Add(String.Format("= {0} mm", results.VRSAF.Lbrqd.ToString("0.0", invC)));
                    StSv.Add(row);
                    WriteTableBlock(4, "", null, StSv, "", "", "", "", false, ColWd);
                    StSv.Clear();
                }
                #endregion
            }
            //manual split
            sb.Append("<Section BreakPageBefore=\"true\">");
            sb.Append("</Section>");

            #endregion

            #region Combined tension and shear
            // The second empty page-break Section, appended just before this heading, starts the
            // interaction part on a new page whether or not the shear part had content. Only one
            // interaction check is reported. VCTSSF is used when present and relevant, otherwise
            // VCTSOF, otherwise n/a.
            WriteFLine(GeneralResource.RSProofTitle64, "Black", true, "", "14", false);
            if (results.VCTSSF != null && results.VCTSSF.Relevant)
            {
                WriteFLine(GeneralResource.RSProofTitle6411);

                // Either ratio equal to double.MaxValue prints as ∞ and also turns the total to ∞.
                var betaN = results.VCTSSF.NBeta.ToString("F2", invC);
                var betaV = results.VCTSSF.VBeta.ToString("F2", invC);
                var beta = results.VCTSSF.Beta.ToString("0.00", invC);

                if (results.VCTSSF.NBeta == double.MaxValue)
                {
                    betaN = "∞";
                    beta = "∞";
                }
                if (results.VCTSSF.VBeta == double.MaxValue)
                {
                    betaV = "∞";
                    beta = "∞";
                }
                // The squared form is the default row. It is added to the table only after the α
                // test below.
                row = new List<string>() { String.Format("{0}{1}{2} + {0}{1}{3}",  SymbolCodes.beta, Superscript("2", "", false), Subscript("N", "", false), Subscript("V", "", false)),
                                                String.Format("= (N{0}/N{1}){2} + (V{0}/V{1}){2}", Subscript("Ed", "", false),  Subscript("Rd", "", false), Superscript("2", "", false))};
                row.Add(String.Format("= {0}{2} + {1}{2}", betaN, betaV, Superscript("2", "", false)));
                row.Add(String.Format("= {0}", beta));

                // When the combined exponent α is about 2/3 (within 0.01), the quadratic row is
                // replaced by the 2/3-exponent row before it is added.
                if (Math.Abs(results.VCTSSF.Alpha - 2.0 / 3.0) < 0.01)
                {
                    row = new List<string>() { String.Format("{0}{1}{2} + {0}{1}{3}",SymbolCodes.beta, Superscript("2/3", "",false), Subscript("N", "", false), Subscript("V", "", false)),
                                                String.Format("= (N{0}/N{1}){2} + (V{0}/V{1}){2}", Subscript("Ed", "", false),  Subscript("Rd", "", false), Superscript("2/3", "",false))};
                    row.Add(String.Format("= {0}{2} + {1}{2}", betaN, betaV, Superscript("2/3", "",false)));
                    row.Add(String.Format("= {0}", beta));
                }
                StSv.Add(row);

                WriteTableBlock(4, "", null, StSv, "", "", "", "", false, ColWd);
                StSv.Clear();
            }
            else if (results.VCTSOF != null && results.VCTSOF.Relevant)
            {
                WriteFLine(GeneralResource.RSProofTitle6412);
                // The formatting and ∞ handling are the same as in the first interaction branch.
                var betaN = results.VCTSOF.NBeta.ToString("F2", invC);
                var betaV = results.VCTSOF.VBeta.ToString("F2", invC);
                var beta = results.VCTSOF.Beta.ToString("0.00", invC);

                if (results.VCTSOF.NBeta == double.MaxValue)
                {
                    betaN = "∞";
                    beta = "∞";
                }
                if (results.VCTSOF.VBeta == double.MaxValue)
                {
                    betaV = "∞";
                    beta = "∞";
                }
                // The row shows the combined form that the calculation kept, the smaller one: the
                // linear sum divided by 1.2 or the 1.5-power sum. For example, βN = 0.5 and
                // βV = 0.5 give 0.833 against 0.707, so the 1.5-power sum is printed.
                if ((results.VCTSOF.NBeta + results.VCTSOF.VBeta) / 1.2 < Math.Pow(results.VCTSOF.NBeta, 1.5) + Math.Pow(results.VCTSOF.VBeta, 1.5))
                {
                    row = new List<string>() { String.Format("{0}{1} + {0}{2}", SymbolCodes.beta,  Subscript("N", "", false), Subscript("V", "", false)),
                                                String.Format("= N{0}/N{1} + V{0}/V{1}", Subscript("Ed", "", false),  Subscript("Rd", "", false))};
                    // In the linear row the result cell prints the plain sum NBeta + VBeta to
                    // three decimals instead of the stored Beta, unless ∞ was set. For example,
                    // 0.30 + 0.40 prints 0.700.
                    row.Add(String.Format("= {0} + {1}", betaN, betaV));
                    row.Add(string.Format("= {0}",
                        beta == "∞" ? beta : (results.VCTSOF.NBeta + results.VCTSOF.VBeta).ToString("0.000", invC)));
                }
                else
                {
                    row = new List<string>() { String.Format("{0}{2}{1} + {0}{3}{1}", SymbolCodes.beta, Superscript("1.5", "", false), Subscript("N", "", false), Subscript("V", "", false)),
                                                String.Format("= (N{0}/N{1}){2} + (V{0}/V{1}){2}", Subscript("Ed", "", false),  Subscript("Rd", "", false), Superscript("1.5", "", false))};
                    row.Add(String.Format("= {0}{2} + {1}{2}", betaN, betaV, Superscript("1.5", "", false)));
                    row.Add(String.Format("= {0}", beta));
                }

                // The 2/3 test runs after the choice between the linear and 1.5-power rows. When
                // it holds, it replaces whichever of those two rows was built.
                if (Math.Abs(results.VCTSOF.Alpha - 2.0 / 3.0) < 0.01)
                {
                    row = new List<string>() { String.Format("{0}{2}{1} + {0}{3}{1}",SymbolCodes.beta, Superscript("2/3", "",false), Subscript("N", "", false), Subscript("V", "", false)),
                                                String.Format("= (N{0}/N{1}){2} + (V{0}/V{1}){2}", Subscript("Ed", "", false),  Subscript("Rd", "", false), Superscript("2/3", "",false))};
                    row.Add(String.Format("= {0}{2} + {1}{2}", betaN, betaV, Superscript("2/3", "",false)));
                    row.Add(String.Format("= {0}", beta));
                }
                StSv.Add(row);
                WriteTableBlock(4, "", null, StSv, "", "", "", "", false, ColWd);
                StSv.Clear();
            }
            else
            {
                // With neither interaction result present and relevant, the part is one "n/a"
                // line.
                WriteFLine("n/a");
            }
            #endregion
        }
        #endregion
    }
}
