/*
 * Writes the input section of a calculation report for one cast-in anchor. It produces a product
 * heading, an anchor picture with its name, and tables for anchor data, concrete and
 * reinforcement, optional supplementary reinforcement, loads and element dimensions, and ends with
 * a figure of three configuration pictures. Some markup is appended straight to sb, and the tables
 * go through WriteFTextBlock and WriteTableBlock, each row being a label, a symbol and a value.
 * One items list is reused for every table and cleared after each WriteTableBlock call. The method
 * also rewrites results.ImagePath in place, so results keeps that change after the call.
 */
using SellaVia.Common;
using SellaVia.Log;
using System;
using System.Linq;
using System.Windows;
using SellaVia.SoftReg;
using SellaVia.Update;
using SellaVia.Update.WpfDialog;
using System.Threading;
using System.IO.Compression;
using Telerik.Windows.Controls;
using System.Collections.Generic;

using System.Windows.Xps.Packaging;
using System.Drawing;
using System.ComponentModel.Design;


using System.Windows.Controls;
using SellaVia.PdfViewer;
using System.Printing;
using ReachFramework = System.Windows.Xps;
using SellaVia.Globalization;
using MITALOR.Contracts;
using SellaVia.Measurement;

namespace MITALOR.ViewModel {
    public partial class ReportGenerator: ResultViewModelBase
    {
        /// <summary>
        /// Reads the anchor's type, thread, length, embedment depth, screw data and name, the
        /// element's concrete and reinforcement settings, and the results' resistances, safety
        /// factors, edge distances and image path; pos2report supplies the application case, the
        /// loads and the two fasteners. Nothing is returned.
        /// </summary>
        public void AddGARSARIXInputsToReport(IGarsarixAnchor GARSARIXAnchor, IPrecastElement precastElement, IResults results)
        {
            // Base of the picture name; the switch appends the variant text, e.g. A1988GV gives
            // "GARSARIX 1988 GV", which later becomes the pack URI ending in "LargeSymbol/GARSARIX
            // 1988 GV.png".
            var strDImg = "GARSARIX ";
            var castInAnkNum = Resources.GeneralResource.RSCastInAnchor;
            string dimStr = GARSARIXAnchor.Thread, connect = "-";
            // Dimension text is the thread, a dash and the length in mm formatted with "#", which
            // rounds to a whole number and prints nothing for zero; e.g. thread "M12" and 80.4 mm
            // give "M12-80".
            string s = dimStr + connect + GARSARIXAnchor.Length[Linear.mm].ToString("#");
            string productParam = Resources.GeneralResource.ProductParam;
            // Each supported type sets both the picture name and the approval suffix on
            // productParam; the first two cases share one suffix and the remaining seven share
            // another.
            switch (GARSARIXAnchor.AnchorType)
            {
                case EAnchorType.TFixxGV:
                    strDImg += "T-FIXX GV";
                    productParam += " (ETA 13/0222)";
                    break;
                case EAnchorType.TFixxA4:
                    strDImg += "T-FIXX A4";
                    productParam += " (ETA 13/0222)";
                    break;
                case EAnchorType.A1988GV:
                    strDImg += "1988 GV";
                    productParam += " (ETA 13/0401)";
                    break;
                case EAnchorType.A1988FV:
                    strDImg += "1988 FV";
                    productParam += " (ETA 13/0401)";
                    break;
                case EAnchorType.A1988A480:
                    strDImg += "1988 A4-80";
                    productParam += " (ETA 13/0401)";
                    break;
                case EAnchorType.A1988A480_B:
                    strDImg += "1988 A4-80 Bolt A4";
                    productParam += " (ETA 13/0401)";
                    break;
                case EAnchorType.A1980GV:
                    strDImg += "1980 GV";
                    productParam += " (ETA 13/0401)";
                    break;
                case EAnchorType.A1980FV:
                    strDImg += "1980 FV";
                    productParam += " (ETA 13/0401)";
                    break;
                case EAnchorType.A1980A480:
                    strDImg += "1980 A4-80";
                    productParam += " (ETA 13/0401)";
                    break;
                // Any other anchor type returns before anything is written, so no heading, table
                // or picture is produced for it.
                default:
                    return;
            }
            // Heading ends with the approval suffix and a colon; the first entry of the line list
            // is empty, followed by the anchor type label and the cast-in anchor resource text.
            this.WriteFTextBlock(productParam + ":", new List<string>() { "", $"{Resources.GeneralResource.RSAnchorType}:       {castInAnkNum}" });

            // Two columns are declared, but each row below fills only its first cell: first the
            // picture, then the anchor name under it.
            sb.Append("<Table>");
            sb.Append("<Table.Columns>");
            sb.Append("<TableColumn Width=\"300\"/>");
            sb.Append("<TableColumn Width=\"300\"/>");
            sb.Append("</Table.Columns>");
            sb.Append("<TableRowGroup>");
            sb.Append("<TableRow>");
            sb.Append("<TableCell>");
            // Pack URI into the controls assembly; the picture name from the switch, spaces
            // included, is inserted unchanged, so the image resource name has to match that text
            // exactly.
            var template = "pack://application:,,,/MITALOR.Windows.Controls;component/Images/Anchor/LargeSymbol/{0}.png";
            var httpStr = string.Format(template, strDImg);
            sb.Append("<BlockUIContainer>");
            sb.Append($"<Image Source=\"{httpStr}\" " +
                $"Width=\"{200}\" " +
                $"Height=\"{200}\" " +
                $"HorizontalAlignment=\"Left\" " +
                $" VerticalAlignment=\"Center\"" +
                $" Margin=\"10\"" +
                $"/>");
            sb.Append("</BlockUIContainer>");
            sb.Append("</TableCell>");
            sb.Append("</TableRow>");

            sb.Append("<TableRow>");
            sb.Append("<TableCell>");
            sb.Append("<Paragraph TextAlignment=\"Left\">");
            // Anchor name in bold, indented 80 units so it sits under the picture.
            sb.Append($"<TextBlock Margin=\"80,0,0,0\" FontSize=\"14\" FontWeight=\"Bold\">{GARSARIXAnchor.Name}</TextBlock>");
            sb.Append("</Paragraph>");
            sb.Append("</TableCell>");
            sb.Append("</TableRow>");

            sb.Append("</TableRowGroup>");
            sb.Append("</Table>");
            // Each row holds label, symbol and value; an empty middle string means the row has no
            // symbol.
            var items = new List<List<string>>();

            items.Add(new List<string>() { string.Format(Resources.GeneralResource.RSDimension), "", s });
            // Embedment depth is formatted directly with one decimal, e.g. 62 gives "62.0 [mm]".
            items.Add(new List<string>() { Resources.GeneralResource.RSHef, $"h{Subscript("ef")}", 
                $"{GARSARIXAnchor.Hef.ToString("0.0", this.invC)} [mm]" });
            items.Add(new List<string>() { Resources.GeneralResource.RSRksTension, $"N{Subscript("Rk,s")}", $"{results.VSTF.NRks.ToString("0.00", this.invC)} [kN]" });
            // With a positive lever arm the shear row shows the resistance without lever and the
            // bending moment M°Rk,s side by side; with a lever of zero or less only VRks is shown.
            // The shear safety factor row below applies the same test.
            if (results.VSSF.Lever > 0)
                items.Add(new List<string>() { Resources.GeneralResource.RSRksShear, $"V{Subscript("Rk,s")} / M°{Subscript("Rk,s")}", 
                    $"{results.VSSF.VRks_nolever.ToString("0.00", this.invC)} [kN]" + " / " + results.VSSF.MRks0.ToString("0.00", this.invC) + " [Nm]"});
            else
                items.Add(new List<string>() { Resources.GeneralResource.RSRksShear, $"V{Subscript("Rk,s")}", $"{results.VSSF.VRks.ToString("0.00", this.invC)} [kN]" });
            items.Add(new List<string>() { Resources.GeneralResource.RSPartialSafetyFactorSteel + ":", "", "" });
            items.Add(new List<string>() { "- " + Resources.GeneralResource.RSPartialSafetyFactorTension, 
                $"{SymbolCodes.gamma}{Subscript("Ms," + Resources.GeneralResource.RSTensionIndex)}", 
                $"{results.VSTF.GammaMs.ToString("0.00", this.invC)}" });
            // Same lever test as the shear row: the factor without lever comes first, then the
            // factor with lever, e.g. "1.25 / 1.50".
            if (results.VSSF.Lever > 0)
                items.Add(new List<string>() { "- " + Resources.GeneralResource.RSPartialSafetyFactorShear,
                    $"{SymbolCodes.gamma}{Subscript("Ms," + Resources.GeneralResource.RSShearIndex)}",
                $"{results.VSSF.GammaMs_nolever.ToString("0.00", this.invC)}" + " / " + $"{results.VSSF.GammaMs.ToString("0.00", this.invC)}" });
            else
                items.Add(new List<string>() { "- " + Resources.GeneralResource.RSPartialSafetyFactorShear,
                    $"{SymbolCodes.gamma}{Subscript("Ms," + Resources.GeneralResource.RSShearIndex)}",
                $"{results.VSSF.GammaMs.ToString("0.00", this.invC)}" });

            items.Add(new List<string> { Resources.GeneralResource.RSScrew, "",
                $"{GARSARIXAnchor.Thread}, {Resources.GeneralResource.RSQuality} {GARSARIXAnchor.ScrewStrengthClass}"});

            // Proposed screw length from GetScrewLength, placed as is into the designation between
            // the thread and the material name.
            var screwLength = GetScrewLength(GARSARIXAnchor);

            var itemsScrew = new List<string>();
            itemsScrew.Add(Resources.GeneralResource.ScrewProposal + ":");
            itemsScrew.Add("");
            itemsScrew.Add($"HSK {GARSARIXAnchor.Thread}x{(screwLength)} {GARSARIXAnchor.MatName}{GARSARIXAnchor.ScrewStrengthClass} DIN933");
            items.Add(itemsScrew);


            // Widths for the first two columns, shared by every table this method writes.
            var columns = new List<int>() { 250, 100 };

            // Anchor data table; clearing items afterwards lets the concrete table start empty,
            // and the same clear follows every later table.
            this.WriteTableBlock(3, columns: columns, items: items);
            items.Clear();
            // One heading covers both concrete and reinforcement rows.
            this.WriteFTextBlock(Resources.GeneralResource.RSConcreteProp + " / " + Resources.MenuResource.GrpNameReinforcement, new List<string>());
            items.Add(new List<string>() { Resources.GeneralResource.RSConcreteClass, "", $"{precastElement.Concrete}" });
            items.Add(new List<string>() { Resources.GeneralResource.ConcretCover, $"c{Subscript("nom")}", $"{precastElement.Cnom[Linear.mm].ToString("0.0", this.invC)} [mm]" });
            items.Add(new List<string>() { Resources.MenuResource.CrackedConcrete, "", $"{(precastElement.IsCracked ? Resources.GeneralResource.RSYes : Resources.GeneralResource.RSNo)}" });

            // The concrete factor row names four factors as equal and prints a fixed 1.50 instead
            // of a value taken from results.
            var line1 = Resources.GeneralResource.RSPartialSafetyFactorConcrete+ "<LineBreak/>" + $"{SymbolCodes.gamma}{Subscript("Mc")}= {SymbolCodes.gamma}{Subscript("Mp")}= {SymbolCodes.gamma}{Subscript("Msp")}= {SymbolCodes.gamma}{Subscript("c")}";
            var line2 = $"{SymbolCodes.gamma}{Subscript("c")}";
            var line3 = "1.50";
            items.Add(new List<string>() { line1, line2, line3 });
            // Only a Reinforcement value of 1 prints yes; 0 or any other value prints no.
            items.Add(new List<string>() { $"{Resources.MenuResource.DenseReinforcement}", "", $"{(precastElement.Reinforcement == 1 ? Resources.GeneralResource.RSYes : Resources.GeneralResource.RSNo)}" });
           
            // The splitting reinforcement row is always built but only added when results.RSNedMax
            // is positive.
            var splitItem = new List<string>() { Resources.MenuResource.SpiltReinforcement, "", $"{(precastElement.IsSplittingReinforced ? Resources.GeneralResource.RSYes : Resources.GeneralResource.RSNo)}" };
            if (results.RSNedMax > 0) 
                items.Add(splitItem);

            // Maps 1 to straight edge reinforcement, 2 to straight edge reinforcement with
            // stirrups, and every other value to none.
            string edgeReinforcement = Resources.MenuResource.NoEdgeReinforcement;
            if (precastElement.EdgeReinforcement == 1)
                edgeReinforcement = Resources.MenuResource.StraightEdgeReinforcement;
            else if (precastElement.EdgeReinforcement == 2)
                edgeReinforcement = Resources.MenuResource.StraightEdgeReinforcementAndStirrups;
            var edgeItem = new List<string>() { Resources.GeneralResource.RSEdgeReinforcement, "", $"{edgeReinforcement}" };
            // The edge reinforcement row is left out when supplementary shear reinforcement is
            // set; that case gets its own table further down.
            if(!precastElement.IsSupplementaryReinforcedShear)
                items.Add(edgeItem);

            this.WriteTableBlock(3, columns: columns, items: items);
            items.Clear();
            
            // An empty section with BreakPageBefore starts one new page before whichever
            // supplementary tables follow.
            if(precastElement.IsSupplementaryReinforced || precastElement.IsSupplementaryReinforcedShear)
            {
                sb.Append("<Section BreakPageBefore=\"true\">");
                sb.Append("</Section>");
            }
           
            if (precastElement.IsSupplementaryReinforced)
            {
                this.WriteFTextBlock(Resources.GeneralResource.RSSupReT,new List<string>());
                // Bond 0 prints the RSSupReBondG text and any other value the RSSupReBondM text;
                // shape 0 counts as hooked.
                items.Add(new List<string>() { Resources.GeneralResource.RSSupReTDs, "Ø", $"{precastElement.SupReT.ReT_Ds.ToString("0.0", this.invC)} [mm]" });
                items.Add(new List<string>() { Resources.GeneralResource.RSSupReTBond, "", $"{(precastElement.SupReT.ReT_Bond == 0 ? Resources.GeneralResource.RSSupReBondG : Resources.GeneralResource.RSSupReBondM)}" });
                items.Add(new List<string>() { Resources.GeneralResource.RSSupReTHooked, "", $"{(precastElement.SupReT.ReT_Shape == 0 ? Resources.GeneralResource.RSYes : Resources.GeneralResource.RSNo)}" });
                items.Add(new List<string>() { Resources.GeneralResource.RSSupReTCount, "n", $"{precastElement.SupReT.ReT_Count}" });
                items.Add(new List<string>() { Resources.GeneralResource.RSSupReTFyk, $"f{Subscript("yk")}", $"{precastElement.SupReT.ReT_Fyk.ToString("0.0", this.invC)} [N/mm²]" });
                // Safety factor comes from the tension reinforcement results, VRTSF; the shear
                // table below reads VRSSF instead.
                items.Add(new List<string>() { Resources.GeneralResource.RSPartialSafetyFactorSupRe, $"{SymbolCodes.gamma}{Subscript("Ms,re")}", $"{results.VRTSF.GammaMsre.ToString("0.00", this.invC)}" });

                this.WriteTableBlock(3, columns: columns, items: items);
                items.Clear();
            }
            
            if (precastElement.IsSupplementaryReinforcedShear)
            {
                // Edge code to direction label: 1 and 2 give +y and -y in application case 0 and
                // +x and -x otherwise, 4 and 8 give +z and -z; 3 and any other code leave it
                // empty, so the heading shows a blank direction.
                var direction = "";
                switch (results.VRSSF.Edge)
                {
                    case 1: 
                        direction = pos2report.ApplicationCase == 0 ? "+y" : "+x"; 
                        break;
                    case 2: 
                        direction = pos2report.ApplicationCase == 0 ? "-y" : "-x"; 
                        break;
                    case 4: direction = "+z"; break;
                    case 8: direction = "-z"; break;
                    case 3: 
                        break;
                }

                // Both-sided labels: e.g. edge 1 in application case 1 gives +x, and with C11 and
                // C12 both above zero this becomes ±x. The z check does not depend on the
                // application case.
                if ((direction == "+x" || direction == "-x") && (results.C11 > 0 && results.C12 > 0) && pos2report.ApplicationCase == 1)
                    direction = "±x";
                if ((direction == "+z" || direction == "-z") && (results.C21 > 0 && results.C22 > 0))
                    direction = "±z";
                // The heading carries the direction found above.
                this.WriteFTextBlock($"{Resources.GeneralResource.RSSupReS} ({Resources.GeneralResource.RSDirection} {direction}):", new List<string>());
                items.Add(new List<string>() { Resources.GeneralResource.RSSupReSDs, "Ø", $"{precastElement.SupReS.ReS_Ds.ToString("0.0", this.invC)} [mm]" });
                items.Add(new List<string>() { Resources.GeneralResource.RSSupReSBond, "", $"{(precastElement.SupReS.ReS_Bond == 0 ? Resources.GeneralResource.RSSupReBondG : Resources.GeneralResource.RSSupReBondM)}" });
                items.Add(new List<string>() { Resources.GeneralResource.RSSupReSHooked, "", $"{(precastElement.SupReS.ReS_Shape == 0 ? Resources.GeneralResource.RSYes : Resources.GeneralResource.RSNo)}" });
                items.Add(new List<string>() { Resources.GeneralResource.RSSupReSCount, "n", $"{precastElement.SupReS.ReS_Count}" });
                items.Add(new List<string>() { Resources.GeneralResource.RSSupReSFyk, $"f{Subscript("yk")}", $"{precastElement.SupReS.ReS_Fyk.ToString("0.0", this.invC)} [N/mm²]" });
                items.Add(new List<string>() { Resources.GeneralResource.RSPartialSafetyFactorSupRe, $"{SymbolCodes.gamma}{Subscript("Ms,re")}", $"{results.VRSSF.GammaMsre.ToString("0.00", this.invC)}" });

                this.WriteTableBlock(3, columns: columns, items: items);
                items.Clear();
            }
            var load = Resources.GeneralResource.RSLoad;
            this.WriteFTextBlock(load, new List<string>());
            // Tension subscript follows the application case: 0 gives Ed,x, any other value Ed,y.
            var y = pos2report.ApplicationCase == 0 ? Subscript("Ed,x") : Subscript("Ed,y");
            items.Add(new List<string>() { Resources.GeneralResource.RSTensionLoad, "N" + y, $"{pos2report.Loads.Nd[Pointload.kN].ToString("0.00", this.invC)} [kN]" });

            // True only when neither fastener is of type T or TA; then the shear row uses y for
            // application case 0 and x otherwise, with its value read from Loads.Vx, else it
            // reports Vz along z.
            var isStdFastener = (pos2report.Fastener1.AnchorType != EAnchorType.T && pos2report.Fastener1.AnchorType != EAnchorType.TA) &&
                (pos2report.Fastener2.AnchorType != EAnchorType.T && pos2report.Fastener2.AnchorType != EAnchorType.TA);
            if (isStdFastener)
            {
                items.Add(new List<string>() { string.Format(Resources.GeneralResource.RSShearLoad, pos2report.ApplicationCase == 0 ? "y" : "x"),
                    "V" + Subscript(pos2report.ApplicationCase == 0 ? "Ed,y" : "Ed,x"), $"{pos2report.Loads.Vx[Pointload.kN].ToString("0.00", this.invC)} [kN]" });
            }
            else
            {
                items.Add(new List<string>() { string.Format(Resources.GeneralResource.RSShearLoad," z"),
                    "V" + Subscript("Ed,z"), $"{pos2report.Loads.Vz[Pointload.kN].ToString("0.00", this.invC)} [kN]" });
            }
            // Standoff row: label filled with SymbolCodes.aplha and subscript M, the lever formula
            // as text, and results.VSSF.Lever with one decimal.
            items.Add(new List<string>() {
                string.Format(Resources.GeneralResource.RSStandoff, SymbolCodes.aplha + Subscript("M")),
                $"l{Subscript("a")}= t{Subscript("1,fix")} " + $" + t{Subscript("2,fix")}" + "/2",
                $"{results.VSSF.Lever.ToString("F1", this.invC)} [mm]"
            });

            this.WriteTableBlock(3, columns: columns, items: items);
            items.Clear();

            var elementDim = Resources.GeneralResource.RSPrecastDimension;
            this.WriteFTextBlock(elementDim, new List<string>());
            
            // A negative dimension prints n/a, while zero still prints as 0.0 [mm]; the same rule
            // holds for the four edge distances.
            items.Add(new List<string>() { Resources.GeneralResource.RSElemntT, "", results.C3 < 0 ? "n/a" : $"{results.C3.ToString("0.0", this.invC)} [mm]" });
            items.Add(new List<string>() { Resources.GeneralResource.RSEdgeDist, "", "" });
            items.Add(new List<string>() { Resources.GeneralResource.RSLeftEdge, $"c{Subscript("11")}", results.C11 < 0 ? "n/a" : $"{results.C11.ToString("0.0", this.invC)} [mm]" });
            items.Add(new List<string>() { Resources.GeneralResource.RSRightEdge, $"c{Subscript("12")}", results.C12 < 0 ? "n/a" : $"{results.C12.ToString("0.0", this.invC)} [mm]" });
            items.Add(new List<string>() { Resources.GeneralResource.RSBottomEdge, $"c{Subscript("21")}", results.C21 < 0 ? "n/a" : $"{results.C21.ToString("0.0", this.invC)} [mm]" });
            items.Add(new List<string>() { Resources.GeneralResource.RSTopEdge, $"c{Subscript("22")}", results.C22 < 0 ? "n/a" : $"{results.C22.ToString("0.0", this.invC)} [mm]" });

            this.WriteTableBlock(3, columns: columns, items: items);
            items.Clear();
            // The ampersand is escaped because the path goes into an XML attribute, where a bare
            // "&" makes the markup invalid. The escaped value is written back to
            // results.ImagePath, so the path stays escaped after this call, and a second call
            // would escape the "&amp;" again.
            results.ImagePath = results.ImagePath.Replace("&", "&amp;");

            // Every ".png" in the escaped path gets a suffix, e.g. pos1.png becomes pos1_3D.png,
            // pos1_Top.png and pos1_TRM2.png; the escaped ampersands carry over into all three.
            var image3D = results.ImagePath; image3D = image3D.Replace(".png", "_3D.png");
            var imageTop = results.ImagePath; imageTop = imageTop.Replace(".png", "_Top.png");
            var imageTrm2 = results.ImagePath; imageTrm2 = imageTrm2.Replace(".png", "_TRM2.png");

            // KeepTogether on the enclosing paragraph and CanDelayPlacement false on the figure
            // ask the layout to keep the title and three pictures as one block at the current
            // position.
            sb.Append("<Paragraph KeepTogether=\"True\">");
            sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");

            sb.Append("<Table>");
            sb.Append("<TableRowGroup>");
            sb.Append("<TableRow>");
            // The title spans both columns, and so does the large configuration picture in the
            // next row.
            sb.Append("<TableCell ColumnSpan=\"2\">");
            sb.Append("<Paragraph TextAlignment=\"Center\">");
            sb.Append("<Underline><Bold>");
            sb.Append(Resources.GeneralResource.RSAnchorConfig);
            sb.Append("</Bold></Underline>");
            sb.Append("</Paragraph>");
            sb.Append("</TableCell>");
            sb.Append("</TableRow>");

            sb.Append("<TableRow>");
            sb.Append("<TableCell  ColumnSpan=\"2\">");
            sb.Append("<BlockUIContainer>");
            sb.Append($"<Image Source=\"{imageTrm2}\" " +
                $"Width=\"{500}\" " +
                $"Height=\"{500}\" " +
                $"HorizontalAlignment=\"Center\"" +
                $" Margin=\"10,0\"" +
                $"/>");
            sb.Append("</BlockUIContainer>");
            sb.Append("</TableCell>");
            sb.Append("</TableRow>");

            // Captions for the two 300-unit pictures below: 3D view on the left, top view on the
            // right.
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
            sb.Append($"<Image Source=\"{image3D}\" " +
                $"Width=\"{300}\" " +
                $"Height=\"{300}\" " +
                $"HorizontalAlignment=\"Left\"" +
                $" Margin=\"10,0\"" +
                $"/>");
            sb.Append("</BlockUIContainer>");
            sb.Append("</TableCell>");
            sb.Append("<TableCell>");
            sb.Append("<BlockUIContainer>");
            sb.Append($"<Image Source=\"{imageTop}\" " +
                $"Width=\"{300}\" " +
                $"Height=\"{300}\" " +
                $"HorizontalAlignment=\"Left\"" +
                $" Margin=\"10,0\"" +
                $"/>");
            sb.Append("</BlockUIContainer>");
            sb.Append("</TableCell>");
            sb.Append("</TableRow>");

            // Closing tags must match the opening order above: table, figure, then paragraph.
            sb.Append("</TableRowGroup>");
            sb.Append("</Table>");
            sb.Append("</Figure>");
            sb.Append("</Paragraph>");
        }
    }
}
