// Stand-in for the SellaVia framework: quantities with units (SellaVia.Measurement).
using System;

namespace SellaVia.Measurement
{
    [Serializable]
    public abstract class MeasurementBase
    {
    }

    /// <summary>
    /// Keeps one value in the base unit of the quantity; the indexer converts from and to a unit.
    /// </summary>
    [Serializable]
    public abstract class MeasurementBase<TMeasurement, TUnit> : MeasurementBase
        where TMeasurement : MeasurementBase, new()
        where TUnit : MeasurementUnit<TMeasurement>
    {
        private double m_value;

        public double this[TUnit unit]
        {
            get => m_value / unit.Factor;
            set => m_value = value * unit.Factor;
        }

        public string ToString(TUnit unit) => this[unit].ToString("0.##") + " " + unit.Symbol;
    }

    /// <summary>
    /// A unit of a quantity: its symbol and its size in the base unit.
    /// </summary>
    [Serializable]
    public class MeasurementUnit<TMeasurement> where TMeasurement : MeasurementBase
    {
        public MeasurementUnit(string symbol, double factor)
        {
            Symbol = symbol;
            Factor = factor;
        }

        public string Symbol { get; }

        internal double Factor { get; }
    }

    /// <summary>
    /// Length; base unit millimetre.
    /// </summary>
    [Serializable]
    public class Linear : MeasurementBase<Linear, MeasurementUnit<Linear>>
    {
        public static readonly MeasurementUnit<Linear> mm = new MeasurementUnit<Linear>("mm", 1.0);
    }

    /// <summary>
    /// Point load; base unit kilonewton.
    /// </summary>
    [Serializable]
    public class Pointload : MeasurementBase<Pointload, MeasurementUnit<Pointload>>
    {
        public static readonly MeasurementUnit<Pointload> kN = new MeasurementUnit<Pointload>("kN", 1.0);
    }
}
