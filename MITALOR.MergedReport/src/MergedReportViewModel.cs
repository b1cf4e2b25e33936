/*
 * Builds the data behind a merged multi-position report dialog: it decides which positions of the
 * current project can go into the report and exposes bound labels, page-numbering, utilisation,
 * report-type and progress settings. GetPosToUse walks the project's component tree, adds one
 * ReportPos per position to m_PosToUse, and records problem positions in errResList, whose names
 * it then joins into MRHint. PostionsToReport reads m_PosToUse afterwards and returns clones of
 * the positions whose rows are checked, so GetPosToUse must run first. Most setters raise
 * property-changed events so the view refreshes.
 */
using SellaVia;
using SellaVia.Data;
using MITALOR.Contracts;
using MITALOR.Services;
using MITALOR.ViewModel;
using MITALOR.ViewModel.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Automation;

namespace MITALOR.MergedReport
{
    public class MergedReportViewModel : ViewModelBase
    {
        /// <summary>
        /// Taken once in the constructor from the data element service's root and never replaced.
        /// </summary>
        IStructureProject proj;

        /// <summary>
        /// Positions with problems, refilled on each GetPosToUse call; a position is added once per
        /// error message or failed check, so it can appear several times.
        /// </summary>
        List<IPosition> errResList = new List<IPosition>();
        string m_sHint = String.Empty;
        /// <summary>
        /// One row per position found by GetPosToUse; that method appends without clearing, so a
        /// second call adds a second row for each position.
        /// </summary>
        List<ReportPos> m_PosToUse = new List<ReportPos>();

        #region Page Settings

        /// <summary>
        /// Page numbering starts at 1 with no prefix or suffix.
        /// </summary>
        private int pageStartNr = 1;
        private string pageNrPrefix = "";
        private string pageNrSuffix = "";
        #endregion

        /// <summary>
        /// Requires the data element service to be registered and its root to exist when the view
        /// model is created.
        /// </summary>
        public MergedReportViewModel()
        {
            proj = ApplicationServices.getService<IDataElementService>().Root.Project;
        }

        public string MRTitle { get { return GeneralResource.MergedReportTitle; } }
        public string MRHint { get { return m_sHint; } set { m_sHint = value; firePropertyChangedEvent("MRHint"); } }
        public string ProjectLabel { get { return GeneralResource.Project; } }
        public string PDFReportLabel { get { return MenuResource.BtNamePDFOutput; } }
        public string XPSReportLabel { get { return MenuResource.BtNameXPSOutput; } }
        public string OptionLabel { get { return MenuResource.ToolsMenuOptions; } }
        public string SelPosLabel { get { return GeneralResource.PosSelect; } }
        public string PreviewLabel { get { return MenuResource.BtNamePreview; } }
        public string PrintLabel { get { return GeneralResource.Label_Print; } }
        public string CancelLabel { get { return GeneralResource.Label_Cancel; } }
        public string WaitingStr { get { return GeneralResource.calculating; } }

        #region PageNr

        public string PageNrStartWith_label { get { return MenuResource.PageNrStartWith; } }
        public string PageNrPrefix_Label { get { return MenuResource.PageNrPrefix; } }
        public string PageNrSuffix_Label { get { return MenuResource.PageNrSuffix; } }
        public string PageNrFormat_label { get { return MenuResource.PageNrFormat; } }

        public int PageStartNr
        {
            get { return pageStartNr; }
            set
            {
                pageStartNr = value;
                firePropertyChangedEvent("PageStartNr");
            }
        }

        public string PageNrPrefix
        {
            get { return pageNrPrefix; }
            set
            {
                pageNrPrefix = value;
                firePropertyChangedEvent("PageNrPrefix");
            }
        }
        public string PageNrSuffix
        {
            get { return pageNrSuffix; }
            set
            {
                pageNrSuffix = value;
                firePropertyChangedEvent("PageNrSuffix");
            }
        }
        #endregion

        #region Utilisation

        /// <summary>
        /// Defaults to 100.0; nothing in this class reads it.
        /// </summary>
        private double maxUtilisation = 100.0;
        public double MaxUtilisation
        {
            get { return maxUtilisation; }
            set
            {
                maxUtilisation = value;
                firePropertyChangedEvent("MaxUtilisation");
            }
        }
        #endregion
        #region Filter valid positions

        /// <summary>
        /// Assigning a new list raises no change notification, so bound views do not see it until
        /// PostionsToReport is read again.
        /// </summary>
        public List<ReportPos> PostionsToUse { get { return m_PosToUse; } set { m_PosToUse = value; } }
        public ObservableCollection<IPosition> PostionsToReport
        {
            get
            {
                // A new collection is built on every read, so each caller gets its own snapshot;
                // rows that are null or not checked are skipped, and each position is cloned.
                ObservableCollection<IPosition> collPosition = new ObservableCollection<IPosition>();
                foreach (ReportPos item in m_PosToUse)
                {
                    if (item != null && item.CheckState == ToggleState.On)
                        collPosition.Add(((IClonable<IPosition>)item.Pos).Clone());
                }
                return collPosition;
            }
        }

