/*
 * Builds a position's report as WPF flow-document XAML in the shared string builder sb, turns it
 * into an XPS file, and then shows, converts or prints it. CreateXpsReport or
 * CreateXpsReportBackground first sets nWallCase and then calls DetailReport. DetailReport opens
 * the flow document, writes one MITALOR section and a second MITALOR or GARSARIX section, appends
 * the product list and closes the document. The XAML text is parsed back into a FlowDocument,
 * paginated and written into a temporary .xps file. showReport then uses the xpsReport and
 * reportFileName fields and the export format setting to open a PDF, preview it, print it or start
 * the XPS viewer.
 */
using SellaVia;
using SellaVia.Log;
using MITALOR.Contracts;
using SellaVia.PdfViewer;
using SellaVia.SoftReg;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Xml;
using PdfSharp.Xps;
using SellaVia.Measurement;

namespace MITALOR.ViewModel
{
    public partial class ReportGenerator : ResultViewModelBase
    {
        /// <summary>
        /// Appends the item list for the position to sb as a XAML figure. It picks part names by
        /// thread (M16 or other) and by whether the coupler's anchor type is A4. It counts shims
        /// from the joint gap and height adjustment plates from the thickness beyond 86 mm. Each
        /// part name is looked up in the itemno table, so a name missing from that table throws
        /// KeyNotFoundException.
        /// </summary>
        public void AddProductList()
        {
            sb.Append("<Section BreakPageBefore=\"true\">"); // Seitenumbruch erzwingen
            sb.Append("</Section>");

            // The paragraph and figure opened here stay open while the table and footnotes are
            // written, and they are closed only at the end of the method.
            sb.Append("<Paragraph KeepTogether=\"True\">");
            sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");
            sb.Append("<Paragraph>");
            sb.Append("<Span FontSize=\"14\">");
            sb.Append("<Bold>");
            sb.Append(Resources.GeneralResource.RSItemList + ": ");
            sb.Append("</Bold>");
            sb.Append("</Span>");
            sb.Append("<Span >");
            // The position name is inserted into XAML markup, so SecurityElement.Escape turns
            // characters such as < and & into entities that the XAML parser reads back as text.
            sb.Append(string.Format("({0}: {1}, {2}: {3})", Resources.GeneralResource.Position, System.Security.SecurityElement.Escape(pos2report.Name), Resources.GeneralResource.RSCount, pos2report.Common.Count));
            sb.Append("</Span>");
            sb.Append("</Paragraph>");

            // Header captions for the five table columns. Each row built below has exactly five
            // cells in this same order.
            List<string> info = new List<string>() { Resources.GeneralResource.RSPos, Resources.GeneralResource.RSItemName, Resources.GeneralResource.RSCount, Resources.GeneralResource.OrderNo, Resources.GeneralResource.RSHint };

            // When both fasteners are couplers, every part that goes per coupler is counted twice.
            // For example, a Common.Count of 4 gives nMITALORCount 8.
            bool bTwoMITALOR = (pos2report.Fastener1 is IPrecastCoupler) && (pos2report.Fastener2 is IPrecastCoupler);
            int nMITALORCount = bTwoMITALOR ? 2 * pos2report.Common.Count : pos2report.Common.Count;
            // Precondition: at least one fastener must be an IPrecastCoupler. Fastener1 is
            // preferred when both are couplers, and every later name choice is based on that
            // coupler.
            IPrecastCoupler mitalorAnchor = (pos2report.Fastener1 is IPrecastCoupler) ? (IPrecastCoupler)pos2report.Fastener1 : (IPrecastCoupler)pos2report.Fastener2;
            bool bA4 = mitalorAnchor.AnchorType.DeclaredName().Contains("A4");
            // Stays null when neither fastener is an IGarsarixAnchor. The bolt row, the order
            // number and the cast-in or nut row below depend on this case.
            IGarsarixAnchor garsarixAnchor = null;
            if (pos2report.Fastener1 is IGarsarixAnchor)
                garsarixAnchor = (IGarsarixAnchor)pos2report.Fastener1;
            else if (pos2report.Fastener2 is IGarsarixAnchor)
                garsarixAnchor = (IGarsarixAnchor)pos2report.Fastener2;

            // Maps each part name used in this method to its order number. The keys must match the
            // composed names exactly, including spaces and the letter case.
            Dictionary<string, string> itemno = new Dictionary<string, string>() {
            {"MITALOR3-100-T-HDG","1000204582" },{"MITALOR3-100-L-HDG", "1000204583"},
            {"MITALOR3-100-T-A4","1000211006" },{"MITALOR3-100-L-A4","1000211007"},
            {"MITALOR3-100-C-17-MG","1000204584" },{"MITALOR3-100-C-21-MG","1000204585"},
            {"MITALOR3-100-C-17-A4","1000211008" },{"MITALOR3-100-C-21-A4","1000211009"},
            {"MITALOR3-100-W-17-MG","1000204586" },{"MITALOR3-100-W-21-MG","1000204587"},
            {"MITALOR3-100-W-17-A4","1000211010" },{"MITALOR3-100-W-21-A4","1000211011"},

            {"MITALOR3-SW-100-17x2-HDG","1000204592" },{"MITALOR3-SW-100-17x3-HDG","1000204593" },{"MITALOR3-SW-100-17x5-HDG","1000204594" },
            {"MITALOR3-SW-100-17x2-A4","1000211012" },{"MITALOR3-SW-100-17x3-A4","1000211013" },{"MITALOR3-SW-100-17x5-A4","1000211014" },
            {"MITALOR3-SW-100-21x2-MG","1000201489" },{"MITALOR3-SW-100-21x3-MG","1000201490" },{"MITALOR3-SW-100-21x5-HDG","1000201491" },
            {"MITALOR3-SW-100-21x2-A4","1000211015" },{"MITALOR3-SW-100-21x3-A4","1000211016" },{"MITALOR3-SW-100-21x5-A4","1000211017" },

            {"MITALOR3-100-RF-BB","1000204588" },{"MITALOR3-100-RF-BB-MAG","1000204589" },{"MITALOR3-100-RF-BB-MAG-S","1000204590" },

            {"MITALOR3-100-RF-HA 10-SET","60001529"},{"MITALOR3-100-RF-HA 20-SET","60001530"},{"MITALOR3-100-RF-HA 30-SET","60001531"},{"MITALOR3-100-RF-HA 40-SET","60001532"},
            {"MITALOR3-100-RF-HA 10-MAG-SET","60001533"},{"MITALOR3-100-RF-HA 20-MAG-SET","60001534"},{"MITALOR3-100-RF-HA 30-MAG-SET","60001535"},{"MITALOR3-100-RF-HA 40-MAG-SET","60001536"},
            };

            // Both values are assigned but are not read anywhere in this method.
            string waConfigName = mitalorAnchor.Thread == "M16" ? "1x17mm" : "1x21mm";
            string sWasherConfigName = mitalorAnchor.Thread == "M16" ? "2x17mm" : "2x21mm";
            string inplateName = "", outplateName = "", shim2Name = "", shim3Name = "", shim5Name = "";
            // Any thread other than "M16" falls to the 21 mm variants. The bA4 flag picks the A4
            // names instead of the MG or HDG names.
            if (!bA4)
            {
                inplateName = mitalorAnchor.Thread == "M16" ? "MITALOR3-100-C-17-MG" : "MITALOR3-100-C-21-MG";
                outplateName = mitalorAnchor.Thread == "M16" ? "MITALOR3-100-W-17-MG" : "MITALOR3-100-W-21-MG";
                shim2Name = mitalorAnchor.Thread == "M16" ? "MITALOR3-SW-100-17x2-HDG" : "MITALOR3-SW-100-21x2-MG";
                shim3Name = mitalorAnchor.Thread == "M16" ? "MITALOR3-SW-100-17x3-HDG" : "MITALOR3-SW-100-21x3-MG";
                shim5Name = mitalorAnchor.Thread == "M16" ? "MITALOR3-SW-100-17x5-HDG" : "MITALOR3-SW-100-21x5-HDG";
            }
            else
            {
                inplateName = mitalorAnchor.Thread == "M16" ? "MITALOR3-100-C-17-A4" : "MITALOR3-100-C-21-A4";
                outplateName = mitalorAnchor.Thread == "M16" ? "MITALOR3-100-W-17-A4" : "MITALOR3-100-W-21-A4";
                shim2Name = mitalorAnchor.Thread == "M16" ? "MITALOR3-SW-100-17x2-A4" : "MITALOR3-SW-100-21x2-A4";
                shim3Name = mitalorAnchor.Thread == "M16" ? "MITALOR3-SW-100-17x3-A4" : "MITALOR3-SW-100-21x3-A4";
                shim5Name = mitalorAnchor.Thread == "M16" ? "MITALOR3-SW-100-17x5-A4" : "MITALOR3-SW-100-21x5-A4";
            }

            // Gives an empty order number when there is no GARSARIX anchor. The value is used only
            // in the cast-in anchor row, which is written only when an anchor exists.
            string pr_itemNo = garsarixAnchor != null ? garsarixAnchor.OrderNo : "";

            // One shim of the first two kinds is always listed. The count of the third kind grows
            // by one for each 5 mm step of the joint gap, up to 20 mm. For example, a gap of 12 mm
            // gives nShim5 = 2. A gap above 20 mm matches no branch and leaves nShim5 at 0.
            int nShim2 = 1; int nShim3 = 1;
            int nShim5 = 0;
            if (pos2report.PrecastEL2.Gap[Linear.mm] <= 5)
            { nShim5 = 0; }
            else if ((pos2report.PrecastEL2.Gap[Linear.mm] <= 10))
            { nShim5 = 1; }
            else if ((pos2report.PrecastEL2.Gap[Linear.mm] <= 15))
            { nShim5 = 2; }
            else if ((pos2report.PrecastEL2.Gap[Linear.mm] <= 20))
            { nShim5 = 3; }
            double T2F = 86;
    // Measures how far the larger TR of the two precast elements goes beyond the fixed 86 mm. A
    // result of 0 or less means no height adjustment plates are listed.
    double SpaltSchraube = Math.Max(pos2report.PrecastEL1.TR[Linear.mm], pos2report.PrecastEL2.TR[Linear.mm]) - T2F;

            int nShim2M10 = 0;
            int nShim1M10 = 0;
            int nShim3M10 = 0;
            int nShim5M10 = 0;
            // Above 40 mm, plates are added greedily, starting from one 40 plate. Each pass adds
            // the largest plate (40, 30, 20 or 10) that still fits inside the remaining
            // difference, and then recomputes the total. For example, 64 mm gives one 40 plate and
            // one 30 plate, for a total of 70. A value of 130 mm gives three 40 plates and one 10
            // plate.
            if (SpaltSchraube > 40)
            {
                nShim5M10 = 1;
                double gap = 40;
                while (SpaltSchraube > gap)
                {
                    // The loop runs only while the difference is above zero, and the last branch
                    // catches any positive value. So every pass adds a plate and raises gap by at
                    // least 10, which means the loop always ends.
                    if (SpaltSchraube - gap > 30) { nShim5M10++; }
                    else if (SpaltSchraube - gap > 20) { nShim3M10++; }
                    else if (SpaltSchraube - gap > 10) { nShim2M10++; }
                    else if (SpaltSchraube - gap > 0) { nShim1M10++; }
                    // The total is rebuilt from all four counters on each pass, so the loop
                    // condition compares against the full plate height chosen so far.
                    gap = nShim1M10 * 10 + nShim2M10 * 20 + nShim3M10 * 30 + nShim5M10 * 40;
                }
            }
            else if (SpaltSchraube > 30)
            { nShim5M10 = 1; }
            else if (SpaltSchraube > 20)
            { nShim3M10 = 1; }
            else if (SpaltSchraube > 10)
            { nShim2M10 = 1; }
            else if (SpaltSchraube > 0)
            { nShim1M10 = 1; }
            // Each inner list is one table row with the five cells named in info.
            List<List<string>> rows = new List<List<string>>();
            List<string> rowitems;

            // Format "#" writes a count of 0 as an empty string. So a Common.Count of 0 leaves the
            // quantity cell blank.
            rowitems = new List<string>() { "MITALOR 3", mitalorAnchor.Name, nMITALORCount.ToString("#"), itemno[mitalorAnchor.Name], bTwoMITALOR ? "MITALOR to MITALOR connection" : "" };
            rows.Add(rowitems);
            rowitems = new List<string>() { Resources.GeneralResource.RSSerratedPlate, inplateName, nMITALORCount.ToString("#"), itemno[inplateName], "" };
            rows.Add(rowitems);
            rowitems = new List<string>() { Resources.GeneralResource.RSWasher, outplateName, nMITALORCount.ToString("#"), itemno[outplateName], "" };
            rows.Add(rowitems);

            // A shim row is built first and added only when its count is positive. The shared
            // caption appears only on the first shim row that is actually listed.
            rowitems = new List<string>() { Resources.GeneralResource.RSShims, shim2Name, string.Format("{0}{1}", nShim2, Superscript("**")), itemno[shim2Name], "" };
            if (nShim2 > 0) rows.Add(rowitems);
            rowitems = new List<string>() { (nShim2 == 0) ? Resources.GeneralResource.RSShims : "", shim3Name, string.Format("{0}{1}", nShim3, Superscript("**")), itemno[shim3Name], "" };
            if (nShim3 > 0) rows.Add(rowitems);
            rowitems = new List<string>() { (nShim2 == 0 && nShim3 == 0) ? Resources.GeneralResource.RSShims : "", shim5Name, string.Format("{0}{1}", nShim5, Superscript("**")), itemno[shim5Name], "" };
            if (nShim5 > 0) rows.Add(rowitems);

            // This length is added only when there is no GARSARIX anchor: 13 for M16 and 16
            // otherwise.
            int prohhllen = (mitalorAnchor.Thread == "M16") ? 13 : 16;
            int iSchraubenlaenge2 = (garsarixAnchor != null) ? GetScrewLength(garsarixAnchor)
                : (int)(mitalorAnchor.T2Fix * 2 + pos2report.PrecastEL2.Gap[Linear.mm] + prohhllen);
            // For A4 the material part is left empty, so that spot in the bolt text collapses to
            // two spaces.
            string strKS_garsarix = (garsarixAnchor != null) ? string.Format("HSK {0}x{1} {2} {3} DIN933", garsarixAnchor.Thread, iSchraubenlaenge2, (bA4 ? "" : garsarixAnchor.MatName), garsarixAnchor.ScrewStrengthClass)
                                                : string.Format("HSK {0}x{1} {2} {3} DIN933", mitalorAnchor.Thread, iSchraubenlaenge2, (bA4 ? "" : "HDG"), mitalorAnchor.ScrewStrengthClass);

            // The order cell shows the "procured on site" text unless a known M16 length is found
            // below.
            string onSite = $"{Resources.GeneralResource.RSProcuredOnSite}";
            // Only M16 bolts of 50, 55, 60, 65 or 70 get an order number, chosen by bA4. Any other
            // thread or length keeps the on-site text.
            if (strKS_garsarix.StartsWith("HSK M16"))
            {
                switch (iSchraubenlaenge2)
                {
                    case 50:
                        onSite = bA4 ? "7000204652" : "7000204647";
                        break;
                    case 55:
                        onSite = bA4 ? "7000204653" : "7000204648";
                        break;
                    case 60:
                        onSite = bA4 ? "7000200334" : "7000204649";
                        break;
                    case 65:
                        onSite = bA4 ? "7000204654" : "7000204650";
                        break;
                    case 70:
                        onSite = bA4 ? "7000204655" : "7000204651";
                        break;
                }
            }
            // One bolt is listed per position count, not per coupler, even when there are two
            // couplers.
            rowitems = new List<string>() { Resources.GeneralResource.RSFixingBolt, strKS_garsarix, pos2report.Common.Count.ToString("#"), onSite, "" };
            rows.Add(rowitems);

            // With a GARSARIX anchor the cast-in anchor is listed. Otherwise a nut with the
            // coupler's thread is listed, with the same count.
            if (garsarixAnchor != null)
            {
                rowitems = new List<string>() { Resources.GeneralResource.RSCastInAnchor, "GARSARIX " + garsarixAnchor.Name, pos2report.Common.Count.ToString("#"), pr_itemNo, "" };
                rows.Add(rowitems);
            }
            else
            {
                rowitems = new List<string>() { Resources.GeneralResource.RSNut, string.Format(" DIN934 {0} {1}", mitalorAnchor.Thread, bA4 ? "A4" : "HDG"), pos2report.Common.Count.ToString("#"), "", "" };
                rows.Add(rowitems);
            }

            // Three recess former rows are written in a row. Only the first carries a quantity,
            // marked with one asterisk; the other two rows have an empty quantity cell. Each name
            // cell contains a LineBreak element that separates the alternative label from the part
            // name.
            rowitems = new List<string>() { Resources.GeneralResource.RSRecessFormer, $"{Resources.GeneralResource.RSAlternative} 1:<LineBreak/>MITALOR3-100-RF-BB", string.Format("{0}{1}", pos2report.Common.Count, Superscript("*")), itemno["MITALOR3-100-RF-BB"], Resources.GeneralResource.RSRecessFormerScrew };
            rows.Add(rowitems);
            rowitems = new List<string>() { "", $"{Resources.GeneralResource.RSAlternative} 2:<LineBreak/>MITALOR3-100-RF-BB-MAG", "", itemno["MITALOR3-100-RF-BB-MAG"], Resources.GeneralResource.RSRecessFormerMag };
            rows.Add(rowitems);
            rowitems = new List<string>() { "", $"{Resources.GeneralResource.RSAlternative} 3:<LineBreak/>MITALOR3-100-RF-BB-MAG-S", "", itemno["MITALOR3-100-RF-BB-MAG-S"], Resources.GeneralResource.RSRecessFormerMagS };
            rows.Add(rowitems);

            // Each height adjustment plate size that has been chosen adds two rows: one with the
            // quantity and one magnetic alternative without a quantity. The quantity is the
            // position count times the number of plates. For example, 4 positions with two 40
            // plates give 8.
            if (nShim1M10 > 0)
            {
                rowitems = new List<string>() { Resources.GeneralResource.RSHeightAdjustmentPlate, "MITALOR3-100-RF-HA 10-SET", string.Format("{0}{1}", pos2report.Common.Count * nShim1M10, Superscript("*")), itemno["MITALOR3-100-RF-HA 10-SET"], Resources.GeneralResource.RSScrewFixingFormer };
                rows.Add(rowitems);
                rowitems = new List<string>() { "", $"{Resources.GeneralResource.RSAlternative}:<LineBreak/>MITALOR3-100-RF-HA 10-MAG-SET", "", itemno["MITALOR3-100-RF-HA 10-MAG-SET"], Resources.GeneralResource.RSMagneticRecessFormer };
                rows.Add(rowitems);
            }
            if (nShim2M10 > 0)
            {
                rowitems = new List<string>() { Resources.GeneralResource.RSHeightAdjustmentPlate, "MITALOR3-100-RF-HA 20-SET", string.Format("{0}{1}", pos2report.Common.Count * nShim2M10, Superscript("*")), itemno["MITALOR3-100-RF-HA 20-SET"], Resources.GeneralResource.RSScrewFixingFormer };
                rows.Add(rowitems);
                rowitems = new List<string>() { "", $"{Resources.GeneralResource.RSAlternative}:<LineBreak/>MITALOR3-100-RF-HA 20-MAG-SET", "", itemno["MITALOR3-100-RF-HA 20-MAG-SET"], Resources.GeneralResource.RSMagneticRecessFormer };
                rows.Add(rowitems);
            }
            if (nShim3M10 > 0)
            {
                rowitems = new List<string>() { Resources.GeneralResource.RSHeightAdjustmentPlate, "MITALOR3-100-RF-HA 30-SET", string.Format("{0}{1}", pos2report.Common.Count * nShim3M10, Superscript("*")), itemno["MITALOR3-100-RF-HA 30-SET"], Resources.GeneralResource.RSScrewFixingFormer };
                rows.Add(rowitems);
                rowitems = new List<string>() { "", $"{Resources.GeneralResource.RSAlternative}:<LineBreak/>MITALOR3-100-RF-HA 30-MAG-SET", "", itemno["MITALOR3-100-RF-HA 30-MAG-SET"], Resources.GeneralResource.RSMagneticRecessFormer };
                rows.Add(rowitems);
            }
            if (nShim5M10 > 0)
            {
                rowitems = new List<string>() { Resources.GeneralResource.RSHeightAdjustmentPlate, "MITALOR3-100-RF-HA 40-SET", string.Format("{0}{1}", pos2report.Common.Count * nShim5M10, Superscript("*")), itemno["MITALOR3-100-RF-HA 40-SET"], Resources.GeneralResource.RSScrewFixingFormer };
                rows.Add(rowitems);
                rowitems = new List<string>() { "", $"{Resources.GeneralResource.RSAlternative}:<LineBreak/>MITALOR3-100-RF-HA 40-MAG-SET", "", itemno["MITALOR3-100-RF-HA 40-MAG-SET"], Resources.GeneralResource.RSMagneticRecessFormer };
                rows.Add(rowitems);
            }

            string headerTextColor = "Black";
            // Column widths follow the same order as the five header captions.
            List<int> colWidths = new List<int> { 150, 200, 50, 120, 200 };
            WriteTableBlock(5, "", info, rows, "", "", "", headerTextColor, true, colWidths, null, "Center", "Center", "Center", "Center");

            // These footnotes explain the single and double asterisks used in the quantity cells
            // above.
            WriteFLine(Superscript("*") + " " + Resources.GeneralResource.RSRecessFormerHint);
            WriteFLine(Superscript("**") + " " + Resources.GeneralResource.RSShimsCountHint);

            // Closes the figure and the paragraph opened at the start of the method. The table and
            // footnotes must already be written at this point.
            sb.Append("</Figure>");
            sb.Append("</Paragraph>");
        }


