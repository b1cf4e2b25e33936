/*
 * Holds the application's shared command instances as static read-only fields, all built once in
 * the static constructor. Custom ICommand classes cover culture switching, applying a position,
 * calculation and merged reports. The remaining entries are RoutedUICommand objects that carry
 * only a text, a name and this class as owner, so their behaviour comes from command bindings
 * elsewhere. The calculation and merged-report commands call back into cmdApply when they execute.
 */
using System.Runtime.CompilerServices;

using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;

using SellaVia;
using SellaVia.Common;
using SellaVia.Data;
using SellaVia.WPF.Controlls;

using ApplicationServices = MITALOR.Services.ApplicationServices;
using MITALOR.Services;
using MITALOR.Contracts;
using MITALOR.Windows.Commands;

namespace MITALOR.Windows.Commands
{
    public static class CommandProvider
    {
        #region Command Definitions
        public static readonly ILanguageChangeCommand cmdCultureChange;
        public static readonly ICommand cmdCalculation;
        public static readonly ICommand cmdApply;
        public static readonly ICommand cmdMergedReport;
        public static readonly RoutedUICommand cmdReportList;
        public static readonly RoutedUICommand cmdResetLayout;
        public static readonly RoutedUICommand cmdBom;

        public static readonly RoutedUICommand cmdContacts;
        public static readonly RoutedUICommand cmdDalnonoHome;

        public static readonly RoutedUICommand cmdTenderText;
        public static readonly RoutedUICommand cmdCADLib;
        public static readonly RoutedUICommand cmdApproval;
        public static readonly RoutedUICommand cmdApprovalGARSARIX;
        public static readonly RoutedUICommand cmdInstallation;
        #endregion
        /// <summary>
        /// The static constructor runs before any field is first read, so every command exists
        /// before a caller can use it. The calculation and merge commands resolve their services
        /// from ApplicationServices here, on first access to this class.
        /// </summary>
        static CommandProvider() {
            cmdCultureChange = new LanguageChangeCommand();
            cmdReportList = new RoutedUICommand("ReportList", "cmdReportList", typeof(CommandProvider));
            // Built before the calculation and merge commands, whose Execute methods cast this
            // field to PositionApplyCommand.
            cmdApply = new PositionApplyCommand();
            cmdCalculation = new CalculationCommand();
            cmdReportList = new RoutedUICommand("ReportList", "cmdReportList", typeof(CommandProvider));
            cmdResetLayout = new RoutedUICommand("Reset Window Layout", "cmdResetLayout", typeof(CommandProvider));
            cmdBom = new RoutedUICommand("bill of material", "cmdBom", typeof(CommandProvider));
            cmdMergedReport = new MergeReportCommand(ApplicationServices.getService<IMergedReportService>());
            cmdContacts = new RoutedUICommand("Contacts", "cmdContacts", typeof(CommandProvider));
            cmdDalnonoHome = new RoutedUICommand("DALNONO-Home", "cmdDalnonoHome", typeof(CommandProvider));
            cmdTenderText = new RoutedUICommand("Tender Text", "cmdTenderText", typeof(CommandProvider));
            cmdCADLib = new RoutedUICommand("CAD Library", "cmdCADLib", typeof(CommandProvider));
            cmdApproval = new RoutedUICommand("MITALOR Approval", "cmdApproval", typeof(CommandProvider));
            cmdApprovalGARSARIX = new RoutedUICommand("GARSARIX Approval", "cmdApprovalGARSARIX", typeof(CommandProvider));
            cmdInstallation = new RoutedUICommand("MITALOR Installation", "cmdInstallation", typeof(CommandProvider));
        }
    }
}