        /// <summary>
        /// Returns nothing; its results are left in m_PosToUse, errResList and MRHint.
        /// </summary>
        public void GetPosToUse()
        {
            try
            {
                errResList.Clear();
                // Iterated by index because the loop inserts the children of components into this
                // collection while it runs.
                StructureCollection collPos = ApplicationServices.getService<IDataElementService>().Root.RootComponent.List.Clone();
                for (int i = 0; i < collPos.Count; i++)
                {
                    StructureElement se = collPos[i];
                    if (se is IPosition)
                    {
                        IPosition ArbPos = (se as IPosition);
                        if (ArbPos != null)
                        {
                            int nymError = 0;
                            bool bValid = true;
                            int iCount = 1;

                            // IsInputValid is only consulted when the message list has at least
                            // one entry; with zero messages the position stays valid whatever that
                            // flag says.
                            for (int iLop = 0; iLop < ArbPos.ResultsMITALOR.MessageList.Count; iLop++)
                            {
                                if (!ArbPos.ResultsMITALOR.IsInputValid)
                                {
                                    bValid = false;
                                    break;
                                }
                            }

                            for (int iLop = 0; iLop < ArbPos.ResultsGARSARIX.MessageList.Count; iLop++)
                            {
                                if (!ArbPos.ResultsGARSARIX.IsInputValid)
                                {
                                    bValid = false;
                                    break;
                                }
                            }
                            // Check Boundary condition
                            if (!ArbPos.CheckBoundaryCondition())
                                bValid = false;

                            // Only positions with valid input and boundary conditions are checked
                            // further for error messages and failed results.
                            if (bValid)
                            {
                                for (int iLop = 0; iLop < ArbPos.ResultsMITALOR.MessageList.Count; iLop++)
                                {
                                    // Every Error-type message adds the position again, so two
                                    // errors give two entries and two names in the hint.
                                    if (ArbPos.ResultsMITALOR.MessageList[iLop].Type == EValidationMessageType.Error)
                                    {
                                        nymError++;
                                        errResList.Add(ArbPos);
                                    }
                                }
                                for (int iLop = 0; iLop < ArbPos.ResultsGARSARIX.MessageList.Count; iLop++)
                                {
                                    if (ArbPos.ResultsGARSARIX.MessageList[iLop].Type == EValidationMessageType.Error)
                                    {
                                        nymError++;
                                        errResList.Add(ArbPos);
                                    }
                                }
                                if (nymError == 0)
                                {
                                    // Reached only when no error messages were found; missing or
                                    // failed result sets still count as errors here.
                                    if (ArbPos.ResultsMITALOR == null || ArbPos.ResultsGARSARIX == null)
                                    {
                                        bValid = false;
                                        errResList.Add(ArbPos);
                                        nymError++;
                                    }
                                    if ((ArbPos.ResultsMITALOR != null && ArbPos.ResultsMITALOR.IsFailed) || (ArbPos.ResultsGARSARIX != null && ArbPos.ResultsGARSARIX.IsFailed))
                                    {
                                        errResList.Add(ArbPos);
                                        nymError++;
                                    }
                                }
                                // Error-free positions start checked and marked as calculated;
                                // others start unchecked and not calculated. bValid is passed as
                                // the valid-input flag and iCount is always 1.
                                if (nymError == 0)
                                    m_PosToUse.Add(new ReportPos(ArbPos, ArbPos.Name, true, true, bValid, iCount));
                                else
                                    m_PosToUse.Add(new ReportPos(ArbPos, ArbPos.Name, false, false, bValid, iCount));
                            }
                            else
                            {
                                // Invalid input gives an unchecked, not calculated row, and the
                                // position is named in the hint.
                                m_PosToUse.Add(new ReportPos(ArbPos, ArbPos.Name, false, false, bValid, iCount));
                                errResList.Add(ArbPos);
                                nymError++;
                            }
                        }
                    }
                    else
                    {
                        // Children are inserted directly after the component, at i+1, i+2 and so
                        // on, so they are visited next in depth-first order. Example: [C, P3] with
                        // C holding [P1, P2] becomes [C, P1, P2, P3].
                        if ((se as StructureComponent) != null)
                        {
                            // The children of a StructureComponent are pushed into the list so that they are checked too.
                            StructureComponent comp = (se as StructureComponent);
                            StructureCollection comp_List = comp.List;
                            int k = 1;
                            foreach (StructureElement item in comp_List)
                            {
                                collPos.Insert(i + k, item);
                                k++;
                            }
                        }
                    }
                }
                string sName = string.Empty;
                // Joins error names as "Pos" plus name with ", " between them, e.g. names 4 and 7
                // give "Pos4, Pos7".
                for (int i = 0; i < errResList.Count; i++)
                {
                    if (i != 0)
                        sName += ", ";
                    sName += "Pos" + errResList[i].Name;
                }
                // With no errors the hint is cleared instead of formatting an empty list.
                if (sName != string.Empty)
                    MRHint = string.Format(GeneralResource.MergedReportHint, sName);
                else
                    MRHint = string.Empty;
            }
            catch (Exception ec)
            {
                // Any exception is only shown to the user; rows already added to m_PosToUse stay
                // in place.
                MessageBox.Show(ec.Message);
            }
        }
        #endregion
        #region Select project

