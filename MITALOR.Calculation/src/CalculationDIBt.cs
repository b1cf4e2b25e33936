/*
 * Designs the connection between two precast elements held by two fasteners, either on a
 * BackgroundWorker (Start) or directly on the calling thread (MultiDesign). Start saves the
 * caller's culture, clears state, raises the started event and launches the worker, then pumps the
 * WPF dispatcher until the worker is done, so the call blocks while the UI keeps processing
 * messages. DoWork applies the saved culture and runs Calculate, which derives an edge condition
 * and the design loads, zeroes shear components for certain anchor types, and passes each fastener
 * to a MITALOR or GARSARIX calculation that fills the position's two result sets. MultiDesign
 * prepares loads the same way but screens a list of candidate GARSARIX anchors through
 * CheckBoundaryCondition and a calculation, keeping those whose BetaMax is not above 1.
 */
using SellaVia.Data;
using SellaVia.Log;
using SellaVia.Measurement;

using MITALOR.Contracts;
using MITALOR.Services;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;

using System.Windows;
using System.Windows.Threading;

namespace MITALOR.Calculation
{
    #region CalculationDIBt
    internal class CalculationDIBt : CalculationBase, ICalculationDIBt
    {
        #region Variables
        /// <summary>
        /// Set in Start from the calling thread and applied in DoWork, so the calculation formats
        /// and parses numbers in the caller's culture; it stays null until Start runs.
        /// </summary>
        private System.Globalization.CultureInfo cultureInfo = null;
         #endregion

        #region Initializer
        public CalculationDIBt()
        {
            // The handlers are attached once per instance; backgroundWorker comes from the base
            // class and must have progress reporting enabled, since DoWork and Calculate call
            // ReportProgress.
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
        }
        #endregion

        #region ICalculationBase Members

        public override bool IsSuccessful
        {
            get
            {
                if (Position != null)
                {
                    return false;
                }

                return false;
            }
        }

