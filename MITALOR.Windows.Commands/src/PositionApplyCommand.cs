/*
 * Applies a StructureElement to the data element service. An element the service already holds
 * replaces the current component element, either silently or after a Yes/No prompt, and a new one
 * is added. The command registers as a view with the view controller, so model changes to Name or
 * IModel make the UI re-query it. Other commands call SetSilence(true) just before Execute to skip
 * the prompt.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

using SellaVia;
using SellaVia.Common;
using SellaVia.Data;

using MITALOR.Contracts;
using MITALOR.Services;
using IViewController = MITALOR.Contracts.IViewController;

namespace MITALOR.Windows.Commands
{
    public class PositionApplyCommand : ICommand, IView
    {
        public event EventHandler CanExecuteChanged;
        private IDataElementService m_elementService = null;

        private bool m_bSilence;
        /// <summary>
        /// Silence starts off, so a plain Execute of an existing position asks first.
        /// </summary>
        public PositionApplyCommand()
        {
            m_elementService = ApplicationServices.getService<IDataElementService>();

            IViewController pmsCtrl = ApplicationServices.getService<IViewController>();
            if (pmsCtrl != null)
                pmsCtrl.Attach(this);
            m_bSilence = false;
        }

        #region ICommand implementation
        public bool CanExecute(object parameter)
        {
            // A parameter that is not a StructureElement becomes null and is reported as not
            // executable.
            return CanExecute(parameter as StructureElement);
        }

        public void Execute(object parameter)
        {
            Execute(parameter as StructureElement);
        }
        #endregion

        #region IView Implementation

        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            // Only these two property names cause a re-query; other changes are ignored.
            switch (e.PropertyName)
            {
                case "Name":
                case "IModel":
                    if (CanExecuteChanged != null)
                        CanExecuteChanged(this, EventArgs.Empty);
                    break;
            }
        }
        #endregion

        public bool CanExecute(StructureElement parameter)
        {
            if (parameter != null && !string.IsNullOrEmpty(parameter.Text))
                return true;
            return false;
        }

        public void Execute(StructureElement parameter)
        {
            // Silence is a one-shot flag: it is cleared after the next apply, whether it
            // replaces or adds.
            if (m_elementService.Constains(parameter))
            {
                if (m_bSilence)
                {
                    m_elementService.ReplaceDataElement(m_elementService.GetCurrentComponentElement(parameter), parameter);
                    m_bSilence = false;
                }
                else
                {
                    // Answering No leaves the data unchanged; the flag is already false on this
                    // path, so nothing needs resetting.
                    if (MessageBox.Show("WouldYouLikeToOverwriteTheExistingPosition", "Information", MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                    {
                        m_elementService.ReplaceDataElement(m_elementService.GetCurrentComponentElement(parameter), parameter);
                    }
                }
            }
            else
            {
                // New elements are added without any prompt, silent or not.
                m_elementService.Add(parameter);
                m_bSilence = false;
            }
        }

        public void SetSilence(bool bSilence)
        {
            m_bSilence = bSilence;
        }
    }

}
