/*
 * Backs the main window and is its DataContext. It binds the ribbon's routed commands to handlers:
 * new, open, save and save as, plus commands that open a contact dialog or web pages chosen by the
 * current culture. It hands itself to LoadSave as the ILoadSave implementation, so the project
 * root is read and written through the data element service here. Loading disables the view
 * controller and parks its model, restores it if the load left none, and may start a calculation
 * right away. Before saving and on closing, the edited position is applied silently. The window
 * title is rebuilt from the entry assembly's description and the current file name.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using MITALOR.ViewModel;
using MITALOR.Services;
using MITALOR.Contracts;

using SellaVia;
using SellaVia.Common;
using IViewController = MITALOR.Contracts.IViewController;
using System.Reflection;
using System.Threading;
using System.Globalization;
using System.Windows.Documents;

namespace MITALOR.Windows
{
    class MainWindowViewModel : ViewModelBase, System.Windows.Input.ICommand, ILoadSave
    {
        /// <summary>
        /// Shared by every load and save path; its FileName is the current project file and feeds
        /// TitleText, and it is emptied for a new project, a restored file or a declined
        /// older-format file.
        /// </summary>
        private LoadSave m_loadSave;
        Window window;

        public event EventHandler CanExecuteChanged;

        public MainWindowViewModel(Window window)
        {
            this.window = window;

            // The view model passes itself as the ILoadSave implementation, so DataChanged,
            // LoadFile and SaveFile below supply the change state and the actual reading and
            // writing; the filter string limits file dialog choices to *.MITALOR files.
            m_loadSave = new LoadSave(this, null);
            m_loadSave.Filter = "MITALOR (*.MITALOR)|*.MITALOR";

            // Bindings go on the window's CommandBindings so routed commands raised by elements
            // inside the window reach these handlers; only New gets a CanExecute handler, and it
            // always allows the command.
            CommandBinding cmdNew = new CommandBinding(ApplicationCommands.New, NewCmd_Executed, NewCmd_CanExecute);
            window.CommandBindings.Add(cmdNew);

            CommandBinding cmdLoad = new CommandBinding(ApplicationCommands.Open, OpenCmd_Executed);
            window.CommandBindings.Add(cmdLoad);
            CommandBinding cmdSave = new CommandBinding(ApplicationCommands.Save, SaveCmd_Executed);
            window.CommandBindings.Add(cmdSave);
            CommandBinding cmdSaveAs = new CommandBinding(ApplicationCommands.SaveAs, SaveAsCmd_Executed);
            window.CommandBindings.Add(cmdSaveAs);

            // The custom commands come from CommandProvider; each of their handlers below either
            // shows the contact dialog or opens a web page.
            CommandBinding cmdContacts = new CommandBinding(MITALOR.Windows.Commands.CommandProvider.cmdContacts, this.Contacts_Executed);
            window.CommandBindings.Add(cmdContacts);

            CommandBinding cmdDalnonoHome = new CommandBinding(MITALOR.Windows.Commands.CommandProvider.cmdDalnonoHome, this.DalnonoHome_Executed);
            window.CommandBindings.Add(cmdDalnonoHome);

            CommandBinding cmdTenderText = new CommandBinding(MITALOR.Windows.Commands.CommandProvider.cmdTenderText, this.TenderText_Executed);
            window.CommandBindings.Add(cmdTenderText);

            CommandBinding cmdCADLib = new CommandBinding(MITALOR.Windows.Commands.CommandProvider.cmdCADLib, this.CADLib_Executed);
            window.CommandBindings.Add(cmdCADLib);

            CommandBinding cmdApproval = new CommandBinding(MITALOR.Windows.Commands.CommandProvider.cmdApproval, this.Approval_Executed);
            window.CommandBindings.Add(cmdApproval);

            CommandBinding cmdApprovalGARSARIX = new CommandBinding(MITALOR.Windows.Commands.CommandProvider.cmdApprovalGARSARIX, this.ApprovalGARSARIX_Executed);
            window.CommandBindings.Add(cmdApprovalGARSARIX);

            CommandBinding cmdInstallation = new CommandBinding(MITALOR.Windows.Commands.CommandProvider.cmdInstallation, this.Installation_Executed);
            window.CommandBindings.Add(cmdInstallation);

            SetWindowText();
        }

        #region new
         private void NewCmd_Executed(object sender, ExecutedRoutedEventArgs e)
         {
             // When SecurityQuestion returns false nothing changes; otherwise the root is cleared,
             // FileName is emptied so the title falls back to new.mitalor, and the view is
             // cleared.
             if (!m_loadSave.SecurityQuestion())
                 return;

             ApplicationServices.getService<IDataElementService>().Root.Clear();
             m_loadSave.FileName = "";
             SetWindowText();
             ApplicationServices.getService<IViewController>().Clear();
         } 

        private void NewCmd_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        #endregion

        #region load/save
        private void OpenCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The reading itself lives in LoadFile, the ILoadSave member this object provides to
            // LoadSave.
            m_loadSave.Load();
        }

        private void SaveCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The position is applied before writing so the saved file holds the current edits;
            // SaveAs keeps the same order.
            ApplyPositionSilently();
            m_loadSave.Save();
        }

        private void SaveAsCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ApplyPositionSilently();
            m_loadSave.SaveAs();
        }

        /// <summary>
        /// The edited position is a copy; it is applied to the project without a question before
        /// the project is written, as on closing.
        /// </summary>
        private void ApplyPositionSilently()
        {
            ((MITALOR.Windows.Commands.PositionApplyCommand)MITALOR.Windows.Commands.CommandProvider.cmdApply).SetSilence(true);
            // The cast reaches SetSilence, which suppresses the apply command's question; the
            // command then runs on this view model's Position, the same two steps Window_Closing
            // performs.
            MITALOR.Windows.Commands.CommandProvider.cmdApply.Execute(this.Position);
        }
        #endregion

        #region contacts
        void Contacts_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            SellaVia.Contact.DalnonoContact.Show();
        }

        void DalnonoHome_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The suffix follows the current thread's culture: en-US shares the en_GB page, and
            // any unlisted culture, for example fr-FR, keeps the base address with no suffix.
            string adr = "www.manufacturer.example";
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            switch (culture.Name)
            {
                case "de-DE":
                    adr += "/de_DE";
                    break;
                case "en-GB":
                case "en-US":
                    adr += "/en_GB";
                    break;
                case "nl-NL":
                    adr += "/nl_NL";
                    break;
				case "pl-PL":
					adr += "/pl_PL";
					break;			     
            }
            // The address is wrapped in a Run inside a Hyperlink and read back as that Run's Text,
            // so the process receives the same string; UseShellExecute hands it to the shell,
            // which opens it with the system's default handler.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(((Run)((Hyperlink)(new Hyperlink(new Run(adr)))).Inlines.FirstInline).Text) { UseShellExecute = true });
        }
        #endregion


        #region urls
        void TenderText_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // A fixed address, used for every culture.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(((Run)((Hyperlink)(new Hyperlink(new Run("www.ausschreiben.de/katalog/dalnono/position/1140")))).Inlines.FirstInline).Text) { UseShellExecute = true });
        }

        /// <summary>
        /// Used by CADLib_Executed; de-DE and every unlisted culture keep the initial address,
        /// while en-GB and en-US share one page.
        /// </summary>
        public string HSCCADSource
        {
            get
            {
                string adr = "www.manufacturer.example/de_DE/produktbereiche/beton/bewehrungssysteme/fertigteilverbindungen#software";
                CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                switch (culture.Name)
                {
                    case "de-DE":
                        break;
                    case "en-GB":
                    case "en-US":
                        adr = "www.manufacturer.example/en_GB/product-ranges/concrete/reinforcement-systems/precast-connections#software";
                        break;
                    case "nl-NL":
                        adr = "www.manufacturer.example/nl_NL/produktoverzicht/betontechniek/wapeningssystemen/prefab-verbindingen#software";
                        break;
					case "pl-PL":
						adr = "www.manufacturer.example/pl_PL/nasza-oferta/beton/systemy-zbrojeniowe/laczniki-prefabrykacyjne#software";
						break;			     
				}
                return adr;
            }
        }

        void CADLib_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            string dest = HSCCADSource;
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(((Run)((Hyperlink)(new Hyperlink(new Run(dest)))).Inlines.FirstInline).Text) { UseShellExecute = true });
        }

        /// <summary>
        /// Same culture selection as HSCCADSource: the initial address serves de-DE and any culture
        /// not listed.
        /// </summary>
        void Approval_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            string adr = "www.manufacturer.example/de_DE/produktbereiche/beton/bewehrungssysteme/fertigteilverbindungen#produktinformationen";
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            switch (culture.Name)
            {
                case "de-DE":
                    break;
                case "en-GB":
                case "en-US":
                    adr = "www.manufacturer.example/en_GB/product-ranges/concrete/reinforcement-systems/precast-connections#productinformations";
                    break;
                case "nl-NL":
                    adr = "www.manufacturer.example/nl_NL/produktoverzicht/betontechniek/wapeningssystemen/prefab-verbindingen#productinformatie";
                    break;
				case "pl-PL":
					adr = "www.manufacturer.example/pl_PL/nasza-oferta/beton/systemy-zbrojeniowe/laczniki-prefabrykacyjne#informacja-o-produkcie";
					break;
			    }
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(((Run)((Hyperlink)(new Hyperlink(new Run(adr)))).Inlines.FirstInline).Text) { UseShellExecute = true });
        }

        /// <summary>
        /// Same selection pattern as Approval_Executed, but with a different set of pages.
        /// </summary>
        void ApprovalGARSARIX_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            string adr = "www.manufacturer.example/de_DE/produktbereiche/beton/verankerungstechnik/garsarix-huelsenanker#produktinformationen";
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            switch (culture.Name)
            {
                case "de-DE":
                    break;
                case "en-GB":
                case "en-US":
                    adr = "www.manufacturer.example/en_GB/product-ranges/concrete/fixing-systems/garsarix-fixing-anchors#productinformations";
                    break;
                case "nl-NL":
                    adr = "www.manufacturer.example/nl_NL/produktoverzicht/betontechniek/verankeringssystemen/garsarix-bevestigingsankers#productinformatie";
                    break;
				case "pl-PL":
					adr = "www.manufacturer.example/pl_PL/nasza-oferta/beton/systemy-zamocowan/kotwy-tulejowe-garsarix#informacja-o-produkcie";
					break;
			    }
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(((Run)((Hyperlink)(new Hyperlink(new Run(adr)))).Inlines.FirstInline).Text) { UseShellExecute = true });
        }

        /// <summary>
        /// Picks exactly the same address as Approval_Executed for every culture.
        /// </summary>
        void Installation_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            string adr = "www.manufacturer.example/de_DE/produktbereiche/beton/bewehrungssysteme/fertigteilverbindungen#produktinformationen";
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            switch (culture.Name)
            {
                case "de-DE":
                    break;
                case "en-GB":
                case "en-US":
                    adr = "www.manufacturer.example/en_GB/product-ranges/concrete/reinforcement-systems/precast-connections#productinformations";
                    break;
                case "nl-NL":
                    adr = "www.manufacturer.example/nl_NL/produktoverzicht/betontechniek/wapeningssystemen/prefab-verbindingen#productinformatie";
                    break;
				 case "pl-PL":
					adr = "www.manufacturer.example/pl_PL/nasza-oferta/beton/systemy-zbrojeniowe/laczniki-prefabrykacyjne#informacja-o-produkcie";
					break;
				 }
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(((Run)((Hyperlink)(new Hyperlink(new Run(adr)))).Inlines.FirstInline).Text) { UseShellExecute = true });
        }

        #endregion

        #region ILoadSave

        /// <summary>
        /// Exposes the root's Changed flag as the unsaved-changes state of this ILoadSave
        /// implementation.
        /// </summary>
        public bool DataChanged()
        {
            return ApplicationServices.getService<IDataElementService>().Root.Changed;
        }

        public bool LoadFile()
        {
            // An empty restoration name selects the normal branch, which loads
            // m_loadSave.FileName.
            return LoadFile(string.Empty);
        }

        private bool LoadFile(string restorationFileName)
        {
            // The wait cursor is set before the try block, and every return path below sets it
            // back to the arrow.
            window.Cursor = Cursors.Wait;
            IViewController viewController = ApplicationServices.getService<IViewController>();
            IModel tempModel = null;
            try
            {
                // While loading, the view controller is disabled and its model is parked in
                // tempModel with Model set to null. Every exit below puts tempModel back only if
                // Model is still null afterwards, then re-enables and refreshes the controller.
                viewController.Enabled = false;
                tempModel = viewController.Model;
                viewController.Model = null;
                // A non-empty name loads a restoration file, then empties FileName so the project
                // has no file of its own and TitleText shows new.mitalor.
                if (restorationFileName.Length > 0)
                {
                    ApplicationServices.getService<IDataElementService>().Root.LoadRestoration(restorationFileName);
                    m_loadSave.FileName = string.Empty;
                }
                else
                    ApplicationServices.getService<IDataElementService>().Root.Load(m_loadSave.FileName);
                // Any exception from here on ends in the catch below, as does one from the load
                // itself, for example a model that cannot be cast to IPosition.
                IPosition nPos = (IPosition)viewController.Model;
                // A remark containing "(*)MITALOR2" marks a file from the older program; the user must
                // confirm replacing it, and answering No discards the loaded data like the New
                // command.
                if (nPos.Common.Remark.Contains("(*)MITALOR2"))
                {
                    MessageBoxResult result = MessageBox.Show(MITALOR.ViewModel.Resources.GeneralResource.HintReplaceMITALOR2, "MITALOR", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.No)//Wenn Abbruch gefragt wird
                    {
                        ApplicationServices.getService<IDataElementService>().Root.Clear();
                        m_loadSave.FileName = "";
                        SetWindowText();
                        ApplicationServices.getService<IViewController>().Clear();
                        if (viewController.Model == null)
                            viewController.Model = tempModel;
                        viewController.Enabled = true;
                        viewController.Refresh();
                        window.Cursor = Cursors.Arrow;
                        // Declining the MITALOR2 replacement still returns true: the load counts as
                        // handled, and the window ends up with an empty project.
                        return true;
                    }
                }

                if (viewController.Model == null)
                    viewController.Model = tempModel;

                viewController.Enabled = true;
                viewController.Refresh();
                // immediately start calculation, when a position is opened
                if (ApplicationServices.getService<IDataElementService>().Root.SelectedElement is IPosition)
                {
                    // A calculation starts only when the selected element is a position, the
                    // service exists, both result sets report valid input and the boundary check
                    // passes; otherwise the loaded position is just shown.
                    ICalculationService serv = ApplicationServices.getService<ICalculationService>();
                    if(serv != null)
                    if (serv.Position.ResultsMITALOR.IsInputValid && serv.Position.ResultsGARSARIX.IsInputValid && serv.Position.CheckBoundaryCondition())
                    {
                        serv.Start();
                    }
                }
                // The title is refreshed only after a successful load, so it shows the new file
                // name or new.mitalor after a restoration.
                SetWindowText();
                window.Cursor = Cursors.Arrow;
                return true;
            }
            catch (Exception ex)
            {
                // Restores the view controller the same way the success path does, shows the
                // exception message and returns false, so the caller sees a failed load rather
                // than an exception.
                if (viewController.Model == null)
                    viewController.Model = tempModel;
                viewController.Enabled = true;
                viewController.Refresh();
                MessageBox.Show(ex.Message);
                window.Cursor = Cursors.Arrow;
                return false;
            }
        }

        public bool SaveFile()
        {
            window.Cursor = Cursors.Wait;
            try
            {
                // Writes the root to m_loadSave.FileName. A failure shows its message, resets the
                // cursor and returns false instead of throwing, and the title is updated only on
                // success.
                ApplicationServices.getService<IDataElementService>().Root.Save(m_loadSave.FileName);
                SetWindowText();
                window.Cursor = Cursors.Arrow;
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                window.Cursor = Cursors.Arrow;
                return false;
            }
        }

        #endregion

        #region ICommand

        /// <summary>
        /// CanExecute always answers true and Execute does nothing; fireCanExecuteChanged raises
        /// CanExecuteChanged with empty arguments only when a handler is subscribed.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        private void fireCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
                CanExecuteChanged(this, EventArgs.Empty);
        }

        public void Execute(object parameter)
        {
        }
        #endregion

        #region closing
        public void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ((MITALOR.Windows.Commands.PositionApplyCommand)MITALOR.Windows.Commands.CommandProvider.cmdApply).SetSilence(true);
            // The edited position is applied silently before the question is asked, the same two
            // steps ApplyPositionSilently takes before saving.
            MITALOR.Windows.Commands.CommandProvider.cmdApply.Execute(this.Position);
            // A false answer from SecurityQuestion cancels the close and skips the cleanup below.
            e.Cancel = !m_loadSave.SecurityQuestion();

            if (!e.Cancel)
            {
                // Runs only when closing goes ahead: services are destroyed first, then LoadSave's
                // settings and the global Setting are saved.
                ApplicationServices.Destroy();
                m_loadSave.SaveSettings();
                Setting.Save();
            }
        }

        #endregion
        #region properties
        public string TitleText
        {
            get 
            {
                // For a saved project the title ends in the file name without its folder, so a
                // FileName of C:\p\Bridge.mitalor ends the title in " - Bridge.mitalor". An empty
                // FileName ends it in " - new.mitalor", and a name whose file no longer exists
                // leaves it ending in " - ".
                string banner = ((AssemblyDescriptionAttribute)Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0]).Description;
                string text = "MITALOR" + banner + " - ";
                if (m_loadSave != null && m_loadSave.FileName.Length > 0)
                {
                    FileInfo fi = new FileInfo(m_loadSave.FileName);
                    if (fi.Exists)
                        text += fi.Name;
                }
                else
                    text += "new.mitalor";
                return text; 
            }
        }

        #endregion
        /// <summary>
        /// Called after construction, new, load and save so the window title tracks the current
        /// file.
        /// </summary>
        private void SetWindowText()
        {
            window.Title = TitleText;
        }
    }
}
