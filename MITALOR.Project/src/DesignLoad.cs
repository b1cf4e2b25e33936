/*
 * Holds three design point loads, Nd, Vx and Vz, each as a unit-aware measurement property, and
 * relays change notifications from those inner properties as its own. Values travel in two forms.
 * Binary serialization through GetObjectData and the protected constructor stores the measurement
 * objects by name. The XML Load fragment stores only their kN numbers. Equality compares the XML
 * fragments, so it sees the loads in kN and nothing else.
 */
using SellaVia;
using SellaVia.Data;
using SellaVia.Measurement;
using MITALOR;
using MITALOR.Contracts;
using System;
using System.Diagnostics;
using System.Text;
using System.Windows;
using System.Xml;

namespace MITALOR.Project
{
    [Serializable]
    class DesignLoad : NotifyPropertyChanged, IDesignLoad, System.Runtime.Serialization.ISerializable
    {
        #region Fields

        IMeasurementProperty<Pointload> m_nd = null;
        IMeasurementProperty<Pointload> m_vx = null;
        IMeasurementProperty<Pointload> m_vz = null;

        #endregion

        public DesignLoad()
        {
            // The properties are assigned through the setters so each one is subscribed for
            // forwarding before the defaults of 10, 3 and 0 kN are written into it.
            Nd = new MeasurementProperty<Pointload>(nameof(Nd));
            Vx = new MeasurementProperty<Pointload>(nameof(Vx));
            Vz = new MeasurementProperty<Pointload>(nameof(Vz));
            Nd[Pointload.kN] = 10.0;
            Vx[Pointload.kN] = 3.0;
            Vz[Pointload.kN] = 0.0;
        }

        /// <summary>
        /// Counterpart of GetObjectData: reads the same three names back and assigns them through
        /// the setters, which rewires the change subscriptions to the deserialized objects.
        /// </summary>
        protected DesignLoad(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            Nd = (IMeasurementProperty<Pointload>) info.GetValue(nameof(Nd), typeof(IMeasurementProperty<Pointload>));
            Vx = (IMeasurementProperty<Pointload>) info.GetValue(nameof(Vx), typeof(IMeasurementProperty<Pointload>));
            Vz = (IMeasurementProperty<Pointload>) info.GetValue(nameof(Vz), typeof(IMeasurementProperty<Pointload>));
        }


        public IMeasurementProperty<Pointload> Nd
        {
            [DebuggerStepThrough]
            get { return m_nd; }
            set
            {
                // The comparison is by reference, so assigning the same object again neither
                // resubscribes nor notifies. The old object is detached before the new one is
                // attached, so it stops forwarding events.
                if (!ReferenceEquals(value, Nd))
                {
                    var oldvalue = Nd;
                    var newvalue = value;
                    if (Nd != null) Nd.PropertyChanged -= OnPropertyChanged;
                    m_nd = newvalue;
                    if (Nd != null) Nd.PropertyChanged += OnPropertyChanged;
                    firePropertyChanged(nameof(Nd), oldvalue, newvalue);
                }
            }
        }
        public IMeasurementProperty<Pointload> Vx
        {
            [DebuggerStepThrough]
            get { return m_vx; }
            set
            {
                if (!ReferenceEquals(value, Vx))
                {
                    var oldvalue = Vx;
                    var newvalue = value;
                    if (Vx != null) Vx.PropertyChanged -= OnPropertyChanged;
                    m_vx = newvalue;
                    if (Vx != null) Vx.PropertyChanged += OnPropertyChanged;
                    firePropertyChanged(nameof(Vx), oldvalue, newvalue);
                }
            }
        }
        public IMeasurementProperty<Pointload> Vz
        {
            [DebuggerStepThrough]
            get { return m_vz; }
            set
            {
                if (!ReferenceEquals(value, Vz))
                {
                    var oldvalue = Vz;
                    var newvalue = value;
                    if (Vz != null) Vz.PropertyChanged -= OnPropertyChanged;
                    m_vz = newvalue;
                    if (Vz != null) Vz.PropertyChanged += OnPropertyChanged;
                    firePropertyChanged(nameof(Vz), oldvalue, newvalue);
                }
            }
        }

        public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Records the runtime type so that a derived class is rebuilt as itself by its own
            // serialization constructor.
            info.SetType(this.GetType());
            info.AddValue(nameof(Nd), Nd);
            info.AddValue(nameof(Vx), Vx);
            info.AddValue(nameof(Vz), Vz);
        }

        public virtual string GetXMLValues()
        {
            StringBuilder str = new StringBuilder();
            str.Append("<Load>");
            // Only the numeric kN value is written; the measurement object itself is not part of
            // the XML.
            str.Append(XML.ValueString(nameof(Nd), m_nd[Pointload.kN].ToString()));
            str.Append(XML.ValueString(nameof(Vx), m_vx[Pointload.kN].ToString()));
            str.Append(XML.ValueString(nameof(Vz), m_vz[Pointload.kN].ToString()));
            str.Append("</Load>");
            return str.ToString();
        }

        public virtual void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null) return;
            xmlNode = xmlNode.SelectSingleNode("Load");
            if (xmlNode == null) return;
            // Values are written into the existing measurement objects through the kN indexer
            // instead of replacing them, so the subscriptions made in the setters stay in place;
            // 0.0 is passed as the fallback value.
            m_nd[Pointload.kN] = xmlNode.SelectSingleNode(nameof(Nd)).GetAttributes<double>("value", 0.0);
            m_vx[Pointload.kN] = xmlNode.SelectSingleNode(nameof(Vx)).GetAttributes<double>("value", 0.0);
            m_vz[Pointload.kN] = xmlNode.SelectSingleNode(nameof(Vz)).GetAttributes<double>("value", 0.0);
        }

        public bool Equals(IDesignLoad obj)
        {
            if (obj == null) return false;
            return string.Equals(GetXMLValues(), obj.GetXMLValues());
        }
        [DebuggerStepThrough]
        protected void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)     { firePropertyChanged(e.PropertyName, e);  }
        void OnFireLoadChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) { firePropertyChanged("FireLoad" + e.PropertyName, e); }
    }
}
