/*
 * Coordinates one edited position model with a structure data tree and the views that observe it.
 * Views attach to receive property-changed notifications, which the controller forwards from the
 * current model while Enabled is true. Selection events from the tree drive the main flow. Before
 * the selection changes, an edited position that differs from its stored snapshot is written back
 * into the tree. After it changes, a clone of the selected position becomes the model, any running
 * calculation is cancelled and waited out, and a new calculation is queued on the dispatcher.
 */
using SellaVia.Common;
using SellaVia.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows;
using System.Windows.Threading;


using MITALOR.Contracts;

namespace MITALOR.Project
{
    internal class ViewController : MITALOR.Contracts.IViewController, IDataElementService
    {
        public event IWorkPlace.WorkPlaceChangedEventHandler WorkPlaceChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Views currently attached; checked in Attach and Detach so each view is subscribed to
        /// PropertyChanged at most once.
        /// </summary>
        private List<IView> m_listener = null;
        private IModel m_model = null;

        private string m_workPlace = string.Empty;


        /// <summary>
        /// The structure tree; created in the constructor, where its three selection events are
        /// wired to this controller.
        /// </summary>
        private StructureData m_dataControler = null;
        /// <summary>
        /// Stays null until OnApplicationServiceLoadFinished runs; each use below checks for null
        /// first.
        /// </summary>
        private ICalculationService calculationService = null;
        /// <summary>
        /// True only while DataSelectedElementChanged is executing.
        /// </summary>
        private bool isDataWritingBack = false;
        /// <summary>
        /// Snapshot of the position as it sits in the tree, compared with Model before a selection
        /// change to detect unsaved edits; null means there is nothing to compare, so the change is
        /// allowed.
        /// </summary>
        private IPosition m_orginalPositionBuffer = null;

        public ViewController()
        {
            m_listener = new List<IView>();

            // The starting model is also handed to StructureComponent as the template for new
            // positions.
            Position Model = new Position { Text = "1" };
            this.Model = Model;

            m_dataControler = new MITALORData();
            // Reset so the freshly created tree does not start out marked as changed.
            m_dataControler.Changed = false;
            IsDialogRequestEnabled = true;

            StructureComponent.SpecificationForNewPosition = Model;
            
            m_dataControler.SelectedElementChanging += DataSelectedElementChanging;
            m_dataControler.SelectedElementChanged += DataSelectedElementChanged;
            m_dataControler.SelectedElementTypeChanged += OnDataSelectedElementTypeChanged;

            Enabled = true;
        }

        public string Name => GetType().FullName;

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            calculationService = sender.GetService<ICalculationService>();
        }

        public bool Enabled { get; set; }

        public IModel Model { 
            get => m_model;
            set
            {            
                // Compares references through the interface type. The handler moves from the old
                // model to the new one, so only the current model's changes are forwarded.
                if(value != Model)
                {
                    IModel old = Model;
                    IModel newI = value;

                    if (old != null) old.PropertyChanged -= ModelPropertyChanged;
                    if (newI != null) newI.PropertyChanged += ModelPropertyChanged;

                    m_model = newI;

                    firePropertyChanged(this, new PropertyChangedEventArgs("IModel"));
                }                
            } 
        }

        public string WorkPlace
        {
            get => m_workPlace;
            set
            {
                // Ordinal comparison, so null and empty count as different values and switching
                // between them still raises WorkPlaceChanged.
                if (!string.Equals(m_workPlace, value))
                {
                    m_workPlace = value;
                    fireWorkPlaceChanged();
                }
            }
        }

        public bool IsDataWritingBack { get => isDataWritingBack; }

        public void Dispose()
        {
           
        }

        public void Attach(IView view)
        {
            // Null views and views that are already attached are ignored.
            if (view != null  && !m_listener.Contains(view))
            {
                PropertyChanged += view.ModelPropertyChanged;
                m_listener.Add(view);
            }
        }

