/*
 * Builds a WPF FlowDocument as XAML text in a single shared StringBuilder. A derived view model
 * first calls InitFlowDocument, which empties the buffer and opens the FlowDocument element. It
 * then appends content with the Write helpers (plain text, paragraphs, text blocks, tables and
 * images) and finally calls ExitFlowDocument to close the root. Text goes into the markup exactly
 * as given, so callers pass it through ReplaceXAMLSigns when it may contain markup characters.
 * Subscript and Superscript return Run fragments that are meant to be put inside such text.
 */
using System;
using System.Text;
using System.Collections.Generic;
using MITALOR.Contracts;
using SellaVia;
using static MITALOR.Services.ProjectData;
using System.Linq;
using System.Windows;
using SellaVia.Common;
using MITALOR.Contracts.ViewModels;
using MITALOR.Services;


namespace MITALOR.ViewModel
{
    /// <summary>
    /// Base for result view models that write their report as XAML markup; each subclass supplies
    /// its own HeaderText.
    /// </summary>
    public abstract class ResultViewModelBase: ViewModelBase {
        /// <summary>
        /// Shared output buffer. Every Write method appends to it, and only InitFlowDocument
        /// empties it.
        /// </summary>
        protected StringBuilder sb = new StringBuilder();
        protected double einsKommaNull = 1.0001;
        public abstract string HeaderText { get; }

        #region Protected Methods

        protected void WriteLine()
        {
            WriteLine(string.Empty);
        }

        /// <summary>
        /// Appends the text and a CRLF with no paragraph markup, so the caller is responsible for
        /// the text being valid where it lands in the document.
        /// </summary>
        protected void WriteLine(string text)
        {
            sb.Append(text);
            sb.Append("\r\n");
        }

        protected void Write(string text)
        {
            sb.Append(text);
        }

        protected void WriteFLine()
        {
            WriteFLine(string.Empty);
        }

        protected void WriteFLine(string text)
        {
            // With three arguments, C# picks the overload with exactly three parameters over the
            // one with optional parameters, so this call writes a paragraph with no alignment and
            // no KeepTogether attribute.
            WriteFLine(text, "Black", false);    
        }

        protected void WriteFLine(string text, string align)
        {
            WriteFLine(text, "Black", false, align);
        }

        /// <summary>
        /// Writes one paragraph holding a colored span, in bold if asked. The color is a brush name
        /// such as "Black", and the text is inserted unescaped.
        /// </summary>
        protected void WriteFLine(string text, string color, bool bold)
        {
            sb.Append("<Paragraph>");
            sb.Append(string.Format("<Span Foreground=\"{0}\">", color));
            if (bold) sb.Append("<Bold>");
            sb.Append(text);
            if (bold) sb.Append("</Bold>");
            sb.Append("</Span>");
            sb.Append("</Paragraph>");
        }

        protected void WriteFLine(string text, string color, bool bold, string align="", string fontzize="", bool keeptogether=false)
        {
            // Both checks use the non-short-circuit &, which is harmless here: null or "" both
            // mean that no TextAlignment is written. The bool is formatted as True or False, which
            // XAML accepts.
            if (align != null & align != "")
                sb.Append(string.Format("<Paragraph TextAlignment=\"{0}\" KeepTogether=\"{1}\">", align, keeptogether));
            else
                sb.Append(string.Format("<Paragraph KeepTogether=\"{0}\">", keeptogether));
            if (fontzize != null & fontzize != "")
                sb.Append(string.Format("<Span Foreground=\"{0}\" FontSize=\"{1}\">", color, fontzize));
            else
                sb.Append(string.Format("<Span Foreground=\"{0}\">", color));
            if (bold) sb.Append("<Bold>");
            sb.Append(text);
            if (bold) sb.Append("</Bold>");
            sb.Append("</Span>");
            sb.Append("</Paragraph>");
        }

        /// <summary>
        /// Writes an underlined bold header followed by each non-null line, all in one paragraph
        /// separated by LineBreak elements.
        /// </summary>
        protected void WriteFTextBlock(string header, List<string> lines = null, bool keeptogether=false)
        {
            sb.Append(string.Format("<Paragraph KeepTogether=\"{0}\">", keeptogether));
            sb.Append("<Underline><Bold>");
            sb.Append(header);
            sb.Append("</Bold></Underline>");
            sb.Append("<LineBreak/>");
            if (lines != null)
            {
                foreach (var line in lines)
                {
                    if (line != null)
                    {
                        sb.Append(line);
                        sb.Append("<LineBreak/>");
                    }
                }
            }
            // "<LineBreak/>" is 12 characters long, so this removes the trailing break. One is
            // always there, because the header adds one. For example, header "A" with lines ["x"]
            // becomes A, break, x, and the trailing break is dropped.
            sb.Remove(sb.Length - 12, 12);
            sb.Append("</Paragraph>");
        }

