/*
 * Shows a waiting indicator while a calculation runs and gathers the validation messages of the
 * MITALOR and GARSARIX results into one list for the page. The constructor registers the instance
 * with the view controller and the calculation service. After that, the start, finish and clear
 * callbacks switch the indicator and announce changes. ModelPropertyChanged turns model property
 * names into page notifications. For fastener and element changes it first removes or adds the
 * Geo_9 minimum anchorage length message on the GARSARIX results, and only then announces
 * ValidationMessages, so the list read by the view already holds the updated message.
 */
namespace MITALOR.ViewModel
{
  //-- Framework -------------------------------------------------------------
  using System;
  using System.Collections.Generic;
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
  public class ClientPageViewModel : ViewModelBase, IView, ICalculationStartedListener, ICalculationCalculatedListener, ICalculationClearedListener
  {
    //---- Attributen -------------------------------------------------------
    Visibility waitingVisibility= Visibility.Hidden;
    /// <summary>
    /// Replaced on every read of ValidationMessages, so this first empty list is never handed out.
    /// </summary>
    IList<IValidationMessage> msgList= new List<IValidationMessage>();
    /// <summary>
    /// The pane starts out visible.
    /// </summary>
    Visibility m_panevisibility = Visibility.Visible;
    //---- Eigenschaften ----------------------------------------------------
    public Visibility WaitingVisibility
    { get{ return waitingVisibility; }
      // Assigning here raises no notification, so the calculation callbacks raise
      // "WaitingVisibility" themselves after setting it; any new caller has to do the same.
      set{ waitingVisibility= value; }
    }
    /// <summary>
    /// The text is read from the resource at each access, so announcing it in OnStarted makes the
    /// binding show the text that is current at that moment.
    /// </summary>
    public string WaitingStr => GeneralResource.calculating;

    /// <summary>
    /// Like the other header labels below, this is looked up on each read and has no notification
    /// of its own.
    /// </summary>
    public string GerneralHeader => GeneralResource.GeneralHeader;
    public string AnchorHeader => GeneralResource.AnchorHeader;
    public string ValidationHeader => GeneralResource.ValidHeader;
    public string AnchorselectHeader => GeneralResource.AnchorselectHeader;
    public string GeometryHeader => GeneralResource.GeometryHeader;
    public string LoadsHeader => GeneralResource.LoadsHeader;
    public string ResultsHeader => GeneralResource.ResultsHeader;
    public string PartlistHeader => GeneralResource.PartlistHeader;
    public string GraphicInput => GeneralResource.GraphicInput;
    public string ProjectExplorer => GeneralResource.ProjectExplorer;
    public string ProjectInfo => GeneralResource.Project;

