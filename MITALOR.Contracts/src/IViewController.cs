/*
 * Main user interface contract that joins SellaVia's view, controller and workplace interfaces
 * with this program's IService and adds Clear.
 */
using System.ComponentModel;
using SellaVia.Common;

namespace MITALOR.Contracts
{
    /// <summary>
    /// Hauptteil der Oberfläche
    /// </summary>
    public interface IViewController : IService, SellaVia.Common.IViewController, SellaVia.Common.IController, INotifyPropertyChanged, SellaVia.Common.IWorkPlace
    {
        void Clear();
    }
}