        public IStructureProject Project
        {
            get { return proj; }
        }

        #endregion

        #region Report type
        private bool bFull = true;
        private bool bSort = false;

        /// <summary>
        /// IsFullReport and IsShortReport share bFull, so setting one flips the other; neither
        /// raises a change notification.
        /// </summary>
        public bool IsFullReport
        {
            get { return bFull; }
            set { bFull = value; }
        }
        public bool IsShortReport
        {
            get { return !bFull; }
            set { bFull = !value; }
        }
        public bool IsSortedReport { get { return bSort; } set { bSort = value; } }

        public string FullReport_label { get { return MenuResource.BtNameLongReport; } }
        public string ShortReport_label { get { return MenuResource.BtNameShortReport; } }
        public string SortReport_label { get { return MenuResource.SortPosReport; } }
        public string MergedReport_Title { get { return MenuResource.MultiPosReport; } }
        #endregion

        /// <summary>
        /// Always false, so PlusWidth is 480.0 and the watermark checkbox stays collapsed.
        /// </summary>
        public bool IsPlusVersionEnabled { get { return false; } }
        public double PlusWidth { get { return IsPlusVersionEnabled ? 835.0 : 480.0; } }

        #region PDF PreView
        private bool bNoWatermaker = false;

        public Visibility IsCheckWatermakerVis { get { return IsPlusVersionEnabled ? Visibility.Visible : Visibility.Collapsed; } }
        public string Watermaker_Label{ get { return MenuResource.ShowFailedWatermaker; } }
        public bool NoWatermaker
        {
            get { return bNoWatermaker; }
            set
            {
                bNoWatermaker = value;
                firePropertyChangedEvent("UpdateOnStart");
            }
        }
        #endregion

        #region Progress status
        private int pval = 0;
        private string posnr = "";

        /// <summary>
        /// Both progress setters notify so the view can show the current value and position number.
        /// </summary>
        public int ProgressValue { get { return pval; } set { pval = value; firePropertyChangedEvent("ProgressValue"); } }
        public string ProgressPosNr { get { return posnr; } set { posnr = value; firePropertyChangedEvent("ProgressPosNr"); } }
        #endregion
    }

    /// <summary>
    /// One selectable row in the position list; it wraps the position with its inclusion,
    /// calculated and valid-input flags.
    /// </summary>
    public class ReportPos : Telerik.Windows.Controls.ViewModelBase
    {
        string _name;
        bool _inclusiv;
        bool _calculated;
        bool _valid;
        int _count;
        IPosition _pos;

        /// <summary>
        /// count is stored but has no property in this class.
        /// </summary>
        public ReportPos(IPosition pos, string name, bool inclusiv, bool calculated, bool valid, int count = 1)
        {
            _pos = pos;
            _name = name;
            _inclusiv = inclusiv;
            _calculated = calculated;
            _valid = valid;
            _count = count;
        }

        /// <summary>
        /// The getter adds "Pos " in front of the stored name, but the setter stores the raw value;
        /// setting "3" reads back as "Pos 3".
        /// </summary>
        public string Name { get { return "Pos " + _name; } set { _name = value; } }
        /// <summary>
        /// Maps the inclusion flag to On or Off; any value other than On, including Indeterminate,
        /// clears it.
        /// </summary>
        public ToggleState CheckState
        {
            get { return _inclusiv ? ToggleState.On : ToggleState.Off; }
            set
            {
                if (value == ToggleState.On)
                    _inclusiv = true;
                else
                    _inclusiv = false;
                OnPropertyChanged("CheckState");
            }
        }

        /// <summary>
        /// These setters raise no change notification, unlike CheckState.
        /// </summary>
        public bool Calculated { get { return _calculated; } set { _calculated = value; } }
        public bool ValidInput { get { return _valid; } set { _valid = value; } }
        public IPosition Pos { get { return _pos; } set { _pos = value; } }
    }
}
