/*
 * Writes the input-data section of a MITALOR anchor report into the shared markup buffer sb,
 * reading from the coupler, the precast element, the results object and the class's pos2report
 * state. The single method builds the section from top to bottom in a fixed order: a product image
 * with its caption, a geometry table, a concrete and reinforcement table, optional
 * supplementary-reinforcement tables, a load table, an anchor-configuration note and a figure with
 * three result images. Headings go through WriteFTextBlock and tabular data through
 * WriteTableBlock. WriteTableBlock is given one reused list of three-string rows (label, symbol,
 * value) that is cleared after each table. Numbers are formatted with invC and get fixed unit
 * suffixes such as " [mm]" or " [kN]".
 */
namespace MITALOR.ViewModel
{
    using SellaVia.Measurement;
    using MITALOR.Contracts;
    using MITALOR.ViewModel.Commands;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Xps;
    using System.Windows.Xps.Packaging;

    public partial class ReportGenerator : ResultViewModelBase
    {
        /// <summary>
        /// Appends flow-document markup to sb in the order it should appear in the report; nothing
        /// is returned. The method also rewrites results.ImagePath as a side effect.
        /// </summary>
        public void AddMITALORInputsToReport(IPrecastCoupler MITALORAnchor, IPrecastElement precastElement, IResults results)
        {
            // The image name defaults to the anchor's Name plus "-FV". Anchor types whose enum
            // value is below RUD get one of two fixed names instead: the L variant for HEKL and
            // the T variant for every other such type. The caption row below is not overridden and
            // always shows Name plus " FV".
            string name = MITALORAnchor.Name + "-FV";
            if (MITALORAnchor.AnchorType < EAnchorType.RUD)
                name = (MITALORAnchor.AnchorType == EAnchorType.HEKL) ? "MITALOR3 L-100-FV" : "MITALOR3 T-100-FV";
            // Section heading built from two resource strings. It is written before the table
            // markup so it appears above the product image.
            this.WriteFTextBlock(Resources.GeneralResource.ProductParam + " (" + Resources.GeneralResource.MITALORApproval + ")", new List<string>(), false);
            // Declares two columns of 400 and 300, but each row below fills only one cell: the
            // image row and the caption row.
            sb.Append("<Table>");

            sb.Append("<Table.Columns>");
            sb.Append("<TableColumn Width=\"400\"/>");
            sb.Append("<TableColumn Width=\"300\"/>");
            sb.Append("</Table.Columns>");
            sb.Append("<TableRowGroup>");
            sb.Append("<TableRow>");
            sb.Append("<TableCell>");

            // The image name must match a resource file in the MITALOR.Windows.Controls assembly
            // exactly, e.g. "MITALOR3 L-100-FV" resolves to ".../LargeSymbol/MITALOR3 L-100-FV.png".
            string uriStr = string.Format("pack://application:,,,/MITALOR.Windows.Controls;component/Images/Anchor/LargeSymbol/{0}.png", name);

            // An Image is a UI element, so inside flow content it must be wrapped in a
            // BlockUIContainer. It is drawn at 350 by 200 with a 10 margin.
            sb.Append("<BlockUIContainer>");
            sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Left\"  VerticalAlignment=\"Center\" Margin=\"10\"/>", uriStr, 350, 200));
            sb.Append("</BlockUIContainer>");

            sb.Append("</TableCell>");
            sb.Append("</TableRow>");
            sb.Append("<TableRow>");
            sb.Append("<TableCell>");

            sb.Append("<Paragraph TextAlignment=\"Left\">");
            sb.Append(string.Format("<TextBlock Margin=\"100,0,0,0\" FontSize=\"14\" FontWeight=\"Bold\">{0}</TextBlock>", (MITALORAnchor.Name + " FV")));
            sb.Append("</Paragraph>");
            sb.Append("</TableCell>");
            sb.Append("</TableRow>");
            sb.Append("</TableRowGroup>");
            sb.Append("</Table>");


            // One row list is reused for every table in this method; each table is written from it
            // and then cleared.
            List<List<string>> paramlist = new List<List<string>>();

