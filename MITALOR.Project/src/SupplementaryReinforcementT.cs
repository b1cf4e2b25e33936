/*
 * Holds one set of supplementary reinforcement values, ReT Ds, Fyk, Shape, Bond and Count, and
 * raises a typed change event when a property setter changes one. It persists as an XML fragment
 * through GetXMLValues and SetXMLValues, and through .NET serialization via GetObjectData and the
 * protected constructor with shared key names. Two instances are equal when their XML fragments
 * match.
 */
using System;
using MITALOR.Contracts;
using SellaVia.Data;
using SellaVia;
using System.Xml;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace MITALOR.Project
{
  [Serializable]
  internal class SupplementaryReinforcementT : NotifyPropertyChanged, ISupplementaryReinforcementT
  {
    /// <summary>
    /// Fields are set directly, so no events fire. Count starts at 2 here, and SetXMLValues uses
    /// these same values as fallbacks.
    /// </summary>
    public SupplementaryReinforcementT() : base()
    {
      ReT_ds = 8.0;
      ReT_fyk = 500.0;
      ReT_shape = 0;
      ReT_bond = 0;
      ReT_count = 2;
    }
    /// <summary>
    /// Reads the keys written by GetObjectData, so renaming a key on one side breaks the other. Ds
    /// uses its setter, which is harmless because no handler exists during construction.
    /// </summary>
    protected SupplementaryReinforcementT(SerializationInfo info, StreamingContext context) : base()
    {
      ReT_Ds = (double)info.GetValue( "ReT_Ds", typeof(double) );
      ReT_fyk = (double)info.GetValue( "ReT_Fyk", typeof( double ) );
      ReT_shape = (int)info.GetValue( "ReT_Shape", typeof(int) );
      ReT_bond = (int)info.GetValue( "ReT_Bond", typeof(int) );
      ReT_count = (int)info.GetValue( "ReT_Count", typeof( int ) );
    }
    
    #region Properties

    double ReT_ds;
    public double ReT_Ds
    {
      get { return ReT_ds; }
      set
      {
        // An event fires only when the value differs, with old and new values attached. Setting
        // the current value is a no-op.
        if ( value != ReT_ds )
        {
          var oldValue = ReT_ds;
          var newValue = value;
          ReT_ds = newValue;
          firePropertyChanged( "ReT_Ds", oldValue, newValue );
        }
      }
    }

    double ReT_fyk;
    public double ReT_Fyk
    {
      get { return ReT_fyk; }
      set
      {
        if ( value != ReT_fyk )
        {
          var oldValue = ReT_fyk;
          var newValue = value;
          ReT_fyk = newValue;
          firePropertyChanged( "ReT_Fyk", oldValue, newValue );
        }
      }
    }

    int ReT_shape;
    public int ReT_Shape {
      get { return ReT_shape; }
      set
      {
        if ( value != ReT_shape )
        {
          var oldValue = ReT_shape;
          var newValue = value;
          ReT_shape = newValue;
          firePropertyChanged( "ReT_Shape", oldValue, newValue );
        }
      }
    }

    int ReT_bond;
    public int ReT_Bond
    {
      get { return ReT_bond; }
      set
      {
        if ( value != ReT_bond )
        {
          var oldValue = ReT_bond;
          var newValue = value;
          ReT_bond = newValue;
          firePropertyChanged( "ReT_Bond", oldValue, newValue );
        }
      }
    }

    int ReT_count;
    public int ReT_Count
    {
      get { return ReT_count; }
      set
      {
        if ( value != ReT_count )
        {
          var oldValue = ReT_count;
          var newValue = value;
          ReT_count = newValue;
          firePropertyChanged( "ReT_Count", oldValue, newValue );
        }
      }
    }

    #endregion //Properties

    #region Methods

    #region XML

    /// <summary>
    /// Wraps one child per value in an element named after the class. Doubles are formatted "0.0"
    /// with the current culture, so a Fyk of 499.96 is written as "500.0".
    /// </summary>
    public string GetXMLValues()
    {
      var xmlString = new System.Text.StringBuilder();
      xmlString.Append( $"<{nameof( SupplementaryReinforcementT )}>" );

      xmlString.Append( XML.ValueString( "ReT_Ds", ReT_ds.ToString( "0.0" ) ) );

      xmlString.Append( XML.ValueString( "ReT_Fyk", ReT_fyk.ToString( "0.0" ) ) );

      xmlString.Append( XML.ValueString( "ReT_Shape", ReT_shape.ToString() ) );

      xmlString.Append( XML.ValueString( "ReT_Bond", ReT_bond.ToString() ) );

      xmlString.Append( XML.ValueString( "ReT_Count", ReT_count.ToString() ) );

      xmlString.Append( $"</{nameof( SupplementaryReinforcementT )}>" );

      return xmlString.ToString();
    }
    public void SetXMLValues( XmlNode xmlNode )
    {
      // Needs the node that contains the SupplementaryReinforcementT element. If it is null or
      // lacks that child, nothing changes.
      if ( xmlNode == null ) { return; }
      xmlNode = xmlNode.SelectSingleNode( nameof( SupplementaryReinforcementT ) );
      if ( xmlNode == null ) { return; }

      // Assigns fields, not properties, so loading fires no events. The third arguments match the
      // constructor defaults, including Count 2.
      ReT_ds = XML.GetAttributes( xmlNode.SelectSingleNode( "ReT_Ds" ), "value", 8.0 );
      ReT_fyk = XML.GetAttributes( xmlNode.SelectSingleNode( "ReT_Fyk" ), "value", 500.0 );
      ReT_shape = XML.GetAttributes( xmlNode.SelectSingleNode( "ReT_Shape" ), "value", 0 );
      ReT_bond = XML.GetAttributes( xmlNode.SelectSingleNode( "ReT_Bond" ), "value", 0 );
      ReT_count = XML.GetAttributes( xmlNode.SelectSingleNode( "ReT_Count" ), "value", 2 );
    }

    #endregion XML
    public void GetObjectData( SerializationInfo info, StreamingContext context )
    {
      // SetType stores the runtime type, so deserialization recreates that type.
      info.SetType( GetType() );
      info.AddValue( "ReT_Ds", ReT_Ds );
      info.AddValue( "ReT_Fyk", ReT_Fyk );
      info.AddValue( "ReT_Shape", ReT_Shape );
      info.AddValue( "ReT_Bond", ReT_Bond );
      info.AddValue( "ReT_Count", ReT_Count );
    }
    public bool Equals( ISupplementaryReinforcementT obj )
    {
      // Equality by XML text: values that agree to one decimal, such as Ds 8.02 and 7.98, count as
      // equal. The cast throws if obj lacks IDataXMLValues.
      return obj != null && string.Equals( GetXMLValues(), ( (IDataXMLValues)obj ).GetXMLValues() );
    }
    private void OnPropertyChanged( object sender, PropertyChangedEventArgs e )
    {
      firePropertyChanged( e.PropertyName, e );
    }
    #endregion //Methods

  }
}
