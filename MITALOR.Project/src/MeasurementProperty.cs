/*
 * Wraps one measurement value under a fixed property name. The value can be read and written in
 * any requested unit, and a typed change event is raised only when the value in that unit actually
 * differs.
 */
using System;
using SellaVia.Measurement;
using MITALOR.Contracts;

namespace MITALOR.Project
{
  [Serializable]
  public class MeasurementProperty<MeasurementType> : NotifyPropertyChanged, IMeasurementProperty<MeasurementType> where MeasurementType : MeasurementBase, new()
  {
    SellaVia.Measurement.MeasurementBase<MeasurementType, MeasurementUnit<MeasurementType>> m_value = null;
    string propertyName = String.Empty;
    public MeasurementProperty(string propertyName )
    {
      this.propertyName = propertyName;
      // Casting through object lets the generic parameter convert to the concrete base type; it
      // throws InvalidCastException if MeasurementType does not derive from it.
      m_value = (MeasurementBase<MeasurementType, MeasurementUnit<MeasurementType>>)(object)new MeasurementType();
    }
    
    public double this[ MeasurementUnit<MeasurementType> unit ] { 
      get => m_value[ unit ]; 
      set
      {
        if ( this[ unit ] != value )
        {          
          var oldValue = this[ unit ];
          var newValue = value;
          m_value[ unit ] = value;
          firePropertyChanged( propertyName, oldValue, newValue );
        }
      }
    }
    
    public string ToString( MeasurementUnit<MeasurementType> unit ) => m_value.ToString( unit );
  }
}
