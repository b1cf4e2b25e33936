/*
 * Builds the results page for a two-element fastening as one flow-document markup string, and
 * picks a background colour to match. Reading Text calls getText, which first runs
 * InputValidationText to refill the validation messages on both result objects, set isBCOK and
 * write the boundary-condition tables. It then calls ResumeOfProofText once per precast element to
 * write the tension, shear, reinforcement and interaction tables, and closes with an overall
 * verdict line. The fields wallIndex and nWallCase are set in getText before each
 * ResumeOfProofText call and are read there to label edge directions. BG_Result reads isBCOK, so
 * it shows the validation state left by the last build of Text.
 */
namespace MITALOR.ViewModel
{
    using SellaVia.Common;
    using SellaVia.Measurement;
    using MITALOR.Contracts;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;

    using Typography = System.Windows.Documents.Typography;


    /// <summary>
    /// View model for the results page. It builds the whole page as flow-document markup in Text
    /// and sets the background colour in BG_Result, for two precast elements with one fastener
    /// each, whose checks are held in ResultsMITALOR and ResultsGARSARIX.
    /// </summary>
    public class ResultViewModel : ResultViewModelBase, IView, ICalculationCalculatedListener
        , ICalculationServiceListener
        , IServiceListener
        , IDataErrorInfo
    {
		/// <summary>
		/// Boundary-condition flag. Each InputValidationText run resets it to true and may then
		/// clear it, so it only changes when Text is built with both result objects present.
		/// </summary>
		private bool isBCOK = true;
        /// <summary>
        /// Registers this instance as a listener with the view controller and with the calculation
        /// service; whichever of them is null is skipped.
        /// </summary>
        public ResultViewModel() : base()
        {
            if(null != ViewController)
                ViewController.Attach(this);
            if(null != CalculationService)
                CalculationService.attach(this);
        }

        public override string HeaderText => Resources.GeneralResource.ResultsHeader;

        /// <summary>
        /// Reports the edge-distance, thickness and material checks of the last page build; reading
        /// it does not run the checks again.
        /// </summary>
        public bool IsBoundaryConditionOK => isBCOK;

        /// <summary>
        /// Returns a colour name or an ARGB hex string for the page background. The no-result test
        /// comes first, so with zero loads the background stays white even when a result is failed
        /// or a boundary condition is broken.
        /// </summary>
        public string BG_Result
        {
            get
            {
                IResults resultMITALOR = Position.ResultsMITALOR;
                IResults resultGARSARIX = Position.ResultsGARSARIX;

                // A result counts as empty when its maximum tension RSNedMax and its maximum shear
                // RSVedMax are both zero; either result being null or empty gives white.
                if(null == resultMITALOR || (0 == resultMITALOR.RSNedMax && 0 == resultMITALOR.RSVedMax)
                    || null == resultGARSARIX || (0 == resultGARSARIX.RSNedMax && 0 == resultGARSARIX.RSVedMax))
                    return "White";

                // A failed proof on either side, or a broken boundary condition, selects the
                // failure colour; otherwise the success colour below is returned.
                if(resultMITALOR.IsFailed || resultGARSARIX.IsFailed ||
                    !IsBoundaryConditionOK)
                    return "#76E8BCB9";

                return "#9D89C4E8";
            }
        }

		public bool IsPlusVersionEnabled
		{
			get
			{
				// True only when a plus service is registered and reports Enabled; with no such
				// service the property is false.
				IPlusService service = getService<IPlusService>();
				return null != service ? service.Enabled : false;
			}
		}

		/// <summary>
		/// Rebuilds the whole markup on every read. Each read also clears and refills the
		/// validation messages on both results and updates isBCOK, so reading Text has side
		/// effects.
		/// </summary>
		public string Text => getText();

        /// <summary>
        /// Shared with ResumeOfProofText: wallIndex tells which element, 1 or 2, is being written,
        /// and nWallCase encodes the fastener pairing and application case; together they pick the
        /// axis and sign of the direction labels.
        /// </summary>
        int wallIndex = 1, nWallCase = 0; // used to get the orientation of the wall

        /// <summary>
        /// InputValidationText must run before the proof summaries and the verdict. It writes the
        /// boundary-condition section at the top of the page and refreshes isBCOK, which the
        /// verdict reads.
        /// </summary>
        string getText()
        {
			IResults resultMITALOR = Position.ResultsMITALOR;
            IResults resultGARSARIX = Position.ResultsGARSARIX;

            int appCase = Position.ApplicationCase;

            // nWallCase runs 0 to 2 for a coupler first fastener and 3 to 5 for a GARSARIX anchor
            // first. Line 98 adds 6 when both fasteners are couplers. Example: application case 1
            // with two couplers gives 7.
            nWallCase = Position.Fastener1 is IPrecastCoupler ? appCase : appCase + 3;  // used to get the orientation of the wall

            // Opens the flow document in the base class's sb; both returns below close it with
            // ExitFlowDocument before reading sb.
            InitFlowDocument("Segoe UI", "", "");

            // Without both result objects only an empty document is returned, and the messages and
            // isBCOK are left as they were.
            if(null == resultMITALOR || null == resultGARSARIX)
            {
                ExitFlowDocument();
                return sb.ToString();
            }

            InputValidationText();

            string resumeFormat = Resources.GeneralResource.RSProofOverview;
            // With a coupler first, element 1 is reported against ResultsMITALOR and element 2 against
            // ResultsGARSARIX. With a GARSARIX anchor first, the pairing is reversed below.
            if(Position.Fastener1 is IPrecastCoupler) // preCast COuper case, PreCast slab are filled in MITALOR acording to its position in the applicationCase
            {
                // wallIndex is set just before each ResumeOfProofText call, because that method
                // reads the field rather than a parameter.
                wallIndex = 1; // wall 1
                WriteFLine(resumeFormat + " MITALOR", "Black", true, "Center", "12");
                ResumeOfProofText(Position.PrecastEL1, Position.ResultsMITALOR);
                wallIndex = 2; // wall 2
                // The second heading names the type of the second fastener, so two couplers keep
                // the MITALOR title for both elements.
                if(Position.Fastener2 is IGarsarixAnchor)
                    WriteFLine(resumeFormat + " GARSARIX", "Black", true, "Center", "12");
                else
                {
                    // Only reached with two couplers; the shifted value makes ResumeOfProofText
                    // use its 6 to 8 branches. Example: application case 2 becomes 8.
                    nWallCase += 6;
                    WriteFLine(resumeFormat + " MITALOR", "Black", true, "Center", "12");
                }
                // In this branch element 2 always reads ResultsGARSARIX, also when its fastener is
                // a second coupler.
                ResumeOfProofText(Position.PrecastEL2, Position.ResultsGARSARIX);
            }
            else
            {
                // GARSARIX case, PreCast slab are filled in GARSARIX
                wallIndex = 2;
                // Element 2 is written first here, so the MITALOR heading and results stay at the
                // top of the page whichever fastener type comes first.
                WriteFLine(resumeFormat + " MITALOR", "Black", true, "Center", "12");
                ResumeOfProofText(Position.PrecastEL2, Position.ResultsMITALOR);
                wallIndex = 1;
                WriteFLine(resumeFormat + " GARSARIX", "Black", true, "Center", "12");
                ResumeOfProofText(Position.PrecastEL1, Position.ResultsGARSARIX);
            }

            // Failure is tested before the no-result case, so a broken boundary condition prints
            // the red failure line even when both load maxima are zero.
            if(resultMITALOR.IsFailed || resultGARSARIX.IsFailed ||
                !IsBoundaryConditionOK)
            {
                WriteFLine(Resources.GeneralResource.NotAllSingleProofsAreSuccessful, "Red", true, "Center", "16");
            }
            else
            {
                // Both results are non-null at this point; only the zero-load test decides between
                // the blue no-result line and the green success line.
                if(null == resultMITALOR || (0 == resultMITALOR.RSNedMax && 0 == resultMITALOR.RSVedMax) ||
                    null == resultGARSARIX || (0 == resultGARSARIX.RSNedMax && 0 == resultGARSARIX.RSVedMax))
                    WriteFLine(Resources.GeneralResource.RSNoResult, "Blue", true);
                else
                    WriteFLine(Resources.GeneralResource.ProofsAreSuccessful, "Green", true, "Center", "16");
            }
            ExitFlowDocument();
            return sb.ToString();
        }

        /// <summary>
        /// Checks both precast elements against the minimum edge distances and the minimum
        /// thickness their fasteners need, and also checks stainless-steel mixing, reinforcement
        /// bar diameter and anchorage length. Errors and hints go into the message lists of
        /// ResultsMITALOR and ResultsGARSARIX, isBCOK is derived from those lists, and two tables
        /// of OK or red hint texts are written to the document.
        /// </summary>
        void InputValidationText()
        {
            // Same 0 to 5 range as the base value of nWallCase: coupler-first cases keep the
            // application case and GARSARIX-first cases are shifted by 3.
            int appCase = Position.Fastener1 is IPrecastCoupler ? Position.ApplicationCase : Position.ApplicationCase + 3;
            // A GARSARIX anchor has a single minimum edge distance, Cmin, which is used for both the
            // width and the height direction.
            double fastener1C1min = Position.Fastener1 is IPrecastCoupler ? (Position.Fastener1 as IPrecastCoupler).C1min : (Position.Fastener1 as IGarsarixAnchor).Cmin;
            double fastener1C2min = Position.Fastener1 is IPrecastCoupler ? (Position.Fastener1 as IPrecastCoupler).C2min : (Position.Fastener1 as IGarsarixAnchor).Cmin;
            double fastener2C1min = Position.Fastener2 is IPrecastCoupler ? (Position.Fastener2 as IPrecastCoupler).C1min : (Position.Fastener2 as IGarsarixAnchor).Cmin;
            double fastener2C2min = Position.Fastener2 is IPrecastCoupler ? (Position.Fastener2 as IPrecastCoupler).C2min : (Position.Fastener2 as IGarsarixAnchor).Cmin;

            // -1 marks a distance or thickness that the case leaves undefined, and the checks
            // below skip negative values. An application case outside 0 to 5 therefore turns off
            // all element 1 checks and the element 2 edge checks.
            double C1_Wall1 = -1, C2_Wall1 = -1, C3_Wall1 = -1, C4_Wall1 = -1;
            double C1_Wall2 = -1, C2_Wall2 = -1, C3_Wall2 = -1, C4_Wall2 = -1;
            double thk_Wall1 = -1, thk_Wall2 = -1;
            switch(appCase)
            {
                case 0:
                case 3:
                    // In cases 0 and 3 both side distances are half the element thickness, and the
                    // element's C1 value is taken as the thickness to check. Example: a thickness
                    // of 160 mm gives 80 mm on each side.
                    C1_Wall1 = Position.PrecastEL1.Thickness[Linear.mm] / 2.0;
                    C2_Wall1 = Position.PrecastEL1.C2[Linear.mm];
                    C3_Wall1 = Position.PrecastEL1.Thickness[Linear.mm] / 2.0;
                    C4_Wall1 = Position.PrecastEL1.C4[Linear.mm];
                    thk_Wall1 = Position.PrecastEL1.C1[Linear.mm];
                    break;
                case 1:
                case 2:
                case 4:
                case 5:
                    C1_Wall1 = Position.PrecastEL1.C1[Linear.mm];
                    C2_Wall1 = Position.PrecastEL1.C2[Linear.mm];
                    C3_Wall1 = Position.PrecastEL1.C3[Linear.mm];
                    C4_Wall1 = Position.PrecastEL1.C4[Linear.mm];
                    thk_Wall1 = Position.PrecastEL1.Thickness[Linear.mm];
                    break;
            }
            // In the other cases element 2 uses C11 and C12 as its side distances.
            switch(appCase)
            {
                case 0:
                case 3:
                    C1_Wall2 = Position.PrecastEL2.Thickness[Linear.mm] / 2.0;
                    C2_Wall2 = Position.PrecastEL2.C2[Linear.mm];
                    C3_Wall2 = Position.PrecastEL2.Thickness[Linear.mm] / 2.0;
                    C4_Wall2 = Position.PrecastEL2.C4[Linear.mm];
                    break;
                case 1:
                case 2:
                case 4:
                case 5:
                    C1_Wall2 = Position.PrecastEL2.C11[Linear.mm];
                    C2_Wall2 = Position.PrecastEL2.C2[Linear.mm];
                    C3_Wall2 = Position.PrecastEL2.C12[Linear.mm];
                    C4_Wall2 = Position.PrecastEL2.C4[Linear.mm];
                    break;
            }
            // The thickness of element 2 is taken from its C3 value in every case, so its
            // thickness check runs even when the switches leave its edge values at -1.
            thk_Wall2 = Position.PrecastEL2.C3[Linear.mm];
            if(appCase == 0 || appCase == 3)    // For two sided corner case the offset must be added to C11 and subtracted from C12
            {
                // Example: a thickness of 200 mm with a 30 mm offset gives C1 = 130 mm and C3 = 70
                // mm.
                C1_Wall2 += Position.PrecastEL2.Offset[Linear.mm];
                C3_Wall2 -= Position.PrecastEL2.Offset[Linear.mm];
            }

			// input validation
			Position.ResultsMITALOR.RemoveAllMsg();
			// Messages from the previous build are dropped and a fresh list is set, so repeated
			// reads of Text do not pile up duplicate messages.
			Position.ResultsMITALOR.MessageList = new List<IValidationMessage>();

			Position.ResultsGARSARIX.RemoveAllMsg();
			Position.ResultsGARSARIX.MessageList = new List<IValidationMessage>();

			// Reset before the new messages are collected; it is set false further down only when
			// a result reports invalid input.
			isBCOK = true;

			// Rule for mixing: the anchor type names and the screw strength classes of both
			// fasteners must either all contain "A4" or all lack it; any other combination is
			// flagged.
			bool mixedStainlessSteel = false;
			if(Position.Fastener1.AnchorType.DeclaredName().Contains("A4"))
			{
				if(!Position.Fastener2.AnchorType.DeclaredName().Contains("A4"))
					mixedStainlessSteel = true;
				else
				{
					// Both anchor types contain A4 here, so a screw strength class without A4 on
					// either fastener counts as a mix.
					if(!Position.Fastener1.ScrewStrengthClass.Contains("A4") ||
						!Position.Fastener2.ScrewStrengthClass.Contains("A4"))
						mixedStainlessSteel = true;
				}
			}
			else
			{
				// The first anchor type has no A4 here, so A4 on the second anchor type or on
				// either screw class counts as a mix.
				if(Position.Fastener2.AnchorType.DeclaredName().Contains("A4"))
					mixedStainlessSteel = true;
				else
				{
					if(Position.Fastener1.ScrewStrengthClass.Contains("A4") ||
						Position.Fastener2.ScrewStrengthClass.Contains("A4"))
						mixedStainlessSteel = true;
				}
			}

			if(mixedStainlessSteel)
			{
				// The message is always added to ResultsMITALOR, whichever fastener comes first,
				// and the format receives fastener1C1min as its argument.
				string msg1 = string.Format(Resources.GeneralResource.MixedMatHint, fastener1C1min);
				Position.ResultsMITALOR.AddMsg(EValidationMessageType.Error, EValidationMessageID.MITALORMixedMat, msg1);
			}

			// The string "OK" is both the table text and the no-error marker compared below; a
			// hint text replaces it when a check fails.
			string widthErrorTextWall1 = "OK";
			// Width error when either side distance is defined and below the minimum. Example:
			// C1min 100 mm in case 1 with C1 = 120 mm and C3 = 90 mm is flagged, and the hint
			// shows 100 mm.
			if(((C1_Wall1 >= 0 && C1_Wall1 < fastener1C1min) || (C3_Wall1 >= 0 && C3_Wall1 < fastener1C1min)))           // C1, C3 on wall1
				widthErrorTextWall1 = string.Format(Resources.GeneralResource.CMinHint, fastener1C1min);
			string heightErrorTextWall1 = "OK";
			if(((C2_Wall1 >= 0 && C2_Wall1 < fastener1C2min) || (C4_Wall1 >= 0 && C4_Wall1 < fastener1C2min)))           // C2, C4 on wall1
				heightErrorTextWall1 = string.Format(Resources.GeneralResource.CMinHint, fastener1C2min);

			string widthErrorTextWall2 = "OK";
			if(((C1_Wall2 >= 0 && C1_Wall2 < fastener2C1min) || (C3_Wall2 >= 0 && C3_Wall2 < fastener2C1min)))           // C1, C3 on wall2
				widthErrorTextWall2 = string.Format(Resources.GeneralResource.CMinHint, fastener2C1min);

			// Unlike the test above, this one has no >= 0 guard, so in the corner cases a side
			// distance pushed below zero by a large offset is still flagged. Example: a thickness
			// of 200 mm with a 120 mm offset gives C3 = -20 mm.
			if((appCase == 0 || appCase == 3) && (C3_Wall2 < fastener2C1min))
				widthErrorTextWall2 = string.Format(Resources.GeneralResource.CMinHint, fastener2C1min);

			string heightErrorTextWall2 = "OK";
			if(((C2_Wall2 >= 0 && C2_Wall2 < fastener2C2min) || (C4_Wall2 >= 0 && C4_Wall2 < fastener2C2min)))           // C2, C4 on wall2
				heightErrorTextWall2 = string.Format(Resources.GeneralResource.CMinHint, fastener2C2min);

			string thkErrorTextWall1 = "OK", thkErrorTextWall2 = "OK";
			// The minimum shown in the hint is Hmin for a coupler and Hnom for a GARSARIX anchor.
			double fastener1Hmin = Position.Fastener1 is IPrecastCoupler ? (Position.Fastener1 as IPrecastCoupler).Hmin : (Position.Fastener1 as IGarsarixAnchor).Hnom;
			// The required height is the fastener embedment (Hmin, or Hnom for GARSARIX) plus the
			// concrete cover Cnom. Example: Hmin 120 mm and Cnom 20 mm need 140 mm, so a 130 mm
			// element is flagged.
			double fastener1Height = Position.Fastener1 is IPrecastCoupler ? (Position.Fastener1 as IPrecastCoupler).Hmin + Position.PrecastEL1.Cnom[Linear.mm] : (Position.Fastener1 as IGarsarixAnchor).Hnom + Position.PrecastEL1.Cnom[Linear.mm];
			// The hint carries both the embedment and the required total height.
			if(thk_Wall1 >= 0 && fastener1Height > thk_Wall1)      // only if thickness defined
				thkErrorTextWall1 = string.Format(Resources.GeneralResource.TMinHint, fastener1Hmin, fastener1Height);

			double fastener2Hmin = Position.Fastener2 is IPrecastCoupler ? (Position.Fastener2 as IPrecastCoupler).Hmin : (Position.Fastener2 as IGarsarixAnchor).Hnom;
			double fastener2Height = Position.Fastener2 is IPrecastCoupler ? (Position.Fastener2 as IPrecastCoupler).Hmin + Position.PrecastEL2.Cnom[Linear.mm] : (Position.Fastener2 as IGarsarixAnchor).Hnom + Position.PrecastEL2.Cnom[Linear.mm];
			// Because element 2's thickness comes from C3, this check runs whenever C3 is not
			// negative.
			if(thk_Wall2 >= 0 && fastener2Height > thk_Wall2)
				thkErrorTextWall2 = string.Format(Resources.GeneralResource.TMinHint, fastener2Hmin, fastener2Height);

			// Coupler first: element 1 messages go to ResultsMITALOR and element 2 messages to
			// ResultsGARSARIX, which matches how getText pairs elements with results in this case.
			if(Position.Fastener1 is IPrecastCoupler)
			{
				if(widthErrorTextWall1 != "OK")
					Position.ResultsMITALOR.AddMsg(EValidationMessageType.Error, EValidationMessageID.HEKCMin, widthErrorTextWall1);

				if(heightErrorTextWall1 != "OK")
					Position.ResultsMITALOR.AddMsg(EValidationMessageType.Error, EValidationMessageID.DEMUCMin, heightErrorTextWall1);

				if(thkErrorTextWall1 != "OK")
					Position.ResultsMITALOR.AddMsg(EValidationMessageType.Error, EValidationMessageID.HEKTMin, thkErrorTextWall1);

				if(widthErrorTextWall2 != "OK")
					Position.ResultsGARSARIX.AddMsg(EValidationMessageType.Error, EValidationMessageID.HEKCMin, widthErrorTextWall2);

				if(heightErrorTextWall2 != "OK")
					Position.ResultsGARSARIX.AddMsg(EValidationMessageType.Error, EValidationMessageID.DEMUCMin, heightErrorTextWall2);

				if(thkErrorTextWall2 != "OK")
					Position.ResultsGARSARIX.AddMsg(EValidationMessageType.Error, EValidationMessageID.HEKTMin, thkErrorTextWall2);

				// A thickness above 180 mm on element 1 is only a hint, added to ResultsMITALOR.
				if(Position.PrecastEL1.Thickness[Linear.mm] > 180)
					Position.ResultsMITALOR.AddMsg(EValidationMessageType.Hint, EValidationMessageID.HEKTMax, Resources.GeneralResource.TMaxHint);

				// Supplementary reinforcement on element 1 with a bar diameter ReT_Ds below 10 is
				// flagged when the second fastener's thread is M20.
				if(Position.PrecastEL1.IsSupplementaryReinforced &&
					Position.PrecastEL1.SupReT.ReT_Ds < 10.0 && Position.Fastener2.Thread == "M20")
					Position.ResultsMITALOR.AddMsg(EValidationMessageType.Error, EValidationMessageID.MITALORReTDsMin, Resources.GeneralResource.MINReTDsHint);

				// Applies only when both fasteners are couplers; this error for element 2 also
				// lands in ResultsMITALOR.
				if(Position.Fastener2 is IPrecastCoupler &&
					Position.PrecastEL2.IsSupplementaryReinforced &&
					Position.PrecastEL2.SupReT.ReT_Ds < 10.0 && Position.Fastener2.Thread == "M20")
					Position.ResultsMITALOR.AddMsg(EValidationMessageType.Error, EValidationMessageID.MITALORReTDsMin, Resources.GeneralResource.MINReTDsHint);

				// For a GARSARIX anchor on element 2, the anchorage length from
				// Position.SupReTAnchorageLength must reach four bar diameters. Example: ReT_Ds 12
				// mm needs 48 mm, so lb = 40 mm is flagged. The two out values are not used.
				if(Position.Fastener2 is IGarsarixAnchor && Position.PrecastEL2.IsSupplementaryReinforced)
				{
					double dummyLS = 0, dummyLU = 0;
					double lb = Position.SupReTAnchorageLength(out dummyLS, out dummyLU);
					if(lb < Position.PrecastEL2.SupReT.ReT_Ds * 4)
						Position.ResultsGARSARIX.AddMsg(EValidationMessageType.Error, EValidationMessageID.LbMin, Resources.GeneralResource.MsgMinLb);
				}
			}
			else
			{
				// GARSARIX first: element 1 messages go to ResultsGARSARIX and element 2 messages
				// to ResultsMITALOR, the reverse of the branch above.
				if(widthErrorTextWall1 != "OK")
					Position.ResultsGARSARIX.AddMsg(EValidationMessageType.Error, EValidationMessageID.HEKCMin, widthErrorTextWall1);

				if(heightErrorTextWall1 != "OK")
					Position.ResultsGARSARIX.AddMsg(EValidationMessageType.Error, EValidationMessageID.DEMUCMin, heightErrorTextWall1);

				if(thkErrorTextWall1 != "OK")
					Position.ResultsGARSARIX.AddMsg(EValidationMessageType.Error, EValidationMessageID.HEKTMin, thkErrorTextWall1);

				if(widthErrorTextWall2 != "OK")
					Position.ResultsMITALOR.AddMsg(EValidationMessageType.Error, EValidationMessageID.HEKCMin, widthErrorTextWall2);

				if(heightErrorTextWall2 != "OK")
					Position.ResultsMITALOR.AddMsg(EValidationMessageType.Error, EValidationMessageID.DEMUCMin, heightErrorTextWall2);

				if(thkErrorTextWall2 != "OK")
					Position.ResultsMITALOR.AddMsg(EValidationMessageType.Error, EValidationMessageID.HEKTMin, thkErrorTextWall2);

				// Element 2 carries the coupler here, so its thickness gives the hint on
				// ResultsMITALOR.
				if(Position.PrecastEL2.Thickness[Linear.mm] > 180)
					Position.ResultsMITALOR.AddMsg(EValidationMessageType.Hint, EValidationMessageID.HEKTMax, Resources.GeneralResource.TMaxHint);

				// Here the diameter check is on element 2, and it is tied to the thread of the
				// first fastener.
				if(Position.PrecastEL2.IsSupplementaryReinforced &&
					Position.PrecastEL2.SupReT.ReT_Ds < 10.0 && Position.Fastener1.Thread == "M20")
					Position.ResultsMITALOR.AddMsg(EValidationMessageType.Error, EValidationMessageID.MITALORReTDsMin, Resources.GeneralResource.MINReTDsHint);

				// Anchorage check for element 1, using the same four-diameter limit and reported
				// on ResultsGARSARIX.
				if(Position.Fastener1 is IGarsarixAnchor &&
				    Position.PrecastEL1.IsSupplementaryReinforced)
				{
					double dummyLS = 0, dummyLU = 0;
					double lb = Position.SupReTAnchorageLength(out dummyLS, out dummyLU);
					if(lb < Position.PrecastEL1.SupReT.ReT_Ds * 4)
						Position.ResultsGARSARIX.AddMsg(EValidationMessageType.Error, EValidationMessageID.LbMin, Resources.GeneralResource.MsgMinLb);
				}
			}

			// Any message that makes either result report invalid input clears isBCOK, which turns
			// both the verdict and the background to failure.
			if(!Position.ResultsMITALOR.IsInputValid ||
				!Position.ResultsGARSARIX.IsInputValid)
				isBCOK = false;

            // Writes the boundary-condition section: a heading, then for each element a label line
            // and a two-column table of edge and thickness checks.
            WriteFLine(Resources.GeneralResource.BoundaryCondition, "Black", true, "Center", "12");
            string boundryBG1 = "Black", boundryBG2 = "Black";

            WriteFTextBlock(string.Format("{0} 1:", Resources.GeneralResource.PrecastEL), null, false);
            List<List<string>> BCTableData = new List<List<string>>();
            // Row texts other than "OK" are wrapped in a red Span so they show in red in the flow
            // document.
            List<string> BCFirstData = new List<string>() { Resources.GeneralResource.EdgeDistLR, widthErrorTextWall1 != "OK" ? string.Format("<Span Foreground=\"Red\">{0}</Span>", widthErrorTextWall1) : widthErrorTextWall1 };
            BCTableData.Add(BCFirstData);
            List<string> BCSecondData = new List<string>() { Resources.GeneralResource.EdgeDistOU, heightErrorTextWall1 != "OK" ? string.Format("<Span Foreground=\"Red\">{0}</Span>", heightErrorTextWall1) : heightErrorTextWall1 };
            BCTableData.Add(BCSecondData);
            List<string> BCThirdData = new List<string>() { Resources.GeneralResource.RSElemntT, thkErrorTextWall1 != "OK" ? string.Format("<Span Foreground=\"Red\">{0}</Span>", thkErrorTextWall1) : thkErrorTextWall1 };
            BCTableData.Add(BCThirdData);

            // Only the first column width, 180, is given; the 2 passed to WriteTableBlock is the
            // column count.
            List<int> columnWidthBC = new List<int> { 180 };
            WriteTableBlock(2, "", null, BCTableData, null, null, boundryBG1, boundryBG2, false, columnWidthBC, null, "Left", "Left", "Left", "Center");

            // The row list is cleared and reused for element 2, so the rows of element 1 do not
            // carry over.
            BCTableData.Clear();
            WriteFTextBlock(string.Format("{0} 2:", Resources.GeneralResource.PrecastEL), null, false);
            List<string> BC2ndFirstData = new List<string>() { Resources.GeneralResource.EdgeDistLR, widthErrorTextWall2 != "OK" ? string.Format("<Span Foreground=\"Red\">{0}</Span>", widthErrorTextWall2) : widthErrorTextWall2 };
            BCTableData.Add(BC2ndFirstData);
            List<string> BC2ndSecondData = new List<string>() { Resources.GeneralResource.EdgeDistOU, heightErrorTextWall2 != "OK" ? string.Format("<Span Foreground=\"Red\">{0}</Span>", heightErrorTextWall2) : heightErrorTextWall2 };
            BCTableData.Add(BC2ndSecondData);
            List<string> BC2ndThirdData = new List<string>() { Resources.GeneralResource.RSElemntT, thkErrorTextWall2 != "OK" ? string.Format("<Span Foreground=\"Red\">{0}</Span>", thkErrorTextWall2) : thkErrorTextWall2 };
            BCTableData.Add(BC2ndThirdData);

            WriteTableBlock(2, "", null, BCTableData, null, null, boundryBG1, boundryBG2, false, columnWidthBC, null, "Left", "Left", "Left", "Center");
			
			BCTableData.Clear();
        }

        /// <summary>
        /// Writes the proof summary for one precast element from one results object: a tension
        /// table, a shear table, an optional shear-reinforcement table and an interaction table,
        /// then a closing note. A null check object gives no row, one that is not Relevant gives an
        /// n/a row, and a relevant one gives its action, design resistance and utilisation.
        /// Direction labels depend on wallIndex and nWallCase, which getText sets before each call.
        /// </summary>
        public void ResumeOfProofText(IPrecastElement precastElement, IResults results)
        {
            string rowBG = "Black", colBG = "Black";
            // Invariant culture keeps a dot as the decimal separator, for example 12.50, whatever
            // the user's regional settings.
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;

            // Template for n/a rows. Only its first cell is rewritten for each check, and a copy
            // is added each time because the same list is reused for every later check.
            List<string> RSFirstRow = new List<string>() { "", "n/a", "n/a", "n/a" };

            WriteFTextBlock(Resources.GeneralResource.RSTensionFailureMode, null, false);
            List<string> RSFirstCloum = new List<string>() { "", "N" + Subscript("Ed") + " [kN]", "N" + Subscript("Rd") + " [kN]", Resources.GeneralResource.RSUtilisation };
            List<List<string>> RSAllData = new List<List<string>>();

            if(null != results.VSTF)
            {
                RSFirstRow[0] = Resources.GeneralResource.RSSteelFailure;
                if(!results.VSTF.Relevant)
                    RSAllData.Add(new List<string>(RSFirstRow));
                else
                {
                    // Design resistance is the characteristic value divided by its partial factor,
                    // and the utilisation is shown as a percent, in red above 1.0. Example: NRks
                    // 45 kN with GammaMs 1.5 gives 30.00, and a Beta of 1.05 shows as 105.00 % in
                    // red.
                    List<string> RSSecondData = new List<string>() { RSFirstRow[0], results.VSTF.Neds.ToString("F2", ci),
                    (results.VSTF.NRks / results.VSTF.GammaMs).ToString("F2", ci), results.VSTF.Beta > 1.0 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VSTF.Beta.ToString("P", ci)) : results.VSTF.Beta.ToString("P", ci)};
                    RSAllData.Add(RSSecondData);
                }
            }

            if(null != results.VPOF)
            {
                RSFirstRow[0] = Resources.GeneralResource.RSPullOutFailure;
                if(!results.VPOF.Relevant)
                    RSAllData.Add(new List<string>(RSFirstRow));
                else
                {
                    // Pull-out resistance also applies the factor Psi_c. Example: NRkp 30 kN,
                    // Psi_c 1.2 and GammaMp 1.5 give 24.00.
                    List<string> RSSecondData = new List<string>() {RSFirstRow[0], results.VPOF.Nedp.ToString("F2", ci),
                        (results.VPOF.NRkp * results.VPOF.Psi_c / results.VPOF.GammaMp).ToString("F2", ci), results.VPOF.Beta > 1.0 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VPOF.Beta.ToString("P", ci)) : results.VPOF.Beta.ToString("P", ci)};
                    RSAllData.Add(RSSecondData);
                }
            }

