using System.Collections.ObjectModel; 
using MITALOR.Windows.Commands;
using System.Windows.Input;
using MITALOR.ViewModel.Resources;
using Telerik.Windows.Controls;

namespace MITALOR.ViewModel
{
	/// <summary>
	/// Represents the data for Help.
	/// </summary>
	public class HelpItems : ObservableCollection<DataItem>
	{
		/// <summary>
		/// Creates the data for Help.
		/// </summary>
		public HelpItems()
		{
			// Entries appear in the order added here, so reordering these calls reorders the help
			// menu. Folder and navigate URI are always empty; each entry acts only through its
			// command.
			this.Add(new DataItem(MenuResource.Help, "", 
				MenuResource.HelpDesc, "/MITALOR.Windows.Controls;component/Images/Backstage/Help64.png", "", ApplicationCommands.Help));

			this.Add(new DataItem(MenuResource.Approvals, "",
				 MenuResource.ApprovalsDesc,
				"/MITALOR.Windows.Controls;component/Images/Backstage/mitalor-approval.png", "", CommandProvider.cmdApproval));

			// Reuses the Approvals header on purpose so both approval entries share one title;
			// only the description, image and command tell them apart.
			this.Add(new DataItem(MenuResource.Approvals, "",
				MenuResource.ApprovalsDescGARSARIX,
			   "/MITALOR.Windows.Controls;component/Images/Backstage/garsarix-approval.png", "", CommandProvider.cmdApprovalGARSARIX));


			this.Add(new DataItem(MenuResource.Installation, "",
				 MenuResource.InstallationDesc,
				"/MITALOR.Windows.Controls;component/Images/Backstage/mitalor-installation.png", "", CommandProvider.cmdInstallation));


			// The CAD library entry has an empty description, unlike the other entries.
			this.Add(new DataItem(MenuResource.CADLib, "",
				 "",
				"/MITALOR.Windows.Controls;component/Images/Backstage/hekcadlib.png", "", CommandProvider.cmdCADLib));
			this.Add(new DataItem(MenuResource.ContactUs, "", 
				MenuResource.ContactUSDesc, "/MITALOR.Windows.Controls;component/Images/Backstage/ContactUs.png", "",
				CommandProvider.cmdContacts));


			this.Add(new DataItem(MenuResource.MoreDalnono, "",
				MenuResource.MoreDalnonoDesc,
				"/MITALOR.Windows.Controls;component/Images/Backstage/Meldator_logo64.png", "", CommandProvider.cmdDalnonoHome));
		}
	}

	/// <summary>
	/// Represents a single media item.
	/// </summary>
	/// 
	public class DataItem
	{
		/// <summary>
		/// The parameterless constructor wires HelpCommand to a handler that does nothing, so an
		/// item built this way shows but never acts until HelpCommand is replaced.
		/// </summary>
		public DataItem()
		{
            HelpCommand = new DelegateCommand(HelpCommandExecute); 
		}

		/// <summary>
		/// Gets the header of the media item.
		/// </summary>
		public string Header
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the description of the media item.
		/// </summary>
		public string Description
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the folder of the media item.
		/// </summary>
		public string Folder
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the image source of the media item.
		/// </summary>
		public string ImageSource
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the navigate URI of the media item.
		/// </summary>
		public string NavigateUri
		{
			get;
			set;
		}

        public ICommand HelpCommand { get; set; }
        
        void HelpCommandExecute(object obj)
        {
        }

        /// <summary>
        /// Creates an instance of the DataItem class.
        /// </summary>
        /// <param name="header">The header of the media item.</param>
        /// <param name="folder">The folder where the item is placed.</param>
        /// <param name="description">The description of the media item.</param>
        /// <param name="imageSource">The image URI of the media item.</param>
        /// <param name="navigateUri">The navigate URI of the media item.</param>
        /// <param name="command">The command of the media item.</param>
        public DataItem(string header, string folder, string description, string imageSource, string navigateUri, ICommand command)
        {
            this.Header = header;
            this.Description = description;
            this.Folder = folder;
            this.ImageSource = imageSource;
            this.NavigateUri = navigateUri;
            this.HelpCommand = command;
        }
    }
}
