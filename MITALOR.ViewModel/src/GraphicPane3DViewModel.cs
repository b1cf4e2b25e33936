/*
 * Turns the model's detailed property-change names into a few coarse notifications, so the 3D
 * graphic pane redraws per element, per load set or per fastener. The constructor registers the
 * instance with the view controller. It also exposes the toolbar labels, whether the calculation
 * command can run, the current model and the application case.
 */
namespace MITALOR.ViewModel
{
  //-- Framework -------------------------------------------------------------
  using System;
  using System.ComponentModel;
  using System.Windows;

  //-- Me --------------------------------------------------------------------
  using SellaVia.Common;
  using SellaVia;
  using System.Windows.Controls;
  using SellaVia.Log;

  using MITALOR;
  using MITALOR.Contracts;
  using MITALOR.Windows;
  using MITALOR.Windows.Commands;
  using MITALOR.ViewModel.Resources;

  //========================================================================
  public class GraphicPane3DViewModel : ViewModelBase, IView
  {
    //---- Methoden ---------------------------------------------------------
    public GraphicPane3DViewModel( ) // Constructor
    { if (ViewController != null) ViewController.Attach( this ); }
    public string Apply_label => MenuResource.ToolTipApply;
    public string Calculate_label => MenuResource.ToolTipCalculate;
    /// <summary>
    /// Asks the calculation command on each read; nothing here announces a change in that state.
    /// </summary>
    public bool CalcEnabled => CommandProvider.cmdCalculation.CanExecute( EventArgs.Empty );
    /// <summary>
    /// Model and application case whose changes the pane announces under these names.
    /// </summary>
    public IModel IModel => ViewController?.Model;
    /// <summary>
    /// Falls back to 0 when there is no position.
    /// </summary>
    public int ApplicationCase => Position?.ApplicationCase ?? 0;

    //-- Public -------------------------------------------------------------
    public void ModelPropertyChanged( object sender, PropertyChangedEventArgs e )
    {
      string s= e.PropertyName;
      // Any name below "Loads." collapses to one notification: "Loads.N" has length 7 and becomes
      // "Loads". The bare "Loads." has length 6, is not collapsed and falls through to default.
      if (s.Length > 6 && s.Substring( 0, 6 ) == "Loads.") s= "Loads";
      switch (s)
      {
        case "IModel": firePropertyChangedEvent( "IModel" ); break;
        case "PrecastEL1":
        case "PrecastEL1.C1":
        case "PrecastEL1.C2":
        case "PrecastEL1.C3":
        case "PrecastEL1.C4":
        case "PrecastEL1.Edges":
        case "PrecastEL1.Width":
        case "PrecastEL1.Thickness":
        case "PrecastEL1.HR":
        case "PrecastEL1.TR":
        case "PrecastEL1.C11":
        case "PrecastEL1.C12":
          // All geometry changes of element 1 redraw it as a whole.
          firePropertyChangedEvent( "PrecastEL1" ); break;
        case "PrecastEL2":
        case "PrecastEL2.C1":
        case "PrecastEL2.C2":
        case "PrecastEL2.C3":
        case "PrecastEL2.C4":
        case "PrecastEL2.Edges":
        case "PrecastEL2.Width":
        case "PrecastEL2.Thickness":
        case "PrecastEL2.HR":
        case "PrecastEL2.TR":
        case "PrecastEL2.C11":
        case "PrecastEL2.C12":
          firePropertyChangedEvent( "PrecastEL2" ); break;
        case "PrecastEL1.Cnom": firePropertyChangedEvent( "Cnom1" ); break;
        case "PrecastEL2.Cnom": firePropertyChangedEvent( "Cnom2" ); break;
        case "PrecastEL2.Offset": firePropertyChangedEvent( "Offset" ); break;
        case "PrecastEL2.Gap": firePropertyChangedEvent( "Gap" ); break;
        case "ApplicationCase": firePropertyChangedEvent( "ApplicationCase" ); break;
        case "Loads": firePropertyChangedEvent( "Loads" ); break;
        // A change to fastener 1 also announces Loads; fastener 2 below does not.
        case "Fastener1":
        case "Fastener1.AnchorType":
          firePropertyChangedEvent( "Fastner1" );
          firePropertyChangedEvent( "Loads" ); break;
        case "Fastener2":
        case "Fastener2.AnchorType":
          firePropertyChangedEvent( "Fastner2" ); break;
        // Result and message changes fall through to default and leave the pane untouched.
        case "ResultsMITALOR.Cleared":
        case "ResultsMITALOR.MessageList":
        case "ResultsGARSARIX.Cleared":
        case "ResultsGARSARIX.MessageList":
        default: break;
      }
    }
    /// <summary>
    /// Loading and unloading the pane need no extra work.
    /// </summary>
    protected internal override void OnLoaded() { }
    protected internal override void OnUnLoaded() { }
  }
}
