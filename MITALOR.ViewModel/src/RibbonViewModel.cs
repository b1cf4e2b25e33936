using SellaVia;
using SellaVia.Common;
using SellaVia.Data;
using SellaVia.Globalization;
using SellaVia.Log;
using SellaVia.Measurement;
using SellaVia.Update.WpfDialog;
using MITALOR.Contracts;
using MITALOR.Services;
using MITALOR.ViewModel.Resources;
using MITALOR.Windows.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace MITALOR.ViewModel
{
    /// <summary>
    /// View model behind the ribbon. It reads and writes the two precast elements (PrecastEL1 and
    /// PrecastEL2) of the current Position, derives lists, images and visibilities from the two
    /// fasteners' anchor types, and drives report output. It also acts as the IDataErrorInfo
    /// source, whose indexer adds and removes W41 warnings on ResultsMITALOR as a side effect.
    /// </summary>
    public class RibbonViewModel : ViewModelBase, IView, ICalculationCalculatedListener, ICalculationServiceListener, IServiceListener, ICalculationClearedListener, ICalculationStartedListener, IDataErrorInfo
    {
        private List<string> stirrupList;
        private List<string> legList;
        private List<string> shapeList;

        private int selectedFlagIndex = 0;
        private Visibility waitingVisibility = Visibility.Hidden;
        private string pageNrPrefix;
        private string pageNrSuffix;
        /// <summary>
        /// Read once at construction. Later changes go through UpdateOnStart, which also writes the
        /// setting back.
        /// </summary>
        private bool bUpdateOnStart = SellaVia.Setting.GetValue<bool>("Update", "CheckUpdate", true);

        private List<string> cList = null;
        private List<string> gList = null;
        private List<string> rList = null;
        private List<string> eList = null;

        private int pageStartNr = 1;
        private bool bFull = true;

        private ReportGenerator rg = new ReportGenerator();

        /// <summary>
        /// Registers with the view controller and the calculation service when they exist. The four
        /// report commands are created only when a Position exists at construction time.
        /// </summary>
        public RibbonViewModel()
        {
            if(null != ViewController)
            {
                ViewController.Attach(this);
            }

            if(null != CalculationService)
                CalculationService.attach(this);

            if(null != Position)
            {
                cmdPDFReport = new ActionCommand(PDFReport, canPDFReport);
                cmdXPSReport = new ActionCommand(XPSReport, canXPSReport);
                cmdPreviewReport = new ActionCommand(PreviewReport, canPreviewReport);
                cmdPrintReport = new ActionCommand(PrintReport, canPrintReport);
            }

            // The order of this list is the order shown in the concrete grade selector.
            // ConcreteName binds to the item text, not to an index.
            cList = new List<string>();
            cList.Add("C20/25");
            cList.Add("C25/30");
            cList.Add("C28/35");
            cList.Add("C30/37");
            cList.Add("C32/40");
            cList.Add("C35/45");
            cList.Add("C40/50");
            cList.Add("C45/55");
            cList.Add("C50/60");
        }

        public string[] TabNameArray
        {
            get
            {
                return new string[] { MenuResource.TabNameHome, MenuResource.TabNameView, MenuResource.TabNameGeneral, MenuResource.TabNameLoads, MenuResource.TabNameResult, MenuResource.TabNamePrecastzEL1, MenuResource.TabNamePrecastzEL2 };
            }
        }


        public string[] GrpNameArray
        {
            get
            {
                return new string[] { MenuResource.GrpNameGeneral, MenuResource.GrpNameFile, MenuResource.GrpNameLayout, MenuResource.GrpNameLanguage, MenuResource.GrpNameZoom, MenuResource.GrpNameTools, MenuResource.GrpNameWall, MenuResource.GrpNameOpening, MenuResource.GrpNameReinforcement, MenuResource.GrpNamePlusVersion, MenuResource.GrpNameConcrete + " & " + MenuResource.GrpNameReinforcement, MenuResource.GrpNameReporting, MenuResource.GrpNameMITALOR, MenuResource.GrpNameDimension, MenuResource.GrpNamePos, MenuResource.GrpNamePartlist, MenuResource.GrpNamePageNr, MenuResource.GrpNameSupReinforcement, MenuResource.GrpNameApplicationTyp, MenuResource.GrpNameMaterial };
            }
        }

        public string[] BtNameArray
        {
            get
            {
                return new string[]                {
                    MenuResource.BtNameReset,
                    MenuResource.BtNamePrint,
                    MenuResource.BtNameLongReport,
                    MenuResource.BtNameShortReport,
                    MenuResource.BtNamePreview,
                    MenuResource.BtNameXPSOutput,
                    MenuResource.MultiPosReport,
                    MenuResource.BtNameMultiDesign,
                    MenuResource.BtNamePDFOutput
                };
            }
        }

        public string[] FileMenuArray
        {
            get
            {
                return new string[]
                {
                    MenuResource.FileMenuFile,
                    MenuResource.FileMenuNew,
                    MenuResource.FileMenuOpen,
                    MenuResource.FileMenuSave,
                    MenuResource.FileMenuSaveAs,
                    MenuResource.FileMenuPreview,
                    MenuResource.FileMenuPrint,
                    MenuResource.FileMenuClose
                };
            }
        }

        public string[] ToolsMenuArray
        {
            get
            {
                return new string[]
                {
                    MenuResource.ToolsMenuTools,
                    MenuResource.ToolsMenuRegistration,
                    MenuResource.ToolsMenuOptions,
                    MenuResource.ToolsMenuUpdate,
                };
            }
        }

        public string[] HelpMenuArray
        {
            get
            {
                return new string[]
                {
                    MenuResource.HelpMenuHelp,
                    MenuResource.HelpMenuSearch,
                    MenuResource.HelpMenuIndex,
                    MenuResource.HelpMenuContent,
                    MenuResource.HelpMenuContacts,
                    MenuResource.HelpMenuAbout,
                    MenuResource.HelpMenuUpdate,
                };
            }
        }

        public string[] ToolTipArray
        {
            get
            {
                return new string[]
                {
                    MenuResource.ToolTipCalculate,
                    MenuResource.ToolTipApply,
                    MenuResource.ToolTipNew,
                    MenuResource.ToolTipOpen,
                    MenuResource.ToolTipSave,
                    MenuResource.BtNamePDFOutput
                };
            }
        }

        public string AppName
        {
            get
            {
                // Get an application description
                Attribute attrDescription = Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyDescriptionAttribute));
                // The application name is "MITALOR " followed by the entry assembly's
                // AssemblyDescription.
                string Description = ((AssemblyDescriptionAttribute)attrDescription).Description;
                string appName = "MITALOR " + Description;
                return appName;
            }
        }

        public string Release
        {
            get
            {
                string aAppRelease = "Release " + System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString(4) + " - © 2026 Meldator GmbH";
                return aAppRelease;
            }
        }

        /// <summary>
        /// Both report-kind properties share bFull, so each setter raises both names to keep the
        /// two radio buttons in step.
        /// </summary>
        public bool IsFullReport
        {
            get
            {
                return bFull;
            }
            set
            {
                bFull = value;
                firePropertyChangedEvent("IsFullReport");
                firePropertyChangedEvent("IsShortReport");
            }
        }


        public bool IsShortReport
        {
            get
            {
                return !bFull;
            }
            set
            {
                bFull = !value;
                firePropertyChangedEvent("IsFullReport");
                firePropertyChangedEvent("IsShortReport");
            }
        }

        public string Creators
        {
            get
            {
                return MenuResource.CreatorsOfTheProgram;
            }
        }

        public string Disclaimer
        {
            get
            {
                return MenuResource.Disclaimer;
            }
        }

        public string DisclaimerTitle
        {
            get
            {
                return MenuResource.DisclaimerTitle;
            }
        }

        public string Licence
        {
            get
            {
                return MenuResource.Licence;
            }
        }

        public string DALNONOProgramName
        {
            get
            {
                return MenuResource.DALNONOProgramName;
            }
        }

        public Uri LogPdfSource
        {
            get
            {
                // Only de-DE selects the German change-log PDF. Every other culture, en-GB
                // included, gets the English file next to the executable.
                var assemblyLocation = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                CultureInfo ci = Thread.CurrentThread.CurrentCulture;
                switch(ci.Name)
                {
                    case "de-DE":
                        assemblyLocation += @"\Log\Log-MITALOR_DE.pdf";
                        break;
                    case "en-GB":
                        assemblyLocation += @"\Log\Log-MITALOR_EN.pdf";
                        break;
                    default:
                        assemblyLocation += @"\Log\Log-MITALOR_EN.pdf";
                        break;

                }

                Uri uri = new Uri(assemblyLocation);
                return uri;
            }
        }

        public string ChangeLog_Label
        {
            get
            {
                return MenuResource.Changelog;
            }
        }

        public string PositionLabel
        {
            get { return MenuResource.GrpNamePos; }
        }

        public string PositionName
        {
            get
            {
                return Position.Name;
            }

            set
            {
                Position.Name = value;
                firePropertyChangedEvent("PositionName");
            }
        }

        public string CountLabel
        {
            get { return GeneralResource.Number; }
        }

        public string Remarklable
        {
            get { return GeneralResource.Remark; }
        }

        public int Count
        {
            get
            {
                return Position.Common.Count;
            }

            set
            {
                Position.Common.Count = value;
                firePropertyChangedEvent("Count");
            }
        }

        public string Remark
        {
            get
            {
                return Position.Common.Remark;
            }

            set
            {
                Position.Common.Remark = value;
                firePropertyChangedEvent("Remark");
            }
        }

        public List<string> ConcreteList
        {
            get
            {
                return cList;
            }
        }

        public List<string> CrackedList
        {
            get
            {
                // A new list is built on every read, so the captions follow the current UI
                // language. Index 0 is cracked and index 1 is uncracked, matching IsCracked.
                gList = new List<string>();
                gList.Add(MenuResource.CrackedConcrete);
                gList.Add(MenuResource.UncrackedConcrete);
                return gList;
            }
        }

        public string ConcreteName
        {
            get
            {
                return Position.PrecastEL1.Concrete;
            }

            set
            {
                // The change guard stops a rebind from raising PropertyChanged again for an
                // unchanged grade.
                if (ConcreteName != value)
                {
                    Position.PrecastEL1.Concrete = value;
                    firePropertyChangedEvent("ConcreteName");
                }
            }
        }

        public string ConcreteName2
        {
            get
            {
                return Position.PrecastEL2.Concrete;
            }

            set
            {
                if (ConcreteName2 != value)
                {
                    Position.PrecastEL2.Concrete = value;
                    firePropertyChangedEvent("ConcreteName2");
                }
            }
        }

        public string Cover
        {
            get
            {
                // Cover is shown in whole millimetres, so 25.4 displays as "25".
                return Position.PrecastEL1.Cnom[Linear.mm].ToString("0");
            }

            set
            {
                // Text that does not parse as a double is silently ignored, and the stored cover
                // stays as it was. A fresh Cnom property is created and assigned instead of
                // editing the existing one. SupReStirrupList is raised as well because its entries
                // depend on Cnom.
                if (double.TryParse(value, out double d))
                {
                    IMeasurementProperty<Linear> cnom = FactoryService.createMeasurementProperty<Linear>("Cnom");
                    cnom[Linear.mm] = d;
                    Position.PrecastEL1.Cnom = cnom;
                    firePropertyChangedEvent("Cover");
                    firePropertyChangedEvent("SupReStirrupList");
                }
            }
        }

        public string Cover2
        {
            get
            {
                return Position.PrecastEL2.Cnom[Linear.mm].ToString("0");
            }

            set
            {
                // Same rule as Cover, applied to PrecastEL2. Here the list that gets refreshed is
                // SupReStirrupList2.
                if (double.TryParse(value, out double d))
                {
                    IMeasurementProperty<Linear> cnom = FactoryService.createMeasurementProperty<Linear>("Cnom");
                    cnom[Linear.mm] = d;
                    Position.PrecastEL2.Cnom = cnom;
                    firePropertyChangedEvent("Cover2");
                    firePropertyChangedEvent("SupReStirrupList2");
                }
            }
        }

        public List<string> ReinforcementList
        {
            get
            {
                // Index 0 is wide reinforcement and index 1 is dense. SelectedReinforcement stores
                // that index directly on the element.
                rList = new List<string>();
                rList.Add(MenuResource.WideReinforcement);
                rList.Add(MenuResource.DenseReinforcement);
                return rList;
            }
        }

        public int SelectedReinforcement
        {
            get
            {
                return Position.PrecastEL1.Reinforcement;
            }

            set
            {
                Position.PrecastEL1.Reinforcement = value;
                firePropertyChangedEvent("SelectedReinforcement");
            }
        }

        public int SelectedReinforcement2
        {
            get
            {
                return Position.PrecastEL2.Reinforcement;
            }

            set
            {
                Position.PrecastEL2.Reinforcement = value;
                firePropertyChangedEvent("SelectedReinforcement2");
            }
        }

        public List<string> EdgeReinforcementList
        {
            get
            {
                // Indices 0 to 2 are stored as they are in EdgeReinforcement: none, straight, and
                // straight with stirrups.
                eList = new List<string>();
                eList.Add(MenuResource.NoEdgeReinforcement);
                eList.Add(MenuResource.StraightEdgeReinforcement);
                eList.Add(MenuResource.StraightEdgeReinforcementAndStirrups);
                return eList;
            }
        }

        public int SelectedEdgeReinforcement
        {
            get
            {
                return Position.PrecastEL1.EdgeReinforcement;
            }

            set
            {
                Position.PrecastEL1.EdgeReinforcement = value;
                firePropertyChangedEvent("SelectedEdgeReinforcement");
            }
        }

        public int SelectedEdgeReinforcement2
        {
            get
            {
                return Position.PrecastEL2.EdgeReinforcement;
            }

            set
            {
                Position.PrecastEL2.EdgeReinforcement = value;
                firePropertyChangedEvent("SelectedEdgeReinforcement2");
            }
        }

        /// <summary>
        /// The int form matches the order of CrackedList: 0 means cracked and 1 means uncracked.
        /// </summary>
        public int IsCracked
        {
            get
            {
                return (Position.PrecastEL1.IsCracked) ? 0 : 1;
            }

            set
            {
                if (!IsCracked.Equals(value))
                {
                    // Any value other than 0 is stored as uncracked.
                    Position.PrecastEL1.IsCracked = (value == 0) ? true : false;
                    firePropertyChangedEvent("IsCracked");
                    // Cracked concrete forces splitting reinforcement on. While cracked,
                    // IsSplittingReinforcedEnabled is false, so the user cannot clear it again.
                    // Going back to uncracked re-enables the box but leaves the flag set.
                    if (!IsSplittingReinforced && Position.PrecastEL1.IsCracked)
                        IsSplittingReinforced = true;
                    firePropertyChangedEvent("IsSplittingReinforcedEnabled");
                }
            }
        }

        public int IsCracked2
        {
            get
            {
                return (Position.PrecastEL2.IsCracked) ? 0 : 1;
            }

            set
            {
                if (!IsCracked2.Equals(value))
                {
                    // Same coupling as IsCracked, applied to PrecastEL2 and its splitting flag.
                    Position.PrecastEL2.IsCracked = (value == 0) ? true : false;
                    firePropertyChangedEvent("IsCracked2");
                    if (!IsSplittingReinforced2 && Position.PrecastEL2.IsCracked)
                        IsSplittingReinforced2 = true;
                    firePropertyChangedEvent("IsSplittingReinforcedEnabled2");
                }
            }
        }

        public string SpiltReinforcementLabel
        {
            get { return MenuResource.SpiltReinforcement; }
        }

        /// <summary>
        /// The splitting checkbox is editable only for uncracked concrete, because the cracked case
        /// sets the flag itself.
        /// </summary>
        public bool IsSplittingReinforcedEnabled
        {
            get
            {
                if (Position.PrecastEL1.IsCracked)
                    return false;
                else
                    return true;
            }
        }

        public bool IsSplittingReinforcedEnabled2
        {
            get
            {
                if (Position.PrecastEL2.IsCracked)
                    return false;
                else
                    return true;
            }
        }

        public bool IsSplittingReinforced
        {
            get
            {
                return Position.PrecastEL1.IsSplittingReinforced;
            }

            set
            {
                if (!IsSplittingReinforced.Equals(value))
                {
                    Position.PrecastEL1.IsSplittingReinforced = value;
                    firePropertyChangedEvent("IsSplittingReinforced");
                }
            }
        }

        public bool IsSplittingReinforced2
        {
            get
            {
                return Position.PrecastEL2.IsSplittingReinforced;
            }

            set
            {
                if (!IsSplittingReinforced2.Equals(value))
                {
                    Position.PrecastEL2.IsSplittingReinforced = value;
                    firePropertyChangedEvent("IsSplittingReinforced2");
                }
            }
        }

        public double HR_Value
        {
            get
            {
                return Position.PrecastEL1.HR[Linear.mm];
            }

            set
            {
                if (!HR_Value.Equals(value))
                {
                    Position.PrecastEL1.HR[Linear.mm] = value;
                    firePropertyChangedEvent("HR_Value");
                }
            }
        }

        public double TR_Value
        {
            get
            {
                // The getter shows the magnitude of TR. The setter stores the entered value as
                // typed, so a negative model value becomes positive once the user edits it.
                return Math.Abs(Position.PrecastEL1.TR[Linear.mm]);
            }

            set
            {
                if (!TR_Value.Equals(value))
                {
                    Position.PrecastEL1.TR[Linear.mm] = value;
                    firePropertyChangedEvent("TR_Value");
                }
            }
        }

        public double BR_Value
        {
            get
            {
                return Position.PrecastEL1.BR[Linear.mm];
            }

            set
            {
                if (!BR_Value.Equals(value))
                {
                    Position.PrecastEL1.BR[Linear.mm] = value;
                    firePropertyChangedEvent("BR_Value");
                }
            }
        }

        public double HR2_Value
        {
            get
            {
                return Position.PrecastEL2.HR[Linear.mm];
            }

            set
            {
                if (!HR2_Value.Equals(value))
                {
                    Position.PrecastEL2.HR[Linear.mm] = value;
                    firePropertyChangedEvent("HR2_Value");
                }
            }
        }

        public double TR2_Value
        {
            get
            {
                // Magnitude-only display, as for TR_Value, applied to PrecastEL2.
                return Math.Abs(Position.PrecastEL2.TR[Linear.mm]);
            }

            set
            {
                if (!TR2_Value.Equals(value))
                {
                    Position.PrecastEL2.TR[Linear.mm] = value;
                    firePropertyChangedEvent("TR2_Value");
                }
            }
        }

        public double BR2_Value
        {
            get
            {
                return Position.PrecastEL2.BR[Linear.mm];
            }

            set
            {
                if (!BR2_Value.Equals(value))
                {
                    Position.PrecastEL2.BR[Linear.mm] = value;
                    firePropertyChangedEvent("BR2_Value");
                }
            }
        }

        /// <summary>
        /// Always false, so the HR fields are read-only. HR is set from thickness or from C1/C3 in
        /// ModelPropertyChanged.
        /// </summary>
        public bool IsHREnabled
        {
            get
            {
                return false;
            }
        }

        public bool IsHR2Enabled
        {
            get
            {
                return false;
            }
        }

        public Visibility VisRecess
        {
            get
            {
                // The recess inputs are hidden only when fastener 1 is an IGarsarixAnchor.
                if (Position.Fastener1 is IGarsarixAnchor)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        public Visibility VisRecess2
        {
            get
            {
                if (Position.Fastener2 is IGarsarixAnchor)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }


        public bool IsSupplementaryReinforced
        {
            get { return Position.PrecastEL1.IsSupplementaryReinforced; }
            set
            {
                if (!IsSupplementaryReinforced.Equals(value))
                {
                    Position.PrecastEL1.IsSupplementaryReinforced = value;
                    firePropertyChangedEvent("IsSupplementaryReinforced");
                }
            }
        }

        public bool IsSupplementaryReinforced2
        {
            get { return Position.PrecastEL2.IsSupplementaryReinforced; }
            set
            {
                if (!IsSupplementaryReinforced2.Equals(value))
                {
                    Position.PrecastEL2.IsSupplementaryReinforced = value;
                    firePropertyChangedEvent("IsSupplementaryReinforced2");
                }
            }
        }

        public bool IsSupplementaryReinforcedShear
        {
            get { return Position.PrecastEL1.IsSupplementaryReinforcedShear; }
            set
            {
                if (!IsSupplementaryReinforcedShear.Equals(value))
                {
                    Position.PrecastEL1.IsSupplementaryReinforcedShear = value;
                    firePropertyChangedEvent("IsSupplementaryReinforcedShear");
                    firePropertyChangedEvent("SupReSInputVisible");
                }
            }
        }

        public bool IsSupplementaryReinforcedShear2
        {
            get { return Position.PrecastEL2.IsSupplementaryReinforcedShear; }
            set
            {
                if (!IsSupplementaryReinforcedShear2.Equals(value))
                {
                    Position.PrecastEL2.IsSupplementaryReinforcedShear = value;
                    firePropertyChangedEvent("IsSupplementaryReinforcedShear2");
                    firePropertyChangedEvent("SupReSInputVisible2");
                }
            }
        }

        public int SelectedReT_Ds
        {
            get
            {
                // Maps the stored bar diameter to a combo index. The "#" format rounds to whole
                // digits, so 8.0 gives "8" and 0 gives an empty string. Any diameter outside 6 to
                // 16 mm, zero included, shows as index 1 (8 mm).
                switch (Position.PrecastEL1.SupReT.ReT_Ds.ToString("#"))
                {
                    case "6":
                        return 0;
                    case "8":
                        return 1;
                    case "10":
                        return 2;
                    case "12":
                        return 3;
                    case "14":
                        return 4;
                    case "16":
                        return 5;
                    default:
                        return 1;
                }
            }

            set
            {
                // Index to diameter: 0 is 6, 1 is 8, 2 is 10, 3 is 12, 4 is 14 and 5 is 16 mm. Any
                // other index, including -1 from an empty selection, stores 8 mm. SupReStirrupList
                // is raised because which stirrup options it offers depends on ReT_Ds.
                switch (value)
                {
                    case 0:
                        Position.PrecastEL1.SupReT.ReT_Ds = 6;
                        break;
                    case 1:
                        Position.PrecastEL1.SupReT.ReT_Ds = 8;
                        break;
                    case 2:
                        Position.PrecastEL1.SupReT.ReT_Ds = 10;
                        break;
                    case 3:
                        Position.PrecastEL1.SupReT.ReT_Ds = 12;
                        break;
                    case 4:
                        Position.PrecastEL1.SupReT.ReT_Ds = 14;
                        break;
                    case 5:
                        Position.PrecastEL1.SupReT.ReT_Ds = 16;
                        break;
                    default:
                        Position.PrecastEL1.SupReT.ReT_Ds = 8;
                        break;
                }
                firePropertyChangedEvent("SelectedReT_Ds");
                firePropertyChangedEvent("SupReStirrupList");
            }
        }

        public int SelectedReT_Ds2
        {
            get
            {
                switch (Position.PrecastEL2.SupReT.ReT_Ds.ToString("#"))
                {
                    case "6":
                        return 0;
                    case "8":
                        return 1;
                    case "10":
                        return 2;
                    case "12":
                        return 3;
                    case "14":
                        return 4;
                    case "16":
                        return 5;
                    default:
                        return 1;
                }
            }

            set
            {
                // Same index-to-diameter table as SelectedReT_Ds, applied to PrecastEL2. The
                // PrecastEL2 stirrup list is refreshed afterwards.
                switch (value)
                {
                    case 0:
                        Position.PrecastEL2.SupReT.ReT_Ds = 6;
                        break;
                    case 1:
                        Position.PrecastEL2.SupReT.ReT_Ds = 8;
                        break;
                    case 2:
                        Position.PrecastEL2.SupReT.ReT_Ds = 10;
                        break;
                    case 3:
                        Position.PrecastEL2.SupReT.ReT_Ds = 12;
                        break;
                    case 4:
                        Position.PrecastEL2.SupReT.ReT_Ds = 14;
                        break;
                    case 5:
                        Position.PrecastEL2.SupReT.ReT_Ds = 16;
                        break;
                    default:
                        Position.PrecastEL2.SupReT.ReT_Ds = 8;
                        break;
                }
                firePropertyChangedEvent("SelectedReT_Ds2");
                firePropertyChangedEvent("SupReStirrupList2");
            }
        }

        public int SelectedReS_Ds
        {
            get
            {
                // Same diameter-to-index table as SelectedReT_Ds. Here no stirrup list depends on
                // the value.
                switch (Position.PrecastEL1.SupReS.ReS_Ds.ToString("#"))
                {
                    case "6":
                        return 0;
                    case "8":
                        return 1;
                    case "10":
                        return 2;
                    case "12":
                        return 3;
                    case "14":
                        return 4;
                    case "16":
                        return 5;
                    default:
                        return 1;
                }
            }

            set
            {
                switch (value)
                {
                    case 0:
                        Position.PrecastEL1.SupReS.ReS_Ds = 6;
                        break;
                    case 1:
                        Position.PrecastEL1.SupReS.ReS_Ds = 8;
                        break;
                    case 2:
                        Position.PrecastEL1.SupReS.ReS_Ds = 10;
                        break;
                    case 3:
                        Position.PrecastEL1.SupReS.ReS_Ds = 12;
                        break;
                    case 4:
                        Position.PrecastEL1.SupReS.ReS_Ds = 14;
                        break;
                    case 5:
                        Position.PrecastEL1.SupReS.ReS_Ds = 16;
                        break;
                    default:
                        Position.PrecastEL1.SupReS.ReS_Ds = 8;
                        break;
                }
                firePropertyChangedEvent("SelectedReS_Ds");
            }
        }

        public int SelectedReS_Ds2
        {
            get
            {
                switch (Position.PrecastEL2.SupReS.ReS_Ds.ToString("#"))
                {
                    case "6":
                        return 0;
                    case "8":
                        return 1;
                    case "10":
                        return 2;
                    case "12":
                        return 3;
                    case "14":
                        return 4;
                    case "16":
                        return 5;
                    default:
                        return 1;
                }
            }

            set
            {
                switch (value)
                {
                    case 0:
                        Position.PrecastEL2.SupReS.ReS_Ds = 6;
                        break;
                    case 1:
                        Position.PrecastEL2.SupReS.ReS_Ds = 8;
                        break;
                    case 2:
                        Position.PrecastEL2.SupReS.ReS_Ds = 10;
                        break;
                    case 3:
                        Position.PrecastEL2.SupReS.ReS_Ds = 12;
                        break;
                    case 4:
                        Position.PrecastEL2.SupReS.ReS_Ds = 14;
                        break;
                    case 5:
                        Position.PrecastEL2.SupReS.ReS_Ds = 16;
                        break;
                    default:
                        Position.PrecastEL2.SupReS.ReS_Ds = 8;
                        break;
                }
                firePropertyChangedEvent("SelectedReS_Ds2");
            }
        }

        public int SelectedReT_Shape
        {
            get { return Position.PrecastEL1.SupReT.ReT_Shape; }
            set
            {
                Position.PrecastEL1.SupReT.ReT_Shape = value;
                firePropertyChangedEvent("SelectedReT_Shape");
            }
        }

        public int SelectedReT_Shape2
        {
            get { return Position.PrecastEL2.SupReT.ReT_Shape; }
            set
            {
                Position.PrecastEL2.SupReT.ReT_Shape = value;
                firePropertyChangedEvent("SelectedReT_Shape2");
            }
        }

        public int SelectedReS_Shape
        {
            get { return Position.PrecastEL1.SupReS.ReS_Shape; }
            set
            {
                Position.PrecastEL1.SupReS.ReS_Shape = value;
                firePropertyChangedEvent("SelectedReS_Shape");
            }
        }

        public int SelectedReS_Shape2
        {
            get { return Position.PrecastEL2.SupReS.ReS_Shape; }
            set
            {
                Position.PrecastEL2.SupReS.ReS_Shape = value;
                firePropertyChangedEvent("SelectedReS_Shape2");
            }
        }

        public int SelectedReT_Count
        {
            get
            {
                // The stored count is always even and at least 2. The index is count / 2 - 1, so 2
                // gives 0, 4 gives 1 and 6 gives 2. With integer division an odd count such as 5
                // also shows as index 1.
                return Position.PrecastEL1.SupReT.ReT_Count / 2 - 1;
            }

            set
            {
                // -1 is what a selector reports when nothing is selected. It is ignored so the
                // stored count is not reset.
                if (value == -1)
                    return;

                // Inverse of the getter: index 0 gives 2 and index 3 gives 8. Math.Max keeps any
                // other negative index at a minimum of 2.
                Position.PrecastEL1.SupReT.ReT_Count = Math.Max(2, value * 2 + 2);
                firePropertyChangedEvent("SelectedReT_Count");
            }
        }

        public int SelectedReT_Count2
        {
            get
            {
                return Position.PrecastEL2.SupReT.ReT_Count / 2 - 1;
            }

            set
            {
                if (value == -1)
                    return;

                Position.PrecastEL2.SupReT.ReT_Count = Math.Max(2, value * 2 + 2);
                firePropertyChangedEvent("SelectedReT_Count2");
            }
        }

        public int SelectedReS_Count
        {
            get
            {
                // The shear bar count is shown with an offset of one, so a count of 1 is index 0.
                // The setter stores value + 1 with no lower bound.
                return Position.PrecastEL1.SupReS.ReS_Count - 1;
            }

            set
            {
                Position.PrecastEL1.SupReS.ReS_Count = value + 1;
                firePropertyChangedEvent("SelectedReS_Count");
            }
        }

        public int SelectedReS_Count2
        {
            get
            {
                return Position.PrecastEL2.SupReS.ReS_Count - 1;
            }

            set
            {
                Position.PrecastEL2.SupReS.ReS_Count = value + 1;
                firePropertyChangedEvent("SelectedReS_Count2");
            }
        }

        public bool IsBondTGood
        {
            get
            {
                // A bond code of 0 means good bond conditions. Every other code reads as not good,
                // and the setter only ever writes 0 or 1.
                return Position.PrecastEL1.SupReT.ReT_Bond == 0 ? true : false;
            }

            set
            {
                if (!IsBondTGood.Equals(value))
                {
                    Position.PrecastEL1.SupReT.ReT_Bond = value == true ? 0 : 1;
                    firePropertyChangedEvent("IsBondTGood");
                }
            }
        }

        public bool IsBondTGood2
        {
            get
            {
                return Position.PrecastEL2.SupReT.ReT_Bond == 0 ? true : false;
            }

            set
            {
                if (!IsBondTGood2.Equals(value))
                {
                    Position.PrecastEL2.SupReT.ReT_Bond = value == true ? 0 : 1;
                    firePropertyChangedEvent("IsBondTGood2");
                }
            }
        }

        public bool IsBondSGood
        {
            get
            {
                return Position.PrecastEL1.SupReS.ReS_Bond == 0 ? true : false;
            }

            set
            {
                if (!IsBondSGood.Equals(value))
                {
                    Position.PrecastEL1.SupReS.ReS_Bond = value == true ? 0 : 1;
                    firePropertyChangedEvent("IsBondSGood");
                }
            }
        }

        public bool IsBondSGood2
        {
            get
            {
                return Position.PrecastEL2.SupReS.ReS_Bond == 0 ? true : false;
            }

            set
            {
                if (!IsBondSGood2.Equals(value))
                {
                    Position.PrecastEL2.SupReS.ReS_Bond = value == true ? 0 : 1;
                    firePropertyChangedEvent("IsBondSGood2");
                }
            }
        }

        public double SupReTFyk
        {
            get { return Position.PrecastEL1.SupReT.ReT_Fyk; }
            set
            {
                if (!SupReTFyk.Equals(value))
                {
                    Position.PrecastEL1.SupReT.ReT_Fyk = value;
                    firePropertyChangedEvent("SupReTFyk");
                }
            }
        }

        public double SupReTFyk2
        {
            get { return Position.PrecastEL2.SupReT.ReT_Fyk; }
            set
            {
                if (!SupReTFyk2.Equals(value))
                {
                    Position.PrecastEL2.SupReT.ReT_Fyk = value;
                    firePropertyChangedEvent("SupReTFyk2");
                }
            }
        }

        public double SupReSFyk
        {
            get { return Position.PrecastEL1.SupReS.ReS_Fyk; }
            set
            {
                if (!SupReSFyk.Equals(value))
                {
                    Position.PrecastEL1.SupReS.ReS_Fyk = value;
                    firePropertyChangedEvent("SupReSFyk");
                }
            }
        }

        public double SupReSFyk2
        {
            get { return Position.PrecastEL2.SupReS.ReS_Fyk; }
            set
            {
                if (!SupReSFyk2.Equals(value))
                {
                    Position.PrecastEL2.SupReS.ReS_Fyk = value;
                    firePropertyChangedEvent("SupReSFyk2");
                }
            }
        }

        public List<string> SupReLegList
        {
            get
            {
                legList = new List<string>();
                legList.Add(MenuResource.SupReLeg1);
                legList.Add(MenuResource.SupReLeg2);
                return legList;
            }
        }

        public List<string> SupReDsList
        {
            get
            {
                List<string> dsList = new List<string>();

                // Anchor types 1 to 9 offer bars up to 12 mm and types 10 to 18 offer up to 16 mm.
                // Any other type gives an empty list. The SelectedRe*_Ds setters still accept
                // indices 4 and 5, so 14 and 16 mm can be stored even when this list stops at 12.
                switch (Position.Fastener1.AnchorType)
                {
                    case EAnchorType.ArtikelNr1:
                    case EAnchorType.ArtikelNr2:
                    case EAnchorType.ArtikelNr3:
                    case EAnchorType.ArtikelNr4:
                    case EAnchorType.ArtikelNr5:
                    case EAnchorType.ArtikelNr6:
                    case EAnchorType.ArtikelNr7:
                    case EAnchorType.ArtikelNr8:
                    case EAnchorType.ArtikelNr9:
                        dsList.Add("Ø = 6 mm");
                        dsList.Add("Ø = 8 mm");
                        dsList.Add("Ø = 10 mm");
                        dsList.Add("Ø = 12 mm");
                        break;
                    case EAnchorType.ArtikelNr10:
                    case EAnchorType.ArtikelNr11:
                    case EAnchorType.ArtikelNr12:
                    case EAnchorType.ArtikelNr13:
                    case EAnchorType.ArtikelNr14:
                    case EAnchorType.ArtikelNr15:
                    case EAnchorType.ArtikelNr16:
                    case EAnchorType.ArtikelNr17:
                    case EAnchorType.ArtikelNr18:
                        dsList.Add("Ø = 6 mm");
                        dsList.Add("Ø = 8 mm");
                        dsList.Add("Ø = 10 mm");
                        dsList.Add("Ø = 12 mm");
                        dsList.Add("Ø = 14 mm");
                        dsList.Add("Ø = 16 mm");
                        break;
                    default:
                        break;

                }
                return dsList;
            }
        }

        public List<string> SupReDsList2
        {
            get
            {
                List<string> dsList = new List<string>();

                switch (Position.Fastener2.AnchorType)
                {
                    case EAnchorType.ArtikelNr1:
                    case EAnchorType.ArtikelNr2:
                    case EAnchorType.ArtikelNr3:
                    case EAnchorType.ArtikelNr4:
                    case EAnchorType.ArtikelNr5:
                    case EAnchorType.ArtikelNr6:
                    case EAnchorType.ArtikelNr7:
                    case EAnchorType.ArtikelNr8:
                    case EAnchorType.ArtikelNr9:
                        dsList.Add("Ø = 6 mm");
                        dsList.Add("Ø = 8 mm");
                        dsList.Add("Ø = 10 mm");
                        dsList.Add("Ø = 12 mm");
                        break;
                    case EAnchorType.ArtikelNr10:
                    case EAnchorType.ArtikelNr11:
                    case EAnchorType.ArtikelNr12:
                    case EAnchorType.ArtikelNr13:
                    case EAnchorType.ArtikelNr14:
                    case EAnchorType.ArtikelNr15:
                    case EAnchorType.ArtikelNr16:
                    case EAnchorType.ArtikelNr17:
                    case EAnchorType.ArtikelNr18:
                        dsList.Add("Ø = 6 mm");
                        dsList.Add("Ø = 8 mm");
                        dsList.Add("Ø = 10 mm");
                        dsList.Add("Ø = 12 mm");
                        dsList.Add("Ø = 14 mm");
                        dsList.Add("Ø = 16 mm");
                        break;
                    default:
                        break;
                }
                return dsList;
            }
        }

        public List<string> SupReStirrupList
        {
            get
            {
                stirrupList = new List<string>();

                switch (Position.Fastener1.AnchorType)
                {
                    case EAnchorType.ArtikelNr1:
                    case EAnchorType.ArtikelNr2:
                    case EAnchorType.ArtikelNr3:
                    case EAnchorType.ArtikelNr4:
                    case EAnchorType.ArtikelNr5:
                    case EAnchorType.ArtikelNr6:
                    case EAnchorType.ArtikelNr7:
                    case EAnchorType.ArtikelNr8:
                    case EAnchorType.ArtikelNr9:

                        // The largest bar diameter allowed for the leg and half-sleeve stirrup
                        // options is (Hef - cover) / 4, rounded down. The half-sleeve variant
                        // takes a further 15 mm off first. Example: Hef 120 and cover 20 give
                        // floor(100 / 4) = 25 and floor(85 / 4) = 21. A 16 mm bar therefore gets
                        // all three entries, while a 24 mm bar would lose the half-sleeve entry.
                        // Only Hef is read, through a cast that expects every type in this group
                        // to be an IPrecastCoupler.
                        double maxMITALOR_2dLeg = Math.Floor((((IPrecastCoupler)Position.Fastener1).Hef - Position.PrecastEL1.Cnom[Linear.mm]) / 4.0);
                        double maxMITALOR_2dHalfsleeve = Math.Floor((((IPrecastCoupler)Position.Fastener1).Hef - Position.PrecastEL1.Cnom[Linear.mm] - 15) / 4.0);
                        // The first MITALOR stirrup entry is added whatever the diameter. The other
                        // two depend on the limits above.
                        stirrupList.Add(MenuResource.SupReStirrupMITALOR1);

                        if (Position.PrecastEL1.SupReT.ReT_Ds <= maxMITALOR_2dLeg)
                            stirrupList.Add(MenuResource.SupReStirrupMITALOR2);
                        if (Position.PrecastEL1.SupReT.ReT_Ds <= maxMITALOR_2dHalfsleeve)
                            stirrupList.Add(MenuResource.SupReStirrupMITALOR3);
                        break;
                    case EAnchorType.ArtikelNr10:
                    case EAnchorType.ArtikelNr11:
                    case EAnchorType.ArtikelNr12:
                    case EAnchorType.ArtikelNr13:
                    case EAnchorType.ArtikelNr14:
                    case EAnchorType.ArtikelNr15:
                    case EAnchorType.ArtikelNr16:
                    case EAnchorType.ArtikelNr17:
                    case EAnchorType.ArtikelNr18:
                        // Types 10 to 18 always offer the same two stirrup entries, with no limit
                        // check.
                        stirrupList.Add(MenuResource.SupReStirrup1);
                        stirrupList.Add(MenuResource.SupReStirrup2);
                        break;
                    default:
                        break;
                }
                return stirrupList;
            }
        }

        public List<string> SupReStirrupList2
        {
            get
            {
                stirrupList = new List<string>();

                switch (Position.Fastener2.AnchorType)
                {
                    case EAnchorType.ArtikelNr1:
                    case EAnchorType.ArtikelNr2:
                    case EAnchorType.ArtikelNr3:
                    case EAnchorType.ArtikelNr4:
                    case EAnchorType.ArtikelNr5:
                    case EAnchorType.ArtikelNr6:
                    case EAnchorType.ArtikelNr7:
                    case EAnchorType.ArtikelNr8:
                    case EAnchorType.ArtikelNr9:

                        // Same diameter limits and entries as for PrecastEL1, using fastener 2's
                        // Hef and PrecastEL2's cover.
                        double maxMITALOR_2dLeg = Math.Floor((((IPrecastCoupler)Position.Fastener2).Hef - Position.PrecastEL2.Cnom[Linear.mm]) / 4.0);
                        double maxMITALOR_2dHalfsleeve = Math.Floor((((IPrecastCoupler)Position.Fastener2).Hef - Position.PrecastEL2.Cnom[Linear.mm] - 15) / 4.0);
                        stirrupList.Add(MenuResource.SupReStirrupMITALOR1);
                        if (Position.PrecastEL2.SupReT.ReT_Ds <= maxMITALOR_2dLeg)
                            stirrupList.Add(MenuResource.SupReStirrupMITALOR2);
                        if (Position.PrecastEL2.SupReT.ReT_Ds <= maxMITALOR_2dHalfsleeve)
                            stirrupList.Add(MenuResource.SupReStirrupMITALOR3);

                        break;
                    case EAnchorType.ArtikelNr10:
                    case EAnchorType.ArtikelNr11:
                    case EAnchorType.ArtikelNr12:
                    case EAnchorType.ArtikelNr13:
                    case EAnchorType.ArtikelNr14:
                    case EAnchorType.ArtikelNr15:
                    case EAnchorType.ArtikelNr16:
                    case EAnchorType.ArtikelNr17:
                    case EAnchorType.ArtikelNr18:
                        stirrupList.Add(MenuResource.SupReStirrup1);
                        stirrupList.Add(MenuResource.SupReStirrup2);
                        break;
                    default:
                        break;
                }
                return stirrupList;
            }
        }

        public int ReTColSpan
        {
            get
            {
                // For these types the tension bar input takes two grid columns and the shape
                // selector is hidden (see ReT_ShapVis). For every other type it takes one column
                // beside the shape selector.
                switch (Position.Fastener1.AnchorType)
                {
                    case EAnchorType.ArtikelNr1:
                    case EAnchorType.ArtikelNr2:
                    case EAnchorType.ArtikelNr5:
                    case EAnchorType.ArtikelNr6:
                    case EAnchorType.ArtikelNr7:
                    case EAnchorType.ArtikelNr8:
                    case EAnchorType.ArtikelNr9:
                        return 2;
                    default:
                        return 1;
                }
            }
        }

        public int ReTColSpan2
        {
            get
            {
                switch (Position.Fastener2.AnchorType)
                {
                    case EAnchorType.ArtikelNr1:
                    case EAnchorType.ArtikelNr2:
                    case EAnchorType.ArtikelNr5:
                    case EAnchorType.ArtikelNr6:
                    case EAnchorType.ArtikelNr7:
                    case EAnchorType.ArtikelNr8:
                    case EAnchorType.ArtikelNr9:
                        return 2;
                    default:
                        return 1;
                }
            }
        }

        public bool ReT_ShapVis
        {
            get
            {
                // The inverse of ReTColSpan's grouping: shape is selectable only where the bar
                // input takes one column.
                switch (Position.Fastener1.AnchorType)
                {
                    case EAnchorType.ArtikelNr1:
                    case EAnchorType.ArtikelNr2:
                    case EAnchorType.ArtikelNr5:
                    case EAnchorType.ArtikelNr6:
                    case EAnchorType.ArtikelNr7:
                    case EAnchorType.ArtikelNr8:
                    case EAnchorType.ArtikelNr9:
                        return false;
                    default:
                        return true;
                }
            }
        }

        public bool ReT_ShapVis2
        {
            get
            {
                switch (Position.Fastener2.AnchorType)
                {
                    case EAnchorType.ArtikelNr1:
                    case EAnchorType.ArtikelNr2:
                    case EAnchorType.ArtikelNr5:
                    case EAnchorType.ArtikelNr6:
                    case EAnchorType.ArtikelNr7:
                    case EAnchorType.ArtikelNr8:
                    case EAnchorType.ArtikelNr9:
                        return false;
                    default:
                        return true;
                }
            }
        }

        public List<string> SupReShapeList
        {
            get
            {
                shapeList = new List<string>();
                shapeList.Add(MenuResource.SupReHooked);
                shapeList.Add(MenuResource.SupReStraight);
                return shapeList;
            }
        }

        public string SupRe_BondLabel_1
        {
            get { return MenuResource.SupReBond1; }
        }

        public string SupRe_BondLabel_2
        {
            get { return MenuResource.SupReBond2; }
        }

        public string SupRe_BondconditionLabel
        {
            get { return MenuResource.SupReBondCondition; }
        }

        public string SupReT_TipTitle
        {
            get { return MenuResource.SupReTipTitleT; }
        }

        public string SupReS_TipTitle
        {
            get { return MenuResource.SupReTipTitleS; }
        }

        /// <summary>
        /// An empty string for an unlisted anchor type means no image is shown.
        /// </summary>
        public string SupReT_Image
        {
            get
            {
                switch (Position.Fastener1.AnchorType)
                {
                    case EAnchorType.ArtikelNr1:
                    case EAnchorType.ArtikelNr2:
                    case EAnchorType.ArtikelNr3:
                    case EAnchorType.ArtikelNr4:
                    case EAnchorType.ArtikelNr5:
                    case EAnchorType.ArtikelNr6:
                    case EAnchorType.ArtikelNr7:
                    case EAnchorType.ArtikelNr8:
                    case EAnchorType.ArtikelNr9:
                        return "/MITALOR.Windows.Controls;component/Images/SupReT_MITALOR.png";
                    case EAnchorType.ArtikelNr10:
                    case EAnchorType.ArtikelNr11:
                    case EAnchorType.ArtikelNr12:
                    case EAnchorType.ArtikelNr13:
                    case EAnchorType.ArtikelNr14:
                    case EAnchorType.ArtikelNr15:
                    case EAnchorType.ArtikelNr16:
                    case EAnchorType.ArtikelNr17:
                    case EAnchorType.ArtikelNr18:
                        return "/MITALOR.Windows.Controls;component/Images/Zugbewehrung.png";
                    default:
                        return "";

                }
            }
        }

        public string SupReT_Image2
        {
            get
            {
                switch (Position.Fastener2.AnchorType)
                {
                    case EAnchorType.ArtikelNr1:
                    case EAnchorType.ArtikelNr2:
                    case EAnchorType.ArtikelNr3:
                    case EAnchorType.ArtikelNr4:
                    case EAnchorType.ArtikelNr5:
                    case EAnchorType.ArtikelNr6:
                    case EAnchorType.ArtikelNr7:
                    case EAnchorType.ArtikelNr8:
                    case EAnchorType.ArtikelNr9:
                        return "/MITALOR.Windows.Controls;component/Images/SupReT_MITALOR.png";
                    case EAnchorType.ArtikelNr10:
                    case EAnchorType.ArtikelNr11:
                    case EAnchorType.ArtikelNr12:
                    case EAnchorType.ArtikelNr13:
                    case EAnchorType.ArtikelNr14:
                    case EAnchorType.ArtikelNr15:
                    case EAnchorType.ArtikelNr16:
                    case EAnchorType.ArtikelNr17:
                    case EAnchorType.ArtikelNr18:
                        return "/MITALOR.Windows.Controls;component/Images/Zugbewehrung.png";
                    default:
                        return "";
                }
            }
        }

        public string SupReS_Image
        {
            get
            {
                // Types 1, 3, 5 and 8 use the T image and types 2, 4, 6 and 9 use the L image.
                // Type 7 matches neither group and falls through to the empty default.
                switch (Position.Fastener1.AnchorType)
                {
                    case EAnchorType.ArtikelNr1:
                    case EAnchorType.ArtikelNr3:
                    case EAnchorType.ArtikelNr5:
                    case EAnchorType.ArtikelNr8:
                        return "/MITALOR.Windows.Controls;component/Images/SupReS_MITALOR_T.png";
                    case EAnchorType.ArtikelNr2:
                    case EAnchorType.ArtikelNr4:
                    case EAnchorType.ArtikelNr6:
                    case EAnchorType.ArtikelNr9:
                        return "/MITALOR.Windows.Controls;component/Images/SupReS_MITALOR_L.png";
                    case EAnchorType.ArtikelNr10:
                    case EAnchorType.ArtikelNr11:
                    case EAnchorType.ArtikelNr12:
                    case EAnchorType.ArtikelNr13:
                    case EAnchorType.ArtikelNr14:
                    case EAnchorType.ArtikelNr15:
                    case EAnchorType.ArtikelNr16:
                    case EAnchorType.ArtikelNr17:
                    case EAnchorType.ArtikelNr18:
                        return "/MITALOR.Windows.Controls;component/Images/Zusatzbewehrung_shear.png";
                    default:
                        return "";

                }
            }
        }

        public string SupReS_Image2
        {
            get
            {
                switch (Position.Fastener2.AnchorType)
                {
                    case EAnchorType.ArtikelNr1:
                    case EAnchorType.ArtikelNr3:
                    case EAnchorType.ArtikelNr5:
                    case EAnchorType.ArtikelNr8:
                        return "/MITALOR.Windows.Controls;component/Images/SupReS_MITALOR_T.png";
                    case EAnchorType.ArtikelNr2:
                    case EAnchorType.ArtikelNr4:
                    case EAnchorType.ArtikelNr6:
                    case EAnchorType.ArtikelNr9:
                        return "/MITALOR.Windows.Controls;component/Images/SupReS_MITALOR_L.png";
                    case EAnchorType.ArtikelNr10:
                    case EAnchorType.ArtikelNr11:
                    case EAnchorType.ArtikelNr12:
                    case EAnchorType.ArtikelNr13:
                    case EAnchorType.ArtikelNr14:
                    case EAnchorType.ArtikelNr15:
                    case EAnchorType.ArtikelNr16:
                    case EAnchorType.ArtikelNr17:
                    case EAnchorType.ArtikelNr18:
                        return "/MITALOR.Windows.Controls;component/Images/Zusatzbewehrung_shear.png";
                    default:
                        return "";
                }
            }
        }

        public string SupReT_LargeButton
        {
            get
            {
                switch (Position.Fastener1.AnchorType)
                {
                    case EAnchorType.ArtikelNr1:
                    case EAnchorType.ArtikelNr2:
                    case EAnchorType.ArtikelNr3:
                    case EAnchorType.ArtikelNr4:
                    case EAnchorType.ArtikelNr5:
                    case EAnchorType.ArtikelNr6:
                    case EAnchorType.ArtikelNr7:
                    case EAnchorType.ArtikelNr8:
                    case EAnchorType.ArtikelNr9:
                        return "/MITALOR.Windows.Controls;component/Images/ReSupT_64.png";
                    case EAnchorType.ArtikelNr10:
                    case EAnchorType.ArtikelNr11:
                    case EAnchorType.ArtikelNr12:
                    case EAnchorType.ArtikelNr13:
                    case EAnchorType.ArtikelNr14:
                    case EAnchorType.ArtikelNr15:
                    case EAnchorType.ArtikelNr16:
                    case EAnchorType.ArtikelNr17:
                    case EAnchorType.ArtikelNr18:
                        return "/MITALOR.Windows.Controls;component/Images/SupReT_64.png";
                    default:
                        return "";

                }
            }
        }

        public string SupReT_SmallButton
        {
            get
            {
                switch (Position.Fastener1.AnchorType)
                {
                    case EAnchorType.ArtikelNr1:
                    case EAnchorType.ArtikelNr2:
                    case EAnchorType.ArtikelNr3:
                    case EAnchorType.ArtikelNr4:
                    case EAnchorType.ArtikelNr5:
                    case EAnchorType.ArtikelNr6:
                    case EAnchorType.ArtikelNr7:
                    case EAnchorType.ArtikelNr8:
                    case EAnchorType.ArtikelNr9:
                        return "/MITALOR.Windows.Controls;component/Images/ReSupT_64.png";
                    case EAnchorType.ArtikelNr10:
                    case EAnchorType.ArtikelNr11:
                    case EAnchorType.ArtikelNr12:
                    case EAnchorType.ArtikelNr13:
                    case EAnchorType.ArtikelNr14:
                    case EAnchorType.ArtikelNr15:
                    case EAnchorType.ArtikelNr16:
                    case EAnchorType.ArtikelNr17:
                    case EAnchorType.ArtikelNr18:
                        return "/MITALOR.Windows.Controls;component/Images/SupReT_32.png";
                    default:
                        return "";

                }
            }
        }

        public string SupReS_LargeButton
        {
            get
            {
                switch (Position.Fastener1.AnchorType)
                {
                    // For the large shear button, type 7 gets its own U image, and type 3 gets no
                    // image at all.
                    case EAnchorType.ArtikelNr1:
                    case EAnchorType.ArtikelNr5:
                    case EAnchorType.ArtikelNr8:
                        return "/MITALOR.Windows.Controls;component/Images/ReSupS_T_64.png";
                    case EAnchorType.ArtikelNr2:
                    case EAnchorType.ArtikelNr4:
                    case EAnchorType.ArtikelNr6:
                    case EAnchorType.ArtikelNr9:
                        return "/MITALOR.Windows.Controls;component/Images/ReSupS_L_64.png";
                    case EAnchorType.ArtikelNr7:
                        return "/MITALOR.Windows.Controls;component/Images/ReSupS_U_64.png";
                    case EAnchorType.ArtikelNr10:
                    case EAnchorType.ArtikelNr11:
                    case EAnchorType.ArtikelNr12:
                    case EAnchorType.ArtikelNr13:
                    case EAnchorType.ArtikelNr14:
                    case EAnchorType.ArtikelNr15:
                    case EAnchorType.ArtikelNr16:
                    case EAnchorType.ArtikelNr17:
                    case EAnchorType.ArtikelNr18:
                        return "/MITALOR.Windows.Controls;component/Images/SupReS_64.png";
                    default:
                        return "";

                }
            }
        }

        public string SupReS_SmallButton
        {
            get
            {
                switch (Position.Fastener1.AnchorType)
                {
                    // For the small shear button, type 3 shares the T image, type 4 gets none, and
                    // type 7 gets the U image.
                    case EAnchorType.ArtikelNr1:
                    case EAnchorType.ArtikelNr3:
                    case EAnchorType.ArtikelNr5:
                    case EAnchorType.ArtikelNr8:
                        return "/MITALOR.Windows.Controls;component/Images/ReSupS_T_64.png";
                    case EAnchorType.ArtikelNr2:
                    case EAnchorType.ArtikelNr6:
                    case EAnchorType.ArtikelNr9:
                        return "/MITALOR.Windows.Controls;component/Images/ReSupS_L_64.png";
                    case EAnchorType.ArtikelNr7:
                        return "/MITALOR.Windows.Controls;component/Images/ReSupS_U_64.png";
                    case EAnchorType.ArtikelNr10:
                    case EAnchorType.ArtikelNr11:
                    case EAnchorType.ArtikelNr12:
                    case EAnchorType.ArtikelNr13:
                    case EAnchorType.ArtikelNr14:
                    case EAnchorType.ArtikelNr15:
                    case EAnchorType.ArtikelNr16:
                    case EAnchorType.ArtikelNr17:
                    case EAnchorType.ArtikelNr18:
                        return "/MITALOR.Windows.Controls;component/Images/SupReS_32.png";
                    default:
                        return "";

                }
            }
        }

        public string SupReT_LargeButton2
        {
            get
            {
                switch (Position.Fastener2.AnchorType)
                {
                    case EAnchorType.ArtikelNr1:
                    case EAnchorType.ArtikelNr2:
                    case EAnchorType.ArtikelNr3:
                    case EAnchorType.ArtikelNr4:
                    case EAnchorType.ArtikelNr5:
                    case EAnchorType.ArtikelNr6:
                    case EAnchorType.ArtikelNr7:
                    case EAnchorType.ArtikelNr8:
                    case EAnchorType.ArtikelNr9:
                        return "/MITALOR.Windows.Controls;component/Images/ReSupT_64.png";
                    case EAnchorType.ArtikelNr10:
                    case EAnchorType.ArtikelNr11:
                    case EAnchorType.ArtikelNr12:
                    case EAnchorType.ArtikelNr13:
                    case EAnchorType.ArtikelNr14:
                    case EAnchorType.ArtikelNr15:
                    case EAnchorType.ArtikelNr16:
                    case EAnchorType.ArtikelNr17:
                    case EAnchorType.ArtikelNr18:
                        return "/MITALOR.Windows.Controls;component/Images/SupReT_64.png";
                    default:
                        return "";
                }
            }
        }

        public string SupReT_SmallButton2
        {
            get
            {
                switch (Position.Fastener2.AnchorType)
                {
                    case EAnchorType.ArtikelNr1:
                    case EAnchorType.ArtikelNr2:
                    case EAnchorType.ArtikelNr3:
                    case EAnchorType.ArtikelNr4:
                    case EAnchorType.ArtikelNr5:
                    case EAnchorType.ArtikelNr6:
                    case EAnchorType.ArtikelNr7:
                    case EAnchorType.ArtikelNr8:
                    case EAnchorType.ArtikelNr9:
                        return "/MITALOR.Windows.Controls;component/Images/ReSupT_64.png";
                    case EAnchorType.ArtikelNr10:
                    case EAnchorType.ArtikelNr11:
                    case EAnchorType.ArtikelNr12:
                    case EAnchorType.ArtikelNr13:
                    case EAnchorType.ArtikelNr14:
                    case EAnchorType.ArtikelNr15:
                    case EAnchorType.ArtikelNr16:
                    case EAnchorType.ArtikelNr17:
                    case EAnchorType.ArtikelNr18:
                        return "/MITALOR.Windows.Controls;component/Images/SupReT_32.png";
                    default:
                        return "";
                }
            }
        }

        public string SupReS_LargeButton2
        {
            get
            {
                switch (Position.Fastener2.AnchorType)
                {
                    case EAnchorType.ArtikelNr1:
                    case EAnchorType.ArtikelNr3:
                    case EAnchorType.ArtikelNr5:
                    case EAnchorType.ArtikelNr8:
                        return "/MITALOR.Windows.Controls;component/Images/ReSupS_T_64.png";
                    case EAnchorType.ArtikelNr2:
                    case EAnchorType.ArtikelNr4:
                    case EAnchorType.ArtikelNr6:
                    case EAnchorType.ArtikelNr9:
                        return "/MITALOR.Windows.Controls;component/Images/ReSupS_L_64.png";
                    case EAnchorType.ArtikelNr7:
                        return "/MITALOR.Windows.Controls;component/Images/ReSupS_U_64.png";
                    case EAnchorType.ArtikelNr10:
                    case EAnchorType.ArtikelNr11:
                    case EAnchorType.ArtikelNr12:
                    case EAnchorType.ArtikelNr13:
                    case EAnchorType.ArtikelNr14:
                    case EAnchorType.ArtikelNr15:
                    case EAnchorType.ArtikelNr16:
                    case EAnchorType.ArtikelNr17:
                    case EAnchorType.ArtikelNr18:
                        return "/MITALOR.Windows.Controls;component/Images/SupReS_64.png";
                    default:
                        return "";

                }
            }
        }

        public string SupReS_SmallButton2
        {
            get
            {
                switch (Position.Fastener2.AnchorType)
                {
                    case EAnchorType.ArtikelNr1:
                    case EAnchorType.ArtikelNr3:
                    case EAnchorType.ArtikelNr5:
                    case EAnchorType.ArtikelNr8:
                        return "/MITALOR.Windows.Controls;component/Images/ReSupS_T_64.png";
                    case EAnchorType.ArtikelNr2:
                    case EAnchorType.ArtikelNr4:
                    case EAnchorType.ArtikelNr6:
                    case EAnchorType.ArtikelNr9:
                        return "/MITALOR.Windows.Controls;component/Images/RESupS_L_64.png";
                    case EAnchorType.ArtikelNr7:
                        return "/MITALOR.Windows.Controls;component/Images/RESupS_U_64.png";
                    case EAnchorType.ArtikelNr10:
                    case EAnchorType.ArtikelNr11:
                    case EAnchorType.ArtikelNr12:
                    case EAnchorType.ArtikelNr13:
                    case EAnchorType.ArtikelNr14:
                    case EAnchorType.ArtikelNr15:
                    case EAnchorType.ArtikelNr16:
                    case EAnchorType.ArtikelNr17:
                    case EAnchorType.ArtikelNr18:
                        return "/MITALOR.Windows.Controls;component/Images/SupReS_32.png";
                    default:
                        return "";

                }
            }
        }

        public Visibility SupReSVisibility
        {
            get
            {
                // Edges is a bit set. Bits 4 and 8 make the shear input apply under a positive Vz.
                // Bits 1 and 2 apply under a positive Vx, but only outside application case 0.
                // Example: Edges = 6 with Vz = 5 kN is visible through bit 4. Edges = 3 with only
                // Vx > 0 is visible only when ApplicationCase is not 0. Edges = 0 always
                // collapses.
                if (Position.PrecastEL1.Edges == 0)
                    return Visibility.Collapsed;
                else if (Position.Loads.Vz[Pointload.kN] > 0 && ((Position.PrecastEL1.Edges & 4) == 4 || (Position.PrecastEL1.Edges & 8) == 8))
                    return Visibility.Visible;
                else if (Position.Loads.Vx[Pointload.kN] > 0 && !Position.ApplicationCase.Equals(0) && ((Position.PrecastEL1.Edges & 1) == 1 || (Position.PrecastEL1.Edges & 2) == 2))
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        public Visibility SupReSVisibility2
        {
            get
            {
                // For PrecastEL2 only the Vz bits 4 and 8 are tested. A positive Vx alone never
                // shows this group.
                if (Position.PrecastEL2.Edges == 0)
                    return Visibility.Collapsed;
                else if (Position.Loads.Vz[Pointload.kN] > 0 && ((Position.PrecastEL2.Edges & 4) == 4 || (Position.PrecastEL2.Edges & 8) == 8))
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility SupReSInputVisible
        {
            get
            {
                // The shear input fields show only when the shear group applies and the element's
                // shear reinforcement flag is set.
                if ((SupReSVisibility == Visibility.Visible) && Position.PrecastEL1.IsSupplementaryReinforcedShear)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility SupReSInputVisible2
        {
            get
            {
                if ((SupReSVisibility2 == Visibility.Visible) && Position.PrecastEL2.IsSupplementaryReinforcedShear)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility SupReTVisibility
        {
            get
            {
                // For PrecastEL1, tension reinforcement applies only to a positive Nd in
                // application case 0. PrecastEL2 has no case condition.
                if (Position.Loads.Nd[Pointload.kN] > 0 && Position.ApplicationCase.Equals(0))
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility SupReTVisibility2
        {
            get
            {
                if (Position.Loads.Nd[Pointload.kN] > 0)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility SupReGrVisibility
        {
            get
            {
                // The whole supplementary group collapses only when both the tension part and the
                // shear part are collapsed.
                if (SupReTVisibility == Visibility.Collapsed && SupReSVisibility == Visibility.Collapsed)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        public Visibility SupReGrVisibility2
        {
            get
            {
                if (SupReTVisibility2 == Visibility.Collapsed && SupReSVisibility2 == Visibility.Collapsed)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        public string PageNrStartWith_label
        {
            get { return MenuResource.PageNrStartWith; }
        }

        public string PageNrPrefix_Label
        {
            get { return MenuResource.PageNrPrefix; }
        }

        public string PageNrSuffix_Label
        {
            get { return MenuResource.PageNrSuffix; }
        }

        public int SelectedFlagIndex
        {
            get { return selectedFlagIndex; }
            set
            {
                // SelectedFlagIndex drives both FlagImage and FlagText, so those two are raised
                // together with it.
                selectedFlagIndex = value;
                firePropertyChangedEvent("SelectedFlagIndex");
                firePropertyChangedEvent("FlagImage");
                firePropertyChangedEvent("FlagText");
            }
        }

        public string FlagImage
        {
            get
            {
                // Index order is German, English, French, Dutch, Polish. It has to match the
                // culture mapping in OnLoaded.
                switch (SelectedFlagIndex)
                {
                    case 0:
                        return "/MITALOR.Windows.Controls;component/Images/Flag/Germany32.png";
                    case 1:
                        return "/MITALOR.Windows.Controls;component/Images/Flag/United-Kingdom32.png";
                    case 2:
                        return "/MITALOR.Windows.Controls;component/Images/Flag/France32.png";
                    case 3:
                        return "/MITALOR.Windows.Controls;component/Images/Flag/Netherlands32.png";
                    case 4:
                        return "/MITALOR.Windows.Controls;component/Images/Flag/Poland32.png";
                    default:
                        return "";
                }
            }
        }

        public string FlagText
        {
            get
            {
                switch (SelectedFlagIndex)
                {
                    case 0:
                        return MenuResource.ToolTipGER;
                    case 1:
                        return MenuResource.ToolTipGRB;
                    case 2:
                        return MenuResource.ToolTipFRA;
                    case 3:
                        return MenuResource.ToolTipNED;
                    case 4:
                        return MenuResource.ToolTipPOL;
                    default:
                        return "";
                }
            }
        }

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

        public Visibility WaitingUpdateVisibility
        {
            get { return waitingVisibility; }
            set
            {
                waitingVisibility = value;
                firePropertyChangedEvent("WaitingUpdateVisibility");
            }
        }

        public string WaitingStr
        {
            get
            {
                return MenuResource.UpdateChecking;
            }
        }

        public string UpdateOnStart_Label { get { return MenuResource.CheckForUpdatesAtProgrammStart; } }

        public bool UpdateOnStart
        {
            get { return bUpdateOnStart; }
            set
            {
                bUpdateOnStart = value;
                // Stored as the bool's string form, "True" or "False", and read back as bool at
                // the next construction.
                SellaVia.Setting.SetValue("Update", "CheckUpdate", bUpdateOnStart.ToString());
                firePropertyChangedEvent("UpdateOnStart");
            }
        }

        public HelpItems HelpItemList
        {
            get
            {
                HelpItems hil = new HelpItems();
                return hil;
            }
        }

        public bool CalcEnabled
        {
            get
            {
                // Reflects whether the shared calculation command can run right now.
                // ModelPropertyChanged re-raises this property when a result's message list
                // changes.
                bool bEnabled = CommandProvider.cmdCalculation.CanExecute(EventArgs.Empty);
                return bEnabled;
            }
        }

        public bool IsMDEnabled
        {
            get
            {
                // Multi-design is disabled only when both fasteners are precast couplers.
                if (Position.Fastener1 is IPrecastCoupler && Position.Fastener2 is IPrecastCoupler)
                    return false;

                return true;
            }
        }

        public ICommand cmdPDFReport { get; private set; }
        public ICommand cmdXPSReport { get; private set; }
        public ICommand cmdPreviewReport { get; private set; }
        public ICommand cmdPrintReport { get; private set; }

        private bool canPreviewReport(object parameter)
        {
            // Every report command needs both results, MITALOR and GARSARIX, to exist and each to have a
            // nonzero maximum Ned or Ved. One empty result is enough to disable all four.
            IResults res = Position.ResultsMITALOR;
            IResults res2 = Position.ResultsGARSARIX;
            if (null != res && (res.RSNedMax != 0 || res.RSVedMax != 0) && null != res2 && (res2.RSNedMax != 0 || res2.RSVedMax != 0))
                return true;

            return false;
        }

        private void PreviewReport(object parameter)
        {
            // Each report command writes only the ExportFormat setting and then runs the same
            // showReport, which takes no format argument.
            SellaVia.Setting.SetValue("Report", "ExportFormat", "Preview");
            showReport();
        }

        private bool canPDFReport(object parameter)
        {
            IResults res = Position.ResultsMITALOR;
            IResults res2 = Position.ResultsGARSARIX;
            if (null != res && (res.RSNedMax != 0 || res.RSVedMax != 0) && null != res2 && (res2.RSNedMax != 0 || res2.RSVedMax != 0))
                return true;

            return false;
        }

        private void PDFReport(object parameter)
        {
            SellaVia.Setting.SetValue("Report", "ExportFormat", "Pdf");
            showReport();
        }

        private bool canXPSReport(object parameter)
        {
            IResults res = Position.ResultsMITALOR;
            IResults res2 = Position.ResultsGARSARIX;
            if (null != res && (res.RSNedMax != 0 || res.RSVedMax != 0) && null != res2 && (res2.RSNedMax != 0 || res2.RSVedMax != 0))
                return true;

            return false;
        }

        private void XPSReport(object parameter)
        {
            SellaVia.Setting.SetValue("Report", "ExportFormat", "XPS");
            showReport();
        }

        private bool canPrintReport(object parameter)
        {
            IResults res = Position.ResultsMITALOR;
            IResults res2 = Position.ResultsGARSARIX;
            if (null != res && (res.RSNedMax != 0 || res.RSVedMax != 0) && null != res2 && (res2.RSNedMax != 0 || res2.RSVedMax != 0))
                return true;

            return false;
        }

        private void PrintReport(object parameter)
        {
            SellaVia.Setting.SetValue("Report", "ExportFormat", "Printer");
            showReport();
        }

        /// <summary>
        /// Builds the report for the current Position with the ribbon's report options, in this
        /// order: init options, assign the position, build the XPS document, show or export it,
        /// then clear the generator.
        /// </summary>
        private void showReport()
        {
            try
            {
                // The wait cursor is reset to the arrow on both the success path and the exception
                // path.
                Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Wait;

                rg.InitOptions(bFull, PageStartNr, PageNrPrefix, PageNrSuffix, false);
                rg.Pos2Report = Position;
                rg.XpsReport = rg.CreateXpsReport();
                rg.showReport();
                rg.Clear();

                Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Arrow;
            }
            catch (Exception ex)
            {
                Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Arrow;
                IDataElementService ele = ApplicationServices.getService<IDataElementService>();
                LogWriter.Write(ELogType.Fatal, ex, ele.Root.GetDataXML(Position));
            }
            finally
            {
                // Runs on every path. The same ReportGenerator instance is reused for every
                // report.
                GC.SuppressFinalize(rg);
            }
        }

        /// <summary>
        /// Maps model property names to the ribbon properties derived from them, and in a few cases
        /// writes dependent values back into the model.
        /// </summary>
        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
             switch(e.PropertyName)
            {
                // A whole new model was loaded, so every bound property is raised, for both
                // elements.
                case "IModel":
                    #region
                    firePropertyChangedEvent("Position");
                    firePropertyChangedEvent("PositionName");
                    firePropertyChangedEvent("Count");
                    firePropertyChangedEvent("Remark");
                    firePropertyChangedEvent("SelectedFlagIndex");
                    firePropertyChangedEvent("IsFullReport");
                    firePropertyChangedEvent("IsShortReport");
                    firePropertyChangedEvent("PageStartNr");
                    firePropertyChangedEvent("PageNrPrefix");
                    firePropertyChangedEvent("PageNrSuffix");

                    firePropertyChangedEvent("IsSupplementaryReinforced");
                    firePropertyChangedEvent("IsSupplementaryReinforcedShear");
                    firePropertyChangedEvent("IsSplittingReinforced");
                    firePropertyChangedEvent("IsSplittingReinforcedEnabled");
                    firePropertyChangedEvent("SelectedEdgeReinforcement");
                    firePropertyChangedEvent("SelectedReinforcement");
                    firePropertyChangedEvent("Cover");
                    firePropertyChangedEvent("IsCracked");
                    firePropertyChangedEvent("ConcreteName");
                    firePropertyChangedEvent("HR_Value");
                    firePropertyChangedEvent("TR_Value");
                    firePropertyChangedEvent("BR_Value");
                    firePropertyChangedEvent("HR2_Value");
                    firePropertyChangedEvent("TR2_Value");
                    firePropertyChangedEvent("BR2_Value");
                    firePropertyChangedEvent("VisRecess");
                    firePropertyChangedEvent("VisRecess2");

                    firePropertyChangedEvent("ReT_ShapVis");
                    firePropertyChangedEvent("ReTColSpan");
                    firePropertyChangedEvent("SupReDsList");
                    firePropertyChangedEvent("SupReStirrupList");
                    firePropertyChangedEvent("SupReTVisibility");
                    firePropertyChangedEvent("SupReSVisibility");
                    firePropertyChangedEvent("SupReGrVisibility");
                    firePropertyChangedEvent("SupReT_Image");
                    firePropertyChangedEvent("SupReS_Image");
                    firePropertyChangedEvent("SupReT_LargeButton");
                    firePropertyChangedEvent("SupReT_SmallButton");
                    firePropertyChangedEvent("SupReS_LargeButton");
                    firePropertyChangedEvent("SupReS_SmallButton");
                    firePropertyChangedEvent("SelectedReT_Ds");
                    firePropertyChangedEvent("SelectedReT_Shape");
                    firePropertyChangedEvent("SelectedReT_Count");
                    firePropertyChangedEvent("IsBondTGood");
                    firePropertyChangedEvent("SupReTFyk");
                    firePropertyChangedEvent("SelectedReS_Ds");
                    firePropertyChangedEvent("SelectedReS_Shape");
                    firePropertyChangedEvent("SelectedReS_Count");
                    firePropertyChangedEvent("IsBondSGood");
                    firePropertyChangedEvent("SupReSFyk");

                    firePropertyChangedEvent("SupReSInputVisible");

                    // FireProperty PrecastEL2 Values
                    firePropertyChangedEvent("IsSupplementaryReinforced2");
                    firePropertyChangedEvent("IsSupplementaryReinforcedShear2");
                    firePropertyChangedEvent("IsSplittingReinforced2");
                    firePropertyChangedEvent("IsSplittingReinforcedEnabled2");
                    firePropertyChangedEvent("SelectedEdgeReinforcement2");
                    firePropertyChangedEvent("SelectedReinforcement2");
                    firePropertyChangedEvent("Cover2");
                    firePropertyChangedEvent("IsCracked2");
                    firePropertyChangedEvent("ConcreteName2");

                    firePropertyChangedEvent("ReT_ShapVis2");
                    firePropertyChangedEvent("ReTColSpan2");
                    firePropertyChangedEvent("SupReDsList2");
                    firePropertyChangedEvent("SupReStirrupList2");
                    firePropertyChangedEvent("SupReTVisibility2");
                    firePropertyChangedEvent("SupReSVisibility2");
                    firePropertyChangedEvent("SupReGrVisibility2");
                    firePropertyChangedEvent("SupReT_Image2");
                    firePropertyChangedEvent("SupReS_Image2");
                    firePropertyChangedEvent("SupReT_LargeButton2");
                    firePropertyChangedEvent("SupReT_SmallButton2");
                    firePropertyChangedEvent("SupReS_LargeButton2");
                    firePropertyChangedEvent("SupReS_SmallButton2");
                    firePropertyChangedEvent("SelectedReT_Ds2");
                    firePropertyChangedEvent("SelectedReT_Shape2");
                    firePropertyChangedEvent("SelectedReT_Count2");
                    firePropertyChangedEvent("IsBondTGood2");
                    firePropertyChangedEvent("SupReTFyk2");
                    firePropertyChangedEvent("SelectedReS_Ds2");
                    firePropertyChangedEvent("SelectedReS_Shape2");
                    firePropertyChangedEvent("SelectedReS_Count2");
                    firePropertyChangedEvent("IsBondSGood2");
                    firePropertyChangedEvent("SupReSFyk2");
                    firePropertyChangedEvent("SupReSInputVisible2");

                    firePropertyChangedEvent("IsMDEnabled");
                    #endregion
                    break;
                case "Common.DesignCode":
                    #region
                    // The name raised here is not declared in this class.
                    firePropertyChangedEvent("Flag_ImageSource");
                    break;
                    #endregion
                case "ApplicationCase":
                    #region
                    firePropertyChangedEvent("IsSupplementaryReinforced");
                    firePropertyChangedEvent("IsSupplementaryReinforcedShear");
                    firePropertyChangedEvent("IsSupplementaryReinforced2");
                    firePropertyChangedEvent("IsSupplementaryReinforcedShear2");

                    firePropertyChangedEvent("ReT_ShapVis");
                    firePropertyChangedEvent("ReTColSpan");
                    firePropertyChangedEvent("SupReDsList");
                    firePropertyChangedEvent("SupReStirrupList");

                    firePropertyChangedEvent("ReT_ShapVis2");
                    firePropertyChangedEvent("ReTColSpan2");
                    firePropertyChangedEvent("SupReDsList2");
                    firePropertyChangedEvent("SupReStirrupList2");

                    firePropertyChangedEvent("SupReTVisibility");
                    firePropertyChangedEvent("SupReSVisibility");
                    firePropertyChangedEvent("SupReGrVisibility");
                    firePropertyChangedEvent("SupReTVisibility2");
                    firePropertyChangedEvent("SupReSVisibility2");
                    firePropertyChangedEvent("SupReGrVisibility2");

                    firePropertyChangedEvent("HR_Value");
                    firePropertyChangedEvent("TR_Value");
                    firePropertyChangedEvent("BR_Value");
                    firePropertyChangedEvent("HR2_Value");
                    firePropertyChangedEvent("TR2_Value");
                    firePropertyChangedEvent("BR2_Value");
                    firePropertyChangedEvent("IsHREnabled");
                    firePropertyChangedEvent("IsHR2Enabled");

                    firePropertyChangedEvent("VisRecess");
                    firePropertyChangedEvent("VisRecess2");
                    break;
                    #endregion
                case "Fastener1":
                case "Fastener1.AnchorType":
                    #region
                    // A new fastener type changes images, bar-size lists, stirrup options, column
                    // layout and recess visibility. That is why both elements' HR, TR and BR
                    // values are raised as well.
                    firePropertyChangedEvent("HR_Value");
                    firePropertyChangedEvent("TR_Value");
                    firePropertyChangedEvent("BR_Value");
                    firePropertyChangedEvent("HR2_Value");
                    firePropertyChangedEvent("TR2_Value");
                    firePropertyChangedEvent("BR2_Value");
                    firePropertyChangedEvent("IsHREnabled");
                    firePropertyChangedEvent("IsHR2Enabled");

                    firePropertyChangedEvent("VisRecess");
                    firePropertyChangedEvent("VisRecess2");

                    firePropertyChangedEvent("SupReT_Image");
                    firePropertyChangedEvent("SupReS_Image");

                    firePropertyChangedEvent("SupReT_LargeButton");
                    firePropertyChangedEvent("SupReT_SmallButton");
                    firePropertyChangedEvent("SupReS_LargeButton");
                    firePropertyChangedEvent("SupReS_SmallButton");

                    firePropertyChangedEvent("ReT_ShapVis");
                    firePropertyChangedEvent("SupReStirrupList");
                    firePropertyChangedEvent("ReTColSpan");
                    firePropertyChangedEvent("SupReDsList");
                    firePropertyChangedEvent("SelectedReT_Count");

                    firePropertyChangedEvent("IsSupplementaryReinforced");
                    firePropertyChangedEvent("IsSupplementaryReinforcedShear");
                    firePropertyChangedEvent("IsSupplementaryReinforced2");
                    firePropertyChangedEvent("IsSupplementaryReinforcedShear2");

                    firePropertyChangedEvent("IsMDEnabled");

                    // An M20 thread on fastener 1 sets a minimum of 10 mm for the tension bar of
                    // the opposite element, PrecastEL2. This applies only while that element has
                    // supplementary reinforcement, and a bar already at 10 mm or more is left as
                    // it is.
                    if (Position.Fastener1.Thread == "M20" && Position.PrecastEL2.IsSupplementaryReinforced)
                        if(Position.PrecastEL2.SupReT.ReT_Ds < 10)
                        {
                            Position.PrecastEL2.SupReT.ReT_Ds = 10;
                            firePropertyChangedEvent("SelectedReT_Ds2");
                        }
                    break;
                    #endregion
                case "Fastener2":
                case "Fastener2.AnchorType":
                    #region
                    firePropertyChangedEvent("HR_Value");
                    firePropertyChangedEvent("TR_Value");
                    firePropertyChangedEvent("BR_Value");
                    firePropertyChangedEvent("HR2_Value");
                    firePropertyChangedEvent("TR2_Value");
                    firePropertyChangedEvent("BR2_Value");
                    firePropertyChangedEvent("IsHREnabled");
                    firePropertyChangedEvent("IsHR2Enabled");

                    firePropertyChangedEvent("VisRecess");
                    firePropertyChangedEvent("VisRecess2");

                    firePropertyChangedEvent("SupReT_Image2");
                    firePropertyChangedEvent("SupReS_Image2");

                    firePropertyChangedEvent("SupReT_LargeButton2");
                    firePropertyChangedEvent("SupReT_SmallButton2");
                    firePropertyChangedEvent("SupReS_LargeButton2");
                    firePropertyChangedEvent("SupReS_SmallButton2");

                    firePropertyChangedEvent("ReT_ShapVis2");
                    firePropertyChangedEvent("SupReStirrupList2");
                    firePropertyChangedEvent("ReTColSpan2");
                    firePropertyChangedEvent("SupReDsList2");
                    firePropertyChangedEvent("SelectedReT_Count2");

                    firePropertyChangedEvent("IsSupplementaryReinforced");
                    firePropertyChangedEvent("IsSupplementaryReinforcedShear");
                    firePropertyChangedEvent("IsSupplementaryReinforced2");
                    firePropertyChangedEvent("IsSupplementaryReinforcedShear2");

                    firePropertyChangedEvent("IsMDEnabled");

                    // Mirror rule: an M20 thread on fastener 2 raises PrecastEL1's tension bar to
                    // at least 10 mm.
                    if (Position.Fastener2.Thread == "M20" && Position.PrecastEL1.IsSupplementaryReinforced)
                        if (Position.PrecastEL1.SupReT.ReT_Ds < 10)
                        {
                            Position.PrecastEL1.SupReT.ReT_Ds = 10;
                            firePropertyChangedEvent("SelectedReT_Ds");
                        }

                    break;
                #endregion
                case "PrecastEL1.HR":
                    #region
                    firePropertyChangedEvent("HR_Value");
                    break;
                #endregion
                case "PrecastEL2.HR":
                    #region
                    firePropertyChangedEvent("HR2_Value");
                    break;
                #endregion
                case "PrecastEL1.TR":
                    #region
                    firePropertyChangedEvent("TR_Value");
                    break;
                #endregion
                case "PrecastEL2.TR":
                    #region
                    firePropertyChangedEvent("TR2_Value");
                    break;
                #endregion
                case "PrecastEL1":
                    #region
                    firePropertyChangedEvent("SupReSVisibility");
                    firePropertyChangedEvent("SupReGrVisibility");

                    firePropertyChangedEvent("HR_Value");
                    firePropertyChangedEvent("TR_Value");
                    firePropertyChangedEvent("BR_Value");
                    break;
                #endregion
                case "PrecastEL2":
                    #region
                    firePropertyChangedEvent("SupReSVisibility2");
                    firePropertyChangedEvent("SupReGrVisibility2");
                    firePropertyChangedEvent("HR2_Value");
                    firePropertyChangedEvent("TR2_Value");
                    firePropertyChangedEvent("BR2_Value");
                    break;
                #endregion
                case "PrecastEL1.Thickness":
                case "PrecastEL2.Thickness":
                    #region
                    // Application case 1 sets HR of element 1 to its thickness. Case 2 sets HR of
                    // both elements to the smaller of the coupler's HRmax and element 1's
                    // thickness. Example: HRmax 150 and thickness 200 give 150. Other cases leave
                    // HR unchanged.
                    if (Position.ApplicationCase.Equals(1))
                    {
                        Position.PrecastEL1.HR[Linear.mm] = Position.PrecastEL1.Thickness[Linear.mm];
                    }
                    else
                        if (Position.ApplicationCase.Equals(2))
                    {
                        // The HRmax used is fastener 1's when it is a coupler, otherwise fastener
                        // 2's. The cast assumes that at least one of the two is a coupler.
                        IPrecastCoupler C = Position.Fastener1 is IPrecastCoupler ? (IPrecastCoupler)Position.Fastener1 : (IPrecastCoupler)Position.Fastener2;
                        Position.PrecastEL1.HR[Linear.mm] = Math.Min(C.HRmax, Position.PrecastEL1.Thickness[Linear.mm]);

                        Position.PrecastEL2.HR[Linear.mm] = Math.Min(C.HRmax, Position.PrecastEL1.Thickness[Linear.mm]);
                    }

                    // TR is recalculated only after HR has been written, because it is derived
                    // from the updated elements.
                    Position.CalculateTR(Position.PrecastEL1, Position.PrecastEL2);

                    firePropertyChangedEvent("HR_Value");
                    firePropertyChangedEvent("TR_Value");
                    firePropertyChangedEvent("BR_Value");
                    firePropertyChangedEvent("HR2_Value");
                    firePropertyChangedEvent("TR2_Value");
                    firePropertyChangedEvent("BR2_Value");
                    break;
                #endregion
                case "PrecastEL1.C1":
                    #region
                    // A negative C1 means HR takes the coupler's full HRmax. Otherwise HR is
                    // capped by C1. Example: HRmax 150 and C1 = 80 give 80, while C1 = -1 gives
                    // 150.
                    if (Position.Fastener1 is IPrecastCoupler)
                        Position.PrecastEL1.HR[Linear.mm] = (Position.PrecastEL1.C1[Linear.mm] < 0) ? ((IPrecastCoupler)Position.Fastener1).HRmax : Math.Min(((IPrecastCoupler)Position.Fastener1).HRmax, Position.PrecastEL1.C1[Linear.mm]);
                    break;
                #endregion
                case "PrecastEL1.C3":
                    #region
                    // For element 1, C3 only matters in application case 1, where it triggers a TR
                    // recalculation.
                    if (Position.ApplicationCase.Equals(1))
                    {
                        Position.CalculateTR(Position.PrecastEL1, Position.PrecastEL2);
                    }
                    break;
                #endregion
                case "PrecastEL2.C3":
                    #region
                    // Same capping rule as for C1, applied to PrecastEL2 with C3 and fastener 2's
                    // HRmax.
                    if (Position.Fastener2 is IPrecastCoupler)
                        Position.PrecastEL2.HR[Linear.mm] = (Position.PrecastEL2.C3[Linear.mm] < 0) ? ((IPrecastCoupler)Position.Fastener2).HRmax : Math.Min(((IPrecastCoupler)Position.Fastener2).HRmax, Position.PrecastEL2.C3[Linear.mm]);

                    break;
                #endregion
                case "PrecastEL1.Edges":
                    #region
                    firePropertyChangedEvent("SupReT_Image");
                    firePropertyChangedEvent("SupReS_Image");
                    firePropertyChangedEvent("SupReT_LargeButton");
                    firePropertyChangedEvent("SupReT_SmallButton");
                    firePropertyChangedEvent("SupReS_LargeButton");
                    firePropertyChangedEvent("SupReS_SmallButton");

                    firePropertyChangedEvent("SupReSVisibility");
                    firePropertyChangedEvent("SupReSInputVisible");
                    firePropertyChangedEvent("SupReGrVisibility");
                    break;
                #endregion
                case "PrecastEL2.Edges":
                    #region
                    firePropertyChangedEvent("SupReSVisibility2");
                    firePropertyChangedEvent("SupReT_Image2");
                    firePropertyChangedEvent("SupReS_Image2");
                    firePropertyChangedEvent("SupReT_LargeButton2");
                    firePropertyChangedEvent("SupReT_SmallButton2");
                    firePropertyChangedEvent("SupReS_LargeButton2");
                    firePropertyChangedEvent("SupReS_SmallButton2");

                    firePropertyChangedEvent("SupReSInputVisible2");
                    firePropertyChangedEvent("SupReGrVisibility2");
                    break;
                #endregion
                case "PrecastEL1.IsSplittingReinforced":
                    #region
                    firePropertyChangedEvent("IsSplittingReinforced");
                    firePropertyChangedEvent("IsSplittingReinforcedEnabled");
                    break;
                #endregion
                case "PrecastEL2.IsSplittingReinforced":
                    #region
                    firePropertyChangedEvent("IsSplittingReinforced2");
                    firePropertyChangedEvent("IsSplittingReinforcedEnabled2");
                    break;
                #endregion
                case "PrecastEL1.Cnom":
                    #region
                    firePropertyChangedEvent("SupReTVisibility");
                    firePropertyChangedEvent("SupReSVisibility");
                    firePropertyChangedEvent("SupReGrVisibility");
                    break;
                #endregion
                case "PrecastEL2.Cnom":
                    #region
                    firePropertyChangedEvent("SupReTVisibility2");
                    firePropertyChangedEvent("SupReSVisibility2");
                    firePropertyChangedEvent("SupReGrVisibility2");
                    break;
                #endregion
                case "Loads.Nd":
                    #region
                    firePropertyChangedEvent("SupReTVisibility");
                    firePropertyChangedEvent("SupReTVisibility2");
                    firePropertyChangedEvent("SupReGrVisibility");
                    break;
                #endregion
                case "Loads.Vx":
                case "Loads.Vz":
                    #region
                    firePropertyChangedEvent("SupReSVisibility");
                    firePropertyChangedEvent("SupReSVisibility2");
                    firePropertyChangedEvent("SupReGrVisibility");
                    break;
                #endregion
                case "PrecastEL1.IsSupplementaryReinforced":
                    #region
                    // Switching supplementary reinforcement on while the opposite fastener is M20
                    // enforces the 10 mm minimum bar. The test "> ArtikelNr9" relies on the enum
                    // declaring types 10 to 18 after type 9. Only types up to 9 are affected.
                    if(Position.Fastener2.Thread == "M20" && !(Position.Fastener1.AnchorType > EAnchorType.ArtikelNr9))
                        if (Position.PrecastEL1.SupReT.ReT_Ds < 10)
                        {
                            Position.PrecastEL1.SupReT.ReT_Ds = 10;
                            firePropertyChangedEvent("SelectedReT_Ds");
                        }
                    break;
                #endregion
                case "PrecastEL2.IsSupplementaryReinforced":
                    #region
                    if (Position.Fastener1.Thread == "M20" && !(Position.Fastener2.AnchorType > EAnchorType.ArtikelNr9))
                        if (Position.PrecastEL2.SupReT.ReT_Ds < 10)
                        {
                            Position.PrecastEL2.SupReT.ReT_Ds = 10;
                            firePropertyChangedEvent("SelectedReT_Ds2");
                        }
                    break;
                #endregion
                case "ResultsMITALOR.MessageList":
                case "ResultsGARSARIX.MessageList":
                    #region
                    // A new message list can change whether the calculation is allowed, so
                    // CalcEnabled is re-evaluated.
                    firePropertyChangedEvent("CalcEnabled");
                    break;
                    #endregion
            }
        }

        protected internal override void OnLoaded()
        {
            // Attaches again on every load.
            if (null != ViewController)
            {
                ViewController.Attach(this);
            }

            // Maps the current culture to the flag index, in the same order as FlagImage. Unknown
            // cultures fall back to English (index 1). The index is only assigned when it differs,
            // so no change events fire for the same value.
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            int culture = 0;
            switch(ci.Name)
            {
                case "de-DE":
                    culture = 0;
                    break;
                case "en-GB":
                    culture = 1;
                    break;
                case "fr-FR":
                    culture = 2;
                    break;
                case "nl-NL":
                    culture = 3;
                    break;
                case "pl-PL":
                    culture = 4;
                    break;
                default:
                    culture = 1;
                    break;

            }
            if (!culture.Equals(SelectedFlagIndex))
                SelectedFlagIndex = culture;

            // The "checking" indicator is shown before the background check starts. It is hidden
            // in the completion handler, whatever the result.
            if (bUpdateOnStart)
            {
                BackgroundUpdateCheck buc = new BackgroundUpdateCheck();
                WaitingUpdateVisibility = Visibility.Visible;
                buc.UpdateSearchCompleted += delegate (object o, EventArgs e1)
                {
                    WaitingUpdateVisibility = Visibility.Hidden;
                };
                buc.Start("MITALOR");
            }
        }

        protected internal override void OnUnLoaded()
        {

        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// The apply step runs silenced, and the report commands then re-query their can-execute
        /// state, because new results may enable or disable them.
        /// </summary>
        public void OnCalculated(Object sender, IResults result)
        {
            ((PositionApplyCommand)CommandProvider.cmdApply).SetSilence(true);
            CommandProvider.cmdApply.Execute(Position);
            (cmdPDFReport as ActionCommand).RaiseCanExecuteChanged();
            (cmdXPSReport as ActionCommand).RaiseCanExecuteChanged();
            (cmdPreviewReport as ActionCommand).RaiseCanExecuteChanged();
            (cmdPrintReport as ActionCommand).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Cleared results disable the report commands, so their can-execute state is re-queried.
        /// </summary>
        public void OnCleared(Object sender, EventArgs e)
        {
            (cmdPDFReport as ActionCommand).RaiseCanExecuteChanged();
            (cmdXPSReport as ActionCommand).RaiseCanExecuteChanged();
            (cmdPreviewReport as ActionCommand).RaiseCanExecuteChanged();
            (cmdPrintReport as ActionCommand).RaiseCanExecuteChanged();
        }

        public void OnStarted(Object sender, EventArgs e)
        {
         }

        public string Error
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// IDataErrorInfo indexer. Only PositionName returns an error text. For the
        /// supplementary-reinforcement and cover properties it instead replaces the W41 warning on
        /// ResultsMITALOR, removing it and then possibly adding it back so that it is never listed
        /// twice.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string error = null;
                if (columnName == "PositionName")
                {
                    // A duplicate name is reported only when more than one position exists. The
                    // currently selected element is skipped so that it does not match its own
                    // name.
                    int countPos = ApplicationServices.getService<IDataElementService>().Root.RootComponent.List.Count;
                    if (countPos > 1)
                        foreach (StructureElement element in ApplicationServices.getService<IDataElementService>().Root.RootComponent.List)
                        {
                            if (element.Text == this.PositionName && !ReferenceEquals(ApplicationServices.getService<IDataElementService>().Root.SelectedElement, element))
                            {
                                error = "Already assigned name, please enter a different name..";
                                break;
                            }
                        }
                }
                else
                {
                    if (columnName == "IsSupplementaryReinforced" || columnName == "IsSupplementaryReinforcedShear")
                    {
                        // W41 covers a cover below 10 mm while any supplementary reinforcement is
                        // set. Both elements report the warning through ResultsMITALOR, so each check
                        // clears the other element's warning too.
                        Position.ResultsMITALOR.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.W41, String.Empty);
                        if (Position.PrecastEL1.Cnom[Linear.mm] < 10 && (this.IsSupplementaryReinforced || this.IsSupplementaryReinforcedShear))
                            Position.ResultsMITALOR.AddMsg(EValidationMessageType.Warning, EValidationMessageID.W41, GeneralResource.MinCnomSupReHint);
                    }

                    else if (columnName == "IsSupplementaryReinforced2" || columnName == "IsSupplementaryReinforcedShear2")
                    {
                        Position.ResultsMITALOR.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.W41, String.Empty);
                        if (Position.PrecastEL2.Cnom[Linear.mm] < 10 && (this.IsSupplementaryReinforced2 || this.IsSupplementaryReinforcedShear2))
                            Position.ResultsMITALOR.AddMsg(EValidationMessageType.Warning, EValidationMessageID.W41, GeneralResource.MinCnomSupReHint);
                    }
                    else if (columnName == "Cover")
                    {
                        Position.ResultsMITALOR.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.W41, String.Empty);
                        // "&&" binds tighter than "||". The warning therefore appears for a cover
                        // below 10 mm with supplementary reinforcement, or for a cover below 20 mm
                        // whenever fastener 1 is an IGarsarixAnchor. Example: a cover of 15 mm with a
                        // GARSARIX anchor warns even without supplementary reinforcement.
                        if (Position.PrecastEL1.Cnom[Linear.mm] < 10 && (this.IsSupplementaryReinforced || this.IsSupplementaryReinforcedShear) ||
                            (Position.PrecastEL1.Cnom[Linear.mm] < 20 && Position.Fastener1 is IGarsarixAnchor))
                            Position.ResultsMITALOR.AddMsg(EValidationMessageType.Warning, EValidationMessageID.W41, GeneralResource.MinCnomSupReHint);
                    }
                    else if (columnName == "Cover2")
                    {
                        Position.ResultsMITALOR.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.W41, String.Empty);
                        if (Position.PrecastEL2.Cnom[Linear.mm] < 10 && (this.IsSupplementaryReinforced2 || this.IsSupplementaryReinforcedShear2) ||
                            (Position.PrecastEL2.Cnom[Linear.mm] < 20 && Position.Fastener2 is IGarsarixAnchor))
                            Position.ResultsMITALOR.AddMsg(EValidationMessageType.Warning, EValidationMessageID.W41, GeneralResource.MinCnomSupReHint);
                    }
                }
                return error;
            }
        }
    }
}
