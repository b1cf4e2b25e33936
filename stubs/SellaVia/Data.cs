// Stand-in for the SellaVia framework: the document tree (SellaVia.Data).
using System;
using System.Xml;

namespace SellaVia.Data
{
    /// <summary>
    /// Content of an element as XML: GetXMLValues writes a fragment, SetXMLValues reads it back
    /// from the element that wraps it.
    /// </summary>
    public interface IDataXMLValues
    {
        string GetXMLValues();

        void SetXMLValues(XmlNode xmlNode);
    }

    public interface IDataSelectedElementHandling
    {
    }

    [Serializable]
    public abstract class DataElement
    {
    }

    [Serializable]
    public abstract class StructureElement : DataElement
    {
    }

    public abstract class StructureData
    {
    }
}