        /// <summary>
        /// Writes one MITALOR section: the title, the inputs, a page break, the proof details (only
        /// when bFull), the proof summary and a coloured overall verdict. Nothing is written when
        /// pos2report or results is null.
        /// </summary>
        public void DetailReportMITALOR(IResults results)
        {
            if (pos2report == null) return;
            if (results == null) return;

            CultureInfo myCulture = CultureInfo.InvariantCulture;
            WriteFLine();
            WriteFLine($"{Resources.GeneralResource.RSReportTitleMITALOR}", "Black", true, "", "16", false);
            // Fastener1 is reported only while nWallCase is below 6. DetailReport raises nWallCase
            // by 6 before a second MITALOR section, so that call falls through to Fastener2 and
            // PrecastEL2.
            if (pos2report.Fastener1 is IPrecastCoupler && nWallCase < 6)
                AddMITALORInputsToReport((IPrecastCoupler)pos2report.Fastener1, pos2report.PrecastEL1, results);
            else if (pos2report.Fastener2 is IPrecastCoupler)
                AddMITALORInputsToReport((IPrecastCoupler)pos2report.Fastener2, pos2report.PrecastEL2, results);

            // Forces a page break between the inputs and the proof details.
            sb.Append("<Section BreakPageBefore=\"true\">");
            sb.Append("</Section>");

            if (bFull)
            {
                if (pos2report.Fastener1 is IPrecastCoupler && nWallCase < 6)
                    AddMITALORProofDetailsToReport((IPrecastCoupler)pos2report.Fastener1, pos2report.PrecastEL1, results);
                else if (pos2report.Fastener2 is IPrecastCoupler)
                    AddMITALORProofDetailsToReport((IPrecastCoupler)pos2report.Fastener2, pos2report.PrecastEL2, results);
            }

            if (pos2report.Fastener1 is IPrecastCoupler && nWallCase < 6)
                ResumeOfProofText(pos2report.PrecastEL1, results);
            else if (pos2report.Fastener2 is IPrecastCoupler)
                ResumeOfProofText(pos2report.PrecastEL2, results);

            // The verdict line depends only on results.IsFailed: red when it is set, green
            // otherwise.
            if (results.IsFailed)
            {
                WriteFLine(Resources.GeneralResource.NotAllSingleProofsAreSuccessful, "Red", true, "Center", "16", false);
            }
            else
            {
                WriteFLine(Resources.GeneralResource.ProofsAreSuccessful, "Green", true, "Center", "16", false);
            }
        }

