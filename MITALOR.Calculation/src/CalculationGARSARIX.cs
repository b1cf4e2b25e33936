/*
 * Checks one fastener in a precast concrete element against a series of tension and shear failure
 * modes, and writes every input, resistance and utilisation into an IResults object. The
 * constructor parses concrete strengths from the element's concrete class string, picks four edge
 * distances and a thickness according to the wall case, and stores the design loads. Calculate
 * then runs the checks in a fixed order, because later checks read values that earlier ones left
 * in results: Psi_c, edge betas, the reinforced edge code, and steel and pry-out resistances. Each
 * check returns a utilisation beta = action / (characteristic resistance / partial factor), so a
 * value above 1 means the design resistance is exceeded. Steel resistances come from database
 * tables, concrete resistances come from closed formulas, and projected areas come from a polygon
 * union. The largest tension and shear betas finally go into interaction checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using GeoLib;
using SellaVia.Measurement;
using MITALOR.Contracts;
using MITALOR.Services;

namespace MITALOR.Calculation
{
    /// <summary>
    /// Each instance evaluates one load case for one fastener. The constructor fixes geometry,
    /// strengths and loads in fields, and Calculate calls the individual checks. The public check
    /// methods can be called alone, but several of them read values that earlier checks wrote into
    /// results.
    /// </summary>
    class CalculationGARSARIX
    {
        // Needed Objects
        IPrecastElement precastElement;
        /// <summary>
        /// Anchor data used throughout: Hef, Hnom, AH, Dnom, Lf, K3, Thread, type and screw class
        /// feed both the formulas and the database lookups.
        /// </summary>
        IGarsarixAnchor GarsarixAnchor;
        /// <summary>
        /// Shared result sink. Every check writes its inputs, resistances and beta here, and later
        /// checks read some entries back: Psi_c, VCEF betas, VRSSF.Edge and NEdre, and the VSSF and
        /// VCPF resistances.
        /// </summary>
        IResults results;

        // Variables
        protected double fckcube;
        /// <summary>
        /// Cylinder strength parsed from the concrete class and capped at 50; the EC2 formulas use
        /// it, while the other formula set uses fckcube.
        /// </summary>
        protected double fckcyl;

        /// <summary>
        /// Values below 4 select a remapped set of element dimensions in the constructor; 4 and
        /// above read C1 to C4 and Thickness directly.
        /// </summary>
        protected int wallcase = 0;

        /// <summary>
        /// Edge distances in mm for the right (C1), bottom (C2), left (C3) and top (C4) edges. A
        /// negative value means that edge does not exist, which the four flags below record.
        /// </summary>
        protected double C1 = -1;
        protected double C2 = -1;
        protected double C3 = -1;
        protected double C4 = -1;

        /// <summary>
        /// Member thickness. It is replaced by double.MaxValue when the element supplies a negative
        /// value, so every Math.Min against Thickness then ignores it.
        /// </summary>
        protected double Thickness = double.MaxValue;

        /// <summary>
        /// Coordinate tolerance used to match anchor positions against the rounded grid lines built
        /// from AnchorPts.
        /// </summary>
        protected static double epsilon = 0.01;
        /// <summary>
        /// Set in the constructor from the sign of each edge distance; every check consults these
        /// flags before using C1 to C4.
        /// </summary>
        protected bool topEdgeC4 = true;
        protected bool bottomEdgeC2 = true;
        protected bool leftEdgeC3 = true;
        protected bool rightEdgeC1 = true;

        /// <summary>
        /// Anchor positions relative to the group. The constructor adds only the origin, so
        /// per-anchor loops run once and the grids built from this list have one column and one
        /// row.
        /// </summary>
        protected List<Point> AnchorPts = new List<Point>();

        /// <summary>
        /// Design tension and the two shear components. Resistances are computed in N and divided
        /// by 1000, so with mm and N/mm² inputs these loads are compared as kN.
        /// </summary>
        protected double dNed = 0;
        protected double dVedx = 0;
        protected double dVedy = 0;

        /// <summary>
        /// Lever arm for steel shear with bending and for the tilting check; the constructor
        /// replaces the default.
        /// </summary>
        protected double dLever = 10.0;
        /// <summary>
        /// Group centre and bounding rectangle passed to Ved_ConcreteEdgeBreakout. With the zero
        /// rectangle, the origin anchor lies on each of its sides.
        /// </summary>
        protected Vector midAnchorGr = new Vector(0.0, 0.0);
        protected Rect anchorRect = new Rect(0.0, 0.0, 0.0, 0.0);

        /// <summary>
        /// Loads whose magnitude is below this value are treated as zero when checks decide whether
        /// they are relevant.
        /// </summary>
        double TOLERANCE = 0.001;
        /// <summary>
        /// Switches between two formula sets in most checks; the EC2 branches use cylinder strength
        /// and their own k factors.
        /// </summary>
        bool EC2 = true;

        /// <summary>
        /// Reads the element once and caches everything the checks need. The edge flags at the end
        /// depend on the C values set earlier in this constructor.
        /// </summary>
        public CalculationGARSARIX(IGarsarixAnchor garsarix, IPrecastElement precast, double Ned, double Vx, double Vy, double Lever, int ncase, IResults res)
        {
            GarsarixAnchor = garsarix;
            precastElement = precast;
            wallcase = ncase;

            results = res;

            // Cube strength is the text after the slash, so "C30/37" gives 37. Without a slash
            // IndexOf returns -1, the whole string is parsed, TryParse fails and fckcube stays 0.
            int i1 = precastElement.Concrete.IndexOf("/");
            double.TryParse(precastElement.Concrete.Substring(i1 + 1), out fckcube);

            if (fckcube >= 60)
                fckcube = 60;

            // Cylinder strength is read from characters 1 and 2, so "C30/37" gives 30. A string
            // shorter than three characters makes Substring throw.
            double.TryParse(precastElement.Concrete.Substring(1, 2), out fckcyl);
            if (fckcyl > 50)
                fckcyl = 50;

            // For wall cases below 4, C12 becomes the right edge and C11 the left edge; the
            // thickness comes from C1 for case 3 and from C3 otherwise.
            if (wallcase < 4)
            {
                C1 = precastElement.C12[Linear.mm];
                C2 = precastElement.C2[Linear.mm];
                C3 = precastElement.C11[Linear.mm];
                C4 = precastElement.C4[Linear.mm];
                Thickness = wallcase == 3 ? precastElement.C1[Linear.mm] : precastElement.C3[Linear.mm];
            }
            else
            {
                C1 = precastElement.C1[Linear.mm];
                C2 = precastElement.C2[Linear.mm];
                C3 = precastElement.C3[Linear.mm];
                C4 = precastElement.C4[Linear.mm];
                Thickness = precastElement.Thickness[Linear.mm];
            }
            // These are reported before the negative-thickness replacement below, so results keep
            // the element's own values, including negative ones for missing edges.
            results.C11 = C3;
            results.C12 = C1;
            results.C21 = C2;
            results.C22 = C4;
            results.C3 = Thickness;
            if (Thickness < 0)
                Thickness = double.MaxValue;

            // Zero still counts as an existing edge; only negative values remove it.
            topEdgeC4 = C4 >= 0 ? true : false;
            bottomEdgeC2 = C2 >= 0 ? true : false;
            leftEdgeC3 = C3 >= 0 ? true : false;
            rightEdgeC1 = C1 >= 0 ? true : false;
            // Single anchor at the origin. GetAcNForAnchorInTension, BlowOutFailure, the edge
            // breakout code and the shear reinforcement check all build their geometry from this
            // list.
            AnchorPts.Add(new Point(0, 0));

            this.dNed = Ned;
            this.dVedx = Vx;
            this.dVedy = Vy;

            results.RSNedMax = dNed;
            results.RSVedMax = Math.Max(dVedx, dVedy);

            this.dLever = Lever;

            // The steel checks read their resistances through this service's readDataTable.
            this.DataBaseService = ApplicationServices.getService<IDataBaseService>();
        }

        public IDataBaseService DataBaseService { get; set; }

        /// <summary>
        /// False when no IPlusService is registered; Calculate runs the tilting check only when
        /// this is true.
        /// </summary>
        public bool IsPlusVersionEnabled
        {

            get
            {
                IPlusService ps = ApplicationServices.getService<IPlusService>();
                return ps == null ? false : ps.Enabled;
            }
        }

        /// <summary>
        /// Doubles each double quote so the value fits inside the double-quoted literals the
        /// queries build. A null value passes through and then appends nothing to the
        /// StringBuilder.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? value : value.Replace("\"", "\"\"");
        }

        /// <summary>
        /// Runs every check in an order the later steps rely on: pull-out before splitting (for
        /// Psi_c), edge failure before the reinforcement and tilting checks, and all of them before
        /// the interaction checks that take their maxima.
        /// </summary>
        public void Calculate()
        {
            try
            {
                string ForceType = "";
                string ForceTypeLever = "";
                string LeverType = "";

                // Turns the anchor type into three table keys. ForceType is for tension steel,
                // ForceTypeLever for the non-EC2 pull-out table, and LeverType for the shear
                // tables. Types not listed use the Bolt keys.
                switch (GarsarixAnchor.AnchorType)
                {
                    case EAnchorType.TFIXXA:
                        ForceType = "T-FIXX";
                        ForceTypeLever = "T-FIXX-GV";
                        LeverType = "T-FIXX";
                        break;
                    case EAnchorType.TFIXXA4:
                        ForceType = "T-FIXX";
                        ForceTypeLever = "T-FIXX-A4";
                        LeverType = "T-FIXX";
                        break;
                    case EAnchorType.IBA:
                    case EAnchorType.IBAplus:
                        ForceType = "Bolt";
                        ForceTypeLever = "Bolt";
                        LeverType = "Bolt";
                        break;
                    case EAnchorType.IBAA4:
                    case EAnchorType.IBAA4plus:
                        ForceType = "Bolt-A4-80";
                        ForceTypeLever = "Bolt";
                        LeverType = "Bolt-A4-80";
                        break;
                    case EAnchorType.IBAW:
                    case EAnchorType.IBAWplus:
                        ForceType = "Bolt";
                        ForceTypeLever = "Plate";
                        LeverType = "Bolt";
                        break;
                    case EAnchorType.IBAWA4:
                        ForceType = "Bolt-A4-80";
                        ForceTypeLever = "Plate";
                        LeverType = "Bolt-A4-80";
                        break;
                    default:
                        ForceType = "Bolt";
                        ForceTypeLever = "Bolt";
                        LeverType = "Bolt";
                        break;
                }

                #region Concrete Steel failure

                // Steel tension is kept apart from the concrete betas because it enters its own
                // interaction check.
                double beta_Ns = SteelFailureOfFastener(GarsarixAnchor, ForceType, GarsarixAnchor.ScrewStrengthClass, results);

                #endregion

                #region Concrete Pull-out failure

                double dNRkp = 0;
                // dNRkp comes back holding the characteristic pull-out resistance and is reused
                // for the splitting check.
                double beta_Np = PullOutFailureOfFastener(GarsarixAnchor, ForceTypeLever, ref dNRkp, results);

                #endregion

                #region Concrete cone failure

                double dNRkc_cp_H = 0;
                double A_cN_cp_H = 0;
                double s_crN_H = 0;
                double psi_ecn_H = 1;
                // The ref arguments are outputs. A_cN_cp_H goes in as 0 and the method does not
                // change it, so pry-out later builds its own cone resistance instead of using
                // dNRkc_cp_H.
                double beta_Nc = ConcreteConeFailure(GarsarixAnchor, ref dNRkc_cp_H,
                                                      ref A_cN_cp_H, ref s_crN_H,
                                                      ref psi_ecn_H, results);
                // Applies the Psi_c stored by the pull-out check before splitting uses the
                // resistance. With EC2 that factor is 1, and the check writes it to results only
                // for non-zero tension.
                dNRkp *= results.VPOF.Psi_c;

                #endregion

                #region Concrete splitting failure

                // A_cN is passed as 0; the method overwrites it internally when the splitting
                // check applies.
                double beta_Nsp = SplittingFailure(GarsarixAnchor, dNRkp, 0, results);

                #endregion

                #region Supplementary reinforcement in tension

                double beta_Nre = 0;
                double beta_Nra = 0;
                // Without tension reinforcement both betas stay 0, which has no effect in the
                // Math.Max chains below.
                if (precastElement.IsSupplementaryReinforced)
                {
                    beta_Nre = ReinforcementSteelFailure(results);
                    beta_Nra = ReinforcementAnchorageFailure(GarsarixAnchor, results);
                }

                #endregion

                #region Blow-out failure

                // Blow-out produces a beta only for loaded edges closer than half the embedment
                // depth; otherwise it returns 0.
                double beta_Nb = BlowOutFailure(GarsarixAnchor, results);

                #endregion

                #region Shear beta_Vs, beta_Vpry, edge failure

                // Returns the value the method stored in results.VSSF.Beta, which with EC2 also
                // covers shear without lever arm.
                double beta_Vs = SteelShearFailureOfFastener(GarsarixAnchor, LeverType, GarsarixAnchor.ScrewStrengthClass, results);
                // Pry-out recomputes its cone resistance, so only s_crN and psi_ecn from the cone
                // check affect it.
                double beta_Vpry = ConcretePryOutFailure(GarsarixAnchor, dNRkc_cp_H,
                                                         s_crN_H, psi_ecn_H, A_cN_cp_H, results);
                // The return value is not used. The per-edge betas this check leaves in
                // results.VCEF.Beta are what the combination below reads.
                ConcreteEdgeFailure(GarsarixAnchor, results);
                double beta_Vsp = 0;
                double beta_Vsa = 0;
                // The steel check of shear reinforcement sets VRSSF.Edge, which the edge selection
                // below uses to skip the reinforced edge. It also sets NEdre, which the anchorage
                // check reads next.
                if (precastElement.IsSupplementaryReinforcedShear)
                {
                    beta_Vsp = SteelFailureOfSupplementaryReinforcement(results);
                    AnchorageFailureOfSupplementaryReinforcement(results);
                }

                // Reads VSSF, VCPF and VCEF values, so it has to stay after the shear checks
                // above.
                if (IsPlusVersionEnabled)
                    ConcreteEdgeFailure_Kippmoment(GarsarixAnchor, results);

                #endregion

                #region Combined Tension Shear

                if (EC2)
                {
                    // Default tension maximum over the concrete modes. Steel tension is left out
                    // because it has its own interaction check.
                    double beta_Nmax = Math.Max(0, beta_Np);
                    beta_Nmax = Math.Max(beta_Nmax, beta_Nc);
                    beta_Nmax = Math.Max(beta_Nmax, beta_Nsp);
                    beta_Nmax = Math.Max(beta_Nmax, beta_Nb);

                    double beta_Vmax = 0;
                    // Edge codes from SteelFailureOfSupplementaryReinforcement map to beta slots:
                    // 1 to C1 (index 0), 8 to C2 (1), 2 to C3 (2) and 4 to C4 (3). The edge
                    // covered by shear reinforcement is skipped.
                    if (results.VCEF.Beta[0] > beta_Vmax && results.VRSSF.Edge != 1)
                        beta_Vmax = results.VCEF.Beta[0];
                    if (results.VCEF.Beta[1] > beta_Vmax && results.VRSSF.Edge != 8)
                        beta_Vmax = results.VCEF.Beta[1];
                    if (results.VCEF.Beta[2] > beta_Vmax && results.VRSSF.Edge != 2)
                        beta_Vmax = results.VCEF.Beta[2];
                    if (results.VCEF.Beta[3] > beta_Vmax && results.VRSSF.Edge != 4)
                        beta_Vmax = results.VCEF.Beta[3];

                    double bN_Vcp = beta_Vmax;
                    bN_Vcp = Math.Max(bN_Vcp, beta_Vpry);
                    // With both kinds of reinforcement, cone failure is replaced by the
                    // reinforcement's steel and anchorage betas, and edge failure by the shear
                    // reinforcement betas. beta_Vsa stays 0 because the anchorage result is not
                    // stored.
                    if (precastElement.IsSupplementaryReinforced && precastElement.IsSupplementaryReinforcedShear)
                    {
                        beta_Nmax = Math.Max(0, beta_Np);
                        beta_Nmax = Math.Max(beta_Nmax, beta_Nsp);
                        beta_Nmax = Math.Max(beta_Nmax, beta_Nb);
                        beta_Nmax = Math.Max(beta_Nmax, beta_Nre);
                        beta_Nmax = Math.Max(beta_Nmax, beta_Nra);

                        bN_Vcp = beta_Vpry;
                        bN_Vcp = Math.Max(bN_Vcp, beta_Vsp);
                        bN_Vcp = Math.Max(bN_Vcp, beta_Vsa);
                    }
                    else if (precastElement.IsSupplementaryReinforced && !precastElement.IsSupplementaryReinforcedShear)
                    {
                        // Tension reinforcement only: the cone is replaced as above, and shear
                        // keeps the default edge and pry-out maximum.
                        beta_Nmax = Math.Max(0, beta_Np);
                        beta_Nmax = Math.Max(beta_Nmax, beta_Nsp);
                        beta_Nmax = Math.Max(beta_Nmax, beta_Nb);
                        beta_Nmax = Math.Max(beta_Nmax, beta_Nre);
                        beta_Nmax = Math.Max(beta_Nmax, beta_Nra);

                        bN_Vcp = beta_Vmax;
                        bN_Vcp = Math.Max(bN_Vcp, beta_Vpry);
                    }
                    else if (!precastElement.IsSupplementaryReinforced && precastElement.IsSupplementaryReinforcedShear)
                    {
                        // Shear reinforcement only: tension keeps the default set, and shear swaps
                        // edge failure for the reinforcement betas.
                        beta_Nmax = Math.Max(0, beta_Np);
                        beta_Nmax = Math.Max(beta_Nmax, beta_Nc);
                        beta_Nmax = Math.Max(beta_Nmax, beta_Nsp);
                        beta_Nmax = Math.Max(beta_Nmax, beta_Nb);

                        bN_Vcp = beta_Vpry;
                        bN_Vcp = Math.Max(bN_Vcp, beta_Vsp);
                        bN_Vcp = Math.Max(bN_Vcp, beta_Vsa);
                    }

                    // With EC2 both interactions are evaluated; the steel interaction then marks
                    // itself not relevant in results.
                    CombinedTensionShearSteelFailure(beta_Ns, beta_Vs, results);

                    CombinedTensionShearOtherFailure(beta_Nmax, bN_Vcp, results);
                }
                else
                {
                    // The non-EC2 path pools every tension and shear mode, including reinforcement
                    // betas that stay 0 when that reinforcement is absent.
                    double beta_Nmax = Math.Max(0, beta_Np);
                    beta_Nmax = Math.Max(beta_Nmax, beta_Nc);
                    beta_Nmax = Math.Max(beta_Nmax, beta_Nsp);
                    beta_Nmax = Math.Max(beta_Nmax, beta_Nb);
                    beta_Nmax = Math.Max(beta_Nmax, beta_Nre);
                    beta_Nmax = Math.Max(beta_Nmax, beta_Nra);

                    double beta_Vmax = 0;
                    if (results.VCEF.Beta[0] > beta_Vmax && results.VRSSF.Edge != 1)
                        beta_Vmax = results.VCEF.Beta[0];
                    if (results.VCEF.Beta[1] > beta_Vmax && results.VRSSF.Edge != 8)
                        beta_Vmax = results.VCEF.Beta[1];
                    if (results.VCEF.Beta[2] > beta_Vmax && results.VRSSF.Edge != 2)
                        beta_Vmax = results.VCEF.Beta[2];
                    if (results.VCEF.Beta[3] > beta_Vmax && results.VRSSF.Edge != 4)
                        beta_Vmax = results.VCEF.Beta[3];
                    beta_Vmax = Math.Max(beta_Vmax, beta_Vpry);
                    beta_Vmax = Math.Max(beta_Vmax, beta_Vsp);
                    beta_Vmax = Math.Max(beta_Vmax, beta_Vsa);

                    // Only one interaction is reported. If any concrete or reinforcement beta
                    // exceeds the steel beta, the pooled maxima (now including steel) go to the
                    // other-failure check; otherwise the steel check runs. Example: tension betas
                    // 0.4 concrete and 0.6 steel, shear betas 0.3 and 0.5 steel, selects the steel
                    // check.
                    if ((beta_Nmax > beta_Ns || beta_Vmax > beta_Vs))
                    {
                        beta_Nmax = Math.Max(beta_Nmax, beta_Ns);
                        beta_Vmax = Math.Max(beta_Vmax, beta_Vs);

                        CombinedTensionShearOtherFailure(beta_Nmax, beta_Vmax, results);
                        results.VCTSSF.Relevant = false;
                    }
                    else
                    {
                        CombinedTensionShearSteelFailure(beta_Ns, beta_Vs, results);
                        results.VCTSOF.Relevant = false;
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Callers receive a new plain Exception carrying the caught message and inner
                // exception, not the caught exception object.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Design bond stress for reinforcement, rounded to three decimals. Example for C30/37 with
        /// bondcondition 0: f2 = 0.3·30^(2/3) = 2.897, frd = 2.028, fbd = 2.25·2.028/1.5 = 3.041.
        /// Bondcondition 1 multiplies the result by 0.7.
        /// </summary>
        public double GetFbd(int bondcondition)
        {
            try
            {
                double fbd = 0.0;
                double eta = 1.0, eta2 = 1.0, eta3 = 1.5;

                if (bondcondition == 1)
                    eta = 0.7;

                // Unlike the constructor this uses double.Parse, so a concrete string without
                // digits in positions 1 and 2 throws.
                double f1 = double.Parse(precastElement.Concrete.Substring(1, 2));
                double f2 = 0.3 * Math.Pow(f1, 2.0 / 3.0);
                if (EC2)
                {
                    if (f1 > 60)
                        f1 = 60;
                }
                // Above 50 the logarithmic formula replaces the power formula; the cap to 60 only
                // affects this branch's input.
                if (f1 > 50)
                    f2 = 2.12 * Math.Log(1 + (f1 + 8) / 10);

                double frd = 0.7 * f2;
                fbd = 2.25 * eta * eta2 * frd / eta3;
                fbd = Math.Round(fbd, 3);
                return fbd;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the straight bond length L1 of the tension reinforcement and reports the head
        /// size dH and the radius dR. Example M16, bar 10, Hef 100, cover 25: dH 22, dR = 5 + 11 +
        /// 20 = 36 (below 75), L1 = 100 - 24 - 25 = 51.
        /// </summary>
        public double SupReTAnchorageLength(out double dH, out double dR)
        {
            dH = 0.0;
            // The number after the first character is the fallback for threads missing from the
            // table, so "M8" keeps 8.
            double.TryParse(GarsarixAnchor.Thread.Substring(1), out dH);

            switch (GarsarixAnchor.Thread)
            {
                case "M10":
                    dH = 14.0;
                    break;
                case "M12":
                    dH = 18.0;
                    break;
                case "M16":
                    dH = 22.0;
                    break;
                case "M20":
                    dH = 28.0;
                    break;
                case "M24":
                    dH = 32.0;
                    break;
                case "M30":
                    dH = 40.0;
                    break;
                case "M36":
                    dH = 48.0;
                    break;
                case "M42":
                    dH = 54.0;
                    break;
            }

            // dR never exceeds 0.75·Hef.
            dR = 0.5 * precastElement.SupReT.ReT_Ds
                 + 0.5 * dH + 20.0;
            dR = Math.Min(dR, 0.75 * GarsarixAnchor.Hef);

            double L1 = GarsarixAnchor.Hef - dR / 1.5
                                       - precastElement.Cnom[Linear.mm];

            L1 = Math.Min(L1, GarsarixAnchor.Hef - precastElement.Cnom[Linear.mm]);

            return L1;
        }

        /// <summary>
        /// Looks up the characteristic steel tension resistance and its factor for type, thread and
        /// screw class, and returns dNed/(N_Rks/gammaMs). With no matching row N_Rks stays 0, so
        /// the division gives infinity, or NaN for zero tension.
        /// </summary>
        public double SteelFailureOfFastener(IGarsarixAnchor anchor, string sType, string ScrewStrengthClass, IResults results = null)
        {
            try
            {
                double N_Rks = 0.0, gammaMs = 1.0;
                string strThread = anchor.Thread;

                double beta_Ns;
                StringBuilder query = new StringBuilder();
                // The query holds each field value in a double-quoted literal, which is why every
                // value goes through SqlText.
                query.Append("select * from TAB_N_Rks where TYP = \"");
                query.Append(SqlText(sType));
                query.Append(@"""");
                query.Append(@" AND M = """);
                query.Append(SqlText(strThread));
                query.Append(@"""");
                query.Append(@" AND Screw_Class = """);
                query.Append(SqlText(ScrewStrengthClass));
                query.Append(@"""");

                DataTable dtbl = DataBaseService.readDataTable(query.ToString(), "TAB_N_Rks");

                if (dtbl != null)
                {
                    if (dtbl.Rows.Count > 0)
                    {
                        // Only the first matching row is used. Values are converted with the
                        // invariant culture, so a decimal point reads the same on any locale.
                        N_Rks = Convert.ToDouble(dtbl.Rows[0]["N_Rk,s"], CultureInfo.InvariantCulture);
                        gammaMs = Convert.ToDouble(dtbl.Rows[0]["GammaMs"], CultureInfo.InvariantCulture);
                    }
                }

                beta_Ns = dNed / (N_Rks / gammaMs);

                if (results != null)
                {
                    // Zero tension still records the resistance for the report but leaves Beta
                    // untouched.
                    if (Math.Abs(dNed) < TOLERANCE)
                    {
                        results.VSTF.Relevant = false;
                        results.VSTF.NRks = N_Rks;
                        results.VSTF.GammaMs = gammaMs;
                    }
                    else
                    {
                        results.VSTF.Relevant = true;
                        results.VSTF.Neds = dNed;
                        results.VSTF.NRks = N_Rks;
                        results.VSTF.GammaMs = gammaMs;
                        // Verification runs after its inputs are set and before Beta is assigned.
                        results.VSTF.Verification();
                        results.VSTF.Beta = beta_Ns;
                    }
                }
                return beta_Ns;
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Pull-out utilisation. EC2 uses a closed formula and the other path a table row; both
        /// return dNed over the design resistance and pass the characteristic resistance back
        /// through dNRkp.
        /// </summary>
        public double PullOutFailureOfFastener(IGarsarixAnchor anchor, string sType, ref double dNRkp,
                                               IResults results = null)
        {
            try
            {
                if (results == null)
                    throw new ArgumentNullException("results");

                double GammaMp = 1.5;
                double Psi_c = 1.0;

                double beta_Np;

                if (EC2)
                {
                    double kp = precastElement.IsCracked ? 7.5 : 10.5;
                    // Example: cracked (kp 7.5), AH 100 mm² and fckcyl 30 give 7.5·100·30/1000 =
                    // 22.5.
                    dNRkp = kp * anchor.AH * fckcyl / 1000;
                }
                else
                {
                    double fc;
                    int i1 = precastElement.Concrete.IndexOf("/");
                    double.TryParse(precastElement.Concrete.Substring(i1 + 1), out fc);
                    if (fc >= 60)
                        fc = 60;

                    string strThread = anchor.Thread;


                    StringBuilder queryP = new StringBuilder();
                    queryP.Append("select * from TAB_N_Rkp where TYP = \"");
                    queryP.Append(SqlText(sType));
                    queryP.Append(@"""");
                    queryP.Append(@" AND M = """);
                    queryP.Append(SqlText(strThread));
                    queryP.Append(@"""");
                    queryP.Append(@" AND Cracked = ");
                    // The Cracked condition is appended as the bool's text, True or False, without
                    // quotes.
                    queryP.Append(precastElement.IsCracked);

                    DataTable dtblP =
                        DataBaseService.readDataTable(queryP.ToString(), "TAB_N_Rkp");
                    if (dtblP != null)
                    {
                        if (dtblP.Rows.Count > 0)
                        {
                            // The Psi_c column is chosen by concrete class name; classes with a
                            // cube strength of 60 or more use the C50/60 column.
                            string psi_c = "Psi_";
                            if (fc == 60)
                                psi_c += "C50/60";
                            else
                                psi_c += precastElement.Concrete;

                            dNRkp = Convert.ToDouble(dtblP.Rows[0]["N_Rk,p"], CultureInfo.InvariantCulture);
                            GammaMp = Convert.ToDouble(dtblP.Rows[0]["GammaMp"], CultureInfo.InvariantCulture);
                            Psi_c = Convert.ToDouble(dtblP.Rows[0][psi_c], CultureInfo.InvariantCulture);
                        }
                    }
                }

                // Only the non-EC2 path scales the design resistance by Psi_c here.
                beta_Np = EC2 ? dNed / (dNRkp / GammaMp) : dNed / (dNRkp / GammaMp * Psi_c);

                if (results != null)
                {
                    if (Math.Abs(dNed) < TOLERANCE)
                        results.VPOF.Relevant = false;
                    else
                    {
                        results.VPOF.Relevant = true;
                        results.VPOF.Nedp = dNed;
                        results.VPOF.NRkp = dNRkp;
                        results.VPOF.Psi_c = Psi_c;
                        results.VPOF.GammaMp = GammaMp;
                        results.VPOF.Beta = beta_Np;
                    }
                }

                return beta_Np;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Cone failure in tension with critical spacing 3·Hef and edge distance 1.5·Hef. If three
        /// or more edges are closer than that, the embedment depth is scaled down first. Returns 0
        /// when tension reinforcement exists or the tension is not positive.
        /// </summary>
        public double ConcreteConeFailure(IGarsarixAnchor anchor,
                                            ref double dNRkc_cp,
                                            ref double A_cN_cp,
                                            ref double s_crN,
                                            ref double psi_ecn,
                                            IResults results = null)
        {
            try
            {
                if (results == null)
                    throw new ArgumentNullException("results");

                double ed = dNed;
                double NRkc, A_cN0, c_crN, cmin, hef;
                double K_cr = 0.0;
                double gammaMc = 1.5;
                double psi_sn = 1.0;
                double psi_mn = 1.0;
                psi_ecn = 1.0;

                double NRkc_A = 0;
                // Example Hef 100: c_crN is 150. Edges at 80, 100, 120 and 200 give pointcount 3
                // and Cmin_H 120, so hef = 120/150·100 = 80, s_crN = 240 and c_crN = 120.
                s_crN = 3.0 * anchor.Hef;
                c_crN = 1.5 * anchor.Hef;
                double Cmin_H = 0;
                int pointcount = 0;
                // Cmin_H collects the largest of the close edge distances; it starts at 0, so the
                // first hit sets it.
                if (topEdgeC4 && C4 < c_crN)
                {
                    Cmin_H = C4;
                    pointcount++;
                }
                if (bottomEdgeC2 && C2 < c_crN)
                {
                    Cmin_H = Math.Max(C2, Cmin_H);
                    pointcount++;

                }
                if (leftEdgeC3 && C3 < c_crN)
                {
                    Cmin_H = Math.Max(C3, Cmin_H);
                    pointcount++;

                }
                if (rightEdgeC1 && C1 < c_crN)
                {
                    Cmin_H = Math.Max(C1, Cmin_H);
                    pointcount++;

                }
                // The reduced s_crN is also written back through the ref parameter, and pry-out
                // uses it for its eccentricity factors.
                if (pointcount >= 3)
                {
                    Cmin_H = Math.Min(Cmin_H, c_crN);
                    hef = Cmin_H / c_crN * anchor.Hef;
                    s_crN = 3.0 * hef;
                    c_crN = 1.5 * hef;
                }
                else
                {
                    hef = anchor.Hef;
                }

                // Reference area of one anchor without edge or spacing influence.
                A_cN0 = s_crN * s_crN;
                double beta_Nc = 0;
                //Calculation of Actual Projected Influence Area
                double A_cN_cp_H = GetAcNForAnchorInTension(c_crN, s_crN, results);

                // Basic resistance k·√f·hef^1.5/1000. Example EC2 cracked, fckcyl 30, hef 80:
                // 8.9·5.477·715.5/1000 = 34.9.
                if (EC2)
                {
                    double kc = precastElement.IsCracked ? 8.9 : 12.7;
                    NRkc = kc * Math.Sqrt(fckcyl) * Math.Pow(hef, 1.5) / 1000;
                    K_cr = kc;
                }
                else
                {
                    K_cr = precastElement.IsCracked ? 8.5 : 11.9;
                    NRkc = K_cr * Math.Sqrt(fckcube) * Math.Pow(hef, 1.5) / 1000;
                }

                // Smallest existing edge distance, capped at c_crN, so psi_sn stays between 0.7
                // (edge at 0) and 1.
                cmin = rightEdgeC1 ? Math.Min(C1, c_crN) : c_crN;
                cmin = bottomEdgeC2 ? Math.Min(C2, cmin) : cmin;
                cmin = leftEdgeC3 ? Math.Min(C3, cmin) : cmin;
                cmin = topEdgeC4 ? Math.Min(C4, cmin) : cmin;

                psi_sn = 0.7 + 0.3 * (cmin) / (c_crN);

                //psi_ren
                double h = anchor.Hef < 100.0 ? anchor.Hef : 100.0;
                // A Reinforcement value of 0 means no reduction; otherwise the factor is 0.5 +
                // h/200 with h capped at 100, giving 0.75 for Hef 50 and 1 from Hef 100 on.
                if (precastElement.Reinforcement == 0)
                    psi_mn = 1.0;
                else
                {
                    psi_mn = Math.Min(0.5 + h / 200.0, 1.0);
                }

                // NRkc_A uses the area from the polygon union; dNRkc_cp uses the caller's A_cN_cp
                // instead.
                NRkc_A = NRkc * (A_cN_cp_H / A_cN0) * psi_sn * psi_mn * psi_ecn;
                dNRkc_cp = NRkc * (A_cN_cp / A_cN0) * psi_sn * psi_mn * psi_ecn;
                // The cone is assessed only without tension reinforcement and for positive
                // tension; otherwise beta stays 0 and only the geometry is recorded.
                if (!precastElement.IsSupplementaryReinforced && ed > 0)
                {
                    beta_Nc = ed / (NRkc_A / gammaMc);
                    if (results != null)
                    {
                        if (Math.Abs(ed) < TOLERANCE)
                        {
                            results.VCCF.Relevant = false;
                            results.VCCF.NRkc0 = NRkc;
                            results.VCCF.A_cN = A_cN_cp_H;
                            results.VCCF.A_cN0 = A_cN0;
                            results.VCCF.C_crN = c_crN;
                            results.VCCF.S_crN = s_crN;
                            results.VCCF.Cmin = cmin;
                            results.VCCF.Hef = hef;
                            results.VCCF.K_cr = K_cr;
                            results.VCCF.Psi_ren = psi_mn;
                            results.VCCF.Psi_sn = psi_sn;
                            results.VCCF.Psi_mn = 1.0;
                        }
                        else
                        {
                            results.VCCF.Relevant = true;
                            results.VCCF.Nedc = ed;
                            results.VCCF.NRkc = NRkc_A;
                            results.VCCF.NRkc0 = NRkc;
                            results.VCCF.GammaMc = gammaMc;
                            results.VCCF.A_cN = A_cN_cp_H;
                            results.VCCF.A_cN0 = A_cN0;
                            results.VCCF.C_crN = c_crN;
                            results.VCCF.S_crN = s_crN;
                            results.VCCF.Cmin = cmin;
                            results.VCCF.EcN = 0.0;
                            results.VCCF.Hef = hef;
                            results.VCCF.K_cr = K_cr;
                            results.VCCF.Psi_ecn = psi_ecn;
                            results.VCCF.Psi_ren = psi_mn;
                            results.VCCF.Psi_sn = psi_sn;
                            results.VCCF.Psi_mn = 1.0;
                            results.VCCF.Beta = beta_Nc;
                        }
                    }
                }
                else
                {
                    if (results != null)
                    {
                        results.VCCF.Relevant = false;
                        results.VCCF.NRkc0 = NRkc;
                        results.VCCF.A_cN = A_cN_cp_H;
                        results.VCCF.A_cN0 = A_cN0;
                        results.VCCF.C_crN = c_crN;
                        results.VCCF.S_crN = s_crN;
                        results.VCCF.Cmin = cmin;
                        results.VCCF.Hef = hef;
                        results.VCCF.K_cr = K_cr;
                        results.VCCF.Psi_ren = psi_mn;
                        results.VCCF.Psi_sn = psi_sn;
                        results.VCCF.Psi_mn = 1.0;
                    }
                }

                return beta_Nc;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Splitting utilisation, skipped when the element is both splitting-reinforced and
        /// cracked. It runs only near an edge or, for TFIXXA, in a member thinner than 2·Hef, and
        /// it builds its own projected area with the splitting spacings.
        /// </summary>
        public double SplittingFailure(IGarsarixAnchor anchor, double dNRkp, double A_cN, IResults results = null)
        {
            try
            {
                if (results == null)
                    throw new ArgumentNullException("results");

                double beta_Nsp = 0;
                if (!(precastElement.IsSplittingReinforced && precastElement.IsCracked))
                {
                    double N0Rsp = 0.0;
                    double gammaMsp = 1.5;
                    double s_crsp, c_crsp;
                    // The critical spacing and edge distance depend on the anchor type, but EC2
                    // replaces both with 3·Hef and 1.5·Hef.
                    if (anchor.AnchorType == EAnchorType.TFIXXA)//wedge anchor
                    {
                        s_crsp = 6.0 * anchor.Hef;
                        c_crsp = 3.0 * anchor.Hef;
                    }
                    else
                    {
                        s_crsp = 4.0 * anchor.Hef;
                        c_crsp = 2.0 * anchor.Hef;
                    }

                    if (EC2)
                    {
                        s_crsp = 3.0 * anchor.Hef;
                        c_crsp = 1.5 * anchor.Hef;
                    }

                    double hef = anchor.Hef;

                    double A_cN0 = s_crsp * s_crsp;
                    double c_crN = c_crsp;
                    // A 20 % group enlargement, which does not apply with the single origin
                    // anchor.
                    if (AnchorPts.Count > 1)
                        c_crN *= 1.2;
                    // Smallest existing edge distance capped at the possibly enlarged c_crN; it
                    // decides the near-edge test and psi_sn.
                    double cmin = rightEdgeC1 ? Math.Min(C1, c_crN) : c_crN;
                    cmin = bottomEdgeC2 ? Math.Min(C2, cmin) : cmin;
                    cmin = leftEdgeC3 ? Math.Min(C3, cmin) : cmin;
                    cmin = topEdgeC4 ? Math.Min(C4, cmin) : cmin;

                    // Same reduced-embedment rule as the cone check, counted against c_crsp.
                    int pointcount = 0;
                    double Cmin_H = 0;
                    if (topEdgeC4 && C4 < c_crsp)
                    {
                        Cmin_H = C4;
                        pointcount++;
                    }
                    if (bottomEdgeC2 && C2 < c_crsp)
                    {
                        Cmin_H = Math.Max(C2, Cmin_H);
                        pointcount++;

                    }
                    if (leftEdgeC3 && C3 < c_crsp)
                    {
                        Cmin_H = Math.Max(C3, Cmin_H);
                        pointcount++;

                    }
                    if (rightEdgeC1 && C1 < c_crsp)
                    {
                        Cmin_H = Math.Max(C1, Cmin_H);
                        pointcount++;

                    }
                    // Example EC2, Hef 100: c_crN is 150 and C1 is 120, so 30 > TOLERANCE and
                    // splitting is checked. With every edge at 150 or more, or absent, the check
                    // is skipped unless the TFIXXA thickness rule applies.
                    if ((c_crN - cmin > TOLERANCE)//near edge including corner
                        || anchor.AnchorType == EAnchorType.TFIXXA && Thickness < 2 * anchor.Hef)
                    {
                        if (pointcount >= 3)
                        {
                            Cmin_H = Math.Min(Cmin_H, c_crsp);
                            hef = Cmin_H / c_crsp * anchor.Hef;
                        }

                        A_cN0 = s_crsp * s_crsp;
                        A_cN = 0;
                        // The actual area uses c_crsp, not the possibly enlarged c_crN.
                        A_cN = GetAcNForAnchorInTension(c_crsp, s_crsp, results);
                        double k1sqrt_fck;

                        // EC2 takes the smaller of the pull-out resistance (already scaled by
                        // Psi_c in Calculate) and the cone resistance; the other path uses the
                        // cone formula with cube strength.
                        if (EC2)
                        {
                            double kc = precastElement.IsCracked ? 8.9 : 12.7;
                            k1sqrt_fck = kc * Math.Sqrt(fckcyl) * Math.Pow(hef, 1.5) / 1000;
                            N0Rsp = Math.Min(dNRkp, k1sqrt_fck);
                        }
                        else
                        {
                            k1sqrt_fck = precastElement.IsCracked
                           ? 8.5 * Math.Sqrt(fckcube) * Math.Pow(hef, 1.5) / 1000
                           : 11.9 * Math.Sqrt(fckcube) * Math.Pow(hef, 1.5) / 1000;
                            N0Rsp = k1sqrt_fck;
                        }

                        // Capped at 1 because cmin is limited by c_crN, which can exceed c_crsp.
                        double psi_sn = Math.Min(1, 0.7 + 0.3 * cmin / c_crsp),
                               psi_rn = 1.0;

                        if (precastElement.Reinforcement == 0)
                            psi_rn = 1.0;
                        else psi_rn = Math.Min(0.5 + anchor.Hef / 200.0, 1.0);

                        double psi_ecn = 1.0;

                        double psi_hsp = 1.0;
                        double lsp, hsp;
                        // The splitting length is Hnom plus cover, or 2·Hef for TFIXXA; it
                        // normalises the member thickness in psi_hsp.
                        lsp = GarsarixAnchor.Hnom + precastElement.Cnom[Linear.mm];
                        if (anchor.AnchorType == EAnchorType.TFIXXA)//wedge anchor
                        {
                            lsp = 2 * anchor.Hef;
                        }
                        hsp = Thickness;
                        // Example: cmin 120, Hef 100, lsp 125, thickness 200 give (280/125)^(2/3)
                        // = 1.71 and (200/125)^(2/3) = 1.37, so psi_hsp is 1.37. The thickness
                        // term can push it below 1 when Thickness < lsp; an absent thickness
                        // (MaxValue) leaves only the first term and the cap of 2.
                        if (EC2)
                        {
                            psi_hsp = Math.Max(1, Math.Pow((1.5 * cmin + anchor.Hef) / lsp, 2.0 / 3.0));
                            psi_hsp = Math.Min(Math.Pow(hsp / lsp, 2.0 / 3.0), psi_hsp);
                            psi_hsp = Math.Min(2, psi_hsp);
                        }
                        else
                        {
                            psi_hsp = Math.Min(Math.Pow(hsp / lsp, 2.0 / 3.0),
                                                Math.Pow(2.0 * anchor.Hef / lsp, 2.0 / 3.0));
                            if (anchor.AnchorType == EAnchorType.TFIXXA)//wedge anchor
                            {
                                psi_hsp = Math.Min(Math.Pow(hsp / (2.0 * anchor.Hef), 2.0 / 3.0),
                                                    Math.Pow(2.0 * anchor.Hef / (2.0 * anchor.Hef), 2.0 / 3.0));
                            }
                        }

                        // psi_ecn is fixed at 1, so no load eccentricity enters.
                        double NRksp = N0Rsp * (A_cN / A_cN0) * psi_sn * psi_rn * psi_ecn * psi_hsp;
                        double ed = dNed;
                        beta_Nsp = ed / (NRksp / gammaMsp);

                        if (results != null)
                        {
                            if (Math.Abs(ed) < TOLERANCE)
                                results.VSPF.Relevant = false;
                            else
                            {
                                results.VSPF.Relevant = true;
                                results.VSPF.Nedsp = ed;
                                results.VSPF.NRksp = NRksp;
                                results.VSPF.NRk0 = N0Rsp;
                                results.VSPF.GammaMsp = gammaMsp;
                                results.VSPF.A_cN = A_cN;
                                results.VSPF.A_cN0 = A_cN0;
                                results.VSPF.Hef = hef;
                                results.VSPF.C_crsp = c_crsp;
                                results.VSPF.S_crsp = s_crsp;
                                results.VSPF.Psi_ecn = psi_ecn;
                                results.VSPF.Psi_ren = psi_rn;
                                results.VSPF.Psi_sn = psi_sn;
                                results.VSPF.Psi_hsp = psi_hsp;
                                results.VSPF.Beta = beta_Nsp;
                            }
                        }
                    }
                    else
                    {
                        if (results != null)
                        {
                            results.VSPF.Relevant = false;
                            results.VSPF.Hef = hef;
                            results.VSPF.C_crsp = c_crsp;
                        }
                    }
                }
                else
                {
                    if (results != null)
                        results.VSPF.Relevant = false;
                }
                return beta_Nsp;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Blow-out at edges closer than 0.5·Hef. Anchors are assigned to grid rows and columns,
        /// and the outer columns and rows load the side edges. Each edge's tension sum and width
        /// build its own area, and BlowOutEdgeFailure gives a beta per edge. Returns the largest
        /// beta, or 0.
        /// </summary>
        public double BlowOutFailure(IGarsarixAnchor anchor, IResults results = null)
        {
            try
            {
                #region Variables
                if (results == null)
                    throw new ArgumentNullException("results");

                double beta_Nb_Max = 0.0;

                double ef = anchor.Hef;         //Embedment depth of head (mm)
                double psi_ucrn = 1.0;
                double AH = anchor.AH;

                // Absent edges become MaxValue, so they never pass the 0.5·ef test and do not
                // limit side distances.
                double c1 = rightEdgeC1 ? C1 : Double.MaxValue;
                double c2 = bottomEdgeC2 ? C2 : Double.MaxValue;
                double c3 = leftEdgeC3 ? C3 : Double.MaxValue;
                double c4 = topEdgeC4 ? C4 : Double.MaxValue;

                double sum1 = 0, sum2 = 0, sum3 = 0, sum4 = 0;
                double A_cN01 = 0, A_cN02 = 0, A_cN03 = 0, A_cN04 = 0;

                // Depth available below the head. Each edge's area height is 2c plus up to 2c
                // more, limited by this depth, so an absent thickness gives 4c.
                double c_max = Thickness - ef;
                double c1_group = rightEdgeC1 ? 2 * c1 + Math.Min(c_max, 2 * c1) : double.MaxValue;
                double c2_group = bottomEdgeC2 ? 2 * c2 + Math.Min(c_max, 2 * c2) : double.MaxValue;
                double c3_group = leftEdgeC3 ? 2 * c3 + Math.Min(c_max, 2 * c3) : double.MaxValue;
                double c4_group = topEdgeC4 ? 2 * c4 + Math.Min(c_max, 2 * c4) : double.MaxValue;

                // The uncracked factor 1.4 only matters outside EC2; EC2 resets it to 1 below and
                // uses k_ucr instead.
                if (precastElement.IsCracked)
                    psi_ucrn = 1.0;
                else
                    psi_ucrn = 1.4;

                double width1 = 0, width2 = 0, width3 = 0, width4 = 0;

                List<double> VV = new List<double>();
                List<double> HH = new List<double>();
                List<Point> anchors = new List<Point>(AnchorPts);
                #endregion

                #region Edge loads
                // Distinct X columns (VV) and Y rows (HH), rounded to 0.01 and sorted, form the
                // grid the loops walk.
                for (int i = 0; i < AnchorPts.Count; i++)
                {
                    if (!VV.Contains(Math.Round(AnchorPts[i].X, 2, MidpointRounding.AwayFromZero)))
                        VV.Add(Math.Round(AnchorPts[i].X, 2, MidpointRounding.AwayFromZero));
                    if (!HH.Contains(Math.Round(AnchorPts[i].Y, 2, MidpointRounding.AwayFromZero)))
                        HH.Add(Math.Round(AnchorPts[i].Y, 2, MidpointRounding.AwayFromZero));
                }
                VV.Sort();
                HH.Sort();

                List<double> NN = new List<double>();
                NN.Add(dNed);

                // Each grid cell takes the first remaining anchor at that position. Removing it
                // from anchors and NN together keeps the two lists index-aligned.
                for (int i = 0; i < VV.Count; i++)
                {
                    for (int j = 0; j < HH.Count; j++)
                    {
                        for (int k = 0; k < anchors.Count; k++)
                        {
                            // Anchors with no tension do not load any edge.
                            if (NN[k] <= 0)
                                continue;
                            if (Math.Abs(anchors[k].X - VV[i]) < epsilon && Math.Abs(anchors[k].Y - HH[j]) < epsilon)
                            {
                                // The first column loads the left edge, the last column the right
                                // edge, the first row the top edge and the last row the bottom
                                // edge; one anchor can load several edges.
                                if (i == 0 && leftEdgeC3 && c3 < 0.5 * ef)
                                {
                                    sum3 += NN[k];
                                    width3 += BlowOutWidth(HH, j, c3, topEdgeC4 ? c4 : 2 * c3, bottomEdgeC2 ? c2 : 2 * c3);
                                    A_cN03 = Math.Pow(4 * c3, 2);
                                }
                                if (i == VV.Count - 1 && rightEdgeC1 && c1 < 0.5 * ef)
                                {
                                    sum1 += NN[k];
                                    width1 += BlowOutWidth(HH, j, c1, topEdgeC4 ? c4 : 2 * c1, bottomEdgeC2 ? c2 : 2 * c1);
                                    A_cN01 = Math.Pow(4 * c1, 2);
                                }
                                if (j == 0 && topEdgeC4 && c4 < 0.5 * ef)
                                {
                                    sum4 += NN[k];
                                    width4 += BlowOutWidth(VV, i, c4, leftEdgeC3 ? c3 : 2 * c4, rightEdgeC1 ? c1 : 2 * c4);
                                    A_cN04 = Math.Pow(4 * c4, 2);
                                }
                                if (j == HH.Count - 1 && bottomEdgeC2 && c2 < 0.5 * ef)
                                {
                                    sum2 += NN[k];
                                    width2 += BlowOutWidth(VV, i, c2, leftEdgeC3 ? c3 : 2 * c2, rightEdgeC1 ? c1 : 2 * c2);
                                    A_cN02 = Math.Pow(4 * c2, 2);
                                }
                                anchors.RemoveAt(k);
                                NN.RemoveAt(k);
                                break;
                            }
                        }
                    }
                }
                #endregion

                #region Calculation
                double gammaMc = 1.5;
                // Reset here; BlowOutEdgeFailure marks the check relevant when it records a loaded
                // edge.
                results.VBOF.Relevant = false;
                // k_ucr is 8.7 cracked and 12.2 uncracked; only the EC2 formula uses it.
                double k_ucr = precastElement.IsCracked ? 8.7 : 12.2;
                if (EC2)
                    psi_ucrn = 1.0;

                // Edge indices 0 to 3 are C1, C2, C3 and C4 in the results arrays, and A_cN is
                // width times the edge's group height. Example single anchor, c3 30, Hef 100, no
                // top or bottom edge: width 60 + 60 = 120 and height 120, so A_cN equals A_cN0 =
                // 120² and the ratio is 1.
                if (rightEdgeC1 && c1 < 0.5 * ef && sum1 > 0)
                    beta_Nb_Max = Math.Max(beta_Nb_Max, BlowOutEdgeFailure(0, c1, bottomEdgeC2, c2, topEdgeC4, c4, sum1,
                                                                           width1 * c1_group, A_cN01, AH, psi_ucrn, k_ucr, gammaMc, results));
                if (bottomEdgeC2 && c2 < 0.5 * ef && sum2 > 0)
                    beta_Nb_Max = Math.Max(beta_Nb_Max, BlowOutEdgeFailure(1, c2, rightEdgeC1, c1, leftEdgeC3, c3, sum2,
                                                                           width2 * c2_group, A_cN02, AH, psi_ucrn, k_ucr, gammaMc, results));
                if (leftEdgeC3 && c3 < 0.5 * ef && sum3 > 0)
                    beta_Nb_Max = Math.Max(beta_Nb_Max, BlowOutEdgeFailure(2, c3, bottomEdgeC2, c2, topEdgeC4, c4, sum3,
                                                                           width3 * c3_group, A_cN03, AH, psi_ucrn, k_ucr, gammaMc, results));
                if (topEdgeC4 && c4 < 0.5 * ef && sum4 > 0)
                    beta_Nb_Max = Math.Max(beta_Nb_Max, BlowOutEdgeFailure(3, c4, rightEdgeC1, c1, leftEdgeC3, c3, sum4,
                                                                           width4 * c4_group, A_cN04, AH, psi_ucrn, k_ucr, gammaMc, results));
                #endregion

                return beta_Nb_Max;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Width of the edge strip attributed to one anchor: half the spacing toward each
        /// neighbour, or the distance to the crossing edge at the ends, each side at most 2c.
        /// Example c 30 with crossing edges at 45 and 100: 45 + 60 = 105.
        /// </summary>
        private static double BlowOutWidth(List<double> coords, int index, double c, double startEdge, double endEdge)
        {
            double limit = 2 * c;
            double width = 0;
            if (index == 0)
                width += Math.Min(limit, startEdge);
            else
                width += Math.Min(limit, (coords[index] - coords[index - 1]) / 2);

            if (index == coords.Count - 1)
                width += Math.Min(limit, endEdge);
            else
                width += Math.Min(limit, (coords[index + 1] - coords[index]) / 2);
            return width;
        }

        /// <summary>
        /// Blow-out resistance for one edge at distance c, and the utilisation
        /// sumNed/(NRkcb/gammaMc). The edge's result slot is written only for loads above
        /// TOLERANCE.
        /// </summary>
        private double BlowOutEdgeFailure(int edge, double c, bool hasSide1, double cSide1, bool hasSide2, double cSide2,
                                          double sumNed, double A_cN, double A_cN0, double AH,
                                          double psi_ucrn, double k_ucr, double gammaMc, IResults results)
        {
            // Non-EC2 basic resistance with cube strength; EC2 replaces it below. Example EC2
            // cracked, c 30, AH 100, fckcyl 30: 8.7·30·10·5.477/1000 = 14.3.
            double NRkcb0 = 8 * c * Math.Sqrt(AH) * Math.Sqrt(fckcube) / 1000;
            // Without EC2 the side distance is capped at c, so psi_snb ranges from 0.7 to 1.
            double cs = Math.Min(c, hasSide1 ? cSide1 : c);
            cs = Math.Min(cs, hasSide2 ? cSide2 : cs);
            double psi_snb = 0.7 + 0.3 * cs / c;
            if (EC2)
            {
                NRkcb0 = k_ucr * c * Math.Sqrt(AH) * Math.Sqrt(fckcyl) / 1000;
                // EC2 uses the nearer side distance. Absent sides arrive as MaxValue, so Min picks
                // the existing one, and with no side at all 2c gives psi 1. Example c 30, side 45:
                // 0.7 + 0.3·45/60 = 0.925.
                cs = hasSide1 || hasSide2 ? Math.Min(cSide1, cSide2) : 2 * c;
                psi_snb = Math.Min(0.7 + 0.3 * cs / (2 * c), 1.0);
            }
            double psi_gnb = 1.0;
            double psi_ecnb = 1.0;

            double NRkcb = NRkcb0 * (A_cN / A_cN0) * psi_snb * psi_gnb * psi_ecnb * psi_ucrn;
            double beta = sumNed / (NRkcb / gammaMc);

            if (Math.Abs(sumNed) > TOLERANCE)
            {
                results.VBOF.Relevant = true;
                results.VBOF.Nedcb[edge] = sumNed;
                results.VBOF.NRkcb[edge] = NRkcb;
                results.VBOF.NRkcb0[edge] = NRkcb0;
                results.VBOF.GammaMc = gammaMc;
                results.VBOF.A_cN[edge] = A_cN;
                results.VBOF.A_cN0[edge] = A_cN0;
                results.VBOF.Psi_ecnb[edge] = psi_ecnb;
                results.VBOF.Psi_gnb[edge] = psi_gnb;
                results.VBOF.Psi_snb[edge] = psi_snb;
                // In EC2 this slot stores k_ucr instead of the factor, because psi_ucrn is 1
                // there.
                results.VBOF.Psi_ucrn[edge] = EC2 ? k_ucr : psi_ucrn;
                results.VBOF.Beta[edge] = beta;
            }
            return beta;
        }

        /// <summary>
        /// Steel resistance of the tension reinforcement legs. Example 4 legs of 10 mm, fyk 500:
        /// area 78.54 each, NRk = 4·78.54·500/1000 = 157.1, and 136.6 after the factor 1.15.
        /// </summary>
        public double ReinforcementSteelFailure(IResults results = null)
        {
            try
            {
                if (results == null)
                    throw new ArgumentNullException("results");

                double N_Rk_s_sup = 0;
                double gammaM_s_sup = 1.15;
                double ARetornado = Math.PI * Math.Pow(precastElement.SupReT.ReT_Ds, 2) / 4;
                int legNumber = precastElement.SupReT.ReT_Count;
                // The yield strength is capped at 600 for the calculation.
                double fstahl = Math.Min(precastElement.SupReT.ReT_Fyk, 600);

                N_Rk_s_sup = legNumber * ARetornado * fstahl / 1000;

                double beta_Nre = dNed / (N_Rk_s_sup / gammaM_s_sup);

                if (results != null)
                {
                    // A zero load, or no tension reinforcement, records the resistance with Beta
                    // 0.
                    if (dNed == 0 || !precastElement.IsSupplementaryReinforced)
                    {
                        results.VRTSF.Relevant = false;
                        results.VRTSF.NRkre = N_Rk_s_sup;
                        results.VRTSF.GammaMsre = gammaM_s_sup;
                        results.VRTSF.Beta = 0;
                    }
                    else
                    {
                        results.VRTSF.Relevant = true;
                        results.VRTSF.Nedre = dNed;
                        results.VRTSF.NRkre = N_Rk_s_sup;
                        results.VRTSF.GammaMsre = gammaM_s_sup;
                        results.VRTSF.LegNum = legNumber;
                        results.VRTSF.Ds = precastElement.SupReT.ReT_Ds;
                        results.VRTSF.As = ARetornado;
                        results.VRTSF.Fyk = precastElement.SupReT.ReT_Fyk;
                        results.VRTSF.Beta = beta_Nre;
                    }
                }

                return beta_Nre;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Anchorage of the tension reinforcement: bond resistance over the length L1 from
        /// SupReTAnchorageLength, plus a required anchorage length that only sets LdbTooLong.
        /// Returns dNed/NRda with no further partial factor; fbd already contains the 1.5 divisor
        /// from GetFbd.
        /// </summary>
        public double ReinforcementAnchorageFailure(IGarsarixAnchor anchor, IResults results = null)
        {
            try
            {
                if (results == null)
                    throw new ArgumentNullException("results");

                double beta_Nra = 0;
                double alpha = 0.7;     //reinforcement ending technology factor
                double eta2 = 1.0;
                double gammaM_c = 1.15;
                double fbd = GetFbd(precastElement.SupReT.ReT_Bond);
                double retornadoDs = precastElement.SupReT.ReT_Ds;
                double DH = 0.0;
                double R = 0.0;
                // Also reports the head size DH and the radius R for the results.
                double lr = SupReTAnchorageLength(out DH, out R);

                int legNumber = precastElement.SupReT.ReT_Count;
                // Dividing by alpha 0.7 raises the resistance by 1/0.7. Example 4 legs, L1 51, bar
                // 10, fbd 3.041: 4·51·π·10·3.041/0.7/1000 = 27.8.
                double NRda = (double)legNumber * lr * Math.PI * retornadoDs * fbd / alpha / eta2 / 1000;
                beta_Nra = dNed / NRda;

                // alpha is reused with a new meaning for the required length: 0.7 for shape 0,
                // otherwise 1.
                alpha = 1;//reinforcement ending technology factor
                if (precastElement.SupReT.ReT_Shape == 0)
                    alpha = 0.7;
                double ARetornado = Math.PI * Math.Pow(precastElement.SupReT.ReT_Ds, 2) / 4;
                double fstahl = Math.Min(precastElement.SupReT.ReT_Fyk, 600);
                // Required steel area in mm², dNed·1000·1.15/fyk. Example dNed 20, fyk 500: 46
                // mm².
                double Rsdu = dNed * 1000 * gammaM_c / fstahl;
                double rs = (double)legNumber * ARetornado;
                // Basic required length scaled by required over provided area. Example bar 10, fyk
                // 500, fbd 3.041, 46 of 314.2 mm²: 2.5·500/3.497·0.146 = 52.3.
                double lbrqd = retornadoDs / 4 * fstahl / (1.15 * fbd) * Rsdu / rs;
                double betaRA = alpha * lbrqd;
                // The minimum length is the largest of 0.3·alpha·lbrqd, 10 bar diameters and 100.
                // In the example, alpha 0.7 gives max(36.6, 100) = 100.
                double betaRA2 = Math.Max(0.3 * alpha * lbrqd, 10 * retornadoDs);
                betaRA2 = Math.Max(betaRA2, 100);
                betaRA = Math.Max(betaRA, betaRA2);

                if (results != null)
                {
                    if (dNed == 0 || !precastElement.IsSupplementaryReinforced)
                    {
                        results.VRTAF.Relevant = false;
                        results.VRTAF.NRda = NRda;
                        results.VRTAF.Beta = 0;
                    }
                    else
                    {
                        results.VRTAF.Relevant = true;
                        results.VRTAF.Neda = dNed;
                        results.VRTAF.NRda = NRda;
                        results.VRTAF.Beta = beta_Nra;
                        results.VRTAF.Alpha = alpha;
                        results.VRTAF.As = ARetornado;
                        results.VRTAF.Asrqd = Rsdu;
                        results.VRTAF.Ds = precastElement.SupReT.ReT_Ds;
                        results.VRTAF.DH = DH;
                        results.VRTAF.R = R;
                        results.VRTAF.Fbd = fbd;
                        results.VRTAF.Fyk = fstahl;
                        results.VRTAF.L1 = lr;
                        results.VRTAF.Lbrqd = lbrqd;
                        results.VRTAF.LegNum = precastElement.SupReT.ReT_Count;
                        // Flags the case where the thickness left after both covers and L1 is
                        // shorter than the required length.
                        results.VRTAF.LdbTooLong = Thickness - precastElement.Cnom[Linear.mm] * 2 - lr < Math.Max(betaRA, betaRA2);
                    }
                }

                return beta_Nra;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Steel shear with lever arm: the bending resistance is reduced by the tension, and VRks =
        /// 2·MRks/lever. EC2 also checks shear without lever arm against V_Rks and keeps the larger
        /// beta. Returns results.VSSF.Beta; a null results object throws at the start.
        /// </summary>
        public double SteelShearFailureOfFastener(IGarsarixAnchor anchor, string sType, string ScrewStrengthClass, IResults results = null)
        {
            try
            {
                if (results == null)
                    throw new ArgumentNullException("results");

                double V_Rk_s = 0.0, gammaM_s = 1.0;
                double M_Rk_s = 0.0, gammaM_s_Lever = 1.0;
                double k7 = 1.0;
                double beta_Vs = 0.0;

                StringBuilder query = new StringBuilder();
                query.Append("select * from TAB_V_Rks where TYP = \"");
                query.Append(SqlText(sType));
                query.Append(@"""");
                query.Append(@" AND M = """);
                query.Append(SqlText(anchor.Thread));
                query.Append(@"""");
                query.Append(@" AND Screw_Class = """);
                query.Append(SqlText(ScrewStrengthClass));
                query.Append(@"""");

                DataTable dtbl =
                    DataBaseService.readDataTable(query.ToString(),
                                                    "TAB_V_Rks");

                if (dtbl != null)
                {
                    if (dtbl.Rows.Count > 0)
                    {
                        V_Rk_s = Convert.ToDouble(dtbl.Rows[0]["V_Rks"], CultureInfo.InvariantCulture);
                        gammaM_s = Convert.ToDouble(dtbl.Rows[0]["GammaMs"], CultureInfo.InvariantCulture);
                        M_Rk_s = Convert.ToDouble(dtbl.Rows[0]["M_Rks_0"], CultureInfo.InvariantCulture);
                        gammaM_s_Lever = Convert.ToDouble(dtbl.Rows[0]["GammaMs_Lever"], CultureInfo.InvariantCulture);
                    }
                }

                // A second lookup in the tension table gives the design steel tension used for the
                // moment reduction.
                string strThread = anchor.Thread;
                double N_Rk_s0 = 0;
                double gammaM_s_N = 1.0;
                StringBuilder query0 = new StringBuilder();
                query0.Append("select * from TAB_N_Rks where TYP = \"");
                query0.Append(SqlText(sType));
                query0.Append(@"""");
                query0.Append(@" AND M = """);
                query0.Append(SqlText(strThread));
                query0.Append(@"""");
                query0.Append(@" AND Screw_Class = """);
                query0.Append(SqlText(ScrewStrengthClass));
                query0.Append(@"""");

                DataTable dtbl0 = DataBaseService.readDataTable(query0.ToString(),
                                                               "TAB_N_Rks");

                if (dtbl0 != null)
                {
                    if (dtbl0.Rows.Count > 0)
                    {
                        N_Rk_s0 = Convert.ToDouble(dtbl0.Rows[0]["N_Rk,s"], CultureInfo.InvariantCulture);
                        gammaM_s_N = Convert.ToDouble(dtbl0.Rows[0]["GammaMs"], CultureInfo.InvariantCulture);
                    }
                }

                double reduction = 1.0;
                double Vnew = 0.0;
                double maxBeta = 0.0;
                // Runs once per anchor but uses the same resultant load each time.
                for (int i = 0; i < AnchorPts.Count; i++)
                {
                    Vnew = Math.Sqrt(Math.Pow(dVedx, 2) + Math.Pow(dVedy, 2));

                    // Reduction 1 - NEd/NRd,s. Example MRks0 100, NEd 10, NRks 50 with factor 1.5:
                    // 1 - 10/33.3 = 0.7, so MRks is 70. Lever 20 gives VRks 7, and with factor
                    // 1.25 a shear of 2.8 gives beta 0.5.
                    if (Math.Abs(N_Rk_s0) > TOLERANCE)
                        reduction = 1 - dNed / (N_Rk_s0 / gammaM_s_N);
                    double MRks = M_Rk_s * reduction;
                    double alphaM = 2.0;
                    double VRks = alphaM * MRks / dLever;
                    // Tension at or above the design steel resistance leaves no bending capacity,
                    // and beta becomes MaxValue.
                    if (VRks <= 0)
                        beta_Vs = double.MaxValue;
                    else
                        beta_Vs = Vnew / (VRks / gammaM_s_Lever);

                    // Written only when beta rises above the previous maximum, which starts at 0,
                    // so zero shear writes nothing here.
                    if (beta_Vs > maxBeta && results != null)
                    {
                        results.VSSF.Relevant = true;
                        results.VSSF.Veds = Vnew;
                        results.VSSF.VRks = VRks;
                        results.VSSF.GammaMs = gammaM_s_Lever;
                        results.VSSF.AlphaM = alphaM;
                        results.VSSF.Lever = dLever;
                        results.VSSF.MRks = MRks;
                        results.VSSF.MRks0 = M_Rk_s;
                        results.VSSF.Neds = dNed;
                        results.VSSF.Nrds = N_Rk_s0 / gammaM_s_N;
                        results.VSSF.Beta = beta_Vs;
                        maxBeta = beta_Vs;
                    }
                }

                // With no positive beta, the table values are recorded for the report and the
                // check is marked not relevant.
                if (results != null && maxBeta <= 0)
                {
                    results.VSSF.Relevant = false;
                    results.VSSF.VRks = V_Rk_s;
                    results.VSSF.MRks0 = M_Rk_s;
                    results.VSSF.Lever = dLever;
                    results.VSSF.GammaMs = gammaM_s_Lever;
                }
                results.VSSF.VRks_nolever = V_Rk_s;
                results.VSSF.GammaMs_nolever = gammaM_s;

                // k7 is 1, so the no-lever check is Vnew/(V_Rks/gammaM_s).
                if (EC2)
                {
                    results.VSSF.Beta = Math.Max(results.VSSF.Beta, Vnew / (k7 * V_Rk_s / gammaM_s));
                }

                return results.VSSF.Beta;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Concrete edge breakout for each existing edge. Loads come from Ved_ConcreteEdgeBreakout,
        /// resistance from Vrkc_ConcreteEdgeBreakout, and beta = Ved/(VRkc/1.5) goes per edge into
        /// results.VCEF. Returns the largest beta not cancelled by shear reinforcement.
        /// </summary>
        public double ConcreteEdgeFailure(IGarsarixAnchor anchor, IResults results = null)
        {

            try
            {
                if (results == null)
                    throw new ArgumentNullException("results");
                double beta_Vcp = 0.0;

                // Edges beyond min(10·Hef, 60·Dnom) count as far, and absent edges take this value
                // as their distance. Example Hef 100, Dnom 12: min(1000, 720) = 720.
                double limit = Math.Min(anchor.Hef * 10, anchor.Dnom * 60);
                bool nearEdge = !(C1 > limit) && rightEdgeC1 || !(C2 > limit) && bottomEdgeC2 || !(C3 > limit) && leftEdgeC3 || !(C4 > limit) && topEdgeC4;
                bool noEdge = !rightEdgeC1 && !bottomEdgeC2 && !leftEdgeC3 && !topEdgeC4;
                // Non-EC2 skips the check unless some edge lies within the limit; EC2 skips it
                // only when there are no edges at all.
                if (!EC2 && !nearEdge || EC2 && noEdge)
                {
                    if (results != null)
                    {
                        results.VCEF.Relevant = false;
                        results.VCEF.UnconservativeCase = false;
                    }
                }
                else
                {
                    double s1 = 0, s2 = 0, s3 = 0, s4 = 0;
                    double temp12 = 0, temp22 = 0, temp32 = 0, temp42 = 0;
                    double temp13 = 0, temp23 = 0, temp33 = 0, temp43 = 0;
                    double tmp1, tmp2, tmp3, tmp4;

                    double c1 = rightEdgeC1 ? C1 : limit;
                    double c2 = bottomEdgeC2 ? C2 : limit;
                    double c3 = leftEdgeC3 ? C3 : limit;
                    double c4 = topEdgeC4 ? C4 : limit;

                    // Member height for each edge's area, limited to 1.5 times that edge's
                    // distance.
                    double ch2 = Math.Min(Thickness, 1.5 * c1);
                    double ch3 = Math.Min(Thickness, 1.5 * c2);
                    double ch4 = Math.Min(Thickness, 1.5 * c3);
                    double ch5 = Math.Min(Thickness, 1.5 * c4);

                    double s_c_100 = 1.5;

                    double maxbeta = 0.0;

                    double beta_Vcp_ = 0.0;
                    double dVed = 0.0;
                    if (results != null)
                        results.VCEF.Relevant = false;

                    // This local zero is what the per-edge conditions test and what
                    // Ved_ConcreteEdgeBreakout receives as dMt.
                    double dNed = 0;
                    bool descisioncase = false;
                    results.VCEF.UnconservativeCase = false;
                    // The condition reduces to: some shear component is non-zero.
                    if (rightEdgeC1 && (!(!(Math.Abs(dVedx) > 0) && dVedy == 0) || dNed != 0))
                    {
                        double dAlphaV, ev;
                        Ved_ConcreteEdgeBreakout("C1", dVedx, dVedy, dNed, midAnchorGr, anchorRect,
                                                 results, out dVed, out dAlphaV, out ev);
                        descisioncase = false;
                        double cvsize = c1;

                        // Narrow member with one anchor: when both side edges and the height lie
                        // within 1.5·c1, c1 is replaced by the largest of them divided by 1.5.
                        // Example c1 200, c2 100, c4 150, height 120: 150/1.5 = 100.
                        if (bottomEdgeC2 && topEdgeC4 && Math.Max(c2, c4) <= 1.5 * c1 && Thickness <= 1.5 * c1)
                        {
                            if (AnchorPts.Count == 1)
                            {
                                cvsize = Math.Max(Math.Max(c2, c4), ch2);
                                cvsize /= 1.5;
                            }
                        }

                        // Nearest side distance for psi_sv; -1 means no side edge, which Vrkc
                        // treats as psi_sv 1.
                        double c2size = -1;
                        if (!bottomEdgeC2 && topEdgeC4)
                            c2size = c4;
                        else if (bottomEdgeC2 && topEdgeC4)
                            c2size = Math.Min(c2, c4);
                        else if (bottomEdgeC2 && !topEdgeC4)
                            c2size = c2;

                        // Reference area 4.5·c² with the possibly reduced distance, while the
                        // actual area below uses the original c1. Example c1 200, sides far,
                        // height 150: 180000 against (300 + 300)·150 = 90000, a ratio of 0.5.
                        tmp1 = 4.5 * cvsize * cvsize;

                        temp12 = tmp1;
                        s1 = Math.Min(1.5 * c1, c2) + Math.Min(1.5 * c1, c4);
                        temp13 = s1 * ch2;

                        Vrkc_ConcreteEdgeBreakout("C1", cvsize, c2size, ch2, fckcube,
                                                   temp12, temp13, dAlphaV, ev, anchor, results, out beta_Vcp_);
                        if (results != null)
                        {
                            results.VCEF.Ved[0] = dVed;
                            results.VCEF.Beta[0] = dVed / (beta_Vcp_ / s_c_100);
                            results.VCEF.C1[0] = c1;

                            // Shear reinforcement cancels the C1 and C3 betas whenever there is an
                            // x component, and the C2 and C4 betas whenever there is a y
                            // component. Only uncancelled betas compete for DecisiveCase.
                            if (Math.Abs(dVedx) > 0 && precastElement.IsSupplementaryReinforcedShear)
                            {
                                results.VCEF.Beta[0] = 0;
                                //The shear reinforcement is capable of preventing concrete edge failure in this combination
                            }
                            else
                            {
                                if (dVed / (beta_Vcp_ / s_c_100) > maxbeta)
                                {
                                    maxbeta = results.VCEF.Beta[0];

                                    results.VCEF.UnconservativeCase = descisioncase;
                                    results.VCEF.Relevant = true;
                                    results.VCEF.DecisiveCase = 0;
                                }
                            }
                        }
                    }

                    // Same steps for the bottom edge, with side edges C1 and C3.
                    if (bottomEdgeC2 && (!(dVedx == 0 && !(Math.Abs(dVedy) > 0)) || dNed != 0))
                    {
                        double dAlphaV, ev;
                        Ved_ConcreteEdgeBreakout("C2", dVedx, dVedy, dNed, midAnchorGr, anchorRect,
                                                results, out dVed, out dAlphaV, out ev);
                        descisioncase = false;
                        double cvsize = c2;
                        if (rightEdgeC1 && leftEdgeC3 && Math.Max(c1, c3) <= 1.5 * c2 && Thickness <= 1.5 * c2)
                        {
                            if (AnchorPts.Count == 1)
                            {
                                cvsize = Math.Max(Math.Max(c1, c3), ch3);
                                cvsize /= 1.5;
                            }
                        }

                        double c2size = -1;
                        if (!rightEdgeC1 && leftEdgeC3)
                            c2size = c3;
                        else if (rightEdgeC1 && leftEdgeC3)
                            c2size = Math.Min(c1, c3);
                        else if (rightEdgeC1 && !leftEdgeC3)
                            c2size = c1;

                        tmp2 = 4.5 * cvsize * cvsize;

                        temp22 = tmp2;
                        s2 = Math.Min(1.5 * c2, c1) + Math.Min(1.5 * c2, c3);
                        temp23 = s2 * ch3;

                        Vrkc_ConcreteEdgeBreakout("C2", cvsize, c2size, ch3, fckcube,
                                                   temp22, temp23, dAlphaV, ev, anchor, results, out beta_Vcp_);
                        if (results != null)
                        {
                            results.VCEF.Ved[1] = dVed;
                            results.VCEF.Beta[1] = dVed / (beta_Vcp_ / s_c_100);
                            results.VCEF.C1[1] = c2;

                            if (Math.Abs(dVedy) > 0 && precastElement.IsSupplementaryReinforcedShear)
                            {
                                results.VCEF.Beta[1] = 0;
                                //The shear reinforcement is capable of preventing concrete edge failure in this combination
                            }
                            else
                            {
                                if (dVed / (beta_Vcp_ / s_c_100) > maxbeta)
                                {
                                    maxbeta = results.VCEF.Beta[1];

                                    results.VCEF.UnconservativeCase = descisioncase;
                                    results.VCEF.Relevant = true;
                                    results.VCEF.DecisiveCase = 1;
                                }
                            }
                        }
                    }

                    // Same steps for the left edge, with side edges C2 and C4.
                    if (leftEdgeC3 && (!(!(Math.Abs(dVedx) > 0) && dVedy == 0) || dNed != 0))
                    {
                        double dAlphaV, ev;
                        Ved_ConcreteEdgeBreakout("C3", dVedx, dVedy, dNed, midAnchorGr, anchorRect,
                                                results, out dVed, out dAlphaV, out ev);
                        descisioncase = false;
                        double cvsize = c3;
                        if (bottomEdgeC2 && topEdgeC4 && Math.Max(c2, c4) <= 1.5 * c3 && Thickness <= 1.5 * c3)
                        {
                            if (AnchorPts.Count == 1)
                            {
                                cvsize = Math.Max(Math.Max(c2, c4), ch4);
                                cvsize /= 1.5;
                            }
                        }

                        double c2size = -1;
                        if (!bottomEdgeC2 && topEdgeC4)
                            c2size = c4;
                        else if (bottomEdgeC2 && topEdgeC4)
                            c2size = Math.Min(c2, c4);
                        else if (bottomEdgeC2 && !topEdgeC4)
                            c2size = c2;

                        tmp3 = 4.5 * cvsize * cvsize;

                        temp32 = tmp3;
                        s3 = Math.Min(1.5 * c3, c2) + Math.Min(1.5 * c3, c4);
                        temp33 = s3 * ch4;

                        Vrkc_ConcreteEdgeBreakout("C3", cvsize, c2size, ch4, fckcube,
                                                   temp32, temp33, dAlphaV, ev, anchor, results, out beta_Vcp_);
                        if (results != null)
                        {
                            results.VCEF.Ved[2] = dVed;
                            results.VCEF.Beta[2] = dVed / (beta_Vcp_ / s_c_100);
                            results.VCEF.C1[2] = c3;

                            if (Math.Abs(dVedx) > 0 && precastElement.IsSupplementaryReinforcedShear)
                            {
                                results.VCEF.Beta[2] = 0;
                                //The shear reinforcement is capable of preventing concrete edge failure in this combination
                            }
                            else
                            {
                                if (dVed / (beta_Vcp_ / s_c_100) > maxbeta)
                                {
                                    maxbeta = results.VCEF.Beta[2];

                                    results.VCEF.UnconservativeCase = descisioncase;
                                    results.VCEF.Relevant = true;
                                    results.VCEF.DecisiveCase = 2;
                                }
                            }
                        }
                    }

                    // Same steps for the top edge, with side edges C1 and C3.
                    if (topEdgeC4 && (!(dVedx == 0 && !(Math.Abs(dVedy) > 0)) || dNed != 0))
                    {
                        double dAlphaV, ev;
                        Ved_ConcreteEdgeBreakout("C4", dVedx, dVedy, dNed, midAnchorGr, anchorRect,
                                                results, out dVed, out dAlphaV, out ev);
                        descisioncase = false;
                        double cvsize = c4;
                        if (rightEdgeC1 && leftEdgeC3 && Math.Max(c1, c3) <= 1.5 * c4 && Thickness <= 1.5 * c4)
                        {
                            if (AnchorPts.Count == 1)
                            {
                                cvsize = Math.Max(Math.Max(c1, c3), ch5);
                                cvsize /= 1.5;
                            }
                        }

                        double c2size = -1;
                        if (!rightEdgeC1 && leftEdgeC3)
                            c2size = c3;
                        else if (rightEdgeC1 && leftEdgeC3)
                            c2size = Math.Min(c1, c3);
                        else if (rightEdgeC1 && !leftEdgeC3)
                            c2size = c1;

                        tmp4 = 4.5 * cvsize * cvsize;

                        temp42 = tmp4;
                        s4 = Math.Min(1.5 * c4, c1) + Math.Min(1.5 * c4, c3);
                        temp43 = s4 * ch5;

                        Vrkc_ConcreteEdgeBreakout("C4", cvsize, c2size, ch5, fckcube,
                                                   temp42, temp43, dAlphaV, ev, anchor, results, out beta_Vcp_);
                        if (results != null)
                        {
                            results.VCEF.Ved[3] = dVed;
                            results.VCEF.Beta[3] = dVed / (beta_Vcp_ / s_c_100);
                            results.VCEF.C1[3] = c4;
                            if (Math.Abs(dVedy) > 0 && precastElement.IsSupplementaryReinforcedShear)
                            {
                                results.VCEF.Beta[3] = 0;
                                //The shear reinforcement is capable of preventing concrete edge failure in this combination
                            }
                            else
                            {
                                if (dVed / (beta_Vcp_ / s_c_100) > maxbeta)
                                {
                                    maxbeta = results.VCEF.Beta[3];

                                    results.VCEF.UnconservativeCase = descisioncase;
                                    results.VCEF.Relevant = true;
                                    results.VCEF.DecisiveCase = 3;
                                }
                            }
                        }

                    }

                    // maxbeta covers only uncancelled edges; the per-edge betas stay in
                    // results.VCEF.Beta for Calculate.
                    beta_Vcp = maxbeta;

                    if (results != null)
                    {
                        // dVed here is the load of the last edge evaluated.
                        if (dVed == 0 || beta_Vcp <= 0)
                            results.VCEF.Relevant = false;
                        else
                        {
                            results.VCEF.Relevant = true;
                            results.VCEF.GammaMce = s_c_100;
                            results.VCEF.Dnom = anchor.Dnom;
                            results.VCEF.Lf = anchor.Lf;
                        }
                    }

                }

                return beta_Vcp;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Tilting check, run only when the plus version is enabled. It builds a reduced resistance
        /// from the smallest of steel, pry-out and governing edge resistance, plus a lever-arm
        /// steel resistance; Beta_Vh is the larger load ratio. It needs VSSF, VCPF and VCEF filled
        /// by earlier calls.
        /// </summary>
        public void ConcreteEdgeFailure_Kippmoment(IGarsarixAnchor anchor, IResults results)
        {
            // No torsion moment is passed in, so dMt stays 0 in the relevance test.
            double dMt = 0.0;

            double limit = Math.Min(anchor.Hef * 10, anchor.Dnom * 60);
            double c1 = rightEdgeC1 ? C1 : limit;
            double c2 = bottomEdgeC2 ? C2 : limit;
            double c3 = leftEdgeC3 ? C3 : limit;
            double c4 = topEdgeC4 ? C4 : limit;


            double gammaM_c = 1.5;

            if (dLever > 0)
            {
                // Relevant if an existing edge within the limit is loaded: for C1 positive x shear
                // or any y shear, for C3 negative x shear or any y shear, and likewise for C2 and
                // C4 in the y direction.
                bool relevant = rightEdgeC1 && (dVedx > 0 || Math.Abs(dVedy) > TOLERANCE || Math.Abs(dMt) > TOLERANCE) && c1 < limit
                                || bottomEdgeC2 && (Math.Abs(dVedx) > TOLERANCE || dVedy < 0 || Math.Abs(dMt) > TOLERANCE) && c2 < limit
                                || leftEdgeC3 && (dVedx < 0 || Math.Abs(dVedy) > TOLERANCE || Math.Abs(dMt) > TOLERANCE) && c3 < limit
                                || topEdgeC4 && (Math.Abs(dVedx) > TOLERANCE || dVedy > 0 || Math.Abs(dMt) > TOLERANCE) && c4 < limit;

                if (relevant)
                {
                    double A3 = 0.0;//lever
                    double a1 = anchor.Hef / 6;
                    // TryParse overwrites a1 with the thread number, or with 0 when parsing fails,
                    // so the Hef/6 start value is not kept. Example M12, Hef 100: h_ef = min(100,
                    // 72) = 72, and lever 20 gives beta_TMc = 72/92 = 0.78.
                    double.TryParse(anchor.Thread.Substring(1), out a1);
                    double h_ef = Math.Min(anchor.Hef, 6 * a1);
                    double ls = dLever;
                    double beta_TMc = (h_ef - A3) / (ls + h_ef);

                    int decisionV = -1;
                    double maxbetaVC = 0;
                    bool shearX = precastElement.IsSupplementaryReinforcedShear && Math.Abs(dVedx) > TOLERANCE;
                    bool shearY = precastElement.IsSupplementaryReinforcedShear && Math.Abs(dVedy) > TOLERANCE;

                    // The governing edge is chosen as in Calculate, also skipping edges whose
                    // shear direction is carried by reinforcement; decisionV stays -1 if none
                    // qualifies.
                    if (results.VCEF.Beta[0] > maxbetaVC && results.VRSSF.Edge != 1 && !shearX)
                    {
                        decisionV = 0;
                        maxbetaVC = results.VCEF.Beta[0];
                    }
                    if (results.VCEF.Beta[1] > maxbetaVC && results.VRSSF.Edge != 8 && !shearY)
                    {
                        decisionV = 1;
                        maxbetaVC = results.VCEF.Beta[1];
                    }
                    if (results.VCEF.Beta[2] > maxbetaVC && results.VRSSF.Edge != 2 && !shearX)
                    {
                        decisionV = 2;
                        maxbetaVC = results.VCEF.Beta[2];
                    }
                    if (results.VCEF.Beta[3] > maxbetaVC && results.VRSSF.Edge != 4 && !shearY)
                    {
                        decisionV = 3;
                        maxbetaVC = results.VCEF.Beta[3];
                    }

                    // VRkcp is stored as K3 times the cone resistance, so dividing by K3 and the
                    // factor gives the design cone value, which is then compared with the design
                    // steel shear without lever.
                    double VRdshtmax = Math.Min(results.VSSF.VRks_nolever / results.VSSF.GammaMs_nolever, results.VCPF.VRkcp / results.VCPF.K3 / results.VCPF.GammaMcp);
                    // Without a governing edge the edge term falls back to the steel and pry-out
                    // value, so it does not lower the minimum.
                    double VRdcetmax = decisionV >= 0 ? results.VCEF.VRkc[decisionV] / gammaM_c : VRdshtmax;
                    VRdshtmax = Math.Min(VRdcetmax, VRdshtmax);

                    results.VCEF.VRdh = beta_TMc * VRdshtmax;
                    // The lever resistance uses VSSF.GammaMs, which SteelShearFailureOfFastener
                    // fills with the lever-arm factor.
                    results.VCEF.VRdhM = results.VSSF.AlphaM * results.VSSF.MRks / (ls + A3) / results.VSSF.GammaMs;
                    results.VCEF.A3 = A3;
                    results.VCEF.SumVed = Math.Sqrt(Math.Pow(dVedx, 2) + Math.Pow(dVedy, 2));
                    results.VCEF.VRdmin = VRdshtmax;

                    results.VCEF.Beta_Vh = Math.Max(results.VCEF.SumVed / results.VCEF.VRdh, results.VCEF.SumVed / results.VCEF.VRdhM);
                }
            }
        }

        /// <summary>
        /// Cone resistance used by pry-out. It is built like ConcreteConeFailure but evaluated
        /// regardless of tension or reinforcement, and it writes its geometry to VCPF instead of
        /// VCCF.
        /// </summary>
        public double ConcreteConeFailureResistanceforPryout(IGarsarixAnchor anchor, IResults results)
        {
            try
            {
                double A_cN0, c_crN, s_crN, cmin, hef;
                double K_cr = 0.0;
                double NRkc = 0.0;
                double psi_sn = 1.0;
                double psi_mn = 1.0;
                double psi_ecn = 1.0;
                double NRkc_cp = 0.0;

                double A_cN_cp_H = 0;
                if (precastElement.IsCracked)
                    K_cr = 8.5;
                else
                    K_cr = 11.9;

                if (EC2)
                    K_cr = precastElement.IsCracked ? 8.9 : 12.7;

                s_crN = 3.0 * anchor.Hef;
                c_crN = 1.5 * anchor.Hef;

                double Cmin_H = 0;
                int pointcount = 0;
                if (topEdgeC4 && C4 < c_crN)
                {
                    Cmin_H = C4;
                    pointcount++;
                }
                if (bottomEdgeC2 && C2 < c_crN)
                {
                    Cmin_H = Math.Max(C2, Cmin_H);
                    pointcount++;
                }
                if (leftEdgeC3 && C3 < c_crN)
                {
                    Cmin_H = Math.Max(C3, Cmin_H);
                    pointcount++;
                }
                if (rightEdgeC1 && C1 < c_crN)
                {
                    Cmin_H = Math.Max(C1, Cmin_H);
                    pointcount++;
                }

                double Cmin_EH = 0;

                // Same reduced embedment as the cone check when three or more edges are close.
                if (pointcount >= 3)
                {
                    Cmin_H = Math.Min(Cmin_H, c_crN);
                    hef = Cmin_H / c_crN * anchor.Hef;
                    if (AnchorPts.Count > 1)
                    {
                        Cmin_EH = Math.Min(Cmin_EH, s_crN);
                        hef = Math.Max(hef, Cmin_EH / s_crN * anchor.Hef);
                    }
                    s_crN = 3.0 * hef;
                    c_crN = 1.5 * hef;
                }
                else
                {
                    hef = anchor.Hef;
                }

                A_cN0 = s_crN * s_crN;
                //Calculation of Actual Projected Influence Area
                A_cN_cp_H = GetAcNForAnchorInTension(c_crN, s_crN, results, false, true);

                // The cube-strength formula comes first; EC2 overwrites it with cylinder strength.
                NRkc = K_cr * Math.Sqrt(fckcube) * Math.Pow(hef, 1.5) / 1000;
                if (EC2)
                    NRkc = K_cr * Math.Sqrt(fckcyl) * Math.Pow(hef, 1.5) / 1000;

                cmin = rightEdgeC1 ? Math.Min(C1, c_crN) : c_crN;
                cmin = bottomEdgeC2 ? Math.Min(C2, cmin) : cmin;
                cmin = leftEdgeC3 ? Math.Min(C3, cmin) : cmin;
                cmin = topEdgeC4 ? Math.Min(C4, cmin) : cmin;
                psi_sn = 0.7 + 0.3 * (cmin) / (c_crN);

                //psi_ren
                double h = anchor.Hef < 100.0 ? anchor.Hef : 100.0;
                // Not capped here, but h ≤ 100 already keeps 0.5 + h/200 at 1 or below.
                if (precastElement.Reinforcement == 0)
                    psi_mn = 1.0;
                else
                {
                    psi_mn = 0.50 + h / 200.0;
                }

                // Both factors are fixed at 1, so psi_ecn is 1.
                double psi_cN = 1.0;
                double psi_hN = 1.0;
                psi_ecn = psi_cN * psi_hN;

                NRkc_cp = NRkc * (A_cN_cp_H / A_cN0) * psi_sn * psi_mn * psi_ecn;

                // Sets geometry only; ConcretePryOutFailure writes Relevant and Beta for VCPF.
                results.VCPF.NRkc0 = NRkc;
                results.VCPF.A_cN = A_cN_cp_H;
                results.VCPF.A_cN0 = A_cN0;
                results.VCPF.C_crN = c_crN;
                results.VCPF.S_crN = s_crN;
                results.VCPF.Cmin = cmin;
                results.VCPF.Hef = hef;
                results.VCPF.Psi_ren = psi_mn;
                results.VCPF.Psi_sn = psi_sn;
                return NRkc_cp;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Pry-out: resistance k·NRkc,cp with k from the anchor, reduced to 75 % with shear
        /// reinforcement, and beta = Ved/(VRk/1.5) with the resultant shear. The dNRkc_cp argument
        /// is replaced by a freshly computed value.
        /// </summary>
        public double ConcretePryOutFailure(IGarsarixAnchor anchor,
                                            double dNRkc_cp,
                                            double s_crN,
                                            double psi_ecn,
                                            double A_cN_cp,
                                            IResults results = null)
        {
            try
            {
                if (results == null)
                    throw new ArgumentNullException("results");

                double beta_Vcpr = 0.0;
                double Ved = 0.0;
                double VRdcpr = 0.0;
                double evc1 = 0.0, evc2 = 0.0;
                double psi_evc1 = 0.0, psi_evc2 = 0.0;

                double k8 = dVedx;
                double k9 = dVedy;
                double MtX = 0.0;
                double MtY = 0.0;

                Ved = Math.Sqrt(Math.Pow(k8, 2) + Math.Pow(k9, 2));

                // The torsion moments are 0, so the eccentricities vanish and psi_evc1 = psi_evc2
                // = 1.
                evc1 = Math.Abs(k8) > 0.00001 ? MtX / k8 : 0.0;
                evc2 = Math.Abs(k9) > 0.00001 ? MtY / k9 : 0.0;

                psi_evc1 = 1.0 / (1.0 + 2.0 * Math.Abs(evc1) / s_crN);
                psi_evc2 = 1.0 / (1.0 + 2.0 * Math.Abs(evc2) / s_crN);

                double k8d = anchor.K3;
                if (precastElement.IsSupplementaryReinforcedShear)
                    k8d = k8d * 0.75;

                dNRkc_cp = ConcreteConeFailureResistanceforPryout(anchor, results);
                // psi_ecn here is still the caller's value (1 from the cone check); the variable
                // is reused for the eccentricity product right after.
                VRdcpr = k8d * dNRkc_cp / psi_ecn;
                double NRkcp = dNRkc_cp / psi_ecn;

                psi_ecn = psi_evc1 * psi_evc2;
                VRdcpr *= psi_ecn > 1 ? 1 : psi_ecn;
                NRkcp *= psi_ecn > 1 ? 1 : psi_ecn;

                double gammaMcp = 1.5;
                // Example K3 2, NRkc,cp 30, Ved 10: VRk 60, design 40, beta 0.25. With shear
                // reinforcement K3 becomes 1.5, giving 45, 30 and 0.33.
                beta_Vcpr = Ved / (VRdcpr / gammaMcp);

                if (results != null)
                {
                    if (Ved == 0)
                        results.VCPF.Relevant = false;
                    else
                    {
                        results.VCPF.Relevant = true;
                        results.VCPF.Vedcp = Ved;
                        results.VCPF.VRkcp = VRdcpr;
                        results.VCPF.GammaMcp = gammaMcp;
                        results.VCPF.Evc1 = evc1;
                        results.VCPF.Evc2 = evc2;
                        results.VCPF.K3 = k8d;
                        results.VCPF.Psi_evc1 = psi_evc1;
                        results.VCPF.Psi_evc2 = psi_evc2;
                        results.VCPF.NRkc = NRkcp;
                        results.VCPF.Beta = beta_Vcpr;
                    }
                }

                return beta_Vcpr;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Steel check of shear reinforcement. For each loaded edge the tie force (cover/(0.85·b) +
        /// 1)·|V| is computed with b the effective concrete width. The largest force is kept with
        /// its edge code (right 1, left 2, top 4, bottom 8), and beta =
        /// nWall/(0.5·n·As·fyk/1000/1.15). The method also reselects VCEF.DecisiveCase without that
        /// edge.
        /// </summary>
        public double SteelFailureOfSupplementaryReinforcement(IResults results = null)
        {
            try
            {
                if (results == null)
                    throw new ArgumentNullException("results");

                double N_Rd_s_sup = 0;
                double gammaM_s_sup = 1.15;
                double k6 = 0.5;
                double AlegReS = Math.PI * Math.Pow(precastElement.SupReS.ReS_Ds, 2) / 4;
                int legNumber = precastElement.SupReS.ReS_Count;
                double dfstahl = Math.Min(precastElement.SupReS.ReS_Fyk, 600);

                N_Rd_s_sup = k6 * legNumber * AlegReS * dfstahl / 1000;


                double beta_Vre = 0.0;
                //Calculate Neccessary Area of Supplementary Reinforcement
                double cover = precastElement.Cnom[Linear.mm] + precastElement.SupReS.ReS_Ds / 2;
                // The width starts as thickness minus cover and half the bar, limited to 2·Hef,
                // and each loaded edge limits it further to twice its distance. Example cover 25 +
                // 5, thickness 200, Hef 100: min(170, 200) = 170.
                double seitenbeton = Thickness - cover;
                seitenbeton = Math.Min(seitenbeton, 2 * GarsarixAnchor.Hef);
                double nWall = 0;
                bool bC1d, bC1s;
                bC1d = bC1s = false;
                int num = AnchorPts.Count;
                if (rightEdgeC1 && Math.Abs(dVedx) > 0)
                {
                    // With the single origin anchor C1y equals C1. seitenbeton only shrinks as
                    // edges are processed, so later edges also use the narrower width.
                    double C1y = AnchorPts[num - 1].X + C1 - AnchorPts[0].X;
                    seitenbeton = Math.Min(seitenbeton, 2 * C1y);
                    double bnew = 0.85 * seitenbeton;
                    // Example C1 80: width min(170, 160) = 160, b = 136, factor 30/136 + 1 = 1.22,
                    // so Vx 10 gives 12.2.
                    if (nWall < (cover / bnew + 1) * Math.Abs(dVedx))
                    {
                        bC1d = true;

                        results.VRSSF.C1 = C1y;
                        results.VRSSF.VEd = Math.Abs(dVedx);
                    }
                    nWall = Math.Max(nWall, (cover / bnew + 1) * Math.Abs(dVedx));
                }
                if (leftEdgeC3 && Math.Abs(dVedx) > 0)
                {
                    // C3y is a coordinate, and C3and turns it back into the distance C3.
                    double C3y = AnchorPts[0].X - C3;
                    double C3and = AnchorPts[0].X - C3y;
                    seitenbeton = Math.Min(seitenbeton, 2 * C3and);
                    double bnew = 0.85 * seitenbeton;
                    double bsup = (cover / bnew + 1) * Math.Abs(dVedx);
                    // A tie between left and right goes to the left edge when C3 is smaller than
                    // C1.
                    if (nWall < bsup || (Math.Abs(nWall - bsup) < 0.0001 && C3 < C1))
                    {
                        bC1s = true;
                        bC1d = false;

                        results.VRSSF.C1 = C3and;
                        results.VRSSF.VEd = Math.Abs(dVedx);
                    }
                    nWall = Math.Max(nWall, (cover / bnew + 1) * Math.Abs(dVedx));
                }
                bool bC2dan, bC2san;
                bC2dan = bC2san = false;

                if (bottomEdgeC2 && Math.Abs(dVedy) > 0)
                {
                    double C2y = AnchorPts[num - 1].Y + C2 - AnchorPts[0].Y;
                    seitenbeton = Math.Min(seitenbeton, 2 * C2y);
                    double bnew = 0.85 * seitenbeton;
                    // A y-direction edge that wins clears the x-edge flags, so only one edge code
                    // ends up set.
                    if (nWall < (cover / bnew + 1) * Math.Abs(dVedy))
                    {
                        bC2san = true;
                        bC1s = false;
                        bC1d = false;

                        results.VRSSF.C1 = C2y;
                        results.VRSSF.VEd = Math.Abs(dVedy);
                    }

                    nWall = Math.Max(nWall, (cover / bnew + 1) * Math.Abs(dVedy));
                }
                if (topEdgeC4 && Math.Abs(dVedy) > 0)
                {
                    double C4y = AnchorPts[0].Y - C4;
                    double C4and = AnchorPts[0].Y - C4y;
                    seitenbeton = Math.Min(seitenbeton, 2 * C4and);
                    double bnew = 0.85 * seitenbeton;
                    double bsup = (cover / bnew + 1) * Math.Abs(dVedy);
                    // A tie between top and bottom goes to the top edge when C4 is smaller than
                    // C2.
                    if (nWall < bsup || (Math.Abs(nWall - bsup) < 0.0001 && C4 < C2))
                    {
                        bC2dan = true;
                        bC2san = false;
                        bC1s = false;
                        bC1d = false;

                        results.VRSSF.C1 = C4and;
                        results.VRSSF.VEd = Math.Abs(dVedy);
                    }
                    nWall = Math.Max(nWall, (cover / bnew + 1) * Math.Abs(dVedy));
                }
                beta_Vre = nWall / (N_Rd_s_sup / gammaM_s_sup);
                if (results != null)
                {
                    // With no tie force, no shear reinforcement or no edges, the check is not
                    // relevant and Edge is reset to 0.
                    if (nWall == 0 || !precastElement.IsSupplementaryReinforcedShear
                        || !rightEdgeC1 && !leftEdgeC3 && !topEdgeC4 && !bottomEdgeC2)
                    {
                        results.VRSSF.Relevant = false;
                        results.VRSSF.NRkre = N_Rd_s_sup;
                        results.VRSSF.GammaMsre = gammaM_s_sup;
                        results.VRSSF.C1 = 0.0;
                        results.VRSSF.Edge = 0;
                        results.VRSSF.Beta = 0;
                    }
                    else
                    {
                        results.VRSSF.Relevant = true;
                        results.VRSSF.NEdre = nWall;
                        results.VRSSF.NRkre = N_Rd_s_sup;
                        results.VRSSF.GammaMsre = gammaM_s_sup;
                        results.VRSSF.Ds = precastElement.SupReS.ReS_Ds;
                        results.VRSSF.Fyk = precastElement.SupReS.ReS_Fyk;
                        results.VRSSF.k6 = k6;
                        results.VRSSF.LegNum = legNumber;
                        results.VRSSF.Beta = beta_Vre;
                        // The precedence matches the order in which flags were cleared above; the
                        // edge-beta filters compare against these codes.
                        if (bC2san)
                            results.VRSSF.Edge = 8;
                        else if (bC2dan)
                            results.VRSSF.Edge = 4;
                        else if (bC1s)
                            results.VRSSF.Edge = 2;
                        else if (bC1d)
                            results.VRSSF.Edge = 1;
                    }

                    // Recomputes DecisiveCase as the largest edge beta excluding the reinforced
                    // edge, or -1 if none remains.
                    if (results.VCEF != null && results.VCEF.Relevant)
                    {
                        int decisionV = -1;
                        double maxbetaVC = 0;

                        if (results.VCEF.Beta[0] > maxbetaVC && results.VRSSF.Edge != 1)
                        {
                            decisionV = 0;
                            maxbetaVC = results.VCEF.Beta[0];
                        }
                        if (results.VCEF.Beta[1] > maxbetaVC && results.VRSSF.Edge != 8)
                        {
                            decisionV = 1;
                            maxbetaVC = results.VCEF.Beta[1];
                        }
                        if (results.VCEF.Beta[2] > maxbetaVC && results.VRSSF.Edge != 2)
                        {
                            decisionV = 2;
                            maxbetaVC = results.VCEF.Beta[2];
                        }
                        if (results.VCEF.Beta[3] > maxbetaVC && results.VRSSF.Edge != 4)
                        {
                            decisionV = 3;
                            maxbetaVC = results.VCEF.Beta[3];
                        }
                        results.VCEF.DecisiveCase = decisionV;
                    }
                }

                return beta_Vre;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Anchorage of shear reinforcement: a required length from the tie force NEdre stored by
        /// the steel check, compared with the distance to the opposite edge minus cover. VRSAF.Beta
        /// is set to 0. The returned ratio dBMin/beta_vra is at most 1, and Calculate does not use
        /// it.
        /// </summary>
        public double AnchorageFailureOfSupplementaryReinforcement(IResults results = null)
        {
            try
            {
                if (results == null)
                    throw new ArgumentNullException("results");

                double gammaM_c1 = 1.15;
                double k6 = 0.5;
                double alpha = 1.0;
                // Despite the name, this holds the design bond stress from GetFbd.
                double eta = GetFbd(precastElement.SupReS.ReS_Bond);
                double ref_desingn = precastElement.SupReS.ReS_Ds;
                int legNumber = precastElement.SupReS.ReS_Count;

                if (precastElement.SupReS.ReS_Shape == 0)
                    alpha = 0.7;
                double Arge = Math.PI * Math.Pow(precastElement.SupReS.ReS_Ds, 2) / 4;
                double dfstahl = Math.Min(precastElement.SupReS.ReS_Fyk, 600);
                // Required area in mm² from the tie force; rk is the provided area with the 0.5
                // factor applied.
                double dRStrap = results.VRSSF.NEdre * gammaM_c1 * 1000 / dfstahl;
                double rk = k6 * legNumber * Arge;
                // Example NEdre 12.2, fyk 500, fbd 3.041, four 10 mm legs: required 28.1 mm²,
                // provided 157.1, lb,rqd = 2.5·500/3.497·0.179 = 64. The minimum is max(19, 100,
                // 100) = 100, so beta_vra is 100.
                double dBRqd = ref_desingn / 4 * dfstahl / (1.15 * eta) * dRStrap / rk;
                double dBMin = Math.Max(0.3 * dBRqd, 10 * ref_desingn);
                dBMin = Math.Max(dBMin, 100);
                double beta_vra = dBRqd * alpha;
                beta_vra = Math.Max(beta_vra, dBMin);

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
                        results.VRSAF.Beta = 0.0;
                        results.VRSAF.Alpha = alpha;
                        results.VRSAF.As = Arge;
                        results.VRSAF.Asrqd = dRStrap;
                        results.VRSAF.Ds = ref_desingn;
                        results.VRSAF.Fbd = eta;
                        results.VRSAF.Fyk = precastElement.SupReS.ReS_Fyk;
                        results.VRSAF.Lbrqd = dBRqd;
                        results.VRSAF.LegNum = legNumber;
                        results.VRSAF.LdbTooLong = false;
                        // The reinforced edge's code picks the opposite edge: right (1) checks C3,
                        // left (2) checks C1, top (4) checks C2 and bottom (8) checks C4. An
                        // absent opposite edge never raises the flag.
                        switch (results.VRSSF.Edge)
                        {
                            case 1:
                                if (C3 >= 0 && (C3 - precastElement.Cnom[Linear.mm]) < beta_vra)
                                    results.VRSAF.LdbTooLong = true;
                                break;

                            case 2:
                                if (C1 >= 0 && (C1 - precastElement.Cnom[Linear.mm]) < beta_vra)
                                    results.VRSAF.LdbTooLong = true;
                                break;

                            case 4:
                                if (C2 >= 0 && (C2 - precastElement.Cnom[Linear.mm]) < beta_vra)
                                    results.VRSAF.LdbTooLong = true;
                                break;
                            case 8:
                                if (C4 >= 0 && (C4 - precastElement.Cnom[Linear.mm]) < beta_vra)
                                    results.VRSAF.LdbTooLong = true;
                                break;

                            default:
                                break;
                        }
                    }
                }

                return dBMin / beta_vra;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Steel interaction: the sum of squares of the two betas, or, without EC2 and with exactly
        /// one kind of supplementary reinforcement, the 2/3-power sum. Example 0.6 and 0.5: 0.61 in
        /// squared form, 0.711 + 0.630 = 1.34 with 2/3.
        /// </summary>
        public double CombinedTensionShearSteelFailure(double beta_Ns, double beta_Vs, IResults results = null)
        {
            try
            {
                if (results == null)
                    throw new ArgumentNullException("results");


                double beta_NV_s = Math.Pow(beta_Ns, 2) + Math.Pow(beta_Vs, 2);

                if (results != null)
                {
                    // Only reported when both betas are positive, but the returned value is
                    // computed regardless.
                    if (beta_Ns > 0 && beta_Vs > 0)
                    {
                        results.VCTSSF.Relevant = true;
                        results.VCTSSF.NBeta = beta_Ns;
                        results.VCTSSF.VBeta = beta_Vs;
                        results.VCTSSF.Alpha = 2.0;
                        results.VCTSSF.Beta = Math.Pow(beta_Ns, 2) + Math.Pow(beta_Vs, 2);
                    }
                    else
                        results.VCTSSF.Relevant = false;
                }

                if (!EC2 && (precastElement.IsSupplementaryReinforced && !precastElement.IsSupplementaryReinforcedShear
                    || !precastElement.IsSupplementaryReinforced && precastElement.IsSupplementaryReinforcedShear))
                {
                    if (beta_Ns > 0 && beta_Vs > 0)
                    {
                        if (results != null)
                        {
                            results.VCTSSF.Relevant = true;
                            results.VCTSSF.NBeta = beta_Ns;
                            results.VCTSSF.VBeta = beta_Vs;
                            results.VCTSSF.Alpha = 2.0 / 3.0;
                            results.VCTSSF.Beta = Math.Pow(beta_Ns, 2.0 / 3.0) + Math.Pow(beta_Vs, 2.0 / 3.0);
                        }
                        beta_NV_s = Math.Pow(beta_Ns, 2.0 / 3.0) + Math.Pow(beta_Vs, 2.0 / 3.0);
                    }
                }
                // EC2 leaves the steel interaction out of the report even though Calculate calls
                // it.
                if (EC2)
                {
                    results.VCTSSF.Relevant = false;
                }

                return beta_NV_s;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Concrete interaction: the smaller of (N + V)/1.2 and N^1.5 + V^1.5. Example 0.6 and 0.5:
        /// 0.917 against 0.465 + 0.354 = 0.818, so the power form with Alpha 1.5 is used. Zero or
        /// negative input returns 0.
        /// </summary>
        public double CombinedTensionShearOtherFailure(double beta_Nmax, double beta_Vmax, IResults results = null)
        {
            try
            {
                if (results == null)
                    throw new ArgumentNullException("results");
                double beta_NV = 0;
                if (beta_Nmax > 0 && beta_Vmax > 0)
                {
                    if (results != null)
                    {
                        results.VCTSOF.Relevant = true;
                        results.VCTSOF.NBeta = beta_Nmax;
                        results.VCTSOF.VBeta = beta_Vmax;
                    }

                    if ((beta_Nmax + beta_Vmax) / 1.2 < Math.Pow(beta_Nmax, 1.5) + Math.Pow(beta_Vmax, 1.5))
                    {
                        if (results != null)
                        {
                            results.VCTSOF.Alpha = 1.0;
                            results.VCTSOF.Beta = (beta_Nmax + beta_Vmax) / 1.2;
                        }
                        beta_NV = (beta_Nmax + beta_Vmax) / 1.2;
                    }
                    else
                    {
                        if (results != null)
                        {
                            results.VCTSOF.Alpha = 1.5;
                            results.VCTSOF.Beta = Math.Pow(beta_Nmax, 1.5) + Math.Pow(beta_Vmax, 1.5);
                        }
                        beta_NV = Math.Pow(beta_Nmax, 1.5) + Math.Pow(beta_Vmax, 1.5);
                    }
                }
                else
                {
                    if (results != null)
                        results.VCTSOF.Relevant = false;
                }

                // With exactly one kind of supplementary reinforcement, the 2/3-power sum replaces
                // the result in both EC2 and non-EC2 runs.
                if (precastElement.IsSupplementaryReinforced && !precastElement.IsSupplementaryReinforcedShear
                    || !precastElement.IsSupplementaryReinforced && precastElement.IsSupplementaryReinforcedShear)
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
                        beta_NV = Math.Pow(beta_Nmax, 2.0 / 3.0) + Math.Pow(beta_Vmax, 2.0 / 3.0);
                    }
                }
                return beta_NV;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Projected area of the anchors' influence rectangles. Each anchor spans c_crN toward an
        /// outer edge (less if the edge is closer) and s_crN/2 toward neighbours; the rectangles
        /// are unioned with GeoLib and the rim areas summed. Example single anchor, c_crN 150,
        /// right edge 80, others absent: 230·300 = 69000, a ratio of 0.767 against 90000.
        /// </summary>
        public double GetAcNForAnchorInTension(double c_crN, double s_crN, IResults results, bool bInTesion = true, bool bInShear = false)
        {
            try
            {
                List<double> VV = new List<double>();
                List<double> HH = new List<double>();
                List<Point> anchors = new List<Point>(AnchorPts);

                for (int i = 0; i < AnchorPts.Count; i++)
                {
                    if (!VV.Contains(Math.Round(AnchorPts[i].X, 2, MidpointRounding.AwayFromZero)))
                        VV.Add(Math.Round(AnchorPts[i].X, 2, MidpointRounding.AwayFromZero));
                    if (!HH.Contains(Math.Round(AnchorPts[i].Y, 2, MidpointRounding.AwayFromZero)))
                        HH.Add(Math.Round(AnchorPts[i].Y, 2, MidpointRounding.AwayFromZero));
                }
                VV.Sort();
                HH.Sort();

                double v1, v2, h1, h2;
                v1 = v2 = h1 = h2 = 0;
                double v1a, v2a, h1a, h2a;
                v1a = v2a = h1a = h2a = 0;


                // Absent edges count as c_crN away, so they never cut the rectangle.
                double C1t = rightEdgeC1 ? C1 : c_crN;//no edge distance scd/2
                double C2t = bottomEdgeC2 ? C2 : c_crN;//no edge distance scd/2
                double C3t = leftEdgeC3 ? C3 : c_crN;//no edge distance scd/2
                double C4t = topEdgeC4 ? C4 : c_crN;//no edge distance scd/2

                double Actual2 = 0;

                List<GeoLib.C2DPolyBase> cs = new List<C2DPolyBase>();

                v1 = s_crN / 2;
                v2 = s_crN / 2;
                h1 = s_crN / 2;
                h2 = s_crN / 2;

                v1a = s_crN / 2;
                v2a = s_crN / 2;
                h1a = s_crN / 2;
                h2a = s_crN / 2;
                for (int i = 0; i < VV.Count; i++)
                {
                    for (int j = 0; j < HH.Count; j++)
                    {
                        for (int k = 0; k < anchors.Count; k++)
                        {
                            if (Math.Abs(anchors[k].X - VV[i]) < epsilon && Math.Abs(anchors[k].Y - HH[j]) < epsilon)
                            {
                                // Outer columns and rows are clipped by the edge. Interior sides
                                // extend s_crN/2 and overlap their neighbours, and the union
                                // removes that overlap.
                                if (i == 0)
                                {
                                    v1 = Math.Min(c_crN, C3t);
                                    v1a = v1;
                                }
                                else
                                {
                                    v1 = s_crN / 2;
                                    // The a-variants limit interior sides to half the spacing so
                                    // the rectangles tile without overlap; their sum Actual2 is
                                    // the fallback when the union fails.
                                    v1a = Math.Min(s_crN / 2, (VV[i] - VV[i - 1]) / 2);
                                }

                                if (i == VV.Count - 1)
                                {
                                    v2 = Math.Min(c_crN, C1t);
                                    v2a = v2;
                                }
                                else
                                {
                                    v2 = s_crN / 2;
                                    v2a = Math.Min(s_crN / 2, (VV[i + 1] - VV[i]) / 2);
                                }

                                if (j == 0)
                                {
                                    h1 = Math.Min(c_crN, C4t);
                                    h1a = h1;
                                }
                                else
                                {
                                    h1 = s_crN / 2;
                                    h1a = Math.Min(s_crN / 2, (HH[j] - HH[j - 1]) / 2);
                                }

                                if (j == HH.Count - 1)
                                {
                                    h2 = Math.Min(c_crN, C2t);
                                    h2a = h2;
                                }
                                else
                                {
                                    h2 = s_crN / 2;
                                    h2a = Math.Min(s_crN / 2, (HH[j + 1] - HH[j]) / 2);
                                }

                                Actual2 += (v1a + v2a) * (h1a + h2a);

                                GeoLib.C2DPoint p1 = new GeoLib.C2DPoint(anchors[k].X - v1, anchors[k].Y - h1);
                                GeoLib.C2DPoint p2 = new GeoLib.C2DPoint(anchors[k].X - v1, anchors[k].Y + h2);
                                GeoLib.C2DPoint p3 = new GeoLib.C2DPoint(anchors[k].X + v2, anchors[k].Y + h2);
                                GeoLib.C2DPoint p4 = new GeoLib.C2DPoint(anchors[k].X + v2, anchors[k].Y - h1);
                                //list
                                List<GeoLib.C2DPoint> vCon1 = new List<GeoLib.C2DPoint>(4);
                                vCon1.Add(p1);
                                vCon1.Add(p2);
                                vCon1.Add(p3);
                                vCon1.Add(p4);

                                GeoLib.C2DPolygon pSurf = new GeoLib.C2DPolygon(vCon1, true);
                                cs.Add(pSurf);

                                // Only one anchor per grid position contributes a rectangle.
                                break;
                            }
                        }
                    }
                }



                GeoLib.C2DHoledPolyBaseSet uni = new GeoLib.C2DHoledPolyBaseSet();

                uni.ExtractAllOf(cs);

                // The union runs first with a dynamic grid; on degenerate errors it is retried
                // once with a fixed 0.01 grid.
                GeoLib.CGrid g = new CGrid();
                g.DegenerateHandling = GeoLib.CGrid.eDegenerateHandling.DynamicGrid;
                uni.UnifyProgressive(g);
                if (g.DegenerateErrors != 0)
                {
                    g.SetGridSize(0.01);
                    g.DegenerateHandling = GeoLib.CGrid.eDegenerateHandling.PreDefinedGrid;
                    g.ResetDegenerateErrors();
                    uni.UnifyProgressive(g);
                }

                // If still degenerate errors, return the summed rectangle areas
                if (g.DegenerateErrors != 0)
                {
                    return Actual2;
                }


                double ac = 0;

                // Only rims are measured, so any holes in the union would count as filled.
                for (int i = 0; i < uni.Count; i++)
                {
                    GeoLib.C2DHoledPolygon G1 = new GeoLib.C2DHoledPolygon(uni[i].Rim);
                    ac += G1.GetArea();
                }

                return ac;
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Edge load for one case. It sums the shear perpendicular to the edge over all anchors,
        /// adds the parallel component from anchors on the matching side of anchorRect, and returns
        /// the resultant, its angle to the edge normal and the eccentricity ev. Example C1 with Vx
        /// 3 and Vy 4 on the origin anchor: dVed 5, angle atan(4/3) = 0.93 rad, ev 0.
        /// </summary>
        public void Ved_ConcreteEdgeBreakout(string sCase, double dVedx, double dVedy, double dMt,
                                             Vector midAnchorGr, Rect anchorRect,
                                             IResults results, out double dVed,
                                             out double dAlphaV, out double ev)
        {
            try
            {
                double tempVx = 0, tempVy = 0;
                double tempb = 0, tempc = 0;
                double tempbm = 0, tempcm = 0;

                int pointedccount = AnchorPts.Count;
                double tempax = 0;
                double tempay = 0;
                double avxy = 0;
                double aveafr = 0;
                int avkvxy = 0;
                for (int k = 0; k < pointedccount; k++)
                {
                    tempax = dVedx;
                    tempay = dVedy;


                    switch (sCase)
                    {
                        case "C1":
                            # region sum1
                            if (Math.Abs(tempax) > 0)
                            {
                                tempVx += tempax;
                                tempb += tempax * AnchorPts[k].Y;
                            }

                            // With the zero anchorRect the origin anchor lies on this side, so it
                            // contributes both components.
                            if (Math.Abs(AnchorPts[k].X - anchorRect.Right) < epsilon)
                            {
                                tempVy += tempay;
                                tempc += tempay * AnchorPts[k].X;
                                tempbm += anchorRect.Right;
                                tempcm += AnchorPts[k].Y;
                                avkvxy++;
                            }
                            # endregion
                            break;

                        case "C2":
                            # region sum2
                            if (Math.Abs(tempay) > 0)
                            {
                                tempVy += tempay;
                                tempc += tempay * AnchorPts[k].X;
                            }

                            if (Math.Abs(AnchorPts[k].Y - anchorRect.Bottom) < epsilon)
                            {
                                tempVx += tempax;
                                tempb += tempax * AnchorPts[k].Y;
                                tempcm += anchorRect.Top;
                                tempbm += AnchorPts[k].X;
                                avkvxy++;
                            }
                            # endregion
                            break;

                        case "C3":
                            # region sum3
                            if (Math.Abs(tempax) > 0)
                            {
                                tempVx += tempax;
                                tempb += tempax * AnchorPts[k].Y;
                            }

                            if (Math.Abs(AnchorPts[k].X - anchorRect.Left) < epsilon)
                            {
                                tempVy += tempay;
                                tempc += tempay * AnchorPts[k].X;
                                tempbm += anchorRect.Left;
                                tempcm += AnchorPts[k].Y;
                                avkvxy++;
                            }
                            # endregion
                            break;

                        case "C4":
                            # region sum4
                            if (Math.Abs(tempay) > 0)
                            {
                                tempVy += tempay;
                                tempc += tempay * AnchorPts[k].X;
                            }

                            if (Math.Abs(AnchorPts[k].Y - anchorRect.Top) < epsilon)
                            {
                                tempVx += tempax;
                                tempb += tempax * AnchorPts[k].Y;
                                tempcm += anchorRect.Bottom;
                                tempbm += AnchorPts[k].X;
                                avkvxy++;
                            }
                            # endregion
                            break;
                        default:
                            break;
                    }
                }

                // Load-weighted lever positions, or 0 when the corresponding component is zero.
                avxy = tempVy == 0 ? 0 : tempc / tempVy;
                aveafr = tempVx == 0 ? 0 : tempb / tempVx;

                dVed = Math.Sqrt(Math.Pow(tempVx, 2) + Math.Pow(tempVy, 2));

                switch (sCase)
                {
                    case "C1":
                    case "C3":
                        // A zero tempVx makes the ratio infinite and the angle π/2. Both
                        // components at 0 would give NaN, but ConcreteEdgeFailure calls this only
                        // when some shear is non-zero.
                        dAlphaV = Math.Abs(Math.Atan(tempVy / tempVx));
                        // ev is the distance between the load-weighted position and the mean
                        // position of the side anchors, projected by cos α; with one anchor it is
                        // 0.
                        ev = Math.Abs(aveafr - tempcm / avkvxy) * Math.Cos(dAlphaV);
                        break;
                    case "C2":
                    case "C4":
                        dAlphaV = Math.Abs(Math.Atan(tempVx / tempVy));
                        ev = Math.Abs(avxy - tempbm / avkvxy) * Math.Cos(dAlphaV);
                        break;
                    default:
                        dAlphaV = 0;
                        ev = 0;
                        break;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Edge breakout resistance for one edge: a basic value from Dnom, Lf, concrete strength
        /// and c1^1.5, times the area ratio and the spacing, height, eccentricity, angle and
        /// reinforcement factors. All inputs are then written into the case's slot in results.VCEF.
        /// </summary>
        public void Vrkc_ConcreteEdgeBreakout(string sCase, double c1, double c2,
                                                double h1, double fckcube,
                                                double dAcV0, double dAcV,
                                                double dAlphaV, double ev, IGarsarixAnchor Anchor,
                                                IResults results, out double dVrkc)
        {
            try
            {
                # region Resistance
                // Exponents come from Lf/c1 and Dnom/c1. Example EC2 cracked, Lf 80, Dnom 12, c1
                // 100, fckcyl 30: a1 = 0.0894, b1 = 0.0654, VRkc0 =
                // 1.7·1.249·1.332·5.477·1000/1000 = 15.5.
                double a1 = .1 * Math.Pow(Anchor.Lf / c1, 0.5);
                double b1 = .1 * Math.Pow(Anchor.Dnom / c1, 0.2);
                // The non-EC2 value uses the fckcube parameter, which hides the field of the same
                // name.
                double vrkc0 = 1.6 * Math.Pow(Anchor.Dnom, a1) * Math.Pow(Anchor.Lf, b1) * Math.Sqrt(fckcube) * Math.Pow(c1, 1.5) / 1000;
                double k9 = 1;
                if (EC2)
                {
                    k9 = precastElement.IsCracked ? 1.7 : 2.4;

                    vrkc0 = k9 * Math.Pow(Anchor.Dnom, a1) * Math.Pow(Anchor.Lf, b1) * Math.Sqrt(fckcyl) * Math.Pow(c1, 1.5) / 1000;
                }
                // Side factor 0.7 + 0.3·c2/(1.5·c1), at most 1; c2 of -1 (no side edge) gives 1.
                // Example c2 60, c1 100: 0.82.
                double psi_sv = 0.7 + 0.3 * c2 / (1.5 * c1);
                if (psi_sv > 1 || c2 < 0)
                    psi_sv = 1;
                // Height factor √(1.5·c1/h), never below 1. Example c1 100, h 100: √1.5 = 1.22.
                double psi_hsuped = Math.Pow(1.5 * c1 / h1, 0.5);
                if (psi_hsuped < 1)
                    psi_hsuped = 1;
                // Eccentricity factor, at most 1; ev of 0 gives 1.
                double psi_ev_ = 1.0 / (1.0 + 2.0 * ev / (3.0 * c1));
                if (psi_ev_ > 1)
                    psi_ev_ = 1.0;
                double upsilon = 0.4;
                if (EC2)
                    upsilon = 0.5;

                // Angle factor, at least 1. Example α = π/2 in EC2: 1/(0 + 0.25) = 4 and √4 = 2;
                // upsilon 0.4 would give 2.5.
                double psi_av = Math.Sqrt(1.0 / (Math.Pow(Math.Cos(dAlphaV), 2) + Math.Pow(upsilon * Math.Sin(dAlphaV), 2)));
                if (psi_av < 1)
                    psi_av = 1;

                // Non-EC2 uses 1.4 for uncracked concrete, and for cracked concrete 1.2 or 1.4 by
                // EdgeReinforcement 1 or 2. EC2 overrides it: 1.4 only for cracked concrete with
                // EdgeReinforcement 2 or Reinforcement 1 and Hef ≥ 2.5·cover, otherwise 1.
                double Psi_Sup = 1;
                if (precastElement.IsCracked)
                {
                    if (precastElement.EdgeReinforcement == 1)
                        Psi_Sup = 1.2;
                    else if (precastElement.EdgeReinforcement == 2)
                        Psi_Sup = 1.4;
                    else
                        Psi_Sup = 1;
                }
                else
                {
                    Psi_Sup = 1.4;
                }

                if (EC2)
                {
                    if (precastElement.IsCracked)
                    {
                        if ((precastElement.EdgeReinforcement == 2 ||
                            precastElement.Reinforcement == 1) &&
                            Anchor.Hef >= 2.5 * precastElement.Cnom[Linear.mm])
                        {
                            Psi_Sup = 1.4;
                        }
                        else
                        {
                            Psi_Sup = 1;
                        }
                    }
                    else
                    {
                        Psi_Sup = 1;
                    }
                }

                // The area ratio is dAcV over dAcV0 as passed, the latter being 4.5·c² from the
                // caller.
                dVrkc = vrkc0 * dAcV / dAcV0 * psi_sv * psi_hsuped * psi_ev_ * psi_av * Psi_Sup;
                # endregion

                # region push to results
                // Case names C1 to C4 map to result slots 0 to 3; any other name writes slot 0.
                int nCasej = 0;
                switch (sCase)
                {
                    case "C1":
                        nCasej = 0;
                        break;
                    case "C2":
                        nCasej = 1;
                        break;
                    case "C3":
                        nCasej = 2;
                        break;
                    case "C4":
                        nCasej = 3;
                        break;
                }

                results.VCEF.VRkc[nCasej] = dVrkc;
                results.VCEF.VRkc0[nCasej] = vrkc0;
                results.VCEF.A_cV[nCasej] = dAcV;
                results.VCEF.A_cV0[nCasej] = dAcV0;
                results.VCEF.Alpha_v[nCasej] = a1;
                results.VCEF.Beta_v[nCasej] = b1;
                results.VCEF.C_1[nCasej] = c1;
                results.VCEF.C2[nCasej] = c2;
                results.VCEF.Hc[nCasej] = h1;
                results.VCEF.EcV[nCasej] = ev;
                results.VCEF.Psi_alphav[nCasej] = psi_av;
                results.VCEF.Psi_ecv[nCasej] = psi_ev_;
                results.VCEF.Psi_hv[nCasej] = psi_hsuped;
                results.VCEF.Psi_rev[nCasej] = Psi_Sup;
                results.VCEF.Psi_sv[nCasej] = psi_sv;
                results.VCEF.K9 = k9;
                # endregion
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
