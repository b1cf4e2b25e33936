/*
 * Runs a chain of checks for one coupler in a precast element under a tension load dNed and two
 * shear components, and writes each check's inputs and its ratio beta (load over resistance
 * divided by a gamma factor) into a shared IResults object. The constructor parses concrete
 * strengths from the Concrete string, remaps the C values by wallcase and turns negative C values
 * into absent edges; these fields are not changed after that. Calculate runs the tension checks,
 * then the shear checks, then two combined tension–shear checks. Several checks read figures that
 * earlier ones stored in results, so the call order inside Calculate must be kept.
 */
using System;
using MITALOR.Contracts;
using SellaVia.Measurement;

namespace MITALOR.Calculation
{
    /// <summary>
    /// The check methods are public, but most of them depend on constructor fields, and several
    /// depend on values an earlier check left in results. Calculate is the entry point that runs
    /// them in a working order.
    /// </summary>
    internal class CalculationMITALOR
    {
        /// <summary>
        /// precastElement supplies the concrete grade string, the geometry read in Linear.mm, the
        /// cracked and reinforcement flags and the reinforcement data; mitalorAnchor supplies the
        /// coupler constants used in every check.
        /// </summary>
        private readonly IPrecastElement precastElement;
        private readonly IPrecastCoupler mitalorAnchor;
        /// <summary>
        /// results is both the output and the link between checks: SplittingFailure reads VPOF.NRkp
        /// and VCCF.NRkc0, ConcretePryOutFailure reads VCCF.NRkc, and Calculate reads VCEF.Beta and
        /// VRSSF.Edge.
        /// </summary>
        private readonly IResults results;

        /// <summary>
        /// Both strengths come from the Concrete text; a part that does not parse leaves the value
        /// at 0, because TryParse sets its out argument to 0 on failure.
        /// </summary>
        protected double fckcube;
        protected double fckcyl;
        /// <summary>
        /// wallcase picks the C remapping in the constructor, the HR1 and c21edge rules in
        /// ConcreteEdgeFailure, and part of the gate in SteelFailureOfSupplementaryReinforcement.
        /// </summary>
        protected int wallcase;
        /// <summary>
        /// C1 to C4 hold the remapped values in millimetres. A negative value means that side has
        /// no edge, and the flags below record this; zero still counts as an edge.
        /// </summary>
        protected double C1;
        protected double C2;
        protected double C3;
        protected double C4;
        /// <summary>
        /// Negative input is replaced with double.MaxValue in the constructor, so
        /// Math.Min(Thickness, x) then returns x.
        /// </summary>
        protected double Thickness;
        /// <summary>
        /// Each flag is true when its C value is zero or more; every check tests the flag before it
        /// uses that C value, or else substitutes a critical distance.
        /// </summary>
        protected bool topEdgeC4;
        protected bool bottomEdgeC2;
        protected bool leftEdgeC3;
        protected bool rightEdgeC1;
        /// <summary>
        /// dNed is the tension load, and only a positive dNed gives ConcreteConeFailure a beta;
        /// dVedx and dVedy are the two shear components.
        /// </summary>
        protected double dNed;
        protected double dVedx;
        protected double dVedy;

        public CalculationMITALOR(IPrecastCoupler mitalor, IPrecastElement precast, double Ned, double Vx, double Vy, int ncase, IResults res)
        {
            mitalorAnchor = mitalor;
            precastElement = precast;
            wallcase = ncase;
            results = res;

            // For a text such as "C30/37" this takes "37". When there is no slash, IndexOf returns
            // -1, so Substring(0) hands the whole string to TryParse.
            var startIndex = precastElement.Concrete.IndexOf("/", StringComparison.Ordinal);
            double.TryParse(precastElement.Concrete.Substring(startIndex + 1), out fckcube);

            // Takes characters 1 and 2, so "C30/37" gives 30. Substring throws
            // ArgumentOutOfRangeException if the text is shorter than three characters.
            double.TryParse(precastElement.Concrete.Substring(1, 2), out fckcyl);

            // The caps keep later square roots and powers within range. For example "C55/67" ends
            // with fckcube 60 and fckcyl 50.
            if (fckcube > 60) fckcube = 60;
            if (fckcyl > 50) fckcyl = 50;

            // The && operator binds tighter than ||, so this reads wallcase == 0 || (3 <= wallcase
            // <= 8). Those cases take the swapped mapping; 1, 2, negatives and 9 or more take the
            // direct one.
            if (wallcase == 0 || wallcase > 2 && wallcase < 9)
            {
                // Here C1 comes from C12 and C3 from C11, while C2 and C4 are read directly.
                // Thickness comes from C1 when wallcase is 0 and from C3 otherwise.
                C1 = precastElement.C12[Linear.mm];
                C2 = precastElement.C2[Linear.mm];
                C3 = precastElement.C11[Linear.mm];
                C4 = precastElement.C4[Linear.mm];
                Thickness = wallcase == 0 ? precastElement.C1[Linear.mm] : precastElement.C3[Linear.mm];
            }
            else
            {
                // The direct mapping reads each C value from the property of the same name and
                // Thickness from Thickness.
                C1 = precastElement.C1[Linear.mm];
                C2 = precastElement.C2[Linear.mm];
                C3 = precastElement.C3[Linear.mm];
                C4 = precastElement.C4[Linear.mm];
                Thickness = precastElement.Thickness[Linear.mm];
            }

            // These copies are taken before Thickness is replaced, so results keeps a negative
            // input as it is. ConcreteEdgeFailure later reads C21 and C22 back as the raw C2 and
            // C4.
            results.C11 = C3;
            results.C12 = C1;
            results.C21 = C2;
            results.C22 = C4;
            results.C3 = Thickness;

            // The replacement comes after the copy to results.C3, so the report still shows the
            // value as it was entered.
            Thickness = Thickness < 0 ? double.MaxValue : Thickness;

            // Only the sign is tested: C4 = 0 sets topEdgeC4, while C4 = -1 clears it.
            topEdgeC4 = C4 >= 0;
            bottomEdgeC2 = C2 >= 0;
            leftEdgeC3 = C3 >= 0;
            rightEdgeC1 = C1 >= 0;

            dNed = Ned;
            dVedx = Vx;
            dVedy = Vy;
            // RSVedMax is the resultant of the two shear components; for example Vx 3 and Vy 4
            // give 5. SteelFailureOfFastener and SteelShearFailureOfFastener both read it, so it
            // must be set here, before any check runs.
            results.RSNedMax = dNed;
            results.RSVedMax = Math.Sqrt(Math.Pow(dVedx, 2) + Math.Pow(dVedy, 2));
        }