            // Default body dimensions for every anchor type not matched by the three branches
            // below. st2Fix is formatted with "F1", one decimal place, so 12.34 becomes "12.3
            // [mm]".
            string sanchor = "70 x 100 x 213 [mm]";
            string st2Fix = MITALORAnchor.T2Fix.ToString("F1", invC) + " [mm]";
            if (MITALORAnchor.AnchorType == EAnchorType.HEKT3)
            {
                sanchor = "130 x 140 x 310 [mm]";
            }
            else if (MITALORAnchor.AnchorType == EAnchorType.RUD)
            {
                sanchor = "130 x 139 x 309 [mm]";
            }
            else if(MITALORAnchor.AnchorType == EAnchorType.HEKTA)
            {
                sanchor = "130 x 139 x 314 [mm]";
            }


            // Each row has three strings: label, formula symbol and formatted value. An empty
            // symbol leaves the middle cell blank.
            List<string> innerParamList = new List<string>
            {
                $"{Resources.GeneralResource.RSDimension} BxHxL", "", sanchor               
            };
            paramlist.Add(innerParamList);

            innerParamList = new List<string>
            {
                $"{Resources.GeneralResource.RSHef}", $"h{this.Subscript("ef", "",false)}", MITALORAnchor.Hef.ToString("0.0", invC) + " [mm]"
            };
            paramlist.Add(innerParamList);

            innerParamList = new List<string>
            {
                $"{Resources.GeneralResource.RSSef}", $"s{this.Subscript("ef", "",false)}", MITALORAnchor.Sef.ToString("0.0", invC) + " [mm]"
            };
            paramlist.Add(innerParamList);

            // Indexing HR with Linear.mm reads the value in millimetres, and "0.0" prints one
            // decimal, so 150 becomes "150.0 [mm]".
            innerParamList = new List<string>
            {
                $"{Resources.GeneralResource.RSHEKHR}", $"h{this.Subscript("R", "",false)}", precastElement.HR[Linear.mm].ToString("0.0", invC) + " [mm]"
            };
            paramlist.Add(innerParamList);

            innerParamList = new List<string>
            {
                $"{Resources.GeneralResource.RSHEKBR}", $"b{this.Subscript("R", "",false)}", precastElement.BR[Linear.mm].ToString("0.0", invC) + " [mm]"
            };
            paramlist.Add(innerParamList);

            innerParamList = new List<string>
            {
                $"{Resources.GeneralResource.RSHEKTR}", $"t{this.Subscript("R", "", false)}", MITALORAnchor.tR.ToString("0.0", invC) + " [mm]"
            };
            paramlist.Add(innerParamList);

            // Math.Abs prints the magnitude only, so a TR of -45 mm is shown as "45.0 [mm]".
            innerParamList = new List<string>
            {
                $"{Resources.GeneralResource.RSHEKLR}", $"l{this.Subscript("R", "", false)}", Math.Abs(precastElement.TR[Linear.mm]).ToString("0.0", invC) + " [mm]"
            };
            paramlist.Add(innerParamList);
                   

            // The gap width is read from Pos2Report.PrecastEL2, not from the precastElement
            // argument like the rows above.
            innerParamList = new List<string>
            {
                $"{Resources.GeneralResource.GapWidth}", $"t{this.Subscript("1,fix", "", false)}", Pos2Report.PrecastEL2.Gap[Linear.mm].ToString("F1", invC) + " [mm]"
            };
            paramlist.Add(innerParamList);

            innerParamList = new List<string>
            {
                $"{Resources.GeneralResource.RSHEKT2Fix}", $"t{this.Subscript("2,fix", "", false)}", st2Fix
            };
            paramlist.Add(innerParamList);

            // Two widths are passed for three-entry rows; the same list instance is reused by the
            // later tables.
            List<int> columnWidths = new List<int> { 250, 100 };

            this.WriteTableBlock(3, "", null, paramlist, "", "", "", "", false, columnWidths, null, "Center", "Left", "Left",
                                    "Center", null, null, false);
            // Clearing is required because the same list is passed to the next table; without it
            // the geometry rows would be written again.
            paramlist.Clear();