        /// <summary>
        /// Like the overload above, but it keeps whitespace (xml:space preserve) and colors and
        /// bolds the lines whose index is in coloredLines. coloredLines must not be null whenever
        /// lines is not null.
        /// </summary>
        protected void WriteFTextBlock(string header, List<string> lines, List<int> coloredLines, string color, bool keeptogether=false)
        {
            sb.Append(string.Format("<Paragraph xml:space=\"preserve\" KeepTogether=\"{0}\">", keeptogether));
            sb.Append("<Underline><Bold>");
            sb.Append(header);
            sb.Append("</Bold></Underline>");
            sb.Append("<LineBreak/>");
            if (lines != null)
            {
                foreach (var line in lines)
                {
                    // IndexOf returns the first match, so a duplicated line is colored or not
                    // according to the index of its first copy.
                    if (coloredLines.Contains(lines.IndexOf(line)))
                        sb.Append(string.Format("<Span Foreground=\"{0}\"><Bold>", color));

                    sb.Append(line);
                    if (coloredLines.Contains(lines.IndexOf(line)))
                        sb.Append("</Bold></Span>");

                    sb.Append("<LineBreak/>");
                }
            }
            sb.Remove(sb.Length - 12, 12);
            sb.Append("</Paragraph>");
        }

        /// <summary>
        /// Writes a table with nCols columns, an optional title row spanning all columns and an
        /// optional bold header row. Each data row's first cell uses the default alignment and the
        /// later cells are right aligned. The title must not be null, because its Length is read.
        /// </summary>
        protected void WriteTableBlock(int nCols, string title, List<string> headers, List<List<string>> lines, string titleBG, 
            string headerBG, string titlecolor, string headercolor, bool showBorder)
        {
            if (showBorder)
                sb.Append("<Table CellSpacing=\"0\" BorderBrush=\"Black\" BorderThickness=\"0.3\">");            
            else
                sb.Append("<Table>");            
            sb.Append("<Table.Columns>");

            for (int i = 0; i < nCols; i++)            
                sb.Append("<TableColumn />");            

            sb.Append("</Table.Columns>");
            sb.Append("<TableRowGroup>");

            if(title.Length>0)
            {   
                if (titleBG != null && titleBG.Length>0)
                    sb.Append(string.Format("<TableRow Background=\"{0}\">", titleBG));   
                else
                    sb.Append("<TableRow>");                
                sb.Append(string.Format("<TableCell ColumnSpan=\"{0}\">", nCols.ToString()));

                WriteFLine(title, titlecolor, true);

                sb.Append("</TableCell>");
                sb.Append("</TableRow>");                
            }

            if (headers != null)
            { 
                int i = 1;
                if (headerBG != null && headerBG.Length>0)
                    sb.Append(string.Format("<TableRow Background=\"{0}\">", headerBG));
                else
                    sb.Append("<TableRow>");
                foreach (var header in headers)
                { 
                    if (showBorder)
                        sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");                    
                    else
                        sb.Append("<TableCell>");                    

                    WriteFLine(header, headercolor, true);
                    sb.Append("</TableCell>");                    

                    // The counter is checked after the cell has been written, and the loop stops
                    // once it goes past nCols.
                    if (i++ > nCols) break;
                }                                 
                sb.Append("</TableRow>");
            }

            if (lines != null)
            {
                foreach(var line in lines)
                {
                    if (line != null)
                    { 
                        sb.Append("<TableRow>");

                        int i = 1;
                        foreach (var cell in line)
                        { 
                            if (showBorder)
                                sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");                            
                            else
                                sb.Append("<TableCell>");                            
                            if (i > 1)
                                WriteFLine(cell, "Right");
                            else
                                WriteFLine(cell);
                            sb.Append("</TableCell>");

                            if (i++ > nCols) break;
                        }
                        sb.Append("</TableRow>");
                    }
                }
            }
            sb.Append("</TableRowGroup>");
            sb.Append("</Table>");            
        }

        /// <summary>
        /// Three-column input table without title and header: the given column widths, the first
        /// column left, the others left aligned.
        /// </summary>
        protected void WriteTableBlock(int nCols, List<int> columns, List<List<string>> items)
        {
            // An empty title and null headers mean that only data rows are written, with widths
            // taken from columns. Both the first column and the other columns are passed as
            // "Left".
            WriteTableBlock(nCols, "", null, items, "", "", "", "", false, columns, null, "Center", "Left", "Left", "Center", null, null, false);
        }