        public void Calculate()
        {
            // The order of these calls matters: PullOutFailureOfFastener stores VPOF.NRkp, and
            // ConcreteConeFailure stores VCCF.NRkc0 and NRkc. SplittingFailure reads the pull-out
            // and cone values, and ConcretePryOutFailure reads NRkc. The pull-out return value
            // itself is not used.
            var BetaNsf = SteelFailureOfFastener(mitalorAnchor);
            PullOutFailureOfFastener(mitalorAnchor);
            var BetaNC = ConcreteConeFailure(mitalorAnchor);
            var BetaNSp = SplittingFailure(mitalorAnchor);

            // Both values stay 0 unless IsSupplementaryReinforced is set, so they add nothing to
            // the maxima below.
            double BetaNRe = 0;
            double BetaNRe2 = 0;
            if (precastElement.IsSupplementaryReinforced)
            {
                BetaNRe = ReinforcementSteelFailure();
                BetaNRe2 = ReinforcementAnchorageFailure(mitalorAnchor);
            }

            // The return value of ConcreteEdgeFailure is discarded. The per-edge betas it stores
            // in results.VCEF.Beta are what the shear maximum below reads.
            var BetaVsf = SteelShearFailureOfFastener(mitalorAnchor);
            ConcreteEdgeFailure(mitalorAnchor);
            var BetaVcp = ConcretePryOutFailure(mitalorAnchor);

            // AnchorageFailureOfSupplementaryReinforcement must follow
            // SteelFailureOfSupplementaryReinforcement, because it reads VRSSF.Relevant, NEdre and
            // Edge from that step. Its return value is not used.
            double BetaVRes = 0;
            if (precastElement.IsSupplementaryReinforcedShear)
            {
                BetaVRes = SteelFailureOfSupplementaryReinforcement();
                AnchorageFailureOfSupplementaryReinforcement(results);
            }

            // Starting from 0 makes any negative beta count as 0. BetaNC is already 0 whenever the
            // element is supplementary reinforced, because ConcreteConeFailure only computes beta
            // without that reinforcement.
            var maxTensionFailure = Math.Max(0, BetaNC);
            maxTensionFailure = Math.Max(maxTensionFailure, BetaNSp);
            maxTensionFailure = Math.Max(maxTensionFailure, BetaNRe);
            maxTensionFailure = Math.Max(maxTensionFailure, BetaNRe2);

            // Each edge beta is paired with one VRSSF.Edge code: Beta[0] with 1, [1] with 8, [2]
            // with 2 and [3] with 4. A beta is skipped when Edge names its side. For example, Beta
            // {0.4, 0.9, 0.2, 0} with Edge 8 gives 0.4.
            double maxShearFailure = 0;
            if (results.VCEF.Beta[0] > maxShearFailure && results.VRSSF.Edge != 1) maxShearFailure = results.VCEF.Beta[0];
            if (results.VCEF.Beta[1] > maxShearFailure && results.VRSSF.Edge != 8) maxShearFailure = results.VCEF.Beta[1];
            if (results.VCEF.Beta[2] > maxShearFailure && results.VRSSF.Edge != 2) maxShearFailure = results.VCEF.Beta[2];
            if (results.VCEF.Beta[3] > maxShearFailure && results.VRSSF.Edge != 4) maxShearFailure = results.VCEF.Beta[3];

            var maxAnchorFailure = maxShearFailure;
            maxAnchorFailure = Math.Max(maxAnchorFailure, BetaVcp);
            maxAnchorFailure = Math.Max(maxAnchorFailure, BetaVRes);

            // For each reinforcement combination, the tension maximum is taken over the same betas
            // as above. The shear-side maximum changes: with both kinds of reinforcement it is
            // max(BetaVcp, BetaVRes) and the edge betas drop out; with tension reinforcement only
            // it is max(edge, BetaVcp); with shear reinforcement only it is max(BetaVcp,
            // BetaVRes). With neither, the first values stand.
            if (precastElement.IsSupplementaryReinforced && precastElement.IsSupplementaryReinforcedShear)
            {
                maxTensionFailure = Math.Max(maxTensionFailure, BetaNSp);
                maxTensionFailure = Math.Max(maxTensionFailure, BetaNRe);
                maxTensionFailure = Math.Max(maxTensionFailure, BetaNRe2);

                maxAnchorFailure = BetaVcp;
                maxAnchorFailure = Math.Max(maxAnchorFailure, BetaVRes);
            }
            else if (precastElement.IsSupplementaryReinforced && !precastElement.IsSupplementaryReinforcedShear)
            {
                maxTensionFailure = Math.Max(maxTensionFailure, BetaNSp);
                maxTensionFailure = Math.Max(maxTensionFailure, BetaNRe);
                maxTensionFailure = Math.Max(maxTensionFailure, BetaNRe2);

                maxAnchorFailure = maxShearFailure;
                maxAnchorFailure = Math.Max(maxAnchorFailure, BetaVcp);
            }
            else if (!precastElement.IsSupplementaryReinforced && precastElement.IsSupplementaryReinforcedShear)
            {
                maxTensionFailure = Math.Max(maxTensionFailure, BetaNC);
                maxTensionFailure = Math.Max(maxTensionFailure, BetaNSp);

                maxAnchorFailure = BetaVcp;
                maxAnchorFailure = Math.Max(maxAnchorFailure, BetaVRes);
            }

            // Both calls write to results. Their return values are not used here.
            CombinedTensionShearSteelFailure(BetaNsf, BetaVsf);
            CombinedTensionShearOtherFailure(maxTensionFailure, maxAnchorFailure);
        }