            // Heading for the second table, joining the concrete-properties and reinforcement
            // resource titles with " / ".
            this.WriteFTextBlock(Resources.GeneralResource.RSConcreteProp + " / " + Resources.MenuResource.GrpNameReinforcement, new List<string>(), false);

            innerParamList = new List<string>
            {
                $"{Resources.GeneralResource.RSConcreteClass}", "", precastElement.Concrete
            };
            paramlist.Add(innerParamList);

            innerParamList = new List<string>
            {
                $"{Resources.GeneralResource.ConcretCover}", $"c{this.Subscript("nom", "", false)}", precastElement.Cnom[Linear.mm].ToString("0.0", invC) + " [mm]"
            };
            paramlist.Add(innerParamList);

            innerParamList = new List<string>
            {
                $"{Resources.MenuResource.CrackedConcrete}", "", precastElement.IsCracked ? Resources.GeneralResource.RSYes : Resources.GeneralResource.RSNo
            };
            paramlist.Add(innerParamList);

            // Partial safety factor row. Its label embeds a LineBreak followed by the chain of
            // equal gamma symbols, and its value is the fixed text "1.50", not taken from results.
            List<string> FailureCodeList = new List<string>();

            FailureCodeList.Add(Resources.GeneralResource.RSPartialSafetyFactorConcrete + $"<LineBreak/>{SymbolCodes.gamma}{this.Subscript("Mc", "", false)}= {SymbolCodes.gamma}{this.Subscript("Mp", "", false)}= {SymbolCodes.gamma}{this.Subscript("Msp", "", false)}= {SymbolCodes.gamma}{this.Subscript("c", "", false)}");
            FailureCodeList.Add(SymbolCodes.gamma + this.Subscript("c", "", false));
            FailureCodeList.Add("1.50");
            innerParamList = FailureCodeList;


            paramlist.Add(innerParamList);
            
            innerParamList = new List<string>
            {
                string.Format("{0}", Resources.MenuResource.DenseReinforcement), "", precastElement.Reinforcement == 1 ? Resources.GeneralResource.RSYes : Resources.GeneralResource.RSNo
            };
            paramlist.Add(innerParamList);

            // EdgeReinforcement 1 selects the straight-edge text and 2 selects straight edge plus
            // stirrups. Any other value, including 0, keeps the no-edge-reinforcement text.
            var sEReinf = Resources.MenuResource.NoEdgeReinforcement;
            if (precastElement.EdgeReinforcement == 1)
                sEReinf = Resources.MenuResource.StraightEdgeReinforcement;
            else if (precastElement.EdgeReinforcement == 2)
                sEReinf = Resources.MenuResource.StraightEdgeReinforcementAndStirrups;

            innerParamList = new List<string>
            {
                $"{Resources.GeneralResource.RSEdgeReinforcement}", "", sEReinf
            };
            // The edge-reinforcement row is always built but is added only when the element is not
            // shear-supplementary reinforced.
            if (!precastElement.IsSupplementaryReinforcedShear)
                paramlist.Add(innerParamList);

            // The same widths are reassigned here, and the remaining tables in this method reuse
            // this list.
            columnWidths = new List<int> { 250, 100 };

            this.WriteTableBlock(3, "", null, paramlist, "", "", "", "", false, columnWidths, null, "Center", "Left", "Left",
                                    "Center", null, null, false);
            paramlist.Clear();

