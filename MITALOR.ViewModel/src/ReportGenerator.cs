/*
 * Holds the position, XPS document, file name and page-numbering, detail and watermark options
 * used for a results report, and picks screw lengths for bolt anchors. The position comes from the
 * constructor, which also derives the wall case number. The options are set through InitOptions or
 * the matching properties. GetScrewLength reads the gap of the position's second precast element,
 * so a position must be set before it is called.
 */
using System;
using System.Windows.Xps.Packaging;
using SellaVia.Windows.CommandBase;
using SellaVia.Measurement;
using System.Windows;
using MITALOR.ViewModel.Resources;
using MITALOR.Contracts;
using System.Windows.Xps;
using System.Windows.Controls;
using System.Printing;
using System.Windows.Markup;
/*Summary of Report Generator
 * This class implements the reporting function.
*/
namespace MITALOR.ViewModel
{
    public partial class ReportGenerator : ResultViewModelBase
    {
               
        IPosition pos2report;
        XpsDocument xpsReport;
        string reportFileName;
        int pagestartnr = 1;
        int pagecount = 0;
        string pagenrprefix = "";
        string pagenrsuffix = "";
        /// <summary>
        /// Report options keep their defaults (full detail, watermark shown, numbering from 1 with
        /// empty prefix and suffix) until InitOptions or the setters change them.
        /// </summary>
        bool detailreport = true;
        bool showwatermaker = true;
        /// <summary>
        /// Wall case number: the position's ApplicationCase for a precast coupler, shifted up by 3
        /// otherwise.
        /// </summary>
        int nWallCase = 0;
        int wallIndex = 1;
        double TOLERANCE = 0.001;

        System.Globalization.CultureInfo invC = System.Globalization.CultureInfo.InvariantCulture;
        public ReportGenerator()
            : base()
        { 
        }

        /// <summary>
        /// Stores the position first, because the next lines read it back through the field the
        /// property writes.
        /// </summary>
        public ReportGenerator(IPosition pos)
            : this()
        {
            this.Pos2Report = pos;

            int wall = pos2report.ApplicationCase;
            // Example: ApplicationCase 2 with a Fastener1 that is not an IPrecastCoupler gives
            // nWallCase 5; with a coupler it stays 2.
            nWallCase = pos2report.Fastener1 is IPrecastCoupler ? wall : wall + 3;
        }
        public override String HeaderText
        {
            get
            {
                return GeneralResource.ResultsHeader;
            }
        }

        public IPosition Pos2Report
        {
            get { return pos2report; }
            set { pos2report = value; }
        }

        public XpsDocument XpsReport
        {
            get { return xpsReport; }
            set { xpsReport = value; }
        }

        public string ReportFileName
        {
            get { return reportFileName; }
            set { reportFileName = value; }
        }

        public int PageCount
        {
            get { return pagecount; }
            set { pagecount = value; }
        }
        public int PageStartNr
        {
            get { return pagestartnr; }
            set { pagestartnr = value; }
        }
        public string PageNrPrefix
        {
            get { return pagenrprefix; }
            set { pagenrprefix = value; }
        }
        public string PageNrSuffix
        {
            get { return pagenrsuffix; }
            set { pagenrsuffix = value; }
        }
        public Boolean bFull
        {
            get { return detailreport; }
            set { detailreport = value; }
        }

        public Boolean Showwatermaker
        {
            set { showwatermaker = value; }
            get { return showwatermaker; }
        }

        public Boolean IsPlusVersionEnabled
        {
            // Gives false, not an exception, when no IPlusService is available, because the
            // null-conditional yields null and null == true is false.
            get { return getService<IPlusService>()?.Enabled == true; }
        }

        /// <summary>
        /// Constant true; no condition is checked.
        /// </summary>
        public bool IsBoundaryConditionOK { get { return true; } }

        public void InitOptions(bool full, int startPageNr, string prefix, string suffix, bool nowatermaker = false)
        {
            detailreport = full;
            pagestartnr = startPageNr;
            pagenrprefix = prefix;
            pagenrsuffix = suffix;
            // The flag is inverted, so the default call (nowatermaker false) keeps the watermark
            // on.
            showwatermaker = !nowatermaker;
        }


        #region Code Tool for 

        /// <summary>
        /// Returns a screw length chosen by anchor type, thread and the gap in mm, falling back to
        /// 50 for types not listed. The anchor must also be an IFastener, or the casts throw.
        /// </summary>
        public int GetScrewLength(IGarsarixAnchor GARSARIXAnchor)
        {
            int index = 50;
            switch (((IFastener)GARSARIXAnchor).AnchorType)
            {
                case EAnchorType.BOLT_1:
                case EAnchorType.BOLT_2:
                    {
                        // A short anchor adds the gap, floored to a multiple of 5, to a base of 50
                        // for "M16" or 60 for any other thread. Example: gap 12.7 mm, M16 →
                        // floor(2.54) = 2 → 10 + 50 = 60.
                        if (GARSARIXAnchor.Len < 100)
                            index = (int)(Math.Floor((Pos2Report.PrecastEL2.Gap[Linear.mm]) / 5.0)) * 5 + (((IFastener)GARSARIXAnchor).Thread == "M16" ? 50 : 60);
                        else index = ((IFastener)GARSARIXAnchor).Thread == "M16" ? 70 : 80;
                    }
                    break;

                case EAnchorType.BOLT_3:
                case EAnchorType.BOLT_4:
                case EAnchorType.BOLT_5:
                case EAnchorType.BOLT_6:
                    {
                        // Thresholds are tested from largest down, so the first one the gap
                        // reaches decides; a 17 mm gap with M16 gives 60.
                        if (Pos2Report.PrecastEL2.Gap[Linear.mm] >= 20)
                            index = 70;
                        else if (Pos2Report.PrecastEL2.Gap[Linear.mm] >= 15)
                            index = (((IFastener)GARSARIXAnchor).Thread == "M16" ? 60 : 70);
                        else if (Pos2Report.PrecastEL2.Gap[Linear.mm] >= 10)
                            index = 60;
                        else index = (((IFastener)GARSARIXAnchor).Thread == "M16" ? 50 : 60);
                    }
                    break;

                case EAnchorType.BOLT_7:
                case EAnchorType.BOLT_8:
                case EAnchorType.BOLT_9:
                    {
                        // Only two thresholds here: a gap of at least 15 mm gives 65 or 70, at
                        // least 5 mm gives 55 or 60, and below that 50 or 60.
                        if (Pos2Report.PrecastEL2.Gap[Linear.mm] >= 15)
                            index = (((IFastener)GARSARIXAnchor).Thread == "M16" ? 65 : 70);
                        else if (Pos2Report.PrecastEL2.Gap[Linear.mm] >= 5)
                            index = (((IFastener)GARSARIXAnchor).Thread == "M16" ? 55 : 60);
                        else index = (((IFastener)GARSARIXAnchor).Thread == "M16" ? 50 : 60);
                    }
                    break;
            }
            return index;
        }
        #endregion

    }
}
