/*
 * Exercises the calculation service against the project held by Session. Each test gets a new
 * project from the constructor and edits the model's position: its fasteners, element geometry and
 * loads. It then either runs the service and waits for its calculated notification, or calls the
 * selected core's MultiDesign directly, and checks utilisations and failure flags. Anchors are
 * filled from rows of the anchor tables read through the database service. All tests share the
 * global session and services, so each relies on the constructor resetting the project before it
 * edits the model.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using MITALOR.Contracts;
using MITALOR.Services;
using SellaVia.Measurement;
using Xunit;

namespace MITALOR.Tests
{
    public class CalculationTests
    {
        /// <summary>
        /// Paired by index with Tables: every anchor read from the table at index i gets the anchor
        /// type at index i, so both arrays must keep the same length and order.
        /// </summary>
        private static readonly EAnchorType[] TableTypes = { EAnchorType.TFIXX_GV, EAnchorType.BOLT_1988_GV, EAnchorType.BOLT_1988_FV, EAnchorType.PLATE_1980_GV, EAnchorType.PLATE_1980_FV };
        private static readonly string[] Tables = { "TAB_TFIXX_GV", "TAB_1988_GV", "TAB_1988_FV", "TAB_1980_GV", "TAB_1980_FV" };

        public CalculationTests()
        {
            // xUnit creates a new instance for each test, so this runs before every test and model
            // edits do not carry over into the next one.
            Session.NewProject();
        }

        /// <summary>
        /// Sets a wait handle when the service reports a finished calculation, so a test can block
        /// on it with a timeout instead of polling the results.
        /// </summary>
        private class CalculatedListener : ICalculationCalculatedListener
        {
            public readonly ManualResetEventSlim Done = new ManualResetEventSlim();

            public void OnCalculated(object sender, IResults result) => Done.Set();
        }

        /// <summary>
        /// Starts the calculation of the selected position and waits for the service to report it.
        /// </summary>
        private static void Calculate()
        {
            ICalculationService service = ApplicationServices.getService<ICalculationService>();
            var listener = new CalculatedListener();
            service.attach(listener);
            service.Start();
            // A missing notification within 60 seconds fails the test; detaching afterwards stops
            // this listener from hearing the runs of later tests.
            Assert.True(listener.Done.Wait(TimeSpan.FromSeconds(60)));
            service.detach(listener);
        }

        /// <summary>
        /// The anchor of table TAB_1988_FV, M16 x 140, as multi-design reads it.
        /// </summary>
        private static void UseTableAnchor(IGarsarixAnchor anchor)
        {
            anchor.AnchorType = EAnchorType.BOLT_1988_FV;
            // Takes the first matching row, so an empty query result throws here instead of
            // leaving the anchor partly filled.
            DataRow row = ApplicationServices.getService<IDataBaseService>().readDataTable("select * from TAB_1988_FV where M = \"M16\" and L = 140", "TAB_1988_FV").Rows[0];
            Fill(anchor, row);
        }

        private static void Fill(IGarsarixAnchor anchor, DataRow row)
        {
            // Converting with the invariant culture keeps the values independent of the machine's
            // decimal separator if a column comes back as text.
            CultureInfo ci = CultureInfo.InvariantCulture;
            anchor.Thread = (string)row["M"];
            anchor.Length[Linear.mm] = Convert.ToDouble(row["L"], ci);
            anchor.Hef = Convert.ToDouble(row["hef"], ci);
            anchor.Hnom = Convert.ToDouble(row["hnom"], ci);
            anchor.Smin = Convert.ToDouble(row["Smin"], ci);
            anchor.Cmin = Convert.ToDouble(row["Cmin"], ci);
            anchor.Df = Convert.ToDouble(row["df"], ci);
            anchor.AS = Convert.ToDouble(row["As"], ci);
            anchor.AH = Convert.ToDouble(row["Ah"], ci);
            anchor.Dnom = Convert.ToDouble(row["dnom"], ci);
            anchor.Lf = Convert.ToDouble(row["lf"], ci);
            anchor.K3 = Convert.ToDouble(row["k3"], ci);
        }

        [Fact]
        public void CouplerAndAnchorAreCalculatedAndTheResultsStay()
        {
            IPosition position = Session.Model;
            UseTableAnchor((IGarsarixAnchor)position.Fastener2);
            position.Loads.Nd[Pointload.kN] = 5;

            Calculate();

            IResults anchor = position.ResultsGARSARIX;
            Assert.Equal(62.8, anchor.VSTF.NRks);
            // With Nd = 5 kN and NRks = 62.8, the divisor is 62.8 / 2.0 = 31.4, so Beta is about
            // 0.159, compared to six decimal places.
            Assert.Equal(5 / (62.8 / 2.0), anchor.VSTF.Beta, 6);
            IPrecastCoupler coupler = (IPrecastCoupler)position.Fastener1;
            // The coupler's Beta uses its own NRks and gammaN_Ms, so the expected value follows
            // whatever resistance the default coupler carries.
            Assert.Equal(5 / (coupler.NRks / coupler.gammaN_Ms), position.ResultsMITALOR.VSTF.Beta, 6);
            Assert.Equal(5, anchor.RSNedMax);
            Assert.Equal(5, position.ResultsMITALOR.RSNedMax);
            Assert.True(anchor.BetaMax >= anchor.VSTF.Beta);
            Assert.False(position.ResultsMITALOR.IsFailed);
        }

        [Fact]
        public void AStartDuringARunCancelsItAndStartsNoSecondRun()
        {
            ICalculationService service = ApplicationServices.getService<ICalculationService>();
            var listener = new CalculatedListener();
            service.attach(listener);

            service.Start();
            // The second Start arrives while the first run is still busy. The service must go idle
            // within 60 seconds without raising a calculated notification. The extra 200 ms wait
            // catches a late one.
            service.Start();
            Assert.True(SpinWait.SpinUntil(() => !service.IsBusy, TimeSpan.FromSeconds(60)));
            bool calculated = listener.Done.Wait(200);
            service.detach(listener);

            Assert.False(calculated);
        }

        [Fact]
        public void TwoCouplersAreCalculatedAndALoadBeyondCapacityFails()
        {
            IPosition position = Session.Model;
            IPrecastCoupler second = ApplicationServices.getService<IFactoryService>().createPrecastCoupler(EAnchorType.MITALOR3_T_100);
            // With a coupler in Fastener2, ResultsGARSARIX carries that coupler's Beta instead of
            // an anchor's.
            position.Fastener2 = second;
            // 500 kN is far above either coupler's design resistance, so both result sets must be
            // marked failed.
            position.Loads.Nd[Pointload.kN] = 500;

            Calculate();

            Assert.Equal(500 / (second.NRks / second.gammaN_Ms), position.ResultsGARSARIX.VSTF.Beta, 6);
            Assert.True(position.ResultsMITALOR.IsFailed);
            Assert.True(position.ResultsGARSARIX.IsFailed);
        }

        [Fact]
        public void MultiDesignProposesOnlyTableAnchorsThatFitAndHold()
        {
            // element 2 leaves 55 mm to one side: the M16 anchors (Cmin 50) fit, the M20 ones (Cmin 60) do not
            IPosition position = Session.Model;
            position.PrecastEL2.Thickness[Linear.mm] = 250;
            position.PrecastEL2.Offset[Linear.mm] = 70;
            position.Loads.Nd[Pointload.kN] = 5;
            position.Loads.Vx[Pointload.kN] = 1;
            // the anchors of the five tables for an M16 coupler, read as MultiDesignViewModel reads them
            var available = new List<IGarsarixAnchor>();
            for (int i = 0; i < Tables.Length; i++)
            {
                // M20 rows are loaded on purpose so that the filtering has anchors to reject; the
                // thread check below confirms they are gone.
                DataTable table = ApplicationServices.getService<IDataBaseService>().readDataTable("select * from " + Tables[i] + " where M = \"M16\" or M = \"M20\" ", Tables[i]);
                foreach (DataRow row in table.Rows)
                {
                    IGarsarixAnchor anchor = ApplicationServices.getService<IFactoryService>().createGarsarixAnchor();
                    anchor.AnchorType = TableTypes[i];
                    Fill(anchor, row);
                    available.Add(anchor);
                }
            }
            // MultiDesign fills these lists through ref parameters, so they start null and are
            // read only after the call.
            List<IGarsarixAnchor> suitable = null;
            List<IResults> results = null;
            List<string> screwClasses = null, utilisation = null;
            ICalculationBase core = ApplicationServices.getService<ICalculationService>().SelectedCalculationCore;

            core.MultiDesign(available, ref suitable, ref results, ref screwClasses, ref utilisation);

            Assert.Contains(suitable, a => a.Name == "1988 FV M16x140");
            Assert.Contains(suitable, a => a.Name == "1980-P GV M16x100");
            Assert.All(suitable, a => Assert.Equal("M16", a.Thread));
            Assert.All(results, r => Assert.True(r.BetaMax <= 1));
            // One utilisation entry per proposed anchor keeps the two lists aligned by index.
            Assert.Equal(suitable.Count, utilisation.Count);

            position.Loads.Nd[Pointload.kN] = 1000;
            List<IGarsarixAnchor> none = null;
            core.MultiDesign(available, ref none, ref results, ref screwClasses, ref utilisation);
            // At 1000 kN no anchor holds. Assert.Empty also requires the list to come back empty
            // rather than null.
            Assert.Empty(none);

            // a coupler with a spherical head takes no Vx in multi-design, as in the calculation
            position.Loads.Nd[Pointload.kN] = 5;
            position.Loads.Vx[Pointload.kN] = 1000;
            position.Fastener1.AnchorType = EAnchorType.HK_HCR_Kalotte;
            List<IGarsarixAnchor> sphericalHead = null;
            core.MultiDesign(available, ref sphericalHead, ref results, ref screwClasses, ref utilisation);
            // A Vx of 1000 kN would defeat every anchor if it were counted, so a non-empty list
            // shows that shear is ignored for this coupler type.
            Assert.NotEmpty(sphericalHead);
        }
    }
}
