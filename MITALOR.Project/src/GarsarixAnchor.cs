/*
 * Describes one anchor fastener: its type, thread, length, screw strength class, a set of numeric
 * parameters and an order number. Most setters raise change notifications through the
 * NotifyPropertyChanged base only on a real change, and the length is a unit-aware measurement
 * whose own changes are forwarded. Name, TabName and MatName derive display, table and material
 * labels from the anchor type, and Name also appends the thread and length. State is saved in two
 * ways, binary serialization by property name and an XML GarsarixAnchor fragment, and Equals
 * compares those XML fragments.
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
    class GarsarixAnchor : NotifyPropertyChanged, IGarsarixAnchor, IFastener, System.Runtime.Serialization.ISerializable
    {
        #region Fields

        /// <summary>
        /// These are the defaults for the parameterless constructor; the numeric parameters below
        /// stay 0 until they are set or loaded.
        /// </summary>
        EAnchorType anchorType = EAnchorType.OneM9883_FV;
        string thread = "M16";
        string screwstrengthclass = "4.6";
        double hef;
        double hnom;
        double cmin;
        double smin;
        double df;
        double As;
        double Ah;
        double dnom;
        double lf;
        double k3;
        IMeasurementProperty<Linear> length = null;
        /// <summary>
        /// Not covered by change notification, because the OrderNo property sets it directly.
        /// </summary>
        string orderNo = "";

        #endregion

        public GarsarixAnchor()
        {
            // Length is created through its setter so its change events are forwarded, then set to
            // 140 mm through the field.
            Length = new MeasurementProperty<Linear>(nameof(Length));
            length[Linear.mm] = 140.0;
        }

        /// <summary>
        /// Reads back every name GetObjectData writes and assigns it through the property setters,
        /// so Length is resubscribed and each changed value raises a notification during
        /// construction. A name added to one of these methods must be added to the other.
        /// </summary>
        protected GarsarixAnchor(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            AnchorType = (EAnchorType)info.GetValue(nameof(AnchorType), typeof(EAnchorType));
            Thread = (string)info.GetValue(nameof(Thread), typeof(string));
            Length = (IMeasurementProperty<Linear>) info.GetValue(nameof(Length), typeof(IMeasurementProperty<Linear>));
            ScrewStrengthClass = (string) info.GetValue(nameof(ScrewStrengthClass), typeof(string));
            Hef = (double)info.GetValue(nameof(Hef), typeof(double));
            Hnom = (double)info.GetValue(nameof(Hnom), typeof(double));
            Smin = (double)info.GetValue(nameof(Smin), typeof(double));
            Cmin = (double)info.GetValue(nameof(Cmin), typeof(double));
            Df = (double)info.GetValue(nameof(Df), typeof(double));
            AS = (double)info.GetValue(nameof(AS), typeof(double));
            AH = (double)info.GetValue(nameof(AH), typeof(double));
            Dnom = (double)info.GetValue(nameof(Dnom), typeof(double));
            Lf = (double)info.GetValue(nameof(Lf), typeof(double));
            K3 = (double)info.GetValue(nameof(K3), typeof(double));
            OrderNo = (string)info.GetValue(nameof(OrderNo), typeof(string));
        }

        /// <summary>
        /// Compared with object.Equals on the boxed enum values. Changing the type also changes
        /// what Name, TabName and MatName return, but only AnchorType itself is notified.
        /// </summary>
        public EAnchorType AnchorType
        {
            get { return anchorType; }
            set
            {
                if (!object.Equals(value, AnchorType))
                {
                    var oldvalue = AnchorType;
                    var newvalue = value;
                    anchorType = newvalue;
                    firePropertyChanged(nameof(AnchorType), oldvalue, newvalue);
                }
            }
        }
        public string Thread
        {
            get { return thread; }
            set
            {
                // A null thread is ignored and the previous value is kept, so Thread never becomes
                // null through this setter.
                if (value != null && !string.Equals(Thread, value))
                {
                    var oldvalue = Thread;
                    var newvalue = value;
                    thread = newvalue;
                    firePropertyChanged(nameof(Thread), oldvalue, newvalue);
                }
            }
        }

        public IMeasurementProperty<Linear> Length
        {
            [DebuggerStepThrough]
            get { return length; }
            set
            {
                // Compared by reference; the previous measurement object is detached before the
                // new one is attached, so only the current one forwards changes.
                if (!ReferenceEquals(value, length))
                {
                    var oldvalue = length;
                    var newvalue = value;
                    if (Length != null) Length.PropertyChanged -= OnPropertyChanged;
                    length = newvalue;
                    if (Length != null) Length.PropertyChanged += OnPropertyChanged;
                    firePropertyChanged(nameof(Length), oldvalue, newvalue);
                }
            }
        }

        /// <summary>
        /// Plain millimetre view of Length: reading and writing go through the mm indexer, and the
        /// change is reported under Len. For example, setting Len to 160 when Length holds 140 mm
        /// stores 160 mm and notifies Len from 140 to 160.
        /// </summary>
        public double Len
        {
            get { return length[Linear.mm]; }
            set
            {
                if (Len != value)
                {
                    var oldvalue = length[Linear.mm];
                    var newvalue = value;
                    length[Linear.mm] = newvalue;
                    firePropertyChanged(nameof(Len), oldvalue, newvalue);
                }
            }
        }

        /// <summary>
        /// Hef and each numeric parameter after it follow one pattern: compare with the backing
        /// field by exact double equality, store the value, then notify with the old and new
        /// values.
        /// </summary>
        public double Hef
        {
            get { return hef; }
            set
            {
                if (value != hef)
                {
                    var oldvalue = hef;
                    var newvalue = value;
                    hef = newvalue;
                    firePropertyChanged(nameof(Hef), oldvalue, newvalue);
                }
            }
        }

        public double Hnom
        {
            get { return hnom; }
            set
            {
                if (value != hnom)
                {
                    var oldvalue = hnom;
                    var newvalue = value;
                    hnom = newvalue;
                    firePropertyChanged(nameof(Hnom), oldvalue, newvalue);
                }
            }
        }
        public double Cmin
        {
            get { return cmin; }
            set
            {
                if (value != cmin)
                {
                    var oldvalue = cmin;
                    var newvalue = value;
                    cmin = newvalue;
                    firePropertyChanged(nameof(Cmin), oldvalue, newvalue);
                }
            }
        }
        public double Smin
        {
            get { return smin; }
            set
            {
                if (value != smin)
                {
                    var oldvalue = smin;
                    var newvalue = value;
                    smin = newvalue;
                    firePropertyChanged(nameof(Smin), oldvalue, newvalue);
                }
            }
        }
        public double Df
        {
            get { return df; }
            set
            {
                if (value != df)
                {
                    var oldvalue = df;
                    var newvalue = value;
                    df = newvalue;
                    firePropertyChanged(nameof(Df), oldvalue, newvalue);
                }
            }
        }
        public double AS
        {
            get { return As; }
            set
            {
                if (value != As)
                {
                    var oldvalue = As;
                    var newvalue = value;
                    As = newvalue;
                    firePropertyChanged(nameof(AS), oldvalue, newvalue);
                }
            }
        }
        public double AH
        {
            get { return Ah; }
            set
            {
                if (value != Ah)
                {
                    var oldvalue = Ah;
                    var newvalue = value;
                    Ah = newvalue;
                    firePropertyChanged(nameof(AH), oldvalue, newvalue);
                }
            }
        }
        public double Dnom
        {
            get { return dnom; }
            set
            {
                if (value != dnom)
                {
                    var oldvalue = dnom;
                    var newvalue = value;
                    dnom = newvalue;
                    firePropertyChanged(nameof(Dnom), oldvalue, newvalue);
                }
            }
        }
        public double Lf
        {
            get { return lf; }
            set
            {
                if (value != lf)
                {
                    var oldvalue = lf;
                    var newvalue = value;
                    lf = newvalue;
                    firePropertyChanged(nameof(Lf), oldvalue, newvalue);
                }
            }
        }
        public double K3
        {
            get { return k3; }
            set
            {
                if (value != k3)
                {
                    var oldvalue = k3;
                    var newvalue = value;
                    k3 = newvalue;
                    firePropertyChanged(nameof(K3), oldvalue, newvalue);
                }
            }
        }

        /// <summary>
        /// Builds a label from the type prefix, the thread and the length rounded to whole
        /// millimetres. For example, OneM9883_FV with thread M16 and 140 mm gives "1988 FV
        /// M16x140", and 140.6 mm would give x141. A type not listed in the switch returns an empty
        /// string, with no thread or length.
        /// </summary>
        public string Name
        {
            get
            {
                string str = "";
                switch (anchorType)
                {
                    // str starts empty, so += and = give the same result in these cases.
                    case EAnchorType.OneM9883_FV_TFIXX_GV: str += "T-FIXX GV"; break;
                    case EAnchorType.OneM9883_FV_TFIXX_A4: str += "T-FIXX A4"; break;
                    case EAnchorType.OneM9883_FV: str = "1988 FV"; break;
                    case EAnchorType.OneM9883_GV: str = "1988 GV"; break;
                    case EAnchorType.OneM9883_A4_80_BOLT_88: str += "1988 A4-80 (bolt 8.8 FV)"; break;
                    case EAnchorType.OneM9883_A4_80_BOLT_A4: str += "1988 A4-80 (bolt A4-80)"; break;
                    case EAnchorType.OneM2D_FV: str = "1980-P FV"; break;
                    case EAnchorType.OneM2D_GV: str = "1980-P GV"; break;
                    case EAnchorType.OneM2D_A4_80: str = "1980-P A4-80"; break;
                    default: return "";
                }
                str += " " + Thread;
                str += "x" + length[Linear.mm].ToString("#");
                return str;
            }
        }
        /// <summary>
        /// Each case maps an anchor type to a fixed table name; a type not listed returns an empty
        /// string.
        /// </summary>
        public string TabName
        {
            get
            {
                string str = "TAB_";
                switch (anchorType)
                {
                    case EAnchorType.OneM9883_FV_TFIXX_GV: str += "TFIXX_GV"; break;
                    case EAnchorType.OneM9883_FV_TFIXX_A4: str += "TFIXX_A4"; break;
                    case EAnchorType.OneM9883_FV: str = "1988_FV"; break;
                    case EAnchorType.OneM9883_GV: str = "1988_GV"; break;
                    case EAnchorType.OneM9883_A4_80_BOLT_88: str += "1988_A4_80"; break;
                    case EAnchorType.OneM9883_A4_80_BOLT_A4: str += "1980_A4_80_BOLT_A4"; break;
                    case EAnchorType.OneM2D_FV: str = "1980_FV"; break;
                    case EAnchorType.OneM2D_GV: str = "1980_GV"; break;
                    case EAnchorType.OneM2D_A4_80: str += "1980_A4_80"; break;
                    default: return "";
                }
                return str;
            }
        }

        /// <summary>
        /// Reduces each anchor type to one of three material codes, GV, FV or A4, with several
        /// types sharing a code; a type not listed gives an empty string.
        /// </summary>
        public string MatName
        {
            get
            {
                string str = "";
                switch (anchorType)
                {
                    case EAnchorType.OneM9883_FV_TFIXX_GV: str = "GV"; break;
                    case EAnchorType.OneM9883_GV: str = "GV"; break;
                    case EAnchorType.OneM2D_GV: str = "GV"; break;
                    case EAnchorType.OneM9883_FV: str = "FV"; break;
                    case EAnchorType.OneM2D_FV: str = "FV"; break;
                    case EAnchorType.OneM9883_FV_TFIXX_A4: str = "A4"; break;
                    case EAnchorType.OneM9883_A4_80_BOLT_88: str = "A4"; break;
                    case EAnchorType.OneM9883_A4_80_BOLT_A4: str = "A4"; break;
                    case EAnchorType.OneM2D_A4_80: str = "A4"; break;
                    default: return "";
                }
                return str;
            }
        }

        /// <summary>
        /// Unlike Thread, this setter accepts a null value.
        /// </summary>
        public string ScrewStrengthClass
        {
            get { return screwstrengthclass; }
            set
            {
                if (!string.Equals(ScrewStrengthClass, value))
                {
                    var oldvalue = ScrewStrengthClass;
                    var newvalue = value;
                    screwstrengthclass = newvalue;
                    firePropertyChanged(nameof(ScrewStrengthClass), oldvalue, newvalue);
                }
            }
        }

        /// <summary>
        /// Unlike the other properties, setting OrderNo raises no notification.
        /// </summary>
        public string OrderNo { get => orderNo; set => orderNo = value; }

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Records the runtime type so that the serialization constructor of the actual class
            // rebuilds the object. The Length measurement is stored as an object, not as a number.
            info.SetType(this.GetType());
            info.AddValue(nameof(AnchorType), AnchorType);
            info.AddValue(nameof(Thread), Thread);
            info.AddValue(nameof(Length), Length);
            info.AddValue(nameof(ScrewStrengthClass), ScrewStrengthClass);
            info.AddValue(nameof(Hef), Hef);
            info.AddValue(nameof(Hnom), Hnom);
            info.AddValue(nameof(Smin), Smin);
            info.AddValue(nameof(Cmin), Cmin);
            info.AddValue(nameof(Df), Df);
            info.AddValue(nameof(AS), AS);
            info.AddValue(nameof(AH), AH);
            info.AddValue(nameof(Dnom), Dnom);
            info.AddValue(nameof(Lf), Lf);
            info.AddValue(nameof(K3), K3);
            info.AddValue(nameof(OrderNo), OrderNo);
        }

        /// <summary>
        /// Fixes the element order and number formats that Equals depends on.
        /// </summary>
        public string GetXMLValues()
        {
            StringBuilder str = new StringBuilder();
            str.Append("<GarsarixAnchor>");
            // The anchor type is written by its declared enum name, which SetXMLValues parses back
            // with ParseEnum.
            str.Append(XML.ValueString(nameof(AnchorType), anchorType.DeclaredName()));
            str.Append(XML.ValueString(nameof(Thread), thread));
            // Written with at most two decimals, so 140.126 mm appears as 140.13.
            str.Append(XML.ValueString(nameof(Length), length[Linear.mm].ToString("0.##")));
            str.Append(XML.ValueString(nameof(ScrewStrengthClass), screwstrengthclass));
            // Hef and the remaining doubles keep one decimal, so Hef values of 80.04 and 80.01
            // both appear as 80.0, and two anchors that differ only there compare equal. Loading
            // this text back also restores just that one decimal.
            str.Append(XML.ValueString(nameof(Hef), hef.ToString("0.0")));
            str.Append(XML.ValueString(nameof(Hnom), hnom.ToString("0.0")));
            str.Append(XML.ValueString(nameof(Smin), smin.ToString("0.0")));
            str.Append(XML.ValueString(nameof(Cmin), cmin.ToString("0.0")));
            str.Append(XML.ValueString(nameof(Df), df.ToString("0.0")));
            str.Append(XML.ValueString(nameof(AS), As.ToString("0.0")));
            str.Append(XML.ValueString(nameof(AH), Ah.ToString("0.0")));
            str.Append(XML.ValueString(nameof(Dnom), dnom.ToString("0.0")));
            str.Append(XML.ValueString(nameof(Lf), lf.ToString("0.0")));
            str.Append(XML.ValueString(nameof(K3), k3.ToString("0.0")));
            str.Append(XML.ValueString(nameof(OrderNo), orderNo));
            str.Append("</GarsarixAnchor>");
            return str.ToString();
        }

        /// <summary>
        /// Unlike Common and DesignLoad, this expects the GarsarixAnchor element itself, not its
        /// parent, and returns quietly on any other name.
        /// </summary>
        public void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null) return;
            if (xmlNode == null) return;
            if (!xmlNode.Name.Equals("GarsarixAnchor")) return;
            // Fields are assigned directly, so loading raises no notifications. The length goes
            // through the mm indexer of the existing measurement object, which keeps its
            // subscription.
            anchorType = xmlNode.SelectSingleNode(nameof(AnchorType)).ParseEnum<EAnchorType>("value", EAnchorType.OneM9883_FV_TFIXX_GV);
            thread = xmlNode.SelectSingleNode(nameof(Thread)).GetAttributes<string>("value", "M12");
            length[Linear.mm] = xmlNode.SelectSingleNode(nameof(Length)).GetAttributes<double>("value", 70);
            screwstrengthclass = xmlNode.SelectSingleNode(nameof(ScrewStrengthClass)).GetAttributes<string>("value", "4.6");
            hef = xmlNode.SelectSingleNode(nameof(Hef)).GetAttributes<double>("value", 0.0);
            hnom = xmlNode.SelectSingleNode(nameof(Hnom)).GetAttributes<double>("value", 0.0);
            smin = xmlNode.SelectSingleNode(nameof(Smin)).GetAttributes<double>("value", 0.0);
            cmin = xmlNode.SelectSingleNode(nameof(Cmin)).GetAttributes<double>("value", 0.0);
            df = xmlNode.SelectSingleNode(nameof(Df)).GetAttributes<double>("value", 0.0);
            As = xmlNode.SelectSingleNode(nameof(AS)).GetAttributes<double>("value", 0.0);
            Ah = xmlNode.SelectSingleNode(nameof(AH)).GetAttributes<double>("value", 0.0);
            dnom = xmlNode.SelectSingleNode(nameof(Dnom)).GetAttributes<double>("value", 0.0);
            lf = xmlNode.SelectSingleNode(nameof(Lf)).GetAttributes<double>("value", 0.0);
            // K3 passes 1.0 as its fallback, while the other numeric parameters pass 0.0.
            k3 = xmlNode.SelectSingleNode(nameof(K3)).GetAttributes<double>("value", 1.0);
            orderNo = xmlNode.SelectSingleNode(nameof(OrderNo)).GetAttributes<string>("value", "");
        }

        public bool Equals(IGarsarixAnchor obj)
        {
            if (obj == null) return false;
            // Equality is decided on the XML text, so it inherits the rounding of GetXMLValues and
            // also compares OrderNo.
            return string.Equals(GetXMLValues(), obj.GetXMLValues());
        }
        [DebuggerStepThrough]
        void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) { firePropertyChanged(e.PropertyName, e); }
    }
}