        /// <summary>
        /// Derives a bond value from the two digits after the first character of Concrete. For
        /// "C30/37", t = 30 gives fctm 2.897 and fctd 2.028, so Fbd = 2.25 × 2.028 / 1.5 = 3.041.
        /// With bondcondition 1 it becomes 2.129.
        /// </summary>
        public double GetFbd(int bondcondition)
        {
            try
            {
                double eta1 = 1;
                double eta2 = 1;
                double gammaMc = 1.5;

                // Only bondcondition 1 lowers eta1 to 0.7; any other value leaves it at 1.
                if (bondcondition == 1) eta1 = 0.7;

                // Unlike the constructor, this uses double.Parse, so text that is not a number
                // throws FormatException. t is also not capped at 50 here.
                var t = double.Parse(precastElement.Concrete.Substring(1, 2));
                var fctm = 0.3 * Math.Pow(t, 2.0 / 3.0);

                // The log form replaces the power form above 50. For t = 55 it gives 2.12 ×
                // ln(7.3) = 4.214, where the power form would give 4.338.
                if (t > 50) fctm = 2.12 * Math.Log(1 + (t + 8) / 10);

                var fctd = 0.7 * fctm;

                var Fbd = 2.25 * eta1 * eta2 * fctd / gammaMc;
                Fbd = Math.Round(Fbd, 3);

                return Fbd;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Compares dNed with NRks / gammaMs, where NRks comes from the coupler unless the fixed
        /// values under the comment above apply.
        /// </summary>
        public double SteelFailureOfFastener(IPrecastCoupler anchor)
        {
            try
            {
                var NRks = anchor.NRks;
                var gammaMs = anchor.gammaN_Ms;
                // For the MITALOR3 HDG couplers under pure tension (no shear at all), the characteristic
                // resistance is replaced by a fixed value per thread: M20 uses 69.9, every other
                // thread uses 62.6. This needs RSVedMax, which the constructor sets.
                if (results.RSVedMax == 0 && (anchor.AnchorType == EAnchorType.MITALOR3_T_100 || anchor.AnchorType == EAnchorType.MITALOR3_L_100))
                    NRks = anchor.Thread == "M20" ? 69.9 : 62.6;
                // For example, dNed 20, NRks 62.6 and gammaMs 1.5 give 20 / 41.73 = 0.479. The
                // value is returned even when the check is reported as not relevant.
                var beta = dNed / (NRks / gammaMs);

                if (results != null)
                {
                    // Tension with a magnitude up to 0.00001 counts as none: only the resistance
                    // data is stored, and Beta is left as it was.
                    if (Math.Abs(dNed) <= 0.00001)
                    {
                        results.VSTF.Relevant = false;
                        results.VSTF.NRks = NRks;
                        results.VSTF.GammaMs = gammaMs;
                    }
                    else
                    {
                        results.VSTF.Relevant = true;
                        results.VSTF.Neds = dNed;
                        results.VSTF.NRks = NRks;
                        results.VSTF.GammaMs = gammaMs;
                        // Verification runs after the load and resistance are stored and before
                        // Beta is written.
                        results.VSTF.Verification();
                        results.VSTF.Beta = beta;
                    }
                }

                return beta;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds NRkp from k12, a pressure chosen by coupler type and fckcyl. Its main use is the
        /// stored NRkp, which SplittingFailure reads.
        /// </summary>
        public double PullOutFailureOfFastener(IPrecastCoupler anchor)
        {
            try
            {
                // k12 is 7.5 for cracked concrete and 10.5 for uncracked concrete.
                var k12 = precastElement.IsCracked ? 7.5 : 10.5;
                // Only the three MITALOR2 *_150 types take 600; every other type takes 400.
                var pressure = (anchor.AnchorType == EAnchorType.MITALOR2_L_150 || anchor.AnchorType == EAnchorType.MITALOR2_U_150 || anchor.AnchorType == EAnchorType.MITALOR2_T_150) ? 600 : 400;
                // For example, cracked concrete, 400 and fckcyl 30 give 7.5 × 400 × 30 / 1000 =
                // 90.
                var NRkp = k12 * pressure * fckcyl / 1000;
                var gammaMp = anchor.gammaN_Mc;
                var Beta = dNed / (NRkp / gammaMp);

                if (results != null)
                {
                    // Relevant is set false on both paths. The figures, including the NRkp that
                    // SplittingFailure needs, are stored only when dNed is not zero.
                    if (Math.Abs(dNed) <= 0) results.VPOF.Relevant = false;
                    else
                    {
                        results.VPOF.Relevant = false;
                        results.VPOF.Nedp = dNed;
                        results.VPOF.NRkp = NRkp;
                        results.VPOF.GammaMp = gammaMp;
                        results.VPOF.Beta = Beta;
                    }
                }

                return Beta;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Scales a reference cone resistance by a projected-area ratio and by edge and
        /// reinforcement factors. It always stores its figures in VCCF, but returns a nonzero beta
        /// only without supplementary reinforcement and under positive tension.
        /// </summary>
        public double ConcreteConeFailure(IPrecastCoupler anchor)
        {
            try
            {
                var Ned = dNed;
                double k1;
                var gammaMc = anchor.gammaN_Mc;

                // k1 switches between the coupler's cracked and uncracked constants.
                if (precastElement.IsCracked) k1 = anchor.k1_cr;
                else k1 = anchor.k1_ucr;

                var Scrn = anchor.Scr_N;
                var Ccrn = anchor.Ccr_N;

                // cnt counts the present edges nearer than Ccrn. Despite its name, minC ends as
                // the largest of those edges.
                double minC = 0;
                double Ccrn2;
                var cnt = 0;

                if (topEdgeC4 && C4 < Ccrn)
                {
                    minC = C4;
                    cnt = cnt + 1;
                }
                if (bottomEdgeC2 && C2 < Ccrn)
                {
                    minC = Math.Max(C2, minC);
                    cnt = cnt + 1;
                }
                if (leftEdgeC3 && C3 < Ccrn)
                {
                    minC = Math.Max(C3, minC);
                    cnt = cnt + 1;
                }
                if (rightEdgeC1 && C1 < Ccrn)
                {
                    minC = Math.Max(C1, minC);
                    cnt = cnt + 1;
                }

                // With three or more near edges, Scrn and Ccrn shrink by minC / Ccrn. For example,
                // Hef 100, Ccrn 150 and Scrn 300 with edges 100, 120 and 90 give minC 120 and a
                // factor of 0.8, so Ccrn2 = 80, Scrn = 240 and Ccrn = 120.
                if (cnt >= 3)
                {
                    minC = Math.Min(minC, Ccrn);
                    Ccrn2 = minC / Ccrn * anchor.Hef;
                    Scrn = Ccrn2 / anchor.Hef * Scrn;
                    Ccrn = Ccrn2 / anchor.Hef * Ccrn;
                }
                else
                {
                    // With fewer than three near edges, Ccrn2 is just Hef and the critical values
                    // stay unscaled.
                    Ccrn2 = anchor.Hef;
                }

                var A_cN0 = Scrn * Scrn;
                var A_cN = 0.0;

                // A side with no edge counts as a full Ccrn. The c2 and c4 sides lose Sef / 2, and
                // every side is then capped at Ccrn.
                var c1 = rightEdgeC1 ? C1 : Ccrn;
                var c2 = bottomEdgeC2 ? C2 - anchor.Sef / 2 : Ccrn;
                var c3 = leftEdgeC3 ? C3 : Ccrn;
                var c4 = topEdgeC4 ? C4 - anchor.Sef / 2 : Ccrn;

                c1 = Math.Min(c1, Ccrn);
                c2 = Math.Min(c2, Ccrn);
                c3 = Math.Min(c3, Ccrn);
                c4 = Math.Min(c4, Ccrn);

                var bR = anchor.bR;
                // The absolute value is taken, so the sign of TR does not change the area
                // deduction.
                var t = Math.Abs(precastElement.TR[Linear.mm]);

                // For example, Sef 50 and Ccrn 150 with C1 100, C2 100 and no C3 or C4 give (100 +
                // 150) × (75 + 50 + 150) = 68750. This is then reduced by t × bR and compared with
                // A_cN0, for example 300² = 90000.
                A_cN = (c1 + c3) * (c2 + anchor.Sef + c4) - t * bR;

                // Ccrn2 here is the scaled height. For example, k1 8, fckcyl 25 and Ccrn2 100 give
                // 8 × 5 × 1000 / 1000 = 40.
                var NRkc0 = k1 * Math.Sqrt(fckcyl) * Math.Pow(Ccrn2, 1.5) / 1000;

                // Cmin uses the raw C2 and C4 values, without the Sef / 2 reduction, and never
                // exceeds Ccrn. This keeps Psi_sN between 0.7 and 1.0.
                var Cmin = rightEdgeC1 ? Math.Min(C1, Ccrn) : Ccrn;
                Cmin = bottomEdgeC2 ? Math.Min(C2, Cmin) : Cmin;
                Cmin = leftEdgeC3 ? Math.Min(C3, Cmin) : Cmin;
                Cmin = topEdgeC4 ? Math.Min(C4, Cmin) : Cmin;

                // For example, Cmin 75 and Ccrn 150 give 0.7 + 0.15 = 0.85.
                var Psi_sN = 0.7 + 0.3 * Cmin / Ccrn;

                double Psi_reN;
                if (precastElement.Reinforcement == 0) Psi_reN = 1.0;
                else
                {
                    // With reinforcement, the scaled height is used. For example, Ccrn2 80 gives
                    // 0.9, and any Ccrn2 of 100 or more gives 1.0.
                    Psi_reN = Math.Min(0.5 + Ccrn2 / 200, 1.0);
                }

                var Psi_ecn = 1;
                var NRkc = NRkc0 * (A_cN / A_cN0) * Psi_sN * Psi_reN * Psi_ecn * 1;

                double beta = 0;
                // Without this gate, beta stays 0, so compression, zero tension and supplementary
                // reinforcement all return 0 from this method.
                if (!precastElement.IsSupplementaryReinforced && Ned > 0)
                {
                    beta = Ned / (NRkc / gammaMc);

                    if (results != null)
                    {
                        if (Math.Abs(Ned) <= 0)
                        {
                            results.VCCF.Relevant = false;
                            results.VCCF.NRkc0 = NRkc0;
                            results.VCCF.NRkc = NRkc;
                            results.VCCF.A_cN = A_cN;
                            results.VCCF.A_cN0 = A_cN0;
                            results.VCCF.C_crN = Ccrn;
                            results.VCCF.S_crN = Scrn;
                            results.VCCF.Cmin = Cmin;
                            results.VCCF.Hef = Ccrn2;
                            results.VCCF.K_cr = k1;
                            results.VCCF.Psi_ren = Psi_reN;
                            results.VCCF.Psi_sn = Psi_sN;
                        }
                        else
                        {
                            results.VCCF.Relevant = true;
                            results.VCCF.Nedc = Ned;
                            results.VCCF.NRkc = NRkc;
                            results.VCCF.NRkc0 = NRkc0;
                            results.VCCF.GammaMc = gammaMc;
                            results.VCCF.A_cN = A_cN;
                            results.VCCF.A_cN0 = A_cN0;
                            results.VCCF.C_crN = Ccrn;
                            results.VCCF.S_crN = Scrn;
                            results.VCCF.Cmin = Cmin;
                            results.VCCF.EcN = 0;
                            results.VCCF.Hef = Ccrn2;
                            results.VCCF.K_cr = k1;
                            results.VCCF.Psi_ecn = Psi_ecn;
                            results.VCCF.Psi_ren = Psi_reN;
                            results.VCCF.Psi_sn = Psi_sN;
                            results.VCCF.Beta = beta;
                        }
                    }
                }
                else
                {
                    // The figures are still stored here, because SplittingFailure and
                    // ConcretePryOutFailure read VCCF.NRkc0 and NRkc whatever the relevance.
                    if (results != null)
                    {
                        results.VCCF.Relevant = false;
                        results.VCCF.NRkc0 = NRkc0;
                        results.VCCF.NRkc = NRkc;
                        results.VCCF.A_cN = A_cN;
                        results.VCCF.A_cN0 = A_cN0;
                        results.VCCF.C_crN = Ccrn;
                        results.VCCF.S_crN = Scrn;
                        results.VCCF.Cmin = Cmin;
                        results.VCCF.Hef = Ccrn2;
                        results.VCCF.K_cr = k1;
                        results.VCCF.Psi_ren = Psi_reN;
                        results.VCCF.Psi_sn = Psi_sN;
                    }
                }

                return beta;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Applies the cone-style area and edge factors, but over the splitting critical distances,
        /// to the smaller of the stored pull-out and cone base resistances. It then adds a
        /// thickness factor. With splitting reinforcement it only clears relevance and returns 0.
        /// </summary>
        public double SplittingFailure(IPrecastCoupler anchor)
        {
            try
            {
                double beta = 0;
                if (!precastElement.IsSplittingReinforced)
                {
                    var gammaMsp = anchor.gammaN_Msp;
                    var Scrsp = anchor.Scr_Sp;
                    var Ccrsp = anchor.Ccr_Sp;
                    var hef = anchor.Hef;

                    var A_cNsp0 = Scrsp * Scrsp;
                    // Ccrn takes the splitting distance, so every cap and default side below uses
                    // Ccr_Sp instead of the cone's Ccr_N.
                    var Ccrn = Ccrsp;

                    var Cmin = rightEdgeC1 ? Math.Min(C1, Ccrn) : Ccrn;
                    Cmin = bottomEdgeC2 ? Math.Min(C2, Cmin) : Cmin;
                    Cmin = leftEdgeC3 ? Math.Min(C3, Cmin) : Cmin;
                    Cmin = topEdgeC4 ? Math.Min(C4, Cmin) : Cmin;

                    var c1 = rightEdgeC1 ? C1 : Ccrn;
                    var c2 = bottomEdgeC2 ? C2 - anchor.Sef / 2 : Ccrn;
                    var c3 = leftEdgeC3 ? C3 : Ccrn;
                    var c4 = topEdgeC4 ? C4 - anchor.Sef / 2 : Ccrn;

                    c1 = Math.Min(c1, Ccrn);
                    c2 = Math.Min(c2, Ccrn);
                    c3 = Math.Min(c3, Ccrn);
                    c4 = Math.Min(c4, Ccrn);

                    var bR = anchor.bR;
                    var t = Math.Abs(precastElement.TR[Linear.mm]);

                    var A_cNsp = (c1 + c3) * (c2 + anchor.Sef + c4) - t * bR;
                    // Both values come from results, so PullOutFailureOfFastener and
                    // ConcreteConeFailure must run first. NRkp is only there if pull-out stored
                    // it, that is, for a nonzero dNed.
                    var NRK0 = results.VCCF.NRkc0;
                    var NRK0P = results.VPOF.NRkp;

                    // For example, NRkp 90 and NRkc0 40 give 40.
                    var NRK0Sp = Math.Min(NRK0P, NRK0);

                    // The Math.Min keeps Psi_sN at 1 or below.
                    var Psi_sN = Math.Min(1, 0.7 + 0.3 * Cmin / Ccrn);

                    double Psi_reN;
                    if (precastElement.Reinforcement == 0) Psi_reN = 1.0;
                    else
                    {
                        // Unlike the cone check, this uses the unscaled anchor.Hef.
                        Psi_reN = Math.Min(0.5 + anchor.Hef / 200, 1.0);
                    }

                    var Psi_ecN = 1;
                    // When the input thickness was negative, hmin is double.MaxValue, so the first
                    // term of Psi_hsp no longer limits the result.
                    var hmin = Thickness;
                    var cl = Math.Min(c1, c3);
                    cl = Math.Min(c2, cl);
                    cl = Math.Min(c4, cl);

                    // For example, hmin 400, hef 100 and cl 150 give min(2^(2/3) = 1.587,
                    // max((325/200)^(2/3) = 1.38, 1)) = 1.38. Then 2.0 caps the result.
                    var Psi_hsp = Math.Min(Math.Pow(hmin / (2 * hef), 2.0 / 3.0), Math.Max(Math.Pow((hef + 1.5 * cl) / (2 * hef), 2.0 / 3.0), 1.0));
                    Psi_hsp = Math.Min(2.0, Psi_hsp);

                    var NRKSp = NRK0Sp * (A_cNsp / A_cNsp0) * Psi_sN * Psi_reN * Psi_ecN * Psi_hsp;
                    var Ned = dNed;
                    // Unlike the cone check, beta here follows dNed for any sign, so negative
                    // tension gives a negative beta.
                    beta = Ned / (NRKSp / gammaMsp);

                    if (results != null)
                    {
                        if (Math.Abs(Ned) <= 0) results.VSPF.Relevant = false;
                        else
                        {
                            results.VSPF.Relevant = true;
                            results.VSPF.Nedsp = Ned;
                            results.VSPF.NRksp = NRKSp;
                            results.VSPF.NRk0 = NRK0Sp;
                            results.VSPF.GammaMsp = gammaMsp;
                            results.VSPF.A_cN = A_cNsp;
                            results.VSPF.A_cN0 = A_cNsp0;
                            results.VSPF.Hef = hef;
                            results.VSPF.C_crsp = Ccrsp;
                            results.VSPF.S_crsp = Scrsp;
                            results.VSPF.Psi_ecn = Psi_ecN;
                            results.VSPF.Psi_ren = Psi_reN;
                            results.VSPF.Psi_sn = Psi_sN;
                            results.VSPF.Psi_hsp = Psi_hsp;
                            results.VSPF.Beta = beta;
                        }
                    }
                }
                else
                {
                    if (results != null) results.VSPF.Relevant = false;
                }

                return beta;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sums the yield force of all tension reinforcement legs and compares half of dNed with
        /// it.
        /// </summary>
        public double ReinforcementSteelFailure()
        {
            try
            {
                var gammaMss = 1.15;

                // For example, ReT_Ds 10 gives As = 78.54.
                var As = Math.PI * Math.Pow(precastElement.SupReT.ReT_Ds, 2) / 4.0;
                var n = precastElement.SupReT.ReT_Count;

                // For example, 4 legs with As 78.54 and ReT_Fyk 500 give 157.08. Divided by 1.15,
                // that is 136.6, so a dNed of 40 (Ned 20) gives beta 0.146.
                var NRKSRe = n * As * precastElement.SupReT.ReT_Fyk / 1000.0;

                var Ned = dNed / 2;
                var beta = Ned / (NRKSRe / gammaMss);

                if (results != null)
                {
                    // A zero load or missing tension reinforcement stores beta 0, but the method
                    // still returns the computed beta.
                    if (Math.Abs(Ned) <= 0 || !precastElement.IsSupplementaryReinforced)
                    {
                        results.VRTSF.Relevant = false;
                        results.VRTSF.NRkre = NRKSRe;
                        results.VRTSF.GammaMsre = gammaMss;
                        results.VRTSF.Beta = 0;
                    }
                    else
                    {
                        results.VRTSF.Relevant = true;
                        results.VRTSF.Nedre = Ned;
                        results.VRTSF.NRkre = NRKSRe;
                        results.VRTSF.GammaMsre = gammaMss;
                        results.VRTSF.LegNum = n;
                        results.VRTSF.Ds = precastElement.SupReT.ReT_Ds;
                        results.VRTSF.As = As;
                        results.VRTSF.Fyk = precastElement.SupReT.ReT_Fyk;
                        results.VRTSF.Beta = beta;
                    }
                }

                return beta;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds a bond-limited resistance from bond lengths for legs taken in pairs (n1, n2). It
        /// picks a case by ReT_Count, compares half of dNed with it and checks whether the required
        /// anchorage length fits in the element.
        /// </summary>
        public double ReinforcementAnchorageFailure(IPrecastCoupler anchor)
        {
            try
            {
                var gammaMss = 1.15;
                var Fdb = GetFbd(precastElement.SupReT.ReT_Bond);
                var Ds = precastElement.SupReT.ReT_Ds;

                double DH = 0;
                double R = 0;
                // Ldbrqd1 is the least useful bond length. L2 is raised to it, and an L3 at or
                // below it is set to 0.
                var Ldbrqd1 = 4 * Ds;

                // L1
                var L1 = 0.4 * anchor.Hef;

                // L2
                var L2 = Math.Max(anchor.Hef - precastElement.Cnom[Linear.mm], Ldbrqd1);

                //L3
                var L3 = anchor.Hef - precastElement.Cnom[Linear.mm] - L1 / 1.5;

                // For example, Hef 150, Cnom 30 and Ds 10 give L1 60, L2 max(120, 40) = 120 and L3
                // = 150 − 30 − 40 = 80. Since 80 > 40, L3 is kept.
                if (L3 <= Ldbrqd1) L3 = 0;

                // alpha1
                var alpha1 = 0.7;

                // As
                var As = Math.PI * Math.Pow(precastElement.SupReT.ReT_Ds, 2) / 4;

                // n
                var n = precastElement.SupReT.ReT_Count;
                // The pair sizes are fixed at 2 each. ReT_Count only selects the case below.
                var n1 = 2;
                var n2 = 2;

                // Ldb_pull_req condition (a legs in L1, c legs more and e legs in total in L3)
                var dldbrqdpulltermA = n1 * L2 * Math.PI * Ds * Fdb / 1.0 / 1000.0;
                // Each stage takes the bond force over its length, capped by the yield of the legs
                // so far. With Fbd 3.041 and the numbers above, the stages give 22.93 from L2 (the
                // cap is 68.3), then 22.93 + 15.29 = 38.22, then 38.22 + 22.93 = 61.15 (the cap is
                // 136.6).
                var dldbrqdpulltermC = n1 * As * precastElement.SupReT.ReT_Fyk / gammaMss / 1000.0;
                var dldbrqdpullterm = Math.Min(dldbrqdpulltermA, dldbrqdpulltermC);

                var dldbrqdpulltermA1 = n2 * L3 * Math.PI * Ds * Fdb / 1.0 / 1000.0;
                var dldbrqdpulltermC1 = (n1 + n2) * As * precastElement.SupReT.ReT_Fyk / gammaMss / 1000.0;
                var dldbrqdpullterm1 = Math.Min(dldbrqdpulltermA1 + dldbrqdpullterm, dldbrqdpulltermC1);

                var dldbrqdpulltermA2 = n2 * L2 * Math.PI * Ds * Fdb / 1.0 / 1000.0;
                var dldbrqdpulltermC2 = (n1 + n2) * As * precastElement.SupReT.ReT_Fyk / gammaMss / 1000.0;
                var dldbrqdpullterm2 = Math.Min(dldbrqdpulltermA2 + dldbrqdpullterm1, dldbrqdpulltermC2);

                // A count of 4 takes the second stage and 6 takes the third; any other count keeps
                // the first stage.
                var dldbrqdpullterm3 = dldbrqdpullterm;
                if (precastElement.SupReT.ReT_Count == 4) dldbrqdpullterm3 = dldbrqdpullterm1;
                else if (precastElement.SupReT.ReT_Count == 6) dldbrqdpullterm3 = dldbrqdpullterm2;

                // AsRqd
                var NEd = dNed / 2;
                // The bond resistance already contains the 1.15 factor, so no further gamma
                // divides it.
                var beta = NEd / dldbrqdpullterm3;

                // AsRqd is the steel area needed for NEd at ReT_Fyk / 1.15.
                var AsRqd = NEd * 1000 * gammaMss / precastElement.SupReT.ReT_Fyk;

                var a = (n1 + n2) * As;
                // a is the area of all n1 + n2 legs, so b scales the basic bond length by the
                // fraction of that area that is needed.
                var b = Ds / 4 * precastElement.SupReT.ReT_Fyk / (1.15 * Fdb) * AsRqd / a;

                var LdbRqd = alpha1 * b;
                // LdbMin is the largest of 0.3 × alpha1 × b, 10 Ds and 100.
                var LdbMin = Math.Max(0.3 * alpha1 * b, 10 * Ds);
                LdbMin = Math.Max(LdbMin, 100);

                LdbRqd = Math.Max(LdbRqd, LdbMin);

                if (results != null)
                {
                    if (Math.Abs(dNed) <= 0 || !precastElement.IsSupplementaryReinforced)
                    {
                        results.VRTAF.Relevant = false;
                        results.VRTAF.NRda = dldbrqdpullterm3;
                        results.VRTAF.Beta = 0;
                    }
                    else
                    {
                        results.VRTAF.Relevant = true;
                        results.VRTAF.Neda = NEd;
                        results.VRTAF.NRda = dldbrqdpullterm3;
                        results.VRTAF.Beta = beta;
                        results.VRTAF.Alpha = alpha1;
                        results.VRTAF.As = As;
                        results.VRTAF.Asrqd = AsRqd;
                        results.VRTAF.Ds = Ds;
                        results.VRTAF.DH = DH;
                        results.VRTAF.R = R;
                        results.VRTAF.Fbd = Fdb;
                        results.VRTAF.Fyk = precastElement.SupReT.ReT_Fyk;
                        results.VRTAF.L1 = L2;
                        results.VRTAF.Lbrqd = b;
                        results.VRTAF.LegNum = n;
                        results.VRTAF.LdbTooLong = false;

                        // The flag is set when the thickness left after two covers and L2 is
                        // shorter than the required length.
                        if (Thickness - precastElement.Cnom[Linear.mm] * 2 - L2 < Math.Max(LdbRqd, LdbMin)) results.VRTAF.LdbTooLong = true;
                    }
                }

                return beta;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Compares the resultant shear RSVedMax with k7 × VRks0 / gammaMs.
        /// </summary>
        public double SteelShearFailureOfFastener(IPrecastCoupler anchor)
        {
            var Vrks0 = anchor.VRks0;
            var gammaMs = anchor.gammaV_Ms;
            var k7 = anchor.k7;
            var VRks = k7 * Vrks0;
            // RSVedMax comes from the constructor, so this check uses the resultant of dVedx and
            // dVedy.
            var Ved = results.RSVedMax;
            var Beta = Ved / (VRks / gammaMs);

            if (results != null)
            {
                // A resultant below 0.00001 is treated as no shear, and Beta is left as it was.
                if (Math.Abs(Ved) < 0.00001)
                {
                    results.VSSF.Relevant = false;
                    results.VSSF.VRks = VRks;
                    results.VSSF.GammaMs = gammaMs;
                }
                else
                {
                    results.VSSF.Relevant = true;
                    results.VSSF.Veds = Ved;
                    results.VSSF.VRks = VRks;
                    results.VSSF.GammaMs = gammaMs;
                    results.VSSF.Beta = Beta;
                }
            }

            return Beta;
        }

        /// <summary>
        /// Runs one edge-breakout case for each present side whose shear component is nonzero. The
        /// C1 and C3 sides use dVedx, and C2 and C4 use dVedy. Each case fills its slot in VCEF
        /// through Vrkc_ConcreteEdgeBreakout, and the largest beta is returned.
        /// </summary>
        public double ConcreteEdgeFailure(IPrecastCoupler anchor)
        {
            try
            {
                double beta = 0;
                // For example, Hef 100 and Dnom 20 give min(1000, 1200) = 1000.
                var Lmax = Math.Min(anchor.Hef * 10, anchor.Dnom * 60);

                // When every side is absent or beyond Lmax, no case runs, VCEF.Beta is left as it
                // was and 0 is returned.
                if ((C1 > Lmax || !rightEdgeC1) && (C2 > Lmax || !bottomEdgeC2) && (C3 > Lmax || !leftEdgeC3) &&
                    (C4 > Lmax || !topEdgeC4))
                {
                    if (results != null)
                    {
                        results.VCEF.Relevant = false;
                        results.VCEF.UnconservativeCase = false;
                    }
                }
                else
                {
                    // A side with no edge counts as Lmax. The c2 and c4 sides lose Sef / 2 either
                    // way.
                    var c1 = rightEdgeC1 ? C1 : Lmax;
                    var c2 = bottomEdgeC2 ? C2 - anchor.Sef / 2 : Lmax - anchor.Sef / 2;
                    var c3 = leftEdgeC3 ? C3 : Lmax;
                    var c4 = topEdgeC4 ? C4 - anchor.Sef / 2 : Lmax - anchor.Sef / 2;

                    var h1 = Thickness;
                    // Each hc value is the thickness, limited to 1.5 times that side's value.
                    var hc1 = Math.Min(Thickness, 1.5 * c1);
                    var hc2 = Math.Min(Thickness, 1.5 * c2);
                    var hc3 = Math.Min(Thickness, 1.5 * c3);
                    var hc4 = Math.Min(Thickness, 1.5 * c4);

                    var bR = anchor.bR;

                    // For wallcases 1 and 2, HR1 is also limited by the thickness.
                    var HR1 = wallcase == 1 || wallcase == 2 ? Math.Min(Thickness, anchor.HRmax) : anchor.HRmax;

                    var tR = anchor.tR;
                    var gammaMc = anchor.gammaV_Mc;

                    var maxBeta = 0.0;
                    var Ved = 0.0;

                    // Relevance is cleared first, so it ends true only if a case runs and the
                    // final check at the end allows it.
                    if (results != null) results.VCEF.Relevant = false;
                    if (results != null) results.VCEF.UnconservativeCase = false;

                    if (rightEdgeC1 && Math.Abs(dVedx) > 0)
                    {
                        var caseC = c1;
                        // The case value is narrowed when both side edges and the thickness lie
                        // within 1.5 × c1. For example, c1 200, c2 150, c4 250 and thickness 250:
                        // all are 300 or less, so caseC = max(250, 250) / 1.5 = 166.7.
                        if (bottomEdgeC2 && topEdgeC4 && Math.Max(c2, c4) <= 1.5 * c1 && h1 <= 1.5 * c1) caseC = Math.Max(Math.Max(c2, c4), hc1) / 1.5;

                        // c21 is the nearer present side edge, or −1 when there is none, and −1
                        // makes Psi_sv 1 in the breakout.
                        var c21 = -1.0;
                        if (!bottomEdgeC2 && topEdgeC4) c21 = c4;
                        else if (bottomEdgeC2 && topEdgeC4) c21 = Math.Min(c2, c4);
                        else if (bottomEdgeC2 && !topEdgeC4) c21 = c2;

                        var A_cV0 = 4.5 * caseC * caseC;
                        double A_cV;

                        // The deducted area is bR times the least of HR1, 1.5 × caseC and the
                        // thickness.
                        var A_RV = bR * Math.Min(Math.Min(HR1, 1.5 * caseC), Thickness);

                        // Each side extends 1.5 × caseC + Sef / 2, limited by the raw C2 and C4
                        // from results; a negative value there means no limit.
                        var Lc = Math.Min(1.5 * caseC + anchor.Sef / 2, results.C21 < 0 ? double.MaxValue : results.C21) + Math.Min(1.5 * caseC + anchor.Sef / 2, results.C22 < 0 ? double.MaxValue : results.C22);

                        A_cV = Lc * Math.Min(Thickness, 1.5 * caseC) - A_RV;
                        Ved = Math.Sqrt(Math.Pow(dVedx, 2) + Math.Pow(dVedy, 2));
                        double EcV = 0;
                        // The shear angle is measured from the x axis. The branch only runs for a
                        // nonzero dVedx, so the division is defined.
                        var angleV = Math.Abs(Math.Atan(dVedy / dVedx));
                        Vrkc_ConcreteEdgeBreakout("C1", caseC, c21, hc1, fckcyl, A_cV0, A_cV, angleV, EcV, anchor, out var Vrkc1);

                        if (results != null)
                        {
                            results.VCEF.A_RV[0] = A_RV;
                            results.VCEF.Ved[0] = Ved;
                            results.VCEF.Beta[0] = Ved / (Vrkc1 / gammaMc);

                            if (Ved / (Vrkc1 / gammaMc) > maxBeta)
                            {
                                maxBeta = results.VCEF.Beta[0];
                                results.VCEF.Relevant = true;
                                results.VCEF.C1[0] = C1;
                            }
                        }
                    }

                    // This case mirrors the C1 case for the C2 side, with x and y swapped, but it
                    // bases the deducted area on the nearer of C1 and C3.
                    if (bottomEdgeC2 && Math.Abs(dVedy) > 0)
                    {
                        var caseC = c2;
                        if (rightEdgeC1 && leftEdgeC3 && Math.Max(c1, c3) <= 1.5 * c2 && h1 <= 1.5 * c2) caseC = Math.Max(Math.Max(c1, c3), hc2) / 1.5;

                        var c21 = -1.0;
                        if (!rightEdgeC1 && leftEdgeC3) c21 = c3;
                        else if (rightEdgeC1 && leftEdgeC3) c21 = Math.Min(c1, c3);
                        else if (rightEdgeC1 && !leftEdgeC3) c21 = c1;

                        var A_cV0 = 4.5 * caseC * caseC;
                        double A_cV;
                        // A missing C1 or C3 counts as 1.5 × c2.
                        var c21edge = Math.Min(C1 < 0 ? 1.5 * c2 : C1, C3 < 0 ? 1.5 * c2 : C3);

                        if (wallcase == 0) c21edge = c21edge + tR / 2.0;
                        else if (wallcase == 1)
                        {
                            c21edge = tR;
                            // HR1 is changed in place here, so the C4 case below sees the changed
                            // value.
                            HR1 = Thickness;
                        }
                        else if (wallcase == 2)
                        {
                            c21edge = c21edge + tR / 2.0;
                            HR1 = Math.Min(Thickness, HR1);
                        }
                        else c21edge = c21edge + tR / 2.0;

                        var A_RV = c21edge * Math.Min(Math.Min(Thickness, 1.5 * caseC), HR1);

                        // The width extends 1.5 × caseC to each side, limited by c1 and c3.
                        var Lc = Math.Min(1.5 * caseC, c1) + Math.Min(1.5 * caseC, c3);

                        A_cV = Lc * Math.Min(Thickness, 1.5 * caseC) - A_RV;
                        Ved = Math.Sqrt(Math.Pow(dVedx, 2) + Math.Pow(dVedy, 2));
                        double EcV = 0;
                        var angleV = Math.Abs(Math.Atan(dVedx / dVedy));
                        Vrkc_ConcreteEdgeBreakout("C2", caseC, c21, hc2, fckcyl, A_cV0, A_cV, angleV, EcV, anchor, out var Vrkc2);

                        if (results != null)
                        {
                            results.VCEF.A_RV[1] = A_RV;
                            results.VCEF.Ved[1] = Ved;
                            results.VCEF.Beta[1] = Ved / (Vrkc2 / gammaMc);

                            if (Ved / (Vrkc2 / gammaMc) > maxBeta)
                            {
                                maxBeta = results.VCEF.Beta[1];
                                results.VCEF.Relevant = true;
                                results.VCEF.C1[1] = c2;
                            }
                        }
                    }

                    // This case repeats the C1 case for the C3 side, using dVedx.
                    if (leftEdgeC3 && Math.Abs(dVedx) > 0)
                    {
                        var caseC = c3;
                        if (bottomEdgeC2 && topEdgeC4 && Math.Max(c2, c4) <= 1.5 * c3 && h1 <= 1.5 * c3) caseC = Math.Max(Math.Max(c2, c4), hc3) / 1.5;

                        var c21 = -1.0;
                        if (!bottomEdgeC2 && topEdgeC4) c21 = c4;
                        else if (bottomEdgeC2 && topEdgeC4) c21 = Math.Min(c2, c4);
                        else if (bottomEdgeC2 && !topEdgeC4) c21 = c2;

                        var A_cV0 = 4.5 * caseC * caseC;
                        double A_cV;

                        var A_RV = bR * Math.Min(Math.Min(HR1, 1.5 * caseC), Thickness);

                        var Lc = Math.Min(1.5 * caseC + anchor.Sef / 2, results.C21 < 0 ? double.MaxValue : results.C21) + Math.Min(1.5 * caseC + anchor.Sef / 2, results.C22 < 0 ? double.MaxValue : results.C22);

                        A_cV = Lc * Math.Min(Thickness, 1.5 * caseC) - A_RV;
                        Ved = Math.Sqrt(Math.Pow(dVedx, 2) + Math.Pow(dVedy, 2));
                        double EcV = 0;
                        var angleV = Math.Abs(Math.Atan(dVedy / dVedx));
                        Vrkc_ConcreteEdgeBreakout("C3", caseC, c21, hc3, fckcyl, A_cV0, A_cV, angleV, EcV, anchor, out var Vrkc3);

                        if (results != null)
                        {
                            results.VCEF.A_RV[2] = A_RV;
                            results.VCEF.Ved[2] = Ved;
                            results.VCEF.Beta[2] = Ved / (Vrkc3 / gammaMc);

                            if (Ved / (Vrkc3 / gammaMc) > maxBeta)
                            {
                                maxBeta = results.VCEF.Beta[2];
                                results.VCEF.Relevant = true;
                                results.VCEF.C1[2] = C3;
                            }
                        }
                    }

                    // This case repeats the C2 case for the C4 side, with the HR1 that the C2 case
                    // may already have changed.
                    if (topEdgeC4 && Math.Abs(dVedy) > 0)
                    {
                        var caseC = c4;
                        if (rightEdgeC1 && leftEdgeC3 && Math.Max(c1, c3) <= 1.5 * c4 && h1 <= 1.5 * c4) caseC = Math.Max(Math.Max(c1, c3), hc4) / 1.5;

                        var c21 = -1.0;
                        if (!rightEdgeC1 && leftEdgeC3) c21 = c3;
                        else if (rightEdgeC1 && leftEdgeC3) c21 = Math.Min(c1, c3);
                        else if (rightEdgeC1 && !leftEdgeC3) c21 = c1;

                        var A_cV0 = 4.5 * caseC * caseC;
                        double A_cV;
                        var c21edge = Math.Min(C1 < 0 ? 1.5 * c4 : C1, C3 < 0 ? 1.5 * c4 : C3);

                        if (wallcase == 0) c21edge = c21edge + tR / 2.0;
                        else if (wallcase == 1)
                        {
                            c21edge = tR;
                            HR1 = Thickness;
                        }
                        else if (wallcase == 2)
                        {
                            c21edge = c21edge + tR / 2.0;
                            HR1 = Math.Min(Thickness, HR1);
                        }
                        else c21edge = c21edge + tR / 2.0;

                        var A_RV = c21edge * Math.Min(Math.Min(Thickness, 1.5 * caseC), HR1);

                        var Lc = Math.Min(1.5 * caseC, c1) + Math.Min(1.5 * caseC, c3);

                        A_cV = Lc * Math.Min(Thickness, 1.5 * caseC) - A_RV;
                        Ved = Math.Sqrt(Math.Pow(dVedx, 2) + Math.Pow(dVedy, 2));
                        double EcV = 0;
                        var angleV = Math.Abs(Math.Atan(dVedx / dVedy));
                        Vrkc_ConcreteEdgeBreakout("C4", caseC, c21, hc4, fckcyl, A_cV0, A_cV, angleV, EcV, anchor, out var Vrkc4);

                        if (results != null)
                        {
                            results.VCEF.A_RV[3] = A_RV;
                            results.VCEF.Ved[3] = Ved;
                            results.VCEF.Beta[3] = Ved / (Vrkc4 / gammaMc);

                            if (Ved / (Vrkc4 / gammaMc) > maxBeta)
                            {
                                maxBeta = results.VCEF.Beta[3];
                                results.VCEF.Relevant = true;
                                results.VCEF.C1[3] = c4;
                            }
                        }
                    }

                    // Ved is the resultant from the last case that ran, or 0 if none ran.
                    beta = maxBeta;

                    if (results != null)
                    {
                        // With shear reinforcement the check is reported as not relevant, although
                        // the per-edge betas stay stored for later use.
                        if (Math.Abs(Ved) <= 0 || precastElement.IsSupplementaryReinforcedShear) results.VCEF.Relevant = false;
                        else
                        {
                            results.VCEF.Relevant = true;
                            results.VCEF.GammaMce = gammaMc;
                            results.VCEF.Dnom = anchor.Dnom;
                            results.VCEF.Lf = anchor.Lf;
                        }
                    }
                }

                return beta;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Computes one edge-breakout resistance from a base value and a set of factors, and stores
        /// every factor in the VCEF slot for sCase.
        /// </summary>
        public void Vrkc_ConcreteEdgeBreakout(string sCase, double c1, double c2, double h1, double fck,
            double dAcV0, double dAcV, double dAlphaV, double ev, IPrecastCoupler Anchor, out double dVrkc)
        {
            try
            {
                // Both exponents shrink as c1 grows. For example, Lf 100 and c1 400 give Alpha_v =
                // 0.1 × 0.5 = 0.05.
                var Alpha_v = 0.1 * Math.Pow(Anchor.Lf / c1, 0.5);
                var Beta_v = 0.1 * Math.Pow(Anchor.Dnom / c1, 0.2);

                var k9 = precastElement.IsCracked ? Anchor.k9_cr : Anchor.k9_ucr;

                var VRkc0 = k9 * Math.Pow(Anchor.Dnom, Alpha_v) * Math.Pow(Anchor.Lf, Beta_v) * Math.Sqrt(fck) * Math.Pow(c1, 1.5) / 1000;

                // For example, c2 100 and c1 200 give 0.7 + 30 / 300 = 0.8. A negative c2, meaning
                // no side edge, gives 1.
                var Psi_sv = 0.7 + 0.3 * c2 / (1.5 * c1);
                if (Psi_sv > 1 || c2 < 0) Psi_sv = 1;

                // For example, c1 200 and h1 200 give √1.5 = 1.225. The factor is never below 1.
                var Psi_hv = Math.Pow(1.5 * c1 / h1, 0.5);
                if (Psi_hv < 1) Psi_hv = 1;

                // With ev 0, which every caller here passes, the factor is 1.
                var Psi_ecv = 1 / (1 + 2 * ev / (3 * c1));
                if (Psi_ecv > 1) Psi_ecv = 1;

                // An angle of 0 gives 1, 45° gives 1.265 and 90° gives 2.
                var psiaV = Math.Sqrt(1 / (Math.Pow(Math.Cos(dAlphaV), 2) + Math.Pow(0.5 * Math.Sin(dAlphaV), 2)));
                if (psiaV < 1) psiaV = 1;

                double Psi_reV;
                // The 1.4 value only applies to cracked concrete with EdgeReinforcement 1 or 2,
                // and it drops back to 1 when Hef is below 2.5 × Cnom.
                if (precastElement.IsCracked)
                {
                    if (precastElement.EdgeReinforcement == 1) Psi_reV = 1.4;
                    else if (precastElement.EdgeReinforcement == 2) Psi_reV = 1.4;
                    else Psi_reV = 1.0;

                    if (Anchor.Hef < 2.5 * precastElement.Cnom[Linear.mm]) Psi_reV = 1.0;
                }
                else Psi_reV = 1.0;

                dVrkc = VRkc0 * (dAcV / dAcV0) * Psi_sv * Psi_hv * Psi_ecv * psiaV * Psi_reV;

                // Any sCase other than "C1" to "C4" falls back to slot 0.
                var caseN = 0;
                switch (sCase)
                {
                    case "C1":
                        caseN = 0;
                        break;
                    case "C2":
                        caseN = 1;
                        break;
                    case "C3":
                        caseN = 2;
                        break;
                    case "C4":
                        caseN = 3;
                        break;
                }

                results.VCEF.VRkc[caseN] = dVrkc;
                results.VCEF.VRkc0[caseN] = VRkc0;
                results.VCEF.A_cV[caseN] = dAcV;
                results.VCEF.A_cV0[caseN] = dAcV0;
                results.VCEF.Alpha_v[caseN] = Alpha_v;
                results.VCEF.Beta_v[caseN] = Beta_v;
                results.VCEF.C_1[caseN] = c1;
                results.VCEF.C2[caseN] = c2;
                results.VCEF.Hc[caseN] = h1;
                results.VCEF.EcV[caseN] = ev;
                results.VCEF.Psi_alphav[caseN] = psiaV;
                results.VCEF.Psi_ecv[caseN] = Psi_ecv;
                results.VCEF.Psi_hv[caseN] = Psi_hv;
                results.VCEF.Psi_rev[caseN] = Psi_reV;
                results.VCEF.Psi_sv[caseN] = Psi_sv;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Takes the cone resistance stored in VCCF.NRkc and scales it by k8 as the pry-out
        /// resistance.
        /// </summary>
        public double ConcretePryOutFailure(IPrecastCoupler anchor)
        {
            try
            {
                var Vedx = dVedx;
                var Vedy = dVedy;
                var Ved = Math.Sqrt(Math.Pow(Vedx, 2) + Math.Pow(Vedy, 2));

                var k8 = anchor.k8;

                // Shear reinforcement lowers k8 to three quarters of the coupler's value.
                if (precastElement.IsSupplementaryReinforcedShear) k8 *= 0.75;

                var Psi_ec_v1 = 1.0;
                // This value is read from results, so ConcreteConeFailure must run first.
                var NRkc = results.VCCF.NRkc;
                var VRksPry = k8 * NRkc / Psi_ec_v1;
                var gammaMm = 1.5;

                // For example, k8 2, NRkc 40 and a resultant of 10 give 10 / (80 / 1.5) = 0.1875.
                var beta = Ved / (VRksPry / gammaMm);

                if (results != null)
                {
                    if (Math.Abs(Ved) <= 0) results.VCPF.Relevant = false;
                    else
                    {
                        results.VCPF.Relevant = true;
                        results.VCPF.Vedcp = Ved;
                        results.VCPF.VRkcp = VRksPry;
                        results.VCPF.GammaMcp = gammaMm;
                        results.VCPF.Evc1 = 0;
                        results.VCPF.Evc2 = 0;
                        results.VCPF.K3 = k8;
                        results.VCPF.Psi_evc1 = 1;
                        results.VCPF.Psi_evc2 = 1;
                        results.VCPF.NRkc = NRkc;
                        results.VCPF.Beta = Ved / (VRksPry / gammaMm);
                    }
                }

                return beta;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Compares a shear, raised for the reinforcement's offset, with the yield of four stirrup
        /// legs. It records which side governs as an Edge code and picks the decisive edge-breakout
        /// case that the other methods use.
        /// </summary>
        public double SteelFailureOfSupplementaryReinforcement()
        {
            try
            {
                var gammaMss = 1.15;
                var alpha = 0.5;

                var As = Math.PI * Math.Pow(precastElement.SupReS.ReS_Ds, 2) / 4.0;
                Int32 I_Legnum = 4;

                // With 4 legs and alpha 0.5, this is the yield of two legs. For example, ReS_Ds 10
                // and ReS_Fyk 500 give 78.54, which is 68.3 after dividing by 1.15.
                var Vrks1 = alpha * I_Legnum * As * precastElement.SupReS.ReS_Fyk / 1000.0;

                var Vedx = dVedx;
                var Vedy = dVedy;
                // This is the signed larger component. It stays the shear only if no side branch
                // below matches.
                var Ved = Math.Max(Vedx, Vedy);

                // dC grows with half the bar diameter. c1 is the thickness less dC, capped at 2 ×
                // Hef, so a thickness of double.MaxValue falls back to 2 × Hef.
                var dC = 39 + precastElement.SupReS.ReS_Ds / 2;
                var c1 = Thickness - dC;
                c1 = Math.Min(c1, 2 * mitalorAnchor.Hef);

                double beta;

                // Only the first matching side applies, in the order C2, C4, C3, C1. On a tie, C2
                // wins over C4 and C3 wins over C1. For example, thickness 200, ds 10, Hef 100 and
                // C2 100 give dC 44 and c1 156, so Ved = (44 / 132.6 + 1) × |Vy| = 1.332 × |Vy|.
                if (bottomEdgeC2 && Math.Abs(dVedy) > 0 && (C2 <= C4 || C4 < 0))
                {
                    c1 = Math.Min(c1, 2 * C2);
                    var Vrks2 = 0.85 * c1;
                    Ved = (dC / Vrks2 + 1) * Math.Abs(dVedy);
                }
                else if (topEdgeC4 && Math.Abs(dVedy) > 0 && (C4 < C2 || C2 < 0))
                {
                    c1 = Math.Min(c1, 2 * C4);
                    var Vrks2 = 0.85 * c1;
                    Ved = (dC / Vrks2 + 1) * Math.Abs(dVedy);
                }
                else if (leftEdgeC3 && Math.Abs(dVedx) > 0 && (C3 <= C1 || C1 < 0))
                {
                    c1 = Math.Min(c1, 2 * C3);
                    var Vrks2 = 0.85 * c1;
                    Ved = (dC / Vrks2 + 1) * Math.Abs(dVedx);
                }
                else if (rightEdgeC1 && Math.Abs(dVedx) > 0 && (C1 < C3 || C3 < 0))
                {
                    c1 = Math.Min(c1, 2 * C1);
                    var Vrks2 = 0.85 * c1;
                    Ved = (dC / Vrks2 + 1) * Math.Abs(dVedx);
                }

                // For example, with the numbers above and Vy 20, Ved is 26.6 and beta 26.6 / 68.3
                // = 0.39.
                beta = Ved / (Vrks1 / gammaMss);

                // The check counts only for certain combinations of anchor type and edge or case.
                // List 1 = T couplers (shear Vx, edges C1/C3), list 2 = L couplers (Vz, edges C2/C4); the U coupler is in both, but only the first list can match it.
                var bUnconCondition = false;
                if (mitalorAnchor.AnchorType == EAnchorType.MITALOR3_T_100 || mitalorAnchor.AnchorType == EAnchorType.MITALOR2_U_150 || mitalorAnchor.AnchorType == EAnchorType.MITALOR2_T_150 ||
                    mitalorAnchor.AnchorType == EAnchorType.MITALOR3_T_100_A4)
                {
                    // For the first list, wallcase 2 always qualifies; wallcase 1 qualifies with a
                    // C1 or C3 edge present.
                    if (wallcase == 2 || (wallcase == 1 && (rightEdgeC1 || leftEdgeC3))) bUnconCondition = true;
                }

                else if (mitalorAnchor.AnchorType == EAnchorType.MITALOR3_L_100 || mitalorAnchor.AnchorType == EAnchorType.MITALOR2_L_150 || mitalorAnchor.AnchorType == EAnchorType.MITALOR2_U_150 ||
                    mitalorAnchor.AnchorType == EAnchorType.MITALOR3_L_100_A4)
                {
                    if (topEdgeC4 || bottomEdgeC2) bUnconCondition = true;
                }

                if (results != null)
                {
                    // A check that is not relevant sets Edge to 0, so no edge-breakout beta is
                    // skipped later.
                    if (Math.Abs(Ved) <= 0 || !precastElement.IsSupplementaryReinforcedShear || !bUnconCondition)
                    {
                        results.VRSSF.Relevant = false;
                        results.VRSSF.NRkre = Vrks1;
                        results.VRSSF.GammaMsre = gammaMss;
                        results.VRSSF.C1 = 0;
                        results.VRSSF.Edge = 0;
                        results.VRSSF.Beta = 0;
                    }
                    else
                    {
                        results.VRSSF.Relevant = true;
                        results.VRSSF.NEdre = Ved;
                        results.VRSSF.NRkre = Vrks1;
                        results.VRSSF.GammaMsre = gammaMss;
                        results.VRSSF.Ds = precastElement.SupReS.ReS_Ds;
                        results.VRSSF.Fyk = precastElement.SupReS.ReS_Fyk;
                        results.VRSSF.k6 = alpha;
                        results.VRSSF.LegNum = I_Legnum;
                        results.VRSSF.Beta = beta;

                        // The codes follow the same side order as above. If no side matches, Edge
                        // keeps its previous value.
                        if (bottomEdgeC2 && Math.Abs(dVedy) > 0 && (C2 <= C4 || C4 < 0)) results.VRSSF.Edge = 8;
                        else if (topEdgeC4 && Math.Abs(dVedy) > 0 && (C4 < C2 || C2 < 0)) results.VRSSF.Edge = 4;
                        else if (leftEdgeC3 && Math.Abs(dVedx) > 0 && (C3 <= C1 || C1 < 0)) results.VRSSF.Edge = 2;
                        else if (rightEdgeC1 && Math.Abs(dVedx) > 0 && (C1 < C3 || C3 < 0)) results.VRSSF.Edge = 1;
                    }

                    // DecisiveCase is the slot of the largest positive edge-breakout beta,
                    // skipping the side paired with Edge as in Calculate, or −1 when none is
                    // positive.
                    if (results.VCEF != null && results.VCEF.Relevant)
                    {
                        var tempCase = -1;
                        var tempBeta = 0.0;

                        if (results.VCEF.Beta[0] > tempBeta && results.VRSSF.Edge != 1)
                        {
                            tempCase = 0;
                            tempBeta = results.VCEF.Beta[0];
                        }

                        if (results.VCEF.Beta[1] > tempBeta && results.VRSSF.Edge != 8)
                        {
                            tempCase = 1;
                            tempBeta = results.VCEF.Beta[1];
                        }

                        if (results.VCEF.Beta[2] > tempBeta && results.VRSSF.Edge != 2)
                        {
                            tempCase = 2;
                            tempBeta = results.VCEF.Beta[2];
                        }

                        if (results.VCEF.Beta[3] > tempBeta && results.VRSSF.Edge != 4)
                        {
                            tempCase = 3;
                            tempBeta = results.VCEF.Beta[3];
                        }

                        results.VCEF.DecisiveCase = tempCase;
                    }
                }

                return beta;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Works out the required anchorage length of the shear reinforcement from the force stored
        /// by SteelFailureOfSupplementaryReinforcement. It flags a length that does not fit beside
        /// the governing edge and returns LdbMin / LdbRqd.
        /// </summary>
        public double AnchorageFailureOfSupplementaryReinforcement(IResults results = null)
        {
            try
            {
                // The parameter hides the field of the same name; Calculate passes the field in.
                if (results == null) throw new ArgumentNullException(nameof(results));

                var gammaMss = 1.15;
                var alpha = 0.5;
                var alpha1 = 1.0;
                var Fdb = GetFbd(precastElement.SupReS.ReS_Bond);
                var ds = precastElement.SupReS.ReS_Ds;

                // n
                Int32 I_n = 4;

                // As
                var As = Math.PI * Math.Pow(precastElement.SupReS.ReS_Ds, 2) / 4;

                // Fyks caps the yield strength at 600 for the required area and length.
                var Fyks = Math.Min(precastElement.SupReS.ReS_Fyk, 600);

                // AsRqd
                var NEd = results.VRSSF.NEdre * gammaMss * 1000 / Fyks;

                // NEd here holds the needed area: NEdre × 1.15 × 1000 / Fyks. For example, NEdre
                // 26.6, Fyks 500 and Fdb 3.041 give 61.2, and tempa = 357.4 × 61.2 / 157.08 =
                // 139.2.
                var tempa = ds / 4 * Fyks / (1.15 * Fdb) * NEd / (alpha * I_n * As);

                var LdbRqd = alpha1 * tempa;

                // For example, max(41.8, 100, 100) gives 100, so LdbRqd stays 139.2 and the method
                // returns 100 / 139.2 = 0.718.
                var LdbMin = Math.Max(0.3 * alpha1 * tempa, 10 * ds);
                LdbMin = Math.Max(LdbMin, 100);

                LdbRqd = Math.Max(LdbRqd, LdbMin);

                if (results != null)
                {
                    if (!results.VRSSF.Relevant || !precastElement.IsSupplementaryReinforcedShear)
                    {
                        results.VRSAF.Relevant = false;
                        results.VRSAF.Beta = 0;
                    }
                    else
                    {
                        results.VRSAF.Relevant = true;
                        // Beta is stored as 0 even when the check is relevant; only LdbTooLong
                        // reports a result.
                        results.VRSAF.Beta = 0;

                        results.VRSAF.Alpha = alpha1;
                        results.VRSAF.As = As;
                        results.VRSAF.Asrqd = NEd;
                        results.VRSAF.Ds = ds;
                        results.VRSAF.Fbd = Fdb;
                        results.VRSAF.Fyk = precastElement.SupReS.ReS_Fyk;
                        results.VRSAF.Lbrqd = tempa;
                        results.VRSAF.LegNum = I_n;
                        results.VRSAF.LdbTooLong = false;

                        // The length is checked against the opposite side: Edge 1 against C3, 2
                        // against C1, 4 against C2 and 8 against C4. A missing opposite edge never
                        // sets the flag.
                        switch (results.VRSSF.Edge)
                        {
                            case 1:
                                if (C3 >= 0 && C3 - precastElement.Cnom[Linear.mm] < LdbRqd) results.VRSAF.LdbTooLong = true;
                                break;
                            case 2:
                                if (C1 >= 0 && C1 - precastElement.Cnom[Linear.mm] < LdbRqd) results.VRSAF.LdbTooLong = true;
                                break;
                            case 4:
                                if (C2 >= 0 && C2 - precastElement.Cnom[Linear.mm] < LdbRqd) results.VRSAF.LdbTooLong = true;
                                break;
                            case 8:
                                if (C4 >= 0 && C4 - precastElement.Cnom[Linear.mm] < LdbRqd) results.VRSAF.LdbTooLong = true;
                                break;
                        }
                    }
                }

                return LdbMin / LdbRqd;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Adds the squares of the tension and shear steel betas. For example, 0.6 and 0.8 give
        /// 1.0. It is reported as relevant only when both are positive.
        /// </summary>
        public double CombinedTensionShearSteelFailure(double beta_Ns, double beta_Vs)
        {
            try
            {
                var pow1 = Math.Pow(beta_Ns, 2);
                var pow2 = Math.Pow(beta_Vs, 2);
                var beta = pow1 + pow2;

                if (results != null)
                {
                    if (beta_Ns > 0 && beta_Vs > 0)
                    {
                        results.VCTSSF.Relevant = true;
                        results.VCTSSF.NBeta = beta_Ns;
                        results.VCTSSF.VBeta = beta_Vs;
                        results.VCTSSF.Alpha = 2;
                        results.VCTSSF.Beta = beta;
                    }
                    else results.VCTSSF.Relevant = false;
                }

                return beta;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// When both betas are positive, this takes the smaller of (N + V) / 1.2 and N^1.5 + V^1.5.
        /// When exactly one kind of supplementary reinforcement is set, the exponent 2/3 form
        /// replaces that value.
        /// </summary>
        public double CombinedTensionShearOtherFailure(double beta_Nmax, double beta_Vmax)
        {
            try
            {
                double beta = 0;

                if (beta_Nmax > 0 && beta_Vmax > 0)
                {
                    if (results != null)
                    {
                        results.VCTSOF.Relevant = true;
                        results.VCTSOF.NBeta = beta_Nmax;
                        results.VCTSOF.VBeta = beta_Vmax;
                    }

                    // For example, 0.9 and 0.9 give 1.5 against 1.708, so alpha 1 is chosen; 0.5
                    // and 0.5 give 0.833 against 0.707, so alpha 1.5 is chosen.
                    if ((beta_Nmax + beta_Vmax) / 1.2 < Math.Pow(beta_Nmax, 1.5) + Math.Pow(beta_Vmax, 1.5))
                    {
                        if (results != null)
                        {
                            results.VCTSOF.Alpha = 1.0;
                            results.VCTSOF.Beta = (beta_Nmax + beta_Vmax) / 1.2;
                        }

                        beta = (beta_Nmax + beta_Vmax) / 1.2;
                    }
                    else
                    {
                        if (results != null)
                        {
                            results.VCTSOF.Alpha = 1.5;
                            results.VCTSOF.Beta = Math.Pow(beta_Nmax, 1.5) + Math.Pow(beta_Vmax, 1.5);
                        }

                        beta = Math.Pow(beta_Nmax, 1.5) + Math.Pow(beta_Vmax, 1.5);
                    }
                }
                else
                {
                    if (results != null) results.VCTSOF.Relevant = false;
                }

                // For example, 0.5 and 0.5 give 0.63 + 0.63 = 1.26. This replaces whichever value
                // was chosen above.
                if (precastElement.IsSupplementaryReinforced && !precastElement.IsSupplementaryReinforcedShear ||
                    !precastElement.IsSupplementaryReinforced && precastElement.IsSupplementaryReinforcedShear)
                {
                    if (beta_Nmax > 0 && beta_Vmax > 0)
                    {
                        if (results != null)
                        {
                            results.VCTSOF.Relevant = true;
                            results.VCTSOF.NBeta = beta_Nmax;
                            results.VCTSOF.VBeta = beta_Vmax;
                            results.VCTSOF.Alpha = 2.0 / 3.0;
                            results.VCTSOF.Beta = Math.Pow(beta_Nmax, 2.0 / 3.0) + Math.Pow(beta_Vmax, 2.0 / 3.0);
                        }

                        beta = Math.Pow(beta_Nmax, 2.0 / 3.0) + Math.Pow(beta_Vmax, 2.0 / 3.0);
                    }
                }

                return beta;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
