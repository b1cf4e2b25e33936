/*
 * Holds a remark text and a count and raises change notifications through the
 * NotifyPropertyChanged base when either property changes. Both values round-trip through a small
 * Common XML fragment, and equality compares those fragments.
 */
using MITALOR.Contracts;
using SellaVia;
using SellaVia.Data;
using System;
using System.Windows;
using System.Text;
using System.Xml;
using SellaVia.Measurement;

namespace MITALOR.Project
{
    [Serializable]
    class Common : NotifyPropertyChanged, ICommon
    {
        #region Fields

        string remark = string.Empty;
        int count = 1;

        #endregion

        public Common()
        {

        }


        public int Count
        {
            get { return count; }
            set
            {
                // Notification fires only on a real change, so setting 1 when Count already holds
                // 1 does nothing.
                if (!object.Equals(Count, value))
                {
                    var oldvalue = Count;
                    var newvalue = value;
                    count = newvalue;
                    firePropertyChanged(nameof(Count), oldvalue, newvalue);
                }
            }
        }

        public string Remark
        {
            get { return remark; }
            set
            {
                if (!string.Equals(Remark, value))
                {
                    var oldvalue = Remark;
                    var newvalue = value;
                    remark = newvalue;
                    firePropertyChanged(nameof(Remark), oldvalue, newvalue);
                }

            }
        }

        public bool Equals(ICommon obj)
        {
            if (obj == null) return false;
            // Two instances are equal when their XML text matches, so the comparison covers
            // exactly the fields GetXMLValues writes.
            return string.Equals(GetXMLValues(), obj.GetXMLValues());
        }

        public string GetXMLValues()
        {
            StringBuilder str = new StringBuilder();
            str.Append("<Common>");
            str.Append(XML.ValueString("Remark", Remark));
            str.Append(XML.ValueString("Count", Count.ToString()));
            str.Append("</Common>");
            return str.ToString();
        }

        public void SetXMLValues(XmlNode xmlNode)
        {
            if (xmlNode == null) return;
            // Expects the parent element and looks up the Common child here; a missing child
            // leaves both values unchanged.
            xmlNode = xmlNode.SelectSingleNode("Common");
            if (xmlNode == null) return;
            // Fields are assigned directly instead of through the setters, so loading raises no
            // property-change notifications.
            remark = xmlNode.SelectSingleNode("Remark").GetAttributes<string>("value", string.Empty);
            count = xmlNode.SelectSingleNode("Count").GetAttributes<int>("value", 1);
        }
    }
}
