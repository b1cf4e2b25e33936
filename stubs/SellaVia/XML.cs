// Stand-in for the SellaVia framework: the XML helpers of the project file (SellaVia.XML).
using System;
using System.ComponentModel;
using System.Globalization;
using System.Security;
using System.Xml;

namespace SellaVia
{
    /// <summary>
    /// Every value of the project file is an element of the form &lt;Name value="..." /&gt;.
    /// </summary>
    public static class XML
    {
        public static string ValueString(string name, string value)
        {
            return "<" + name + " value=\"" + SecurityElement.Escape(value ?? string.Empty) + "\" />";
        }

        /// <summary>
        /// Reads the attribute as T, with the current culture first and then the invariant one,
        /// also with a decimal comma read as a point. A missing node or attribute, or a value that
        /// does not convert, gives the default.
        /// </summary>
        public static T GetAttributes<T>(XmlNode node, string attribute, T defaultValue)
        {
            string text = node?.Attributes?[attribute]?.Value;
            if (text == null)
                return defaultValue;
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
            // a file written in a language with a decimal comma is read in any other language too
            foreach (string value in new[] { text, text.Replace(',', '.') })
            {
                foreach (CultureInfo culture in new[] { CultureInfo.CurrentCulture, CultureInfo.InvariantCulture })
                {
                    try
                    {
                        return (T)converter.ConvertFromString(null, culture, value);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Reads an enum by name or number; anything else gives the default.
        /// </summary>
        public static T ParseEnum<T>(this XmlNode node, string attribute, T defaultValue = default) where T : struct, Enum
        {
            string text = node?.Attributes?[attribute]?.Value;
            return text != null && Enum.TryParse(text, out T value) ? value : defaultValue;
        }
    }

    /// <summary>
    /// Extension form of XML.GetAttributes.
    /// </summary>
    public static class XmlNodeExtensions
    {
        public static T GetAttributes<T>(this XmlNode node, string attribute, T defaultValue)
        {
            return XML.GetAttributes(node, attribute, defaultValue);
        }
    }

    /// <summary>
    /// Header data of a project: description lines, address lines and project number.
    /// </summary>
    public interface IStructureProject
    {
        string PrNr { get; }

        string get_BP(int index);

        string get_Adr(int index);
    }
}