        /// <summary>
        /// Full table writer. Compared with the overload above, it adds column widths, per-row
        /// column spans, a group header row above the headers, and alignment settings for headers,
        /// first cells, other cells and the title.
        /// </summary>
        protected void WriteTableBlock(int nCols, string title, List<string> headers, List<List<string>> lines, string titleBG,
    string headerBG, string titlecolor, string headercolor, bool showBorder, List<int> colWidth = null, List<int> colspan = null, 
    string headerAlign = "Left", string textAlign = "Right", string firstAlign = "Left", string titleAlign = "Center", List<string> groupheaders = null, List<int> groupheaderspan = null, 
    bool keeptogether = false)
        {
            // With keeptogether, the table is wrapped in a KeepTogether paragraph and a Figure,
            // and both are closed at the end of the method.
            if (keeptogether) 
            {
                sb.Append("<Paragraph KeepTogether=\"True\">"); 
                sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">"); }
            if (showBorder)
                sb.Append("<Table CellSpacing=\"0\" BorderBrush=\"Black\" BorderThickness=\"0.3\">");
            else
                sb.Append("<Table>");
            sb.Append("<Table.Columns>");

            for (int i = 0; i < nCols; i++)
            {
                // A width is written only when the list has a nonzero entry for that column; a
                // missing or zero entry gives an auto column. For example, with colWidth [100, 0]
                // and nCols 3, the first column gets Width=100 and the other two are plain.
                if (colWidth != null && i < colWidth.Count && colWidth[i] != 0)
                    sb.Append(string.Format("<TableColumn Width=\"{0}\"/>", colWidth[i]));
                else
                    sb.Append("<TableColumn />");
            }

            sb.Append("</Table.Columns>");
            sb.Append("<TableRowGroup>");

            if (title.Length > 0)
            {
                if (titleBG != null && titleBG.Length > 0)
                    sb.Append(string.Format("<TableRow Background=\"{0}\">", titleBG));
                else
                    sb.Append("<TableRow>");
                sb.Append(string.Format("<TableCell ColumnSpan=\"{0}\">", nCols.ToString()));

                WriteFLine(title, titlecolor, true, titleAlign);

                sb.Append("</TableCell>");
                sb.Append("</TableRow>");
            }

            if (groupheaders != null)
            {
                int i = 1;
                if (headerBG != null && headerBG.Length > 0)
                    sb.Append(string.Format("<TableRow Background=\"{0}\">", headerBG));
                else
                    sb.Append("<TableRow>");
                foreach (var header in groupheaders)
                {
                    sb.Append("<TableCell");
                    if (showBorder)
                        sb.Append(" BorderBrush=\"Black\" BorderThickness=\"0.3\"");
                    // groupheaderspan is read by the position of the group header, so it needs at
                    // least as many entries as groupheaders. Only spans above 1 produce a
                    // ColumnSpan.
                    if (groupheaderspan != null && groupheaderspan[i - 1] > 1)
                        sb.Append(string.Format(" ColumnSpan=\"{0}\"", groupheaderspan[i - 1].ToString()));
                    sb.Append(">");

                    WriteFLine(header, headercolor, true, headerAlign);
                    sb.Append("</TableCell>");

                    if (i++ > nCols) break;
                }
                sb.Append("</TableRow>");
            }

            if (headers != null)
            {
                int i = 1;
                if (headerBG != null && headerBG.Length > 0)
                    sb.Append(string.Format("<TableRow Background=\"{0}\">", headerBG));
                else
                    sb.Append("<TableRow>");
                foreach (var header in headers)
                {
                    if (showBorder)
                        sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
                    else
                        sb.Append("<TableCell>");

                    WriteFLine(header, headercolor, true, headerAlign);
                    sb.Append("</TableCell>");

                    if (i++ > nCols) break;
                }
                sb.Append("</TableRow>");
            }