        public override void Start()
        {
            try
            {
                // A second Start during a run returns at once instead of calling RunWorkerAsync on
                // a busy worker, which would throw.
                if (IsBusy) { return; }

                // Captured before the worker starts, because the worker thread does not take over
                // this thread's culture.
                cultureInfo = Thread.CurrentThread.CurrentCulture;

                isBusy = true;
                isCanceled = false;

                Clear();

                fireStarted();

                backgroundWorker.RunWorkerAsync();

                // BackgroundWorker posts its progress and completion callbacks back to the
                // starting thread's dispatcher, and IsBusy turns false only once the completion
                // callback has run; the empty Background-priority Invoke lets those queued
                // messages run, so without it a UI-thread caller would wait forever. This needs
                // Application.Current to be set.
                while (backgroundWorker.IsBusy)
                {
                    if (!backgroundWorker.CancellationPending)
                    {
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
                    }
                    else
                    {
                        Debug.WriteLine("CancellationPending = TRUE");
                        // Start then returns while the worker may still be running;
                        // RunWorkerCompleted still clears isBusy later.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are logged together with the XML of the current Position and not
                // rethrown to the caller.
                IDataElementService service = ApplicationServices.getService<IDataElementService>();
                LogWriter.Write(ELogType.Error, ex, service.Root.GetDataXML(Position));
            }
        }
        #endregion

        #region BackgroundWorker

        protected void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Progress runs 5, then 15 inside Calculate, then 80 and 100.
                backgroundWorker.ReportProgress(5);

                Thread.CurrentThread.CurrentCulture = cultureInfo;
                Thread.CurrentThread.CurrentUICulture = cultureInfo;

                if (backgroundWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                if (backgroundWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                Calculate();

                backgroundWorker.ReportProgress(80);

                if (backgroundWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                backgroundWorker.ReportProgress(100);
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
        }

        /// <summary>
        /// Runs on the thread that started the worker, so subscribers can touch UI objects.
        /// </summary>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            fireProgressChanged(e);
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Flags are reset before fireCalculated so handlers already see the calculation as not
            // busy; the event fires after errors and cancellations as well.
            isBusy = false;
            isCleared = false;

            fireCalculated();

            // e.Error holds the exception rethrown by DoWork, so Calculate failures are logged
            // here instead of in Start.
            if (e.Error != null)
            {
                IDataElementService service = ApplicationServices.getService<IDataElementService>();
                LogWriter.Write(ELogType.Error, e.Error, service.Root.GetDataXML(Position));
            }
        }
        #endregion

        #region Implement MITALOR Garsarix
        private void Calculate()
        {
            try
            {
                // Step
                double deltaScale = 10;

                // Value Counter
                double scaleCounter = 5;

                // Returning here leaves the results of the previous run in place.
                if (isCanceled) return;

                // The first fastener's results go to ResultsMITALOR and the second's to
                // ResultsGARSARIX when Fastener1 is a coupler; with a GARSARIX Fastener1 the
                // coupler results go to ResultsMITALOR and the anchor's to ResultsGARSARIX.
                Position.ResultsMITALOR.Clear();
                Position.ResultsGARSARIX.Clear();

                // Set Value Counter
                scaleCounter = scaleCounter + (1 * deltaScale);
                // 5 + 1 × 10 reports 15.
                backgroundWorker.ReportProgress((int)scaleCounter);

                //Check Edge Condition
                int applicationCase = Position.ApplicationCase;
                // A GARSARIX first fastener shifts the case by 3, so ApplicationCase 1 gives 1 for
                // a coupler and 4 for a GARSARIX anchor.
                int edgeCondition = Position.Fastener1 is IPrecastCoupler ? applicationCase : applicationCase + 3;

                // Loads are read in kN and the same three values go to every calculation below.
                double Nd = Position.Loads.Nd[Pointload.kN];
                double Vz = Position.Loads.Vz[Pointload.kN];
                double Vx = Position.Loads.Vx[Pointload.kN];

                // If either fastener has one of these anchor types, Vx is zero for both
                // calculations, not only for that fastener.
                if (Position.Fastener1.AnchorType == EAnchorType.UD_Standard_Type || Position.Fastener1.AnchorType == EAnchorType.UD_Weld_Type ||
                    Position.Fastener2.AnchorType == EAnchorType.UD_Standard_Type || Position.Fastener2.AnchorType == EAnchorType.UD_Weld_Type ||
                    Position.Fastener1.AnchorType == EAnchorType.HammerSchraube || Position.Fastener2.AnchorType == EAnchorType.HammerSchraube ||
                    Position.Fastener1.AnchorType == EAnchorType.HK_HCR_Kalotte || Position.Fastener2.AnchorType == EAnchorType.HK_HCR_Kalotte)
                    Vx = 0;

                // Both shear components can end up zero when the two fasteners match both lists.
                if (Position.Fastener1.AnchorType == EAnchorType.UD_Kipp_Type || Position.Fastener1.AnchorType == EAnchorType.UD_Weld_Kipp_Type ||
                    Position.Fastener2.AnchorType == EAnchorType.UD_Kipp_Type || Position.Fastener2.AnchorType == EAnchorType.UD_Weld_Kipp_Type ||
                    Position.Fastener1.AnchorType == EAnchorType.Gewindebuchse || Position.Fastener2.AnchorType == EAnchorType.Gewindebuchse ||
                    Position.Fastener1.AnchorType == EAnchorType.MITALOR_WIRE_b || Position.Fastener2.AnchorType == EAnchorType.MITALOR_WIRE_b)
                    Vz = 0;

                // The plain gap is only a starting value; both GARSARIX branches replace it before
                // use.
                double gap = Position.PrecastEL2.Gap[Linear.mm];

                // CalculationMITALOR #1
                if (Position.Fastener1 is IPrecastCoupler)
                {
                    // The first coupler is checked in PrecastEL1 with the unshifted edge
                    // condition.
                    CalculationMITALOR calc1 = new CalculationMITALOR((IPrecastCoupler)Position.Fastener1, Position.PrecastEL1, Nd, Vx, Vz, edgeCondition, Position.ResultsMITALOR);
                    calc1.Calculate();

                    if (Position.Fastener2 is IPrecastCoupler)
                    {
                        // The second coupler uses edgeCondition + 6 and writes into ResultsGARSARIX.
                        // For example, ApplicationCase 2 gives 8.
                        CalculationMITALOR calc2 = new CalculationMITALOR((IPrecastCoupler)Position.Fastener2, Position.PrecastEL2, Nd, Vx, Vz, edgeCondition + 6, Position.ResultsGARSARIX);
                        calc2.Calculate();
                    }
                    else
                    {
                        // The gap passed to GARSARIX is extended by half the coupler's T2Fix, so a
                        // gap of 20 with T2Fix 30 gives 35.
                        gap = Position.PrecastEL2.Gap[Linear.mm] + ((IPrecastCoupler)Position.Fastener1).T2Fix / 2;

                        // Fastener2 is cast without a check; if it is neither a coupler nor a
                        // GARSARIX anchor the cast throws and the error reaches
                        // RunWorkerCompleted.
                        CalculationGARSARIX calc2 = new CalculationGARSARIX((IGarsarixAnchor)Position.Fastener2, Position.PrecastEL2, Nd, Vx, Vz, gap, edgeCondition, Position.ResultsGARSARIX);
                        calc2.Calculate();
                    }
                }
                // CalculationGARSARIX #1
                else if (Position.Fastener1 is IGarsarixAnchor)
                {
                    // With a GARSARIX Fastener1, Fastener2 is cast to a coupler and calculated in
                    // PrecastEL2 with the already shifted edge condition (ApplicationCase + 3).
                    CalculationMITALOR calc2 = new CalculationMITALOR((IPrecastCoupler)Position.Fastener2, Position.PrecastEL2, Nd, Vx, Vz, edgeCondition, Position.ResultsMITALOR);
                    calc2.Calculate();

                    // Same gap rule as the other branch, but using the T2Fix of the coupler in
                    // Fastener2.
                    gap = Position.PrecastEL2.Gap[Linear.mm] + ((IPrecastCoupler)Position.Fastener2).T2Fix / 2;

                    // The GARSARIX anchor is calculated in PrecastEL1 and its results go to
                    // ResultsGARSARIX. If Fastener1 is neither type, nothing is calculated and
                    // both result sets stay empty.
                    CalculationGARSARIX calc1 = new CalculationGARSARIX((IGarsarixAnchor)Position.Fastener1, Position.PrecastEL1, Nd, Vx, Vz, gap, edgeCondition, Position.ResultsGARSARIX);
                    calc1.Calculate();
                }
            }
            catch (Exception ex)
            {
                // Only the message and inner exception are kept; the stack trace of ex is lost.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        #endregion

        #region MultiDesign

        /// <summary>
        /// Runs synchronously without the worker. The fixed coupler is calculated into the
        /// position's results, and when the other side is GARSARIX, each candidate in
        /// availableAnchor is tried in its place. Passing candidates are appended so that
        /// suitableAnchors, resultsList and utilizationList stay index-aligned.
        /// </summary>
        public override void MultiDesign(List<IGarsarixAnchor> availableAnchor, ref List<IGarsarixAnchor> suitableAnchors, ref List<IResults> resultsList,
            ref List<String> screwClassList, ref List<String> utilizationList)
        {
            try
            {
                // Null lists are created; lists already given are appended to, not cleared.
                if (suitableAnchors == null) suitableAnchors = new List<IGarsarixAnchor>();
                if (resultsList == null) resultsList = new List<IResults>();
                if (utilizationList == null) utilizationList = new List<string>();

                //Check Edge Condition
                int applicationCase = Position.ApplicationCase;
                // Edge condition and load handling match Calculate exactly, so a change there must
                // be made here too.
                int edgeCondition = Position.Fastener1 is IPrecastCoupler ? applicationCase : applicationCase + 3;

                double Nd = Position.Loads.Nd[Pointload.kN];
                double Vz = Position.Loads.Vz[Pointload.kN];
                double Vx = Position.Loads.Vx[Pointload.kN];

                if (Position.Fastener1.AnchorType == EAnchorType.UD_Standard_Type || Position.Fastener1.AnchorType == EAnchorType.UD_Weld_Type ||
                    Position.Fastener2.AnchorType == EAnchorType.UD_Standard_Type || Position.Fastener2.AnchorType == EAnchorType.UD_Weld_Type ||
                    Position.Fastener1.AnchorType == EAnchorType.HammerSchraube || Position.Fastener2.AnchorType == EAnchorType.HammerSchraube ||
                    Position.Fastener1.AnchorType == EAnchorType.HK_HCR_Kalotte || Position.Fastener2.AnchorType == EAnchorType.HK_HCR_Kalotte)
                    Vx = 0;

                if (Position.Fastener1.AnchorType == EAnchorType.UD_Kipp_Type || Position.Fastener1.AnchorType == EAnchorType.UD_Weld_Kipp_Type ||
                    Position.Fastener2.AnchorType == EAnchorType.UD_Kipp_Type || Position.Fastener2.AnchorType == EAnchorType.UD_Weld_Kipp_Type ||
                    Position.Fastener1.AnchorType == EAnchorType.Gewindebuchse || Position.Fastener2.AnchorType == EAnchorType.Gewindebuchse ||
                    Position.Fastener1.AnchorType == EAnchorType.MITALOR_WIRE_b || Position.Fastener2.AnchorType == EAnchorType.MITALOR_WIRE_b)
                    Vz = 0;

                double gap = Position.PrecastEL2.Gap[Linear.mm];
                if (Position.Fastener1 is IPrecastCoupler)
                {
                    //Fastener 1 MITALOR 
                    //Fastener 2 can be MITALOR or GARSARIX

                    // MITALOR Fastener 1
                    CalculationMITALOR calc1 = new CalculationMITALOR(
                        (IPrecastCoupler)Position.Fastener1, Position.PrecastEL1,
                        Nd,
                        Vx,
                        Vz,
                        edgeCondition,
                        Position.ResultsMITALOR);
                    // This writes into Position.ResultsMITALOR as Calculate does, overwriting what
                    // a previous Start produced.
                    calc1.Calculate();

                    // MITALOR Fastener 2, Fastener 1 must be MITALOR
                    if (Position.Fastener2 is IPrecastCoupler)
                    {
                        // With two couplers no candidates are screened and the output lists stay
                        // as passed in.
                        CalculationMITALOR calc2 = new CalculationMITALOR(
                            (IPrecastCoupler)Position.Fastener2, Position.PrecastEL2,
                            Nd, Vx, Vz, edgeCondition + 6,
                            Position.ResultsGARSARIX);
                        calc2.Calculate();
                    }
                    else
                    {
                        // GARSARIX Fastener 2
                        gap = Position.PrecastEL2.Gap[Linear.mm] + ((IPrecastCoupler)Position.Fastener1).T2Fix / 2;
                        for (int i = 0; i < availableAnchor.Count; i++)
                        {
                            IGarsarixAnchor anchor = availableAnchor[i];

                            // Candidates that fail the geometric limits are skipped before any
                            // calculation is run.
                            if (!CheckBoundaryCondition((IPrecastCoupler)Position.Fastener1, anchor))
                                continue;     //Boundary condition violated

                            // Each candidate gets its own result object, so values from earlier
                            // candidates do not carry over.
                            IResults tmpResult = ApplicationServices.getService<IFactoryService>().createResults();

                            CalculationGARSARIX calc2 = new CalculationGARSARIX(
                                anchor,
                                Position.PrecastEL2,
                                Nd,
                                Vx,
                                Vz,
                                gap,
                                edgeCondition,
                                tmpResult);
                            calc2.Calculate();

                            // Only BetaMax above 1 rejects a candidate, so 1.00 is kept and 1.02
                            // dropped. The utilisation string uses the current culture, so 0.857
                            // becomes "0.86" or "0,86".
                            if (tmpResult.BetaMax > 1) continue;
                            suitableAnchors.Add(anchor);
                            resultsList.Add(tmpResult);
                            utilizationList.Add(tmpResult.BetaMax.ToString("0.00"));
                        }
                    }
                }
                // GARSARIX Fastener 1
                else if (Position.Fastener1 is IGarsarixAnchor)
                {
                    // MITALOR Fastener 2
                    CalculationMITALOR calc2 = new CalculationMITALOR(
                        (IPrecastCoupler)Position.Fastener2,
                        Position.PrecastEL2,
                        Nd,
                        Vx,
                        Vz,
                        edgeCondition,
                        Position.ResultsMITALOR);
                    calc2.Calculate();

                    gap = Position.PrecastEL2.Gap[Linear.mm] + ((IPrecastCoupler)Position.Fastener2).T2Fix / 2;

                    for (int i = 0; i < availableAnchor.Count; i++)
                    {
                        IGarsarixAnchor anchor = availableAnchor[i];

                        // The limits are checked against the coupler in Fastener2, since here that
                        // is the fixed side.
                        if (!CheckBoundaryCondition((IPrecastCoupler)Position.Fastener2, anchor))
                            continue;     //Boundary condition violated

                        IResults tmpResult = ApplicationServices.getService<IFactoryService>().createResults();

                        // Candidates on this side sit in PrecastEL1, with the gap from Fastener2's
                        // T2Fix.
                        CalculationGARSARIX calc1 = new CalculationGARSARIX(anchor, Position.PrecastEL1, Nd, Vx, Vz, gap, edgeCondition, tmpResult);
                        calc1.Calculate();

                        if (tmpResult.BetaMax > 1) continue;

                        suitableAnchors.Add(anchor);
                        resultsList.Add(tmpResult);
                        utilizationList.Add(tmpResult.BetaMax.ToString("0.00"));
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Returns false at the first distance or height limit that is broken, and true if none is.
        /// Each side's minimum comes from whichever of the two given anchors matches that side's
        /// fastener type.
        /// </summary>
        private bool CheckBoundaryCondition(IPrecastCoupler MITALORAnchor, IGarsarixAnchor GarsarixAnchor)
        {
            bool status = true;

            //Check Edge Condition
            int edgeCondition = Position.Fastener1 is IPrecastCoupler ? Position.ApplicationCase : Position.ApplicationCase + 3;

            // A coupler side uses C1min and C2min for the two distance directions; a GARSARIX side
            // uses Cmin for both.
            double extractionCheckMinCPos1 = Position.Fastener1 is IPrecastCoupler ? MITALORAnchor.C1min : GarsarixAnchor.Cmin;
            double extractionCheckMinCOrt1 = Position.Fastener1 is IPrecastCoupler ? MITALORAnchor.C2min : GarsarixAnchor.Cmin;

            double extractionCheckMinCPos2 = Position.Fastener2 is IPrecastCoupler ? MITALORAnchor.C1min : GarsarixAnchor.Cmin;
            double extractionCheckMinCOrt2 = Position.Fastener2 is IPrecastCoupler ? MITALORAnchor.C2min : GarsarixAnchor.Cmin;

            // -1 marks a value as not set; every check below applies only to values that are 0 or
            // more, so an edge condition outside 0–5 leaves element 1 unchecked.
            double cOr1 = -1.0;
            double cOl1 = -1.0;
            double cVr1 = -1.0;
            double cVl1 = -1.0;

            double cOr2 = -1.0;
            double cOl2 = -1.0;
            double cVr2 = -1.0;
            double cVl2 = -1.0;

            double hBotchTop1 = -1;
            double hBotchTop2 = -1;

            //Check edge condition
            switch (edgeCondition)
            {
                // Cases 0 and 3 measure the O distances as half the element thickness and take the
                // available height from C1.
                case 0:
                case 3:
                    cOl1 = Position.PrecastEL1.Thickness[Linear.mm] / 2;
                    cVl1 = Position.PrecastEL1.C2[Linear.mm];
                    cOr1 = Position.PrecastEL1.Thickness[Linear.mm] / 2;
                    cVr1 = Position.PrecastEL1.C4[Linear.mm];
                    hBotchTop1 = Position.PrecastEL1.C1[Linear.mm];
                    break;
                // The other cases take all four distances from C1 to C4 and use the full thickness
                // as the available height.
                case 1:
                case 2:
                case 4:
                case 5:
                    cOl1 = Position.PrecastEL1.C1[Linear.mm];
                    cVl1 = Position.PrecastEL1.C2[Linear.mm];
                    cOr1 = Position.PrecastEL1.C3[Linear.mm];
                    cVr1 = Position.PrecastEL1.C4[Linear.mm];
                    hBotchTop1 = Position.PrecastEL1.Thickness[Linear.mm];
                    break;
            }

            // Element 2 always uses the half-thickness layout, with C3 as its available height.
            cOl2 = Position.PrecastEL2.Thickness[Linear.mm] / 2;
            cVl2 = Position.PrecastEL2.C2[Linear.mm];
            cOr2 = Position.PrecastEL2.Thickness[Linear.mm] / 2;
            cVr2 = Position.PrecastEL2.C4[Linear.mm];
            hBotchTop2 = Position.PrecastEL2.C3[Linear.mm];

            // The offset moves the anchor across the thickness: thickness 200 with offset 20 gives
            // cOl2 = 120 and cOr2 = 80. An offset larger than half the thickness makes cOr2
            // negative, and that side is then not checked.
            if (edgeCondition == 0 || edgeCondition == 3)
            {
                cOl2 = cOl2 + Position.PrecastEL2.Offset[Linear.mm];
                cOr2 = cOr2 - Position.PrecastEL2.Offset[Linear.mm];
            }

            // && binds tighter than ||, so each side is tested on its own, and a value counts only
            // if it is set.
            if (cOl1 >= 0 && cOl1 < extractionCheckMinCPos1 ||
                cOr1 >= 0 && cOr1 < extractionCheckMinCPos1)
                return false;

            if (cVl1 >= 0 && cVl1 < extractionCheckMinCOrt1 ||
                cVr1 >= 0 && cVr1 < extractionCheckMinCOrt1)
                return false;

            if (cOl2 >= 0 && cOl2 < extractionCheckMinCPos2 ||
                cOr2 >= 0 && cOr2 < extractionCheckMinCPos2)
                return false;

            if (cVl2 >= 0 && cVl2 < extractionCheckMinCOrt2 ||
                cVr2 >= 0 && cVr2 < extractionCheckMinCOrt2)
                return false;

            // A coupler needs Hmin; a GARSARIX anchor needs Hnom plus the element's Cnom, so Hnom
            // 100 with Cnom 30 fails if the available height is below 130.
            double hmin1 = Position.Fastener1 is IPrecastCoupler ? MITALORAnchor.Hmin : GarsarixAnchor.Hnom + Position.PrecastEL1.Cnom[Linear.mm];
            if (hBotchTop1 >= 0 && hmin1 > hBotchTop1)
                return false;

            double hmin2 = Position.Fastener2 is IPrecastCoupler ? MITALORAnchor.Hmin : GarsarixAnchor.Hnom + Position.PrecastEL2.Cnom[Linear.mm];
            if (hBotchTop2 >= 0 && hmin2 > hBotchTop2)
                return false;

            return status;
        } 
        #endregion
    }
    #endregion
}
