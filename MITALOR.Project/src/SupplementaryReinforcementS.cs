/*
 * Holds one set of supplementary reinforcement values, ReS Ds, Fyk, Shape, Bond and Count, and
 * raises a typed change event when a property setter changes one. It persists in two ways: as an
 * XML fragment written by GetXMLValues and read by SetXMLValues, and through .NET serialization
 * via GetObjectData and the protected constructor, which use the same key names. Equality compares
 * the XML fragments.
 */
using System;
using MITALOR.Contracts;
using SellaVia;
using SellaVia.Data;
using System.Xml;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace MITALOR.Project
{
  [Serializable]
  internal class SupplementaryReinforcementS : NotifyPropertyChanged, ISupplementaryReinforcementS
  {
    /// <summary>
    /// Sets the backing fields directly, so construction raises no change events. SetXMLValues
    /// falls back to these same values.
    /// </summary>
    public SupplementaryReinforcementS():base()
    {
      ReS_ds = 8.0;
      ReS_fyk = 500.0;
      ReS_shape = 0;
      ReS_bond = 0;
      ReS_count = 1;
    }
    /// <summary>
    /// Deserialization constructor whose keys must match those written by GetObjectData. Ds goes
    /// through its setter, which raises nothing because no handler can be attached yet.
    /// </summary>
    protected SupplementaryReinforcementS( SerializationInfo info, StreamingContext context ) : base()
    {
      ReS_Ds = (double)info.GetValue( "ReS_Ds", typeof( double ) );
      ReS_fyk = (double)info.GetValue( "ReS_Fyk", typeof( double ) );
      ReS_shape = (int)info.GetValue( "ReS_Shape", typeof( int ) );
      ReS_bond = (int)info.GetValue( "ReS_Bond", typeof( int ) );
      ReS_count = (int)info.GetValue( "ReS_Count", typeof( int ) );
    }

    #region Properties

    double ReS_ds;
    public double ReS_Ds
    {
      get { return ReS_ds; }
      set
      {
        // Each setter raises an event only on a real change and carries the old and new values, so
        // assigning the current value does nothing.
        if ( value != ReS_ds )
        {
          var oldValue = ReS_ds;
          var newValue = value;
          ReS_ds = newValue;
          firePropertyChanged( "ReS_Ds", oldValue, newValue );
        }
      }
    }

    double ReS_fyk;
    public double ReS_Fyk
    {
      get { return ReS_fyk; }
      set
      {
        if ( value != ReS_fyk )
        {
          var oldValue = ReS_fyk;
          var newValue = value;
          ReS_fyk = newValue;
          firePropertyChanged( "ReS_Fyk", oldValue, newValue );
        }
      }
    }

    int ReS_shape;
    public int ReS_Shape {
      get { return ReS_shape; }
      set
      {
        if ( value != ReS_shape )
        {
          var oldValue = ReS_shape;
          var newValue = value;
          ReS_shape = newValue;
          firePropertyChanged( "ReS_Shape", oldValue, newValue );
        }
      }
    }

    int ReS_bond;
    public int ReS_Bond
    {
      get { return ReS_bond; }
      set
      {
        if ( value != ReS_bond )
        {
          var oldValue = ReS_bond;
          var newValue = value;
          ReS_bond = newValue;
          firePropertyChanged( "ReS_Bond", oldValue, newValue );
        }
      }
    }

    int ReS_count;
    public int ReS_Count
    {
      get { return ReS_count; }
      set
      {
        if ( value != ReS_count )
        {
          var oldValue = ReS_count;
          var newValue = value;
          ReS_count = newValue;
          firePropertyChanged( "ReS_Count", oldValue, newValue );
        }
      }
    }

    #endregion //Properties

    #region Methods

    #region XML

    /// <summary>
    /// Builds a root element named after the class with one child per value. Doubles use format
    /// "0.0" in the current culture, so a Ds of 8.04 is written as "8.0".
    /// </summary>
    public string GetXMLValues()
    {
      var xmlString = new System.Text.StringBuilder();
      xmlString.Append( $"<{nameof( SupplementaryReinforcementS )}>" );

      xmlString.Append( XML.ValueString( "ReS_Ds", ReS_ds.ToString( "0.0" ) ) );

      xmlString.Append( XML.ValueString( "ReS_Fyk", ReS_fyk.ToString( "0.0" ) ) );

      xmlString.Append( XML.ValueString( "ReS_Shape", ReS_shape.ToString() ) );

      xmlString.Append( XML.ValueString( "ReS_Bond", ReS_bond.ToString() ) );

      xmlString.Append( XML.ValueString( "ReS_Count", ReS_count.ToString() ) );

      xmlString.Append( $"</{nameof( SupplementaryReinforcementS )}>" );

      return xmlString.ToString();
    }
    public void SetXMLValues( XmlNode xmlNode )
    {
      // Expects the parent of the SupplementaryReinforcementS element. A null node, or one without
      // that child, leaves every value unchanged.
      if ( xmlNode == null ) { return; }
      xmlNode = xmlNode.SelectSingleNode( nameof( SupplementaryReinforcementS ) );
      if ( xmlNode == null ) { return; }

      // Writes the fields directly, so loading raises no change events. Each third argument
      // repeats the constructor default for that value.
      ReS_ds = XML.GetAttributes( xmlNode.SelectSingleNode( "ReS_Ds" ), "value", 8.0 );
      ReS_fyk = XML.GetAttributes( xmlNode.SelectSingleNode( "ReS_Fyk" ), "value", 500.0 );
      ReS_shape = XML.GetAttributes( xmlNode.SelectSingleNode( "ReS_Shape" ), "value", 0 );
      ReS_bond = XML.GetAttributes( xmlNode.SelectSingleNode( "ReS_Bond" ), "value", 0 );
      ReS_count = XML.GetAttributes( xmlNode.SelectSingleNode( "ReS_Count" ), "value", 1 );
    }

    #endregion XML
    public void GetObjectData( SerializationInfo info, StreamingContext context )
    {
      // SetType records the runtime type, so the object is rebuilt as that type.
      info.SetType( GetType() );
      info.AddValue( "ReS_Ds", ReS_Ds );
      info.AddValue( "ReS_Fyk", ReS_Fyk );
      info.AddValue( "ReS_Shape", ReS_Shape );
      info.AddValue( "ReS_Bond", ReS_Bond );
      info.AddValue( "ReS_Count", ReS_Count );
    }
    public bool Equals( ISupplementaryReinforcementS obj )
    {
      // Compares XML text, so values that differ only beyond one decimal, such as Ds 8.02 and
      // 7.98, compare equal. obj must also implement IDataXMLValues, or the cast throws.
      return obj != null && string.Equals( GetXMLValues(), ( (IDataXMLValues)obj ).GetXMLValues() );
    }
    private void OnPropertyChanged( object sender, PropertyChangedEventArgs e )
    {
      firePropertyChanged( e.PropertyName, e );
    }
    #endregion //Methods
  }
}