    public Visibility PaneVis
    {
      get { return m_panevisibility; }
      set
      {
        // An assignment equal to the current value raises nothing.
        if (!(this.PaneVis == value))
        {
          this.m_panevisibility = value;
          this.firePropertyChangedEvent("PaneVis");
          // A second name is announced for bindings that listen under "IsVisibleChanged" rather
          // than "PaneVis".
          this.firePropertyChangedEvent("IsVisibleChanged");
        }
      }
    }
    /// <summary>
    /// false gives Collapsed rather than Hidden, so in WPF the pane also gives up its layout space.
    /// </summary>
    protected virtual void setPanVisibility(bool arg)
    { this.PaneVis = arg ? Visibility.Visible : Visibility.Collapsed; }
    //.......................................................................
    public IList<IValidationMessage> ValidationMessages
    {
      get
      {
        // A new list is built on every read, with the MITALOR messages first and then the GARSARIX
        // messages. Edits made to a returned list are lost at the next read.
        msgList= new List<IValidationMessage>();
        foreach (IValidationMessage message in (Position.ResultsMITALOR.MessageList)) msgList.Add( message );
        foreach (IValidationMessage message in (Position.ResultsGARSARIX.MessageList)) msgList.Add( message );
        return msgList;
      }
    }
    //-- Methoden ---------------------------------------------------------
    public ClientPageViewModel() // Constructor
    {
      // Without a controller or service, construction still succeeds, but no model or calculation
      // callbacks reach this instance.
      if (ViewController != null) ViewController.Attach( this );
      if (CalculationService != null) CalculationService.attach( this );
    }
    public void OnStarted( object sender, EventArgs e )
    {
      WaitingVisibility= Visibility.Visible;
      firePropertyChangedEvent( "WaitingStr" );
      firePropertyChangedEvent( "WaitingVisibility" );
    }
    public void OnCalculated( object sender, IResults result )
    {
      // The waiting text is hidden again once the run is over, as the status bar does with its
      // progress bar.
      WaitingVisibility= Visibility.Hidden;
      firePropertyChangedEvent( "WaitingVisibility" );
      // The results have changed, so the merged list is re-read.
      firePropertyChangedEvent( "ValidationMessages" );
    }
    public void OnCleared( object sender, EventArgs e )
    {
      // A cleared calculation resets the page in the same way a finished one does.
      WaitingVisibility= Visibility.Hidden;
      firePropertyChangedEvent( "WaitingVisibility" );
      firePropertyChangedEvent( "ValidationMessages" );
    }
    //-- Public -------------------------------------------------------------
    public void ModelPropertyChanged( object sender, PropertyChangedEventArgs e )
    {
      // Property names not listed below are ignored.
      switch (e.PropertyName)
      {
        case "IModel":                firePropertyChangedEvent( "Position" );
                                      // Another position has other messages; the list is re-read
                                      // even when no calculation follows the selection.
                                      firePropertyChangedEvent( "ValidationMessages" ); break;
        // A design code change is announced under the name of its index property.
        case "Common.DesignCode":     firePropertyChangedEvent( "DesignCode_Index" ); break;
        case "Fastener1":
        case "PrecastEL1.Cnom":
        case "PrecastEL1.IsSupplementaryReinforced":
        case "PrecastEL1.SupReT.ReT_Ds":
          // The Geo_9 message is removed whenever the fastener is a GARSARIX anchor, even when the
          // element has no supplementary reinforcement. This way, switching reinforcement off
          // clears the warning, and a re-run does not leave a stale one.
          if (Position.Fastener1 is IGarsarixAnchor)
            Position.ResultsGARSARIX.RemoveMsg( EValidationMessageType.Norm, EValidationMessageID.Geo_9, GeneralResource.MsgMinLb );
          if (Position.Fastener1 is IGarsarixAnchor && Position.PrecastEL1.IsSupplementaryReinforced)
          {
            double E_1= 0;
            double E_2= 0;
            // E_1 and E_2 are passed out and are not used afterwards.
            double minLb= Position.SupReTAnchorageLength( out E_1, out E_2 );
            // The GARSARIX message is kept only when the anchorage length is below four bar
            // diameters. For example, with ReT_Ds 12 the limit is 48, so an minLb of 40 adds Geo_9
            // and an minLb of 50 does not.
            if (minLb < Position.PrecastEL1.SupReT.ReT_Ds*4.0)
              Position.ResultsGARSARIX.AddMsg( EValidationMessageType.Norm, EValidationMessageID.Geo_9, GeneralResource.MsgMinLb );
          }
          firePropertyChangedEvent( "ValidationMessages" ); break;
        case "Fastener2":
        case "PrecastEL2.Cnom":
        case "PrecastEL2.IsSupplementaryReinforced":
        case "PrecastEL2.SupReT.ReT_Ds":
          // Same handling as element 1, driven by fastener 2 and element 2.
          if (Position.Fastener2 is IGarsarixAnchor)
            Position.ResultsGARSARIX.RemoveMsg( EValidationMessageType.Norm, EValidationMessageID.Geo_9, GeneralResource.MsgMinLb );
          if (Position.Fastener2 is IGarsarixAnchor && Position.PrecastEL2.IsSupplementaryReinforced)
          {
            double E_1= 0;
            double E_2= 0;
            double minLb= Position.SupReTAnchorageLength( out E_1, out E_2 );
            if (minLb < Position.PrecastEL2.SupReT.ReT_Ds*4.0)
              Position.ResultsGARSARIX.AddMsg( EValidationMessageType.Norm, EValidationMessageID.Geo_9, GeneralResource.MsgMinLb );
          }
          firePropertyChangedEvent( "ValidationMessages" ); break;
        // A direct change to either message list only needs the merged list re-read.
        case "ResultsMITALOR.MessageList":
        case "ResultsGARSARIX.MessageList": firePropertyChangedEvent( "ValidationMessages" ); break;
      }
    }
    //-- Interne Anwendungslogik - Ereignisbehandlung ---------------------
    protected internal override void OnCultureChanged()
    {
      {
        base.OnCultureChanged();
      }
    }
  }
}