            // This table is written only for elements flagged IsSupplementaryReinforced; otherwise
            // no heading or rows appear for it.
            if (precastElement.IsSupplementaryReinforced)
            {
                this.WriteFTextBlock(Resources.GeneralResource.RSSupReT, new List<string>(), false);

                innerParamList = new List<string>
                {
                    $"{Resources.GeneralResource.RSSupReTDs}", "Ø", precastElement.SupReT.ReT_Ds.ToString("0.0", invC) + " [mm]"
                };
                paramlist.Add(innerParamList);

                // Bond value 0 maps to the G text; any other value maps to the M text.
                innerParamList = new List<string>
                {
                    $"{Resources.GeneralResource.RSSupReTBond}", "", precastElement.SupReT.ReT_Bond == 0 ? Resources.GeneralResource.RSSupReBondG : Resources.GeneralResource.RSSupReBondM
                };
                paramlist.Add(innerParamList);

                // ReT_Count 4 selects layout 2 and 6 selects layout 3. Any other count, for
                // example 2 or 8, falls back to layout 1.
                var layout = Resources.MenuResource.SupReStirrupMITALOR1;
                if (precastElement.SupReT.ReT_Count == 4)
                    layout = Resources.MenuResource.SupReStirrupMITALOR2;
                else if (precastElement.SupReT.ReT_Count == 6)
                    layout = Resources.MenuResource.SupReStirrupMITALOR3;

                innerParamList = new List<string>
                {
                    Resources.GeneralResource.RSSUpRELayout, "", layout
                };
                paramlist.Add(innerParamList);

                innerParamList = new List<string>
                {
                    $"{Resources.GeneralResource.RSSupReTFyk}", $"f{this.Subscript("yk", "",false)}", precastElement.SupReT.ReT_Fyk.ToString("0.0", invC) + " [N/mm²]"
                };
                paramlist.Add(innerParamList);

                innerParamList = new List<string>
                {
                    $"{Resources.GeneralResource.RSPartialSafetyFactorSupRe}", $"{SymbolCodes.gamma}{this.Subscript("Ms,re", "", false)}", results.VRTSF.GammaMsre.ToString("0.00", invC)
                };
                paramlist.Add(innerParamList);

                this.WriteTableBlock(3, "", null, paramlist, "", "", "", "", false, columnWidths, null, "Center", "Left", "Left",
                                        "Center", null, null, false);
                paramlist.Clear();

            }

            // Shear supplementary reinforcement gets its own heading and table, with the bar
            // direction shown in the heading.
            if (precastElement.IsSupplementaryReinforcedShear)
            {                
                string rebarDir = "";
                // Edge 1 and 2 give a positive or negative in-plane direction: y when
                // ApplicationCase is 0 and x otherwise. Edge 4 and 8 give +z and -z. Edge 3 and
                // any unlisted value leave rebarDir empty, so the heading shows an empty
                // direction.
                switch (results.VRSSF.Edge)
                {
                    case 1:
                        rebarDir = pos2report.ApplicationCase == 0 ? "+y" : "+x";
                        break;
                    case 2:
                        rebarDir = pos2report.ApplicationCase == 0 ? "-y" : "-x";
                        break;
                    case 4:
                        rebarDir = "+z";
                        break;
                    case 8:
                        rebarDir = "-z";
                        break;
                    case 3:
                    default:
                        break;
                }

                // Both C values above zero turn the x or z direction into a two-sided one. For
                // example, Edge 2 with ApplicationCase 1 and C11 = 5, C12 = 3 gives "-x" and then
                // "±x". The x case also requires ApplicationCase exactly 1, while the z case has
                // no such check.
                if ((rebarDir == "+x" || rebarDir == "-x") && (results.C11 > 0 && results.C12 > 0) && pos2report.ApplicationCase == 1) rebarDir = "±x";
                if ((rebarDir == "+z" || rebarDir == "-z") && (results.C21 > 0 && results.C22 > 0)) rebarDir = "±z";

                this.WriteFTextBlock($"{Resources.GeneralResource.RSSupReS} ({Resources.GeneralResource.RSDirection} {rebarDir}):", new List<string>(), false);

                innerParamList = new List<string>
                {
                    $"{Resources.GeneralResource.RSSupReSDs}", "Ø", precastElement.SupReS.ReS_Ds.ToString("0.0", invC) + " [mm]"
                };
                paramlist.Add(innerParamList);

                innerParamList = new List<string>
                {
                    $"{Resources.GeneralResource.RSSupReSBond}", "", precastElement.SupReS.ReS_Bond == 0 ? Resources.GeneralResource.RSSupReBondG : Resources.GeneralResource.RSSupReBondM
                };
                paramlist.Add(innerParamList);

                // The bar count is written as the fixed text "4", not read from SupReS.
                innerParamList = new List<string>
                {
                    $"{Resources.GeneralResource.RSSupReSCount}", $"n", "4"
                };
                paramlist.Add(innerParamList);

                innerParamList = new List<string>
                {
                    $"{Resources.GeneralResource.RSSupReSFyk}", $"f{this.Subscript("yk", "",false)}", precastElement.SupReS.ReS_Fyk.ToString("0.0", invC) + " [N/mm²]"
                };
                paramlist.Add(innerParamList);

                innerParamList = new List<string>
                {
                    $"{Resources.GeneralResource.RSPartialSafetyFactorSupRe}", $"{SymbolCodes.gamma}{this.Subscript("Ms,re", "", false)}", results.VRSSF.GammaMsre.ToString("0.00", invC)
                };
                paramlist.Add(innerParamList);

                this.WriteTableBlock(3, "", null, paramlist, "", "", "", "", false, columnWidths, null, "Center", "Left", "Left",
                                        "Center", null, null, false);
                paramlist.Clear();
            }

