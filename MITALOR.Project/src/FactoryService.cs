/*
 * Creates the project's model objects, such as loads, anchors, couplers, precast elements, results
 * and measurement properties, each as a new instance returned through its contract interface. When
 * the application finishes loading services, it fetches the view controller and database service.
 * From then on it listens to the view controller's property changes and refreshes Position
 * whenever an "IModel" change is reported.
 */
using SellaVia.Common;
using MITALOR.Contracts;
using SellaVia.Measurement;
using System.ComponentModel;
using IViewController = MITALOR.Contracts.IViewController;

namespace MITALOR.Project
{
	internal class FactoryService : IFactoryService
	{
    IViewController m_viewController = null;
    /// <summary>
    /// The setter moves the PropertyChanged subscription from the old controller to the new one.
    /// This way only one controller's events reach OnPropertyChanged, and assigning the same
    /// controller again adds no second handler.
    /// </summary>
    IViewController ViewController
    {
      get { return m_viewController; }
      set
      {
        if ( value != ViewController )
        {
          if ( ViewController != null ) { ViewController.PropertyChanged -= OnPropertyChanged; }
          m_viewController = value;
          if ( ViewController != null ) { ViewController.PropertyChanged += OnPropertyChanged; }
        }
      }
    }

    private IDataBaseService DataBaseService { get; set; }
    
    private IPosition Position { get; set; }

    public string Name => this.GetType().FullName;

    public FactoryService() { } //Don't remove public constructor!!

    public void Dispose() { }

    public void OnApplicationServiceLoadFinished( IApplicationService sender )
    {
      // Until this runs, ViewController is null, so no change events arrive and Position stays
      // unset.
      ViewController = sender.GetService<IViewController>();
      DataBaseService = sender.GetService<IDataBaseService>();
    }

    public IMeasurementProperty<MeasurementType> createMeasurementProperty<MeasurementType>(string propertyName) where MeasurementType : MeasurementBase, new()
    {
      return new MeasurementProperty<MeasurementType>(propertyName);
    }

    public IDesignLoad createDesignLoad()
    {
      return new DesignLoad();
    }

    public IGarsarixAnchor createGarsarixAnchor()
    {
      var result = new GarsarixAnchor();
      return result;
    }

    public IPrecastCoupler createPrecastCoupler()
    {
      var result = new PrecastCoupler();
      return result;
    }

    public IPrecastCoupler createPrecastCoupler(EAnchorType type)
    {
      return new PrecastCoupler(type);
    }

    public IPrecastElement createPrecastElement()
    {
      var result = new PrecastElement();
      return result;
    }

    public IPrecastElement createPrecastElement( IPrecastElement preEL )
    {      
      return new PrecastElement(preEL);
    }

    public IResults createResults()
    {
      return new Results();
    }

    private void OnPropertyChanged( object sender, PropertyChangedEventArgs args )
    {
      switch ( args.PropertyName )
      {
        case "IModel":
          // Position becomes null when the model does not implement IPosition, because of the as
          // cast.
          this.Position = ( ViewController.Model as IPosition );
          break;
        default:
          break;
      }
    }
  }
}
