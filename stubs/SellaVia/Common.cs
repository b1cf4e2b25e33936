// Stand-in for the SellaVia framework: service and MVC contracts of SellaVia.Common.
using System;
using System.ComponentModel;

namespace SellaVia.Common
{
    /// <summary>
    /// A service of the application; its name identifies it.
    /// </summary>
    public interface IService
    {
        string Name { get; }
    }

    /// <summary>
    /// Creates one service; the registry creates factories by type name.
    /// </summary>
    public interface IServiceFactory
    {
        IService CreateService();
    }

    public interface IApplicationServices
    {
    }

    /// <summary>
    /// Model handled by a controller; the controller forwards its changes to the views.
    /// </summary>
    public interface IModel : INotifyPropertyChanged
    {
    }

    public interface IView
    {
        void ModelPropertyChanged(object sender, PropertyChangedEventArgs e);
    }

    public interface IController
    {
        bool Enabled { get; set; }

        IModel Model { get; set; }

        void Refresh();
    }

    public interface IViewController
    {
        void Attach(IView view);

        void Detach(IView view);

        void ModelPropertyChanged(object sender, PropertyChangedEventArgs e);
    }

    public interface IWorkPlace
    {
        delegate void WorkPlaceChangedEventHandler(object sender, EventArgs e);

        event WorkPlaceChangedEventHandler WorkPlaceChanged;

        string WorkPlace { get; set; }
    }

    public interface IViewModel
    {
    }
}