        /// <summary>
        /// Writes the GARSARIX section, following the same sequence as DetailReportMITALOR. It then
        /// adds a hint block whose entries depend on the reinforcement flags and on the results.
        /// Nothing is written when pos2report or results is null.
        /// </summary>
        public void DetailReportGARSARIX(IResults results)
        {
            if (pos2report == null) return;
            if (results == null) return;

            CultureInfo myCulture = CultureInfo.InvariantCulture;
            // EC2 is set to true here, so the DEMUEC2 title and the _EC2 proof detail method are
            // the branches that run.
            bool EC2 = true;
            if (EC2)
                WriteFLine($"{Resources.GeneralResource.RSReportTitleDEMUEC2}", "Black", true, "", "16", false);
            else
                WriteFLine($"{Resources.GeneralResource.RSReportTitleGARSARIX}", "Black", true, "", "16", false);
            if (pos2report.Fastener1 is IGarsarixAnchor)
                AddGARSARIXInputsToReport((IGarsarixAnchor)pos2report.Fastener1, pos2report.PrecastEL1, results);
            else if (pos2report.Fastener2 is IGarsarixAnchor)
                AddGARSARIXInputsToReport((IGarsarixAnchor)pos2report.Fastener2, pos2report.PrecastEL2, results);

            sb.Append("<Section BreakPageBefore=\"true\">");
            sb.Append("</Section>");

            if (bFull)
            {
                if (EC2)
                {
                    if (pos2report.Fastener1 is IGarsarixAnchor)
                        AddGARSARIXProofDetailsToReport_EC2((IGarsarixAnchor)pos2report.Fastener1, pos2report.PrecastEL1, results);
                    else if (pos2report.Fastener2 is IGarsarixAnchor)
                        AddGARSARIXProofDetailsToReport_EC2((IGarsarixAnchor)pos2report.Fastener2, pos2report.PrecastEL2, results);
                }
                else
                {
                    if (pos2report.Fastener1 is IGarsarixAnchor)
                        AddGARSARIXProofDetailsToReport((IGarsarixAnchor)pos2report.Fastener1, pos2report.PrecastEL1, results);
                    else if (pos2report.Fastener2 is IGarsarixAnchor)
                        AddGARSARIXProofDetailsToReport((IGarsarixAnchor)pos2report.Fastener2, pos2report.PrecastEL2, results);
                }
            }

            // These are two separate checks rather than else-if, so a summary is written for each
            // fastener that is an IGarsarixAnchor.
            if (pos2report.Fastener1 is IGarsarixAnchor)
                ResumeOfProofText(pos2report.PrecastEL1, results);
            if (pos2report.Fastener2 is IGarsarixAnchor)
                ResumeOfProofText(pos2report.PrecastEL2, results);

            if (results.IsFailed)
            {
                WriteFLine(Resources.GeneralResource.NotAllSingleProofsAreSuccessful, "Red", true, "Center", "16", false);
            }
            else
            {
                WriteFLine($"{Resources.GeneralResource.ProofsAreSuccessful}", "Green", true, "Center", "16", false);
            }

            //Verweis auf Hinweis (GARSARIX)
            List<string> hints = new List<string>();
            // Every hint group starts with an empty entry, which writes a blank line before the
            // group.
            hints.Add("");
            hints.Add(Resources.GeneralResource.RSHintLines1);
            // The element that goes with the GARSARIX anchor is chosen: PrecastEL1 when Fastener1
            // is one, otherwise PrecastEL2.
            var precastEl = (pos2report.Fastener1 is IGarsarixAnchor) ? pos2report.PrecastEL1 : pos2report.PrecastEL2;
            // The splitting hint is added only when the element is splitting reinforced and
            // RSNedMax is positive.
            if (precastEl.IsSplittingReinforced && results.RSNedMax > 0)
            {
                hints.Add("");
                hints.Add(Resources.GeneralResource.RSSplitHintTitle);
                hints.Add(Resources.GeneralResource.RSHintLines4);
            }
            if (precastEl.IsSupplementaryReinforced && results.VRTSF.Relevant)
            {
                hints.Add("");
                hints.Add(Resources.GeneralResource.RSSupReTHintTitle);
                hints.Add(Resources.GeneralResource.RSSupReTHint);
            }
            // The shear reinforcement hint needs the element flag, a relevant VRSSF result and a
            // non-zero VRSSF.Edge.
            if (precastEl.IsSupplementaryReinforcedShear && results.VRSSF.Relevant && results.VRSSF.Edge != 0)
            {
                hints.Add("");
                hints.Add(Resources.GeneralResource.RSSupReSHintTitle);
                hints.Add(Resources.GeneralResource.RSSupReSHint);
            }

            hints.Add("");
            hints.Add(Resources.GeneralResource.RSHintLines5);
            WriteFTextBlock(Resources.GeneralResource.RSHintLinesHeader, hints, false);
        }

