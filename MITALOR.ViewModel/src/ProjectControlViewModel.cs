/*
 * Lets the view edit the project header of the current data root: three project lines, two author
 * lines and the project number, with a localized caption for each. Getters return an empty string
 * while no project is loaded. Setters write straight into the project and raise a change only when
 * the text differs. `OnLoaded` and every "IModel" change read the project again from
 * `IDataElementService.Root` and re-announce all six values, so the view follows a newly loaded
 * model.
 */
using MITALOR.Contracts;
using MITALOR.ViewModel.Resources;
using System.ComponentModel;
using SellaVia.Common;
using MITALOR.Services;
using SellaVia.Data;

namespace MITALOR.ViewModel
{
    public class ProjectControlViewModel : ViewModelBase, IView
    {
        public ProjectControlViewModel()
            : base()
        {
        }

        public string Project_Description
        {
            get
            {
                return GeneralResource.Project;
            }
        }

        /// <summary>
        /// Row 1 to 3 map to `BP[0]` to `BP[2]`. Setting the same text again raises no event.
        /// </summary>
        public string ProjectRow1_Value
        {
            get
            {
                if (Project != null)
                    return Project.BP[0];
                else
                    return string.Empty;
            }

            set
            {
                if (Project.BP[0] != value)
                {
                    Project.BP[0] = value;
                    firePropertyChangedEvent("ProjectRow1_Value");
                }
            }
        }

        public string ProjectRow2_Value
        {
            get
            {
                if (Project != null)
                    return Project.BP[1];
                else
                    return string.Empty;
            }

            set
            {
                if (Project.BP[1] != value)
                {
                    Project.BP[1] = value;
                    firePropertyChangedEvent("ProjectRow2_Value");
                }
            }
        }

        public string ProjectRow3_Value
        {
            get
            {
                if (Project != null)
                    return Project.BP[2];
                else
                    return string.Empty;
            }

            set
            {
                if (Project.BP[2] != value)
                {
                    Project.BP[2] = value;
                    firePropertyChangedEvent("ProjectRow3_Value");
                }
            }
        }

        public string Author_Description
        {
            get
            {
                return GeneralResource.Author;
            }
        }

        /// <summary>
        /// Author rows 1 and 2 map to `Adr[0]` and `Adr[1]`, with the same change check as the
        /// project rows.
        /// </summary>
        public string AuthorRow1_Value
        {
            get
            {
                if (Project != null)
                    return Project.Adr[0];
                else
                    return string.Empty;
            }

            set
            {
                if (Project.Adr[0] != value)
                {
                    Project.Adr[0] = value;
                    firePropertyChangedEvent("AuthorRow1_Value");
                }
            }
        }

        public string AuthorRow2_Value
        {
            get
            {
                if (Project != null)
                    return Project.Adr[1];
                else
                    return string.Empty;
            }

            set
            {
                if (Project.Adr[1] != value)
                {
                    Project.Adr[1] = value;
                    firePropertyChangedEvent("AuthorRow2_Value");
                }

            }
        }

        public string ProjectNumber_Description
        {
            get
            {
                return GeneralResource.ProjectNumber;
            }
        }

        /// <summary>
        /// The project number is held in `PrNr` on the project itself rather than in an indexed
        /// list.
        /// </summary>
        public string ProjectNumber_Value
        {
            get
            {
                if (Project != null)
                    return Project.PrNr;
                else
                    return string.Empty;
            }
            set
            {
                if (Project.PrNr != value)
                {
                    Project.PrNr = value;
                    firePropertyChangedEvent("ProjectNumber_Value");
                }
            }
        }

        /// <summary>
        /// Replaced on every load and refresh, so edits always go to whatever project the root held
        /// at the last refresh.
        /// </summary>
        StructureProject Project { get; set; }        

        #region IView

        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // A whole-model change re-reads the project, because the root may now hold a
                // different one.
                case "IModel": RefreshAllValues();
                    break;
            }
        }

        #endregion

        #region RootWindow

        /// <summary>
        /// The project is read before attaching to `ViewController`, so the first model
        /// notifications already find `Project` set.
        /// </summary>
        protected internal override void OnLoaded()
        {
            IDataElementService dataElementService = this.getService<IDataElementService>();
            if (dataElementService != null && dataElementService.Root != null)
            {
                Project = dataElementService.Root.Project;
                RefreshAllValues();
            }
            if (ViewController != null)
            {
                ViewController.Attach(this);
            }
        }

        /// <summary>
        /// Re-announces the values once more and then detaches, so model changes after unloading no
        /// longer reach this view.
        /// </summary>
        protected internal override void OnUnLoaded()
        {
            RefreshAllValues();
            if (ViewController != null)
            {
                ViewController.Detach(this);
            }
        }

        #endregion

        /// <summary>
        /// When the service or its root is missing, nothing happens: the old `Project` stays and no
        /// events fire. Only the six value properties are raised, because the captions come from
        /// fixed resources.
        /// </summary>
        private void RefreshAllValues()
        {
            IDataElementService dataElementService = this.getService<IDataElementService>();
            if (dataElementService != null && dataElementService.Root != null)
            {
                Project = dataElementService.Root.Project;
                firePropertyChangedEvent("ProjectRow1_Value"); firePropertyChangedEvent("ProjectRow2_Value"); firePropertyChangedEvent("ProjectRow3_Value");
                firePropertyChangedEvent("AuthorRow1_Value"); firePropertyChangedEvent("AuthorRow2_Value"); firePropertyChangedEvent("ProjectNumber_Value");
            }
        }
    }
}