            string loadtxt = Resources.GeneralResource.RSLoad;
            this.WriteFTextBlock(loadtxt, new List<string>(), false);

            // The tension load is read from pos2report in kN and printed with two decimals.
            innerParamList = new List<string>
            {
                $"{Resources.GeneralResource.RSTensionLoad}", $"N{this.Subscript("Ed", "", false)}", pos2report.Loads.Nd[Pointload.kN].ToString("0.00", invC) + " [kN]"
            };
            paramlist.Add(innerParamList);

            // The flags decide which shear rows appear. HEKT3 is in both sets, so it gets both
            // rows. A type in neither set gets only the tension row.
            bool showVy = MITALORAnchor.AnchorType == EAnchorType.HEKL || MITALORAnchor.AnchorType == EAnchorType.RHEKL || MITALORAnchor.AnchorType == EAnchorType.HEKTA || MITALORAnchor.AnchorType == EAnchorType.HEKT3;
            bool showVx = MITALORAnchor.AnchorType == EAnchorType.HEKT || MITALORAnchor.AnchorType == EAnchorType.SETMAX || MITALORAnchor.AnchorType == EAnchorType.RUD || MITALORAnchor.AnchorType == EAnchorType.HEKT3;

            if (showVx)
            {
                // The row is gated by showVx and prints Vx, but its subscript reads "Ed,y" when
                // ApplicationCase is 0 and "Ed,x" otherwise.
                innerParamList = new List<string>
                {
                    $"{Resources.GeneralResource.RSShearIndex}", $"V{this.Subscript(pos2report.ApplicationCase == 0 ? "Ed,y" : "Ed,x", "", false)}", pos2report.Loads.Vx[Pointload.kN].ToString("0.00", invC) + " [kN]"
                };
                paramlist.Add(innerParamList);
            }

            if (showVy)
            {
                // When the Vx row is already present, this row leaves its label empty so the shear
                // label appears only once across the two rows.
                innerParamList = new List<string>
                {
                    $"{(showVx?"":Resources.GeneralResource.RSShearIndex)}", $"V{this.Subscript("Ed,z", "",false)}", pos2report.Loads.Vz[Pointload.kN].ToString("0.00", invC) + " [kN]"
                };
                paramlist.Add(innerParamList);
            }

            this.WriteTableBlock(3, "", null, paramlist, "", "", "", "", false, columnWidths, null, "Center", "Left", "Left",
                                    "Center", null, null, false);
            paramlist.Clear();

            string txtanchorconfig = Resources.GeneralResource.RSAnchorConfig;
            // The hint list alternates empty strings with resource texts, and the final true flag
            // is passed on to WriteFTextBlock.
            this.WriteFTextBlock(txtanchorconfig, new List<string> 
            { "", $"{Resources.GeneralResource.GeneralInfo0}:", "", $"{Resources.GeneralResource.RSAnchorHint1}", "", $"{Resources.GeneralResource.RSAnchorHint1a}", "", $"{Resources.GeneralResource.RSAnchorHint2}", "", $"{Resources.GeneralResource.RSAnchorHint3}", "", $"{Resources.GeneralResource.RSAnchorHint4}"},true);
            