        /// <summary>
        /// Erstellt den Bericht in Form eines formatierten XAML-Dokuments
        /// </summary>
        /// <returns>Liefert den XAML-Text des Berichts als Ergebnis</returns>
        public string DetailReport()
        {
            // With no position, an empty string is returned and the flow document is never opened.
            if (pos2report == null) return string.Empty;

            CultureInfo myCulture = CultureInfo.InvariantCulture;

            // InitFlowDocument must run before anything is appended, and ExitFlowDocument must run
            // before sb.ToString. Otherwise the text would not form a complete FlowDocument for
            // XamlReader.
            InitFlowDocument("Arial", "12", "650");

            // When Fastener1 is a coupler, the MITALOR section is written first with wallIndex 1.
            // The second section uses wallIndex 2, and it is MITALOR again when Fastener2 is also
            // a coupler. Otherwise the order is MITALOR with wallIndex 2, followed by GARSARIX
            // with wallIndex 1.
            if (pos2report.Fastener1 is IPrecastCoupler)
            {
                wallIndex = 1;
                DetailReportMITALOR(pos2report.ResultsMITALOR);
                sb.Append("<Section BreakPageBefore=\"true\">");
                sb.Append("</Section>");

                wallIndex = 2;
                if (pos2report.Fastener2 is IPrecastCoupler)
                {
                    // Adding 6 makes the next DetailReportMITALOR call skip Fastener1 and report
                    // Fastener2. In that case it is passed ResultsGARSARIX.
                    nWallCase += 6;
                    DetailReportMITALOR(pos2report.ResultsGARSARIX);
                }
                else DetailReportGARSARIX(pos2report.ResultsGARSARIX);
            }
            else
            {
                wallIndex = 2;
                DetailReportMITALOR(pos2report.ResultsMITALOR);
                sb.Append("<Section BreakPageBefore=\"true\">");
                sb.Append("</Section>");

                wallIndex = 1;
                DetailReportGARSARIX(pos2report.ResultsGARSARIX);
            }
            //Produktliste
            AddProductList();
            // The product list is appended after all sections, so it ends up on the last pages of
            // the report.
            ExitFlowDocument();

            return sb.ToString();
        }