        public void Detach(IView view)
        {
            if (view != null && m_listener.Contains(view))
            {
                PropertyChanged -= view.ModelPropertyChanged;
                m_listener.Remove(view);
            }
        }

        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            firePropertyChanged(sender, e);
        }

        public void Refresh()
        {
            firePropertyChanged(this, new PropertyChangedEventArgs("IModel"));
        }

        /*
         * IDataElementService
         */

        public void Clear()
        {
            Position Model = new Position { Text = "1" };
            this.Model = Model;

            m_dataControler.Changed = false;
        }

        public void CreateNewPos(string posName)
        {
            Position Model = new Position { Text = posName };
            // The buffer receives AddElement's result via an as-cast, so it becomes null when that
            // result is not an IPosition.
            m_orginalPositionBuffer = Root.AddElement(Model, true) as IPosition;
            this.Model = Model;
        }

        public void ResetPos()
        {
            // Requires the model to be a Position; the as-cast yields null otherwise, and reading
            // Name then throws.
            Position Model = this.Model as Position;
            string pos = Model.Name;

            Position newPosition = new Position();
            newPosition.Name = pos;

            // The old position is looked up in the current component by its Text. If it is not
            // found, the tree is left as is but the model is still replaced by the new, name-only
            // position.
            StructureElement oldElement = GetCurrentComponentElement(Model);

            if (oldElement != null)
                m_orginalPositionBuffer = Root.ReplaceElement(oldElement, newPosition) as IPosition;

            this.Model = newPosition;
        }
        
        public void Add(StructureElement element)
        {
            Add(element, true);
        }

        public void Add(StructureElement element, bool doSelect)
        {
            m_orginalPositionBuffer = Root.AddElement(element, doSelect) as IPosition;
        }

        public bool Constains(DataElement element)
        {
            return GetCurrentComponentElement(element) != null;
        }

        public StructureElement GetCurrentComponentElement(DataElement element)
        {
            // Membership is decided by Text alone, so two elements with equal Text are treated as
            // the same.
            if(element != null)
                return Root.CurrentComponentContains(element.Text);
            return null;
        }

        public void ReplaceDataElement(StructureElement oldElement, StructureElement newElement)
        {
            m_orginalPositionBuffer = Root.ReplaceElement(oldElement, newElement) as IPosition;
        }

        public StructureData Root { get => m_dataControler; }

        /****
         * DataControler 
         * *
         */

        public void DataSelectedElementChanged(object sender, EventArgs e)
        {
            isDataWritingBack = true;            

            StructureData argSender = sender as StructureData;
            if (argSender != null)
            {
                if (argSender.SelectedElement is StructureComponent)
                {                    
                    firePropertyChanged(this, new PropertyChangedEventArgs("StructureComponent"));
                    m_orginalPositionBuffer = null;
                    

                }
                else if (argSender.SelectedElement is IPosition)
                {
                    // The model is a clone, so edits do not touch the tree element until written
                    // back; the snapshot is a second, separate clone kept for later comparison.
                    IPosition selected = (IPosition)argSender.SelectedElement.Clone();                   

                    Model = selected;
                    m_orginalPositionBuffer = ((IClonable<IPosition>)selected).Clone();
                    StructureComponent.SpecificationForNewPosition = selected as StructurePosition;

                    // After Cancel, the dispatcher is pumped at Background priority in a loop,
                    // letting queued UI work run until the service reports it is no longer busy.
                    if(calculationService != null && calculationService.IsBusy)
                    {
                        calculationService.Cancel();
                        while (calculationService.IsBusy)
                        {
                            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate { }));
                        }
                    }

                    // The start is posted with BeginInvoke, so it runs after this handler has
                    // returned and the writing-back flag has been cleared.
                    if (Enabled && calculationService != null && selected.CheckBoundaryCondition())
                    {
                        Action startCalculation = new Action(() => {
                            calculationService.Start();
                        });
                        Application.Current.Dispatcher.BeginInvoke(new Action(startCalculation.Invoke));

                    }


                }
            }
            
            isDataWritingBack = false;
        }

        public void DataSelectedElementChanging(object sender, EventArgs e)
        {
            SellaVia.Data.HandledEventArgs ee = e as SellaVia.Data.HandledEventArgs;
            if (ee != null && Model != null)
            {
                // No snapshot, or a model equal to the snapshot, means there are no unsaved edits
                // and the switch can proceed directly.
                bool doChange = (m_orginalPositionBuffer == null || m_orginalPositionBuffer.Equals(Model as IPosition));

                if (!doChange)
                {

                    // Both handlers are unhooked while writing back, so the tree's own selection
                    // events raised by ReplaceElement do not re-enter this method or reload the
                    // model; they are hooked again afterwards.
                    m_dataControler.SelectedElementChanging -= DataSelectedElementChanging;
                    m_dataControler.SelectedElementChanged -= DataSelectedElementChanged;
                    doChange = doPositionChange(m_orginalPositionBuffer , Model as IPosition);
                    m_dataControler.SelectedElementChanging += DataSelectedElementChanging;
                    m_dataControler.SelectedElementChanged += DataSelectedElementChanged;
                }

                
                // doPositionChange returns false only when the model is not an IPosition, which is
                // the only case where Handled is set to true.
                ee.Handled = !doChange;
            }
        }

        public bool doPositionChange(IPosition orginal, IPosition current)
        {
            if(current != null)
            {

                // Writes the edited position over the stored original only if the original is
                // still found by Text in the current component; otherwise nothing is written but
                // true is still returned.
                if (Constains(orginal as StructurePosition))
                {
                    ReplaceDataElement(GetCurrentComponentElement(orginal as StructurePosition), current as StructureElement);
                }

                return true;
            }

            return false;
        }

        private PositionChangeEventArgs getPositionChangeResult(string positionName)
        {
            PositionChangeEventArgs args = new PositionChangeEventArgs();
            string text = string.Format("Position {0} hat sich geändert.\n Wollen Sie die Änderungen übernehmen vor Positionwechseln?", positionName);

            MessageBoxResult result = MessageBox.Show(text, "MITALOR Position", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

            // Yes maps to Accept and No to Decline; any other result, including closing the box,
            // maps to Cancel.
            if (result == MessageBoxResult.Yes)
                args.Result = EPositionChangeEventResult.Accept;
            else if (result == MessageBoxResult.No)
                args.Result = EPositionChangeEventResult.Decline;
            else
                args.Result = EPositionChangeEventResult.Cancel;

            return args;

        }

        public bool IsDialogRequestEnabled { get; set; }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {

        }

        /*
         * INTERN
         */

        private void OnDataSelectedElementTypeChanged(object sender, EventArgs e)
        {
            // Project, then component, is checked first; any other selection, including null,
            // yields "Position". The setter raises WorkPlaceChanged only when the string actually
            // changes.
            if(m_dataControler.SelectedElement is StructureProject)
            {
                WorkPlace = "Project";
            }
            else if (m_dataControler.SelectedElement is StructureComponent)
                WorkPlace = "Component";
            else
                WorkPlace = "Position";
        }

        private void firePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // While Enabled is false, notifications are dropped rather than queued, so views see
            // no change until something fires again, for example Refresh.
            if(Enabled) Debug.WriteLine("PropertyChanged:\t" + e.PropertyName);

            if (PropertyChanged != null && Enabled)                            
                PropertyChanged(sender, e);            
        }

        private void fireWorkPlaceChanged()
        {
            if(WorkPlaceChanged != null)
                WorkPlaceChanged(this, EventArgs.Empty);
        }






    }
}