            // Only thicknesses strictly above 180 mm add the blue starred hint; exactly 180 adds
            // nothing.
            if (precastElement.Thickness[Linear.mm] > 180)
                WriteFLine($"* {Resources.GeneralResource.TMaxHint}", "blue", false);

            // Escape ampersands before the path is placed into the markup string below; a raw "&"
            // in an Image Source attribute would make the XAML-style text malformed. This rewrites
            // results.ImagePath itself, so a second call on the same results object escapes it
            // again ("&amp;" becomes "&amp;amp;").
            results.ImagePath = results.ImagePath.Replace("&", "&amp;");

            // Each view image path is derived from ImagePath by replacing ".png" with a suffixed
            // name, so "out/r1.png" gives "out/r1_3D.png". Replace rewrites every ".png"
            // occurrence in the path, not just the extension.
            string path3d = results.ImagePath;
            path3d = path3d.Replace(".png", "_3D.png");

            string pathTop = results.ImagePath;
            pathTop = pathTop.Replace(".png", "_Top.png");

            string pathLeft = results.ImagePath;
            pathLeft = pathLeft.Replace(".png", "_Left.png");

            string pathTrm = results.ImagePath;
            // nWallCase below 6 selects the "_TRM" image; 6 and above select "_TRM2".
            if (nWallCase < 6)
                pathTrm = pathTrm.Replace(".png", "_TRM.png");
            else
                pathTrm = pathTrm.Replace(".png", "_TRM2.png");

            string pathFront = results.ImagePath;
            pathFront = pathFront.Replace(".png", "_Front.png");
           
            // KeepTogether on the paragraph and CanDelayPlacement="False" on the figure set how
            // the image block is placed in the flow layout. The figure holds a table whose first
            // row carries one large image and whose later rows carry a captioned pair.
            sb.Append("<Paragraph KeepTogether=\"True\">");
            sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");

            sb.Append("<Table>");
            sb.Append("<TableRowGroup>");
            sb.Append("<TableRow>");
            // ColumnSpan 2 lets the 400 by 400 TRM image span both columns of the caption and
            // image rows below.
            sb.Append("<TableCell  ColumnSpan=\"2\">");

            sb.Append("<BlockUIContainer>");
            sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Center\" Margin=\"10,0\"/>", pathTrm, 400, 400));
            sb.Append("</BlockUIContainer>");

            sb.Append("</TableCell>");
            sb.Append("</TableRow>");

            // The caption cells must stay in the same order as the image cells in the next row: 3D
            // view on the left, top view on the right.
            sb.Append("<TableRow>");
            sb.Append("<TableCell>");

            sb.Append("<Paragraph TextAlignment=\"Left\">");
            sb.Append("<Underline><Bold>");
            sb.Append(Resources.GeneralResource.RS3DView);
            sb.Append("</Bold></Underline>");
            sb.Append("</Paragraph>");

            sb.Append("</TableCell>");
            sb.Append("<TableCell>");

            sb.Append("<Paragraph TextAlignment=\"Left\">");
            sb.Append("<Underline><Bold>");
            sb.Append(Resources.GeneralResource.RSTopView);
            sb.Append("</Bold></Underline>");
            sb.Append("</Paragraph>");

            sb.Append("</TableCell>");

            sb.Append("</TableRow>");

            sb.Append("<TableRow>");
            sb.Append("<TableCell>");

            sb.Append("<BlockUIContainer>");
            // Both view images are drawn at 300 by 300, left aligned inside their own cells.
            sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Left\" Margin=\"10,0\"/>", path3d, 300, 300));
            sb.Append("</BlockUIContainer>");

            sb.Append("</TableCell>");

            sb.Append("<TableCell>");
            sb.Append("<BlockUIContainer>");
            sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Left\" Margin=\"10,0\"/>", pathTop, 300, 300));
            sb.Append("</BlockUIContainer>");
            sb.Append("</TableCell>");
            sb.Append("</TableRow>");
     

            // The closing tags must mirror the opening order (row group, table, figure,
            // paragraph), or the markup accumulated in sb is no longer well formed.
            sb.Append("</TableRowGroup>");

            sb.Append("</Table>");

            sb.Append("</Figure>");

            sb.Append("</Paragraph>");          
        }
    }
}