            if(null != results.VCCF)
            {
                RSFirstRow[0] = Resources.GeneralResource.RSConcreteConeFailure;
                if(!results.VCCF.Relevant)
                    RSAllData.Add(new List<string>(RSFirstRow));
                else
                {
                    List<string> RSSecondData = new List<string>() {RSFirstRow[0], results.VCCF.Nedc.ToString("F2", ci),
                        (results.VCCF.NRkc / results.VCCF.GammaMc).ToString("F2", ci), results.VCCF.Beta > 1.0 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VCCF.Beta.ToString("P", ci)) : results.VCCF.Beta.ToString("P", ci)};
                    RSAllData.Add(RSSecondData);
                }
            }

            if(null != results.VSPF)
            {
                RSFirstRow[0] = Resources.GeneralResource.RSSpilittingFailure;
                if(!results.VSPF.Relevant)
                    RSAllData.Add(new List<string>(RSFirstRow));
                else
                {
                    List<string> RSSecondData = new List<string>() {RSFirstRow[0], results.VSPF.Nedsp.ToString("F2", ci),
                        (results.VSPF.NRksp / results.VSPF.GammaMsp).ToString("F2", ci), results.VSPF.Beta > 1.0 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VSPF.Beta.ToString("P", ci)) : results.VSPF.Beta.ToString("P", ci)};
                    RSAllData.Add(RSSecondData);
                }
            }

            if(null != results.VBOF)
            {
                RSFirstRow[0] = Resources.GeneralResource.RSBlowOutFailure;
                if(!results.VBOF.Relevant)
                    RSAllData.Add(new List<string>(RSFirstRow));
                else
                {
                    // Picks the highest of the four Beta entries. A tie keeps the lower index,
                    // because only a strictly larger value moves maxId. Example: Beta 0.4, 0.7,
                    // 0.7, 0.2 gives index 1, and that index's action and resistance are shown.
                    int maxId = 0;
                    if(results.VBOF.Beta[1] > results.VBOF.Beta[maxId])
                        maxId = 1;
                    if(results.VBOF.Beta[2] > results.VBOF.Beta[maxId])
                        maxId = 2;
                    if(results.VBOF.Beta[3] > results.VBOF.Beta[maxId])
                        maxId = 3;
                    List<string> RSSecondData = new List<string>() {RSFirstRow[0], results.VBOF.Nedcb[maxId].ToString("F2", ci),
                        (results.VBOF.NRkcb[maxId] / results.VBOF.GammaMc).ToString("F2", ci), results.VBOF.Beta[maxId] > 1.0 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VBOF.Beta[maxId].ToString("P", ci)) : results.VBOF.Beta[maxId].ToString("P", ci)};
                    RSAllData.Add(RSSecondData);
                }
            }

            // The supplementary reinforcement rows appear only when the element has supplementary
            // reinforcement, even if the check objects exist.
            if(null != results.VRTSF && precastElement.IsSupplementaryReinforced)
            {
                RSFirstRow[0] = Resources.GeneralResource.RSSupReTSteelFailure;
                if(!results.VRTSF.Relevant)
                    RSAllData.Add(new List<string>(RSFirstRow));
                else
                {
                    // The utilisation in this row is not coloured red above 1.0, unlike the other
                    // rows.
                    List<string> RSSecondData = new List<string>() {RSFirstRow[0], results.VRTSF.Nedre.ToString("F2", ci),
                        (results.VRTSF.NRkre / results.VRTSF.GammaMsre).ToString("F2", ci), results.VRTSF.Beta.ToString("P", ci)};
                    RSAllData.Add(RSSecondData);
                }
            }
            if(null != results.VRTAF && precastElement.IsSupplementaryReinforced)
            {
                RSFirstRow[0] = Resources.GeneralResource.RSSupReTAnchorageFailure;
                if(!results.VRTAF.Relevant)
                    RSAllData.Add(new List<string>(RSFirstRow));
                else
                {
                    // Anchorage failure shows NRda as it is, with no partial factor applied here.
                    List<string> RSSecondData = new List<string>() {RSFirstRow[0], results.VRTAF.Neda.ToString("F2", ci),
                        results.VRTAF.NRda.ToString("F2", ci), results.VRTAF.Beta > 1.0 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VRTAF.Beta.ToString("P", ci)) : results.VRTAF.Beta.ToString("P", ci)};
                    RSAllData.Add(RSSecondData);
                }
            }

            // One width, 150, is given for the first column of the four-column tables.
            List<int> columnWidth = new List<int> { 150 };
            WriteTableBlock(4, "", RSFirstCloum, RSAllData, null, null, rowBG, colBG, false, columnWidth, null, "Left", "Left", "Left", "Center");



            WriteFTextBlock(Resources.GeneralResource.RSShearFailureMode, null, false);
            List<string> RSShearFirstCloum = new List<string>() { "", "V" + Subscript("Ed") + " [kN]", "V" + Subscript("Rd") + " [kN]", Resources.GeneralResource.RSUtilisation };
            List<List<string>> RSShearAllData = new List<List<string>>();


            if(null != results.VSSF)
            {
                RSFirstRow[0] = Resources.GeneralResource.RSSteelFailure;

                double beta = results.VSSF.Beta;
                double vRdS = results.VSSF.VRks / results.VSSF.GammaMs;
                double vEds = results.VSSF.Veds;

                // Shows whichever of the two steel checks is more utilised. When RSVedMax divided
                // by the resistance without lever arm exceeds Beta, those values replace the shown
                // ones. Example: VRks_nolever 60 kN with GammaMs_nolever 1.5 gives 40 kN; with
                // RSVedMax 20 kN the utilisation is 0.5, so a Beta of 0.3 is replaced by 20.00,
                // 40.00 and 50.00 %.
                if(beta < results.RSVedMax / (1.0 * results.VSSF.VRks_nolever / results.VSSF.GammaMs_nolever))
                {
                    vRdS = results.VSSF.VRks_nolever / results.VSSF.GammaMs_nolever;
                    vEds = results.RSVedMax;
                    beta = results.RSVedMax / (1.0 * results.VSSF.VRks_nolever / results.VSSF.GammaMs_nolever);
                }

                if(!results.VSSF.Relevant)
                    RSShearAllData.Add(new List<string>(RSFirstRow));
                else
                {
                    string betaStr = beta > 1.0 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", beta.ToString("P", ci)) : beta.ToString("P", ci);
                    string vRkStr = vRdS.ToString("F2", ci);
                    string vEdStr = vEds.ToString("F2", ci);

                    // A characteristic resistance VRks of zero or below shows infinite utilisation
                    // in red and a resistance of 0.0. This test uses VRks even when the values
                    // without lever arm are shown.
                    if(results.VSSF.VRks <= 0)
                    {
                        betaStr = "<Span Foreground=\"Red\">∞</Span>";
                        vRkStr = "0.0";
                    }

                    List<string> RSShearSecondData = new List<string>() {RSFirstRow[0], vEdStr, vRkStr, betaStr};
                    RSShearAllData.Add(RSShearSecondData);
                }
            }
            if(null != results.VCEF)
            {
                RSFirstRow[0] = Resources.GeneralResource.RSConcreteEdgeFailure;
                if(!results.VCEF.Relevant)
                    RSShearAllData.Add(new List<string>(RSFirstRow));
                else
                {
                    // The four Beta entries belong to four edges. Each one counts only when it
                    // beats the best so far, which starts at zero, and its edge is not the one
                    // named by VRSSF.Edge, so only positive utilisations are shown.
                    int maxId = 0;
                    string direction = "";
                    double beta = 0;
                    if(results.VCEF.Beta[0] > beta && results.VRSSF.Edge != 1)       // not for edge = 1
                    {
                        maxId = 0;
                        beta = results.VCEF.Beta[0];
                        // Maps the edge at index 0 to an axis and sign from nWallCase, and element
                        // 2 gets the opposite sign to element 1. Example: nWallCase 3 with
                        // wallIndex 2 gives "-y".
                        switch(nWallCase)   // get the orientation
                        {
                            case 0:
                                direction = wallIndex == 1 ? "-y" : "+y";
                                break;
                            case 1:
                            case 2:
                                direction = wallIndex == 1 ? "+x" : "-x";
                                break;
                            case 3:
                            case 6:
                                direction = wallIndex == 1 ? "+y" : "-y";
                                break;
                            case 4:
                            case 5:
                            case 7:
                            case 8:
                                direction = wallIndex == 1 ? "+x" : "-x";
                                break;
                        }
                    }
                    // Index 1 and index 3 are always the -z and +z edges, whatever the case.
                    if(results.VCEF.Beta[1] > beta && results.VRSSF.Edge != 8)   // not for edge = 8  
                    {
                        maxId = 1;
                        beta = results.VCEF.Beta[1];
                        direction = "-z";
                    }
                    if(results.VCEF.Beta[2] > beta && results.VRSSF.Edge != 2)   // not for edge = 2 
                    {
                        maxId = 2;
                        beta = results.VCEF.Beta[2];
                        // Index 2 is the edge opposite index 0, so each case gives the reverse
                        // sign.
                        switch(nWallCase)   //get the orientation
                        {
                            case 0:
                                direction = wallIndex == 1 ? "+y" : "-y";
                                break;
                            case 1:
                            case 2:
                                direction = wallIndex == 1 ? "-x" : "+x";
                                break;
                            case 3:
                            case 6:
                                direction = wallIndex == 1 ? "-y" : "+y";
                                break;
                            case 4:
                            case 5:
                            case 7:
                            case 8:
                                direction = wallIndex == 1 ? "-x" : "+x";
                                break;
                        }
                    }
                    if(results.VCEF.Beta[3] > beta && results.VRSSF.Edge != 4)   // not for edge = 4 
                    {
                        maxId = 3;
                        beta = results.VCEF.Beta[3];
                        direction = "+z";
                    }
                    // An empty direction means no edge qualified, or the winning in-plane edge had
                    // an nWallCase outside 0 to 8; in either case an n/a row is written.
                    if(direction != "" && results.VCEF.Relevant)
                    {
                        // The chosen index is written back to the results object as DecisiveCase,
                        // so building Text changes that value.
                        results.VCEF.DecisiveCase = maxId;
                        List<string> RSShearSecondData = new List<string>() {string.Format("{0} ({2} {1})", RSFirstRow[0], direction, Resources.GeneralResource.RSDirection), results.VCEF.Ved[maxId].ToString("F2", ci),
                            (results.VCEF.VRkc[maxId] / results.VCEF.GammaMce).ToString("F2", ci), results.VCEF.Beta[maxId] > 1.0 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VCEF.Beta[maxId].ToString("P", ci)) : results.VCEF.Beta[maxId].ToString("P", ci)};
                        RSShearAllData.Add(RSShearSecondData);

                        // A positive Beta_Vh adds a second row with the same action set against
                        // the smaller of VRdh and VRdhM. This row uses three decimals and the
                        // current culture instead of the invariant one.
                        if(results.VCEF.Beta_Vh > 0)
                        {
                            RSShearSecondData = new List<string>() {Resources.GeneralResource.RSKippmomentInkl, results.VCEF.Ved[maxId].ToString("F3"), System.Math.Min(results.VCEF.VRdh, results.VCEF.VRdhM).ToString("F3"), results.VCEF.Beta_Vh > 1.0 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VCEF.Beta_Vh.ToString("P")) : results.VCEF.Beta_Vh.ToString("P")};
                            RSShearAllData.Add(RSShearSecondData);
                        }
                    }
                    else
                        RSShearAllData.Add(new List<string>(RSFirstRow));
                }
            }
            if(null != results.VCPF)
            {
                RSFirstRow[0] = Resources.GeneralResource.RSConcretePryOutFailure;
                if(!results.VCPF.Relevant)
                    RSShearAllData.Add(new List<string>(RSFirstRow));
                else
                {
                    List<string> RSShearSecondData = new List<string>() {RSFirstRow[0], results.VCPF.Vedcp.ToString("F2", ci),
                        (results.VCPF.VRkcp / results.VCPF.GammaMcp).ToString("F2", ci), results.VCPF.Beta > 1.0 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VCPF.Beta.ToString("P", ci)) : results.VCPF.Beta.ToString("P", ci)};
                    RSShearAllData.Add(RSShearSecondData);
                }
            }
            WriteTableBlock(4, "", RSShearFirstCloum, RSShearAllData, null, null, rowBG, colBG, false, columnWidth, null, "Left", "Left", "Left", "Center");

            // The table is written only when a shear reinforcement result exists, the element has
            // shear reinforcement and an edge is set; every other combination falls into the empty
            // first block and writes nothing.
            if(null == results.VRSSF || !precastElement.IsSupplementaryReinforcedShear || results.VRSSF.Edge == (int)MinDistance.None)
            {
            }
            else        // Supplementray reinforcement on shear
            {
                List<string> SupReTShearFirstCloum = new List<string>() { "", "N" + Subscript("Ed") + " [kN]", "N" + Subscript("Rd") + " [kN]", Resources.GeneralResource.RSUtilisation };
                List<List<string>> SupReTShearAllData = new List<List<string>>();

                RSFirstRow[0] = Resources.GeneralResource.RSSupReSSteelFailure;
                if(!results.VRSSF.Relevant)
                    SupReTShearAllData.Add(new List<string>(RSFirstRow));
                else
                {
                    string direction = "";
                    // Width edges reuse the concrete-edge mapping for index 0 and index 2, and
                    // height edges are fixed to +y and -y. Any other edge leaves the direction in
                    // the label empty.
                    switch(results.VRSSF.Edge)
                    {
                        case (int)MinDistance.WidthCmin1:
                            switch(nWallCase)   // get the orientation
                            {
                                case 0:
                                    direction = wallIndex == 1 ? "-y" : "+y";
                                    break;
                                case 1:
                                case 2:
                                    direction = wallIndex == 1 ? "+x" : "-x";
                                    break;
                                case 3:
                                case 6:
                                    direction = wallIndex == 1 ? "+y" : "-y";
                                    break;
                                case 4:
                                case 5:
                                case 7:
                                case 8:
                                    direction = wallIndex == 1 ? "+x" : "-x";
                                    break;
                            }
                            break;
                        case (int)MinDistance.WidthCmin2:
                            switch(nWallCase)   //get the orientation
                            {
                                case 0:
                                    direction = wallIndex == 1 ? "+y" : "-y";
                                    break;
                                case 1:
                                case 2:
                                    direction = wallIndex == 1 ? "-x" : "+x";
                                    break;
                                case 3:
                                case 6:
                                    direction = wallIndex == 1 ? "-y" : "+y";
                                    break;
                                case 4:
                                case 5:
                                case 7:
                                case 8:
                                    direction = wallIndex == 1 ? "-x" : "+x";
                                    break;
                            }
                            break;
                        case (int)MinDistance.HeightCmin1:
                            direction = "+y";
                            break;
                        case (int)MinDistance.HeightCmin2:
                            direction = "-y";
                            break;
                        default:
                            break;
                    }

                    List<string> SupReTShearSecondData = new List<string>() {string.Format("{0} ({2} {1})", RSFirstRow[0], direction, Resources.GeneralResource.RSDirection), results.VRSSF.NEdre.ToString("F2", ci),
                        (results.VRSSF.NRkre / results.VRSSF.GammaMsre).ToString("F2", ci), results.VRSSF.Beta > 1.0 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VRSSF.Beta.ToString("P", ci)) : results.VRSSF.Beta.ToString("P", ci)};
                    SupReTShearAllData.Add(SupReTShearSecondData);
                }

                WriteTableBlock(4, "", SupReTShearFirstCloum, SupReTShearAllData, null, null, rowBG, colBG, false, columnWidth, null, "Left", "Left", "Left", "Center");
            }

            WriteFTextBlock(Resources.GeneralResource.RSCombinedFailure, null, false);
            List<string> RSCombFirstCloum = new List<string>() { "", SymbolCodes.beta + Subscript("N"), SymbolCodes.beta + Subscript("V"), Resources.GeneralResource.RSUtilisation };
            List<List<string>> RSCombAllData = new List<List<string>>();
            // The steel interaction row appears only when VCTSSF exists and is relevant.
            if(null != results.VCTSSF && results.VCTSSF.Relevant)
            {
                // The label is the quadratic steel interaction of the tension and shear ratios,
                // built as markup with subscripts and superscripts.
                RSFirstRow[0] = "(N" + Subscript("Ed") + "/N" + Subscript("Rd,s") + ")" + Superscript("2") + " + " + "(V" + Subscript("Ed") + "/V" + Subscript("Rd,s") + ")" + Superscript("2");
                if(!results.VCTSSF.Relevant)
                    RSCombAllData.Add(new List<string>(RSFirstRow));
                else
                {
                    string nBetaText = results.VCTSSF.NBeta.ToString("F2", ci);
                    string vBetaText = results.VCTSSF.VBeta.ToString("F2", ci);
                    string betaText = results.VCTSSF.Beta.ToString("P", ci);

                    // A ratio equal to double.MaxValue is shown as infinity, and the total then
                    // reads infinity as well; the red colour still follows the numeric Beta.
                    if (results.VCTSSF.NBeta == double.MaxValue)
                    {
                        nBetaText = "∞";
                        betaText = "∞";
                    }
                    if(results.VCTSSF.VBeta == double.MaxValue)
                    {
                        vBetaText = "∞";
                        betaText = "∞";
                    }

                    List<string> RSCombSecondData = new List<string>() {RSFirstRow[0], nBetaText
                    , vBetaText, results.VCTSSF.Beta > 1.0 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", betaText) : betaText};
                    RSCombAllData.Add(RSCombSecondData);
                }
            }
            if(null != results.VCTSOF && results.VCTSOF.Relevant)
            {
                // Picks the form of the label: the linear sum limited to 1.2 when (NBeta + VBeta)
                // / 1.2 is below the sum of the 1.5 powers, otherwise the 1.5-power form. Example:
                // NBeta 0.6 and VBeta 0.6 give 1.0 against about 0.93, so the 1.5-power label is
                // used. The sign is written as &lt;= because a bare < would break the markup.
                if((results.VCTSOF.NBeta + results.VCTSOF.VBeta) / 1.2 < Math.Pow(results.VCTSOF.NBeta, 1.500) + Math.Pow(results.VCTSOF.VBeta, 1.500))
                    RSFirstRow[0] = string.Format("{0}{1} + {0}{2} &lt;= 1.2", SymbolCodes.beta, Subscript("N"), Subscript("V"));
                else
                    RSFirstRow[0] = string.Format("{0}{2}{1} + {0}{3}{1} &lt;= 1", SymbolCodes.beta, Superscript("1.5"), Subscript("N"), Subscript("V"));

                // An Alpha within 0.01 of 2/3 overrides either label with the 2/3-power form.
                if(Math.Abs(results.VCTSOF.Alpha - 2.0 / 3.0) < 0.01)
                    RSFirstRow[0] = string.Format("{0}{2}{1} + {0}{3}{1} &lt;= 1", SymbolCodes.beta, Superscript("2/3"), Subscript("N"), Subscript("V"));

                if(!results.VCTSOF.Relevant)
                    RSCombAllData.Add(new List<string>(RSFirstRow));
                else
                {
                    string nBetaText = results.VCTSOF.NBeta.ToString("F2", ci);
                    string vBetaText = results.VCTSOF.VBeta.ToString("F2", ci);
                    string betaText = results.VCTSOF.Beta.ToString("P", ci);

                    if (results.VCTSOF.NBeta == double.MaxValue)
                    {
                        nBetaText = "∞";
                        betaText = "∞";
                    }
                    if(results.VCTSOF.VBeta == double.MaxValue)
                    {
                        vBetaText = "∞";
                        betaText = "∞";
                    }

                    List<string> RSCombSecondData = new List<string>() {RSFirstRow[0], nBetaText
                        , vBetaText, results.VCTSOF.Beta > 1.0 ? string.Format("<Span Foreground=\"Red\">{0}</Span>", betaText) : betaText};
                    RSCombAllData.Add(RSCombSecondData);
                }
            }
            else // CTS N/A
            {
                // When VCTSOF is missing or not relevant, an n/a interaction row is added, even if
                // the steel interaction row was written above.
                RSFirstRow[0] = Resources.GeneralResource.RSInteraction;
                RSCombAllData.Add(new List<string>(RSFirstRow));
            }

            WriteTableBlock(4, "", RSCombFirstCloum, RSCombAllData, null, null, rowBG, colBG, false, columnWidth, null, "Left", "Left", "Left", "Center");
            // Written at the end of each element summary, so it appears once per ResumeOfProofText
            // call.
            WriteFLine(Resources.GeneralResource.RSNA);
        }

		#region callbacks
		/// <summary>
		/// Text is raised before BG_Result because BG_Result reads isBCOK, which only a rebuild of
		/// Text refreshes. ValidationMessages is raised between them, since that rebuild refills
		/// the message lists.
		/// </summary>
		public void OnCalculated(object sender, IResults result)
        {
            firePropertyChangedEvent("Text");
			firePropertyChangedEvent("ValidationMessages");
			firePropertyChangedEvent("BG_Result");
		}

		#region visual
		/// <summary>
		/// Does nothing in the designer; otherwise attaches to the view controller again when the
		/// view is loaded.
		/// </summary>
		protected internal override void OnLoaded()
		{
			if(DesignerProperties.GetIsInDesignMode(new System.Windows.FrameworkElement()))
				return;
			if(null != ViewController)
			{
				ViewController.Attach(this);
			}
		}

		protected internal override void OnUnLoaded()
		{
		}

		/// <summary>
		/// Outside the designer, detaches from the view controller.
		/// </summary>
		public override void Dispose()
		{
			if(DesignerProperties.GetIsInDesignMode(new System.Windows.FrameworkElement()))
				return;
			if(null != ViewController)
				ViewController.Detach(this);
		}
		#endregion

		/// <summary>
		/// Only the first dot-separated part of the property name counts. Example:
		/// "PrecastEL1.Thickness" becomes "PrecastEL1", which raises Text and BG_Result.
		/// </summary>
		public void ModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            char[] more = new char[] { '.' };
            string[] split = e.PropertyName.Split(more, System.StringSplitOptions.RemoveEmptyEntries);
            string propStub = split[0];
            switch(propStub)
            {
                case "IModel":
                    firePropertyChangedEvent("Text");
					firePropertyChangedEvent("BG_Result");
					break;
				// A change of a results object only refreshes the background, not the page text.
				case "ResultsMITALOR":
				case "ResultsGARSARIX":
					firePropertyChangedEvent("BG_Result");
					break;
				case "ApplicationCase":
                case "Fastener1":
                case "Fastener2":
                case "Loads":
                case "PrecastEL1":
                case "PrecastEL2":
                    firePropertyChangedEvent("Text");
					firePropertyChangedEvent("BG_Result");
					break;
            }
        }

        /// <summary>
        /// Reports no object-level error through IDataErrorInfo.
        /// </summary>
        public string Error => null;

        /// <summary>
        /// Returns null for every column, so no bound field is flagged through IDataErrorInfo;
        /// input problems are reported through the message lists that InputValidationText fills.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = null;

                return result;
            }
        }
        #endregion
    }
}