        /// <summary>
        /// Writes the report into a new, randomly named .xps file in the temp folder. It stores the
        /// page count and the path in PageCount and ReportFileName, and returns the document, which
        /// is still open. It returns null when there is no position.
        /// </summary>
        public XpsDocument CreateXpsReport()
        {
            XpsDocument doc = null;

            try
            {
                // Open a new XPS-document, to write the resulting page(s) into an .xps file.
                if (pos2report == null) return null;
                // GetRandomFileName returns a name with its own extension, and ".xps" is added
                // after it.
                string path = Path.GetTempPath() + Path.GetRandomFileName();
                path += ".xps";
                doc = new XpsDocument(
                  path, FileAccess.ReadWrite);

                XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(doc);

                {
                    // Seitenzähler auf 0 setzen
                    this.PageCount = 0;

                    // Zu druckende Seite im XAML-Format erstellen
                    nWallCase = (pos2report.Fastener1 is IPrecastCoupler) ? pos2report.ApplicationCase : pos2report.ApplicationCase + 3; // 0-5 Hekwand1, 6-11 Hekwand2
                    string paginatorSource = DetailReport();

                    // Zu druckende Seite aus dem XAML-Format erzeugen
                    System.IO.StringReader stringReader = new StringReader(paginatorSource);
                    System.Xml.XmlReader xmlReader = XmlReader.Create(stringReader);
                    // The XAML text is parsed back into live WPF objects. Malformed markup from
                    // any writer method throws here and reaches the catch block.
                    FlowDocument pageContent = XamlReader.Load(xmlReader) as FlowDocument;
                    DocumentPaginator paginatorSrc = ((IDocumentPaginatorSource)pageContent).DocumentPaginator;

                    // The wrapper receives the inner paginator, two Size values and the page
                    // numbering settings. It is the object that is written and whose PageCount is
                    // stored.
                    paginatorSrc = new DocumentPaginatorWrapper(paginatorSrc,
                      new Size(794, 1123), new Size(24, 24), Pos2Report, PageStartNr, PageNrPrefix, PageNrSuffix, Showwatermaker);

                    // XpsDocument writen.
                    writer.Write(paginatorSrc);
                    // The page count is read after Write, once pagination has run.
                    PageCount = paginatorSrc.PageCount;
                    ReportFileName = path;
                    stringReader.Dispose();
                    xmlReader.Dispose();
                }

                return doc;
            }

            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Same flow as CreateXpsReport, but it is meant to be called off the UI thread. Only the
        /// report text is built on the calling thread.
        /// </summary>
        public XpsDocument CreateXpsReportBackground() //Background Thread
        {
            XpsDocument doc = null;

            try
            {
                // Open a new XPS-document, to write the resulting page(s) into an .xps file.
                if (pos2report == null) return null;

                string path = Path.GetTempPath() + Path.GetRandomFileName();
                path += ".xps";
                doc = new XpsDocument(
                  path, FileAccess.ReadWrite);

                XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(doc);

                {
                    // Seitenzähler auf 0 setzen
                    this.PageCount = 0;

                    // Zu druckende Seite im XAML-Format erstellen
                    nWallCase = (pos2report.Fastener1 is IPrecastCoupler) ? pos2report.ApplicationCase : pos2report.ApplicationCase + 3; // 0-5 HEKwall1, 6-11 HEKwall2
                    string paginatorSource = DetailReport();

                    // Zu druckende Seite aus dem XAML-Format erzeugen
                    System.IO.StringReader stringReader = new StringReader(paginatorSource);
                    System.Xml.XmlReader xmlReader = XmlReader.Create(stringReader);
                    FlowDocument tmpDoc = new FlowDocument();

                    // Erstellen des Pagincators in der oberflaeche
                    this.Dispatcher.Invoke(() =>
                    {
                        tmpDoc = XamlReader.Load(xmlReader) as FlowDocument;
                        DocumentPaginator paginatorSrc = ((IDocumentPaginatorSource)tmpDoc).DocumentPaginator;

                        paginatorSrc = new DocumentPaginatorWrapper(paginatorSrc,
                            new Size(794, 1123), new Size(24, 24), Pos2Report, PageStartNr, PageNrPrefix, PageNrSuffix, Showwatermaker);
                        // XpsDocument writen.
                        writer.Write(paginatorSrc);
                        PageCount = paginatorSrc.PageCount;
                    });
                    // The path is stored only after the dispatcher call has finished writing the
                    // file.
                    ReportFileName = path;
                }

                return doc;
            }

            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Presents the report according to the "Report/ExportFormat" setting. "Pdf" opens a
        /// converted PDF, "Preview" shows it in a dialog, "Printer" prints it, and any other value
        /// opens the XPS viewer. It does nothing when xpsReport is null.
        /// </summary>
        public void showReport()
        {
            try
            {
                if (xpsReport == null) return;

                string exportType = SellaVia.Setting.GetValue<string>("Report", "ExportFormat", "");
                string filename = reportFileName;
                // Replaces the last three characters with "pdf". For example, "abc.xps" becomes
                // "abc.pdf". This relies on the path ending in "xps".
                filename = filename.Substring(0, filename.Length - 3);
                filename += "pdf";
                try
                {
                    if (exportType == "Pdf" || exportType == "Preview")
                    {
                        // The XPS package is closed before conversion, so the file can be read
                        // from disk.
                        xpsReport.Close();
                        // Conversion happens only when no PDF of that name exists yet, so an
                        // existing PDF is reused as it is.
                        if (File.Exists(reportFileName) && !File.Exists(filename))
                            XpsConverter.Convert(reportFileName, filename, 0);
                        if (File.Exists(filename))
                        {
                            if (exportType == "Preview")
                            {
                                PdfPreview dlgPrev = new PdfPreview(filename);
                                dlgPrev.Title = Resources.MenuResource.BtNamePreview;
                                dlgPrev.ShowDialog();
                                // In preview mode the PDF is deleted once the dialog closes. In
                                // "Pdf" mode it is kept, so the program started by the shell can
                                // use it.
                                File.Delete(filename);

                            }
                            else
                            {
                                // UseShellExecute lets the system open the PDF with the
                                // application registered for that file type.
                                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(filename) { UseShellExecute = true });
                            }
                        }
                        else
                            throw new Exception("file(" + filename + ") not found.");
                    }
                    else if (exportType == "Printer")
                    {
                        // After printing, the method returns at once, so the .xps file is not
                        // deleted by the cleanup at the end.
                        InvokePrint(xpsReport);
                        xpsReport.Close();
                        xpsReport = null;
                        return;
                    }
                    else
                    {
                        System.Diagnostics.ProcessStartInfo start =
                                        new System.Diagnostics.ProcessStartInfo("xpsrchvw.exe");
                        start.Arguments = "\"" + reportFileName + "\"";
                        start.Verb = "open";

                        xpsReport.Close();
                        if (File.Exists(reportFileName))
                        {
                            // WaitForExit blocks until the viewer is closed, and only then does
                            // the method go on to delete the file.
                            using (System.Diagnostics.Process xpsrchvwProcess = System.Diagnostics.Process.Start(start))
                            {
                                xpsrchvwProcess.WaitForExit();
                            }
                        }
                        else
                            throw new Exception("file(" + reportFileName + ") not found.");
                    }

                }
                catch (Exception e)
                {
                    // Any failure in the chosen mode falls back to the XPS viewer when the file
                    // still exists. When the file is missing, a message box is shown instead. In
                    // both cases the method returns without deleting the file.
                    if (File.Exists(reportFileName))
                    {
                        System.Diagnostics.ProcessStartInfo start =
                                        new System.Diagnostics.ProcessStartInfo("xpsrchvw.exe");
                        start.Arguments = "\"" + reportFileName + "\"";
                        start.Verb = "open";

                        xpsReport.Close();
                        using (System.Diagnostics.Process xpsrchvwProcess = System.Diagnostics.Process.Start(start))
                        {
                            // Process.Start can return null when no new process is started, so
                            // WaitForExit is called only when a process object was returned.
                            if (xpsrchvwProcess != null)
                                xpsrchvwProcess.WaitForExit();
                            else
                                MessageBox.Show("unexpected Exception in ReportGenerator::showReport(): " + e.Message);
                        }
                    }
                    else
                    {
                        xpsReport.Close();
                        MessageBox.Show("file(" + reportFileName + ") not found.");
                    }
                    xpsReport = null;
                    return;
                }
                // This is reached only after a successful Pdf, Preview or viewer path. The
                // temporary .xps file is removed and the field is cleared.
                File.Delete(reportFileName);
                xpsReport.Close();
                xpsReport = null;
            }
            catch (Exception e)
            {
                // Any error, including ones from the fallback handler, is rethrown as a new
                // exception that keeps only the original message.
                throw new Exception("unexpected Exception in ReportGenerator::showReport(): " + e.Message);
            }
        }
    }
}