            if (lines != null)
            {
                int rowidx = 0;
                foreach (var line in lines)
                {
                    if (line != null)
                    {
                        sb.Append("<TableRow>");

                        int i = 1;
                        foreach (var cell in line)
                        {
                            sb.Append("<TableCell Padding=\"0,2,0,2\"");
                            if (showBorder)
                                sb.Append(" BorderBrush=\"Black\" BorderThickness=\"0.3\"");
                            // colspan is read by row index and applied to every cell of that row,
                            // so it needs one entry per element of lines.
                            if (colspan != null && colspan[rowidx] > 1)
                                sb.Append(string.Format(" ColumnSpan=\"{0}\"", colspan[rowidx].ToString()));
                            sb.Append(">");

                            if (i > 1)
                                WriteFLine(cell, textAlign);
                            else
                                WriteFLine(cell, firstAlign);
                            sb.Append("</TableCell>");

                            if (i++ > nCols) break;
                        }
                        sb.Append("</TableRow>");
                    }
                    // rowidx also advances for null rows, so colspan stays aligned with positions
                    // in lines even when some rows are skipped.
                    rowidx++;
                }
            }
            sb.Append("</TableRowGroup>");
            sb.Append("</Table>");
            if (keeptogether)
            {
                sb.Append("</Figure>");
                sb.Append("</Paragraph>");
            }
        }

        /// <summary>
        /// Block-level image that is centered with a margin of 10. The source string is inserted
        /// unescaped.
        /// </summary>
        protected void WriteImage(string sImgName, int width, int height)
        { 
            sb.Append("<BlockUIContainer>");
            sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Center\" Margin=\"10\"/>",
                sImgName, width, height));
            sb.Append("</BlockUIContainer>");
    }

        /// <summary>
        /// Same image markup, but in an inline container so it can sit inside a paragraph.
        /// </summary>
        protected void WriteInlineImage(string sImgName, int width, int height)
        {
            sb.Append("<InlineUIContainer>");
            sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Center\" Margin=\"10\"/>",
                sImgName, width, height));
            sb.Append("</InlineUIContainer>");
        }

        /// <summary>
        /// Starting a document throws away anything written to the buffer before. A null or empty
        /// argument falls back to Palatino Linotype, size 12 and Auto column width.
        /// </summary>
        protected void InitFlowDocument(string fontfamily="", string fontsize="", string colWidth = "")
        {
            sb.Length = 0;
            if (fontfamily == null || fontfamily == "")
                fontfamily = "Palatino Linotype";
            if (fontsize == null || fontsize == "")
                fontsize = "12";
            if (colWidth == null || colWidth == "")
                colWidth = "Auto";
            // The presentation namespace is declared on the root so that the WPF element names in
            // the markup resolve.
            sb.Append(string.Format("<FlowDocument PagePadding=\"10\" xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"  FontFamily=\"{0}\" FontSize=\"{1}\" ColumnWidth=\"{2}\">", fontfamily, fontsize, colWidth));
        }

        protected void ExitFlowDocument()
        {
            sb.Append("</FlowDocument>");
        }

        protected string ReplaceXAMLSigns(string line)
        {
            // & is replaced first, so any & brought in by the later replacements is not replaced a
            // second time.
            line = line.Replace("&", SymbolCodes.And);
            line = line.Replace("<", SymbolCodes.LessThan);
            line = line.Replace(">", SymbolCodes.GreaterThan);
            line = line.Replace("\"", SymbolCodes.Backslash);
            return line;
        }

        /// <summary>
        /// text must not be empty, because its first character is read. Text starting with a digit,
        /// or any text when UseBaseline is set, is lowered by baseline alignment with an explicit
        /// size (default 8). Other text uses the font's subscript variant at the inherited size.
        /// For example, "2" gives a baseline run of size 8, and "max" gives a typography variant.
        /// </summary>
        protected string Subscript(string text, string fontsize="", bool UseBaseline = false)
        {
            if (fontsize == null || fontsize == "")
                fontsize = "8";
            if (Char.IsDigit(text[0]) | UseBaseline)
                return string.Format("<Run FontFamily=\"Palatino Linotype\" BaselineAlignment=\"Subscript\" FontSize=\"{1}\">{0}</Run>", text, fontsize);
            else
                return string.Format("<Run FontFamily=\"Palatino Linotype\" Typography.Variants=\"Subscript\">{0}</Run>", text);
        }

        /// <summary>
        /// Works the same way as Subscript, but raises the text instead, through superscript
        /// baseline alignment or the font's superscript variant.
        /// </summary>
        protected string Superscript(string text, string fontsize = "", bool UseBaseline = false)
        {
            if (fontsize == null || fontsize == "")
                fontsize = "8";
            if (Char.IsDigit(text[0]) | UseBaseline)
                return string.Format("<Run FontFamily=\"Palatino Linotype\" BaselineAlignment=\"Superscript\" FontSize=\"{1}\">{0}</Run>", text, fontsize);
            else
                return string.Format("<Run FontFamily=\"Palatino Linotype\" Typography.Variants=\"Superscript\">{0}</Run>", text);
        }

        #endregion
    }
}
