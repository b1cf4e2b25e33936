// Stand-in for the SellaVia framework: the document tree (SellaVia.Data) - project, components
// and positions, with selection events, the XML project file and deep copies of the elements.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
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

    /// <summary>
    /// Arguments of SelectedElementChanging; a handler sets Handled to keep the selection.
    /// </summary>
    public class HandledEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    [Serializable]
    public abstract class DataElement : ICloneable
    {
        public string Text { get; set; }

        /// <summary>
        /// Deep copy of the runtime type through a serialization round trip; event handlers are
        /// not serialized, so the copy has none.
        /// </summary>
        public object Clone()
        {
            AppContext.SetSwitch("System.Runtime.Serialization.EnableUnsafeBinaryFormatterSerialization", true);
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, this);
                stream.Position = 0;
                return formatter.Deserialize(stream);
            }
        }
    }

    [Serializable]
    public abstract class StructureElement : DataElement
    {
    }

    /// <summary>
    /// A position of the tree; its content is its own XML.
    /// </summary>
    [Serializable]
    public abstract class StructurePosition : StructureElement, IDataXMLValues
    {
        public virtual string GetXMLValues() => string.Empty;

        public virtual void SetXMLValues(XmlNode xmlNode)
        {
        }
    }

    [Serializable]
    public class StructureComponent : StructureElement
    {
        /// <summary>
        /// Pattern for positions created in the tree.
        /// </summary>
        public static StructurePosition SpecificationForNewPosition { get; set; }

        public StructureCollection List { get; } = new StructureCollection();
    }

    /// <summary>
    /// Project header: three description lines, two address lines and the project number.
    /// </summary>
    [Serializable]
    public class StructureProject : StructureElement, IStructureProject
    {
        public string[] BP { get; } = { string.Empty, string.Empty, string.Empty };

        public string[] Adr { get; } = { string.Empty, string.Empty };

        public string PrNr { get; set; } = string.Empty;

        public string get_BP(int index) => BP[index] ?? string.Empty;

        public string get_Adr(int index) => Adr[index] ?? string.Empty;
    }

    [Serializable]
    public class StructureCollection : IEnumerable<StructureElement>
    {
        private readonly List<StructureElement> m_items = new List<StructureElement>();

        public int Count => m_items.Count;

        public StructureElement this[int index]
        {
            get => m_items[index];
            internal set => m_items[index] = value;
        }

        public void Insert(int index, StructureElement element) => m_items.Insert(index, element);

        /// <summary>
        /// Copy of the list; the elements are the same.
        /// </summary>
        public StructureCollection Clone()
        {
            var clone = new StructureCollection();
            clone.m_items.AddRange(m_items);
            return clone;
        }

        internal void Add(StructureElement element) => m_items.Add(element);

        internal int IndexOf(StructureElement element) => m_items.IndexOf(element);

        internal void RemoveAt(int index) => m_items.RemoveAt(index);

        public IEnumerator<StructureElement> GetEnumerator() => m_items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Root of the tree and its file. The tree stores copies: added and replaced elements are
    /// cloned, so editing the element that was handed in does not change the tree.
    /// </summary>
    public abstract class StructureData
    {
        private readonly Assembly m_assembly;

        /// <summary>
        /// The assembly holds the position types that a loaded file names.
        /// </summary>
        protected StructureData(Assembly assembly, string name)
        {
            m_assembly = assembly;
            Reset();
        }

        public event EventHandler SelectedElementChanging;
        public event EventHandler SelectedElementChanged;
        public event EventHandler SelectedElementTypeChanged;

        public string DefaultFileExtension { get; protected set; }

        public bool Changed { get; set; }

        public StructureProject Project { get; private set; }

        public StructureComponent RootComponent { get; private set; }

        public DataElement SelectedElement { get; private set; }

        /// <summary>
        /// Empty new project; the root component is selected.
        /// </summary>
        public void Clear()
        {
            Reset();
            Changed = false;
            SetSelection(RootComponent);
        }

        /// <summary>
        /// Reads the tree from the file and selects its first position.
        /// </summary>
        public void Load(string fileName)
        {
            Read(fileName);
            Changed = false;
        }

        /// <summary>
        /// Reads a restoration file; its data is not in a project file, so it counts as changed.
        /// </summary>
        public void LoadRestoration(string fileName)
        {
            Read(fileName);
            Changed = true;
        }

        public void Save(string fileName)
        {
            var document = new XmlDocument();
            XmlElement root = document.CreateElement("StructureData");
            document.AppendChild(root);
            XmlElement project = document.CreateElement("Project");
            project.SetAttribute("PrNr", Project.PrNr);
            foreach (string line in Project.BP)
                project.AppendChild(document.CreateElement("BP")).InnerText = line ?? string.Empty;
            foreach (string line in Project.Adr)
                project.AppendChild(document.CreateElement("Adr")).InnerText = line ?? string.Empty;
            root.AppendChild(project);
            root.AppendChild(Write(document, RootComponent));
            document.Save(fileName);
            Changed = false;
        }

        /// <summary>
        /// Selects an element; a handler of SelectedElementChanging may veto. Returns false when
        /// the selection was kept.
        /// </summary>
        public bool SelectElement(DataElement element)
        {
            if (ReferenceEquals(element, SelectedElement))
                return true;
            var args = new HandledEventArgs();
            SelectedElementChanging?.Invoke(this, args);
            if (args.Handled)
                return false;
            SetSelection(element);
            return true;
        }

        /// <summary>
        /// Adds a copy of the element to the current component and returns the copy; selecting it
        /// is part of adding and is not asked for (no SelectedElementChanging).
        /// </summary>
        public StructureElement AddElement(StructureElement element, bool select)
        {
            var stored = (StructureElement)element.Clone();
            CurrentComponent.List.Add(stored);
            Changed = true;
            if (select)
                SetSelection(stored);
            return stored;
        }

        /// <summary>
        /// Puts a copy of the new element in the place of the old one and returns the copy; null
        /// when the old element is not in the tree.
        /// </summary>
        public StructureElement ReplaceElement(StructureElement oldElement, StructureElement newElement)
        {
            StructureComponent parent = FindParent(RootComponent, oldElement);
            if (parent == null)
                return null;
            var stored = (StructureElement)newElement.Clone();
            parent.List[parent.List.IndexOf(oldElement)] = stored;
            if (ReferenceEquals(SelectedElement, oldElement))
                SelectedElement = stored;
            Changed = true;
            return stored;
        }

        /// <summary>
        /// Removes the element from the tree; when it was selected, the first position left in its
        /// component is selected, else the component.
        /// </summary>
        public void RemoveElement(StructureElement element)
        {
            StructureComponent parent = FindParent(RootComponent, element);
            if (parent == null)
                return;
            parent.List.RemoveAt(parent.List.IndexOf(element));
            Changed = true;
            if (ReferenceEquals(SelectedElement, element))
                SetSelection((DataElement)FirstPosition(parent) ?? parent);
        }

        /// <summary>
        /// The position with that text in the current component, or null.
        /// </summary>
        public StructureElement CurrentComponentContains(string text)
        {
            return CurrentComponent.List.FirstOrDefault(e => !(e is StructureComponent) && e.Text == text);
        }

        public string GetDataXML(IDataXMLValues value)
        {
            string name = value.GetType().Name;
            return "<" + name + ">" + value.GetXMLValues() + "</" + name + ">";
        }

        private StructureComponent CurrentComponent =>
            SelectedElement as StructureComponent ?? FindParent(RootComponent, SelectedElement as StructureElement) ?? RootComponent;

        private static StructureComponent FindParent(StructureComponent component, StructureElement element)
        {
            if (element == null)
                return null;
            if (component.List.IndexOf(element) >= 0)
                return component;
            return component.List.OfType<StructureComponent>().Select(c => FindParent(c, element)).FirstOrDefault(c => c != null);
        }

        private static StructurePosition FirstPosition(StructureComponent component)
        {
            foreach (StructureElement element in component.List)
            {
                StructurePosition position = element as StructurePosition ?? (element is StructureComponent c ? FirstPosition(c) : null);
                if (position != null)
                    return position;
            }
            return null;
        }

        private void Reset()
        {
            Project = new StructureProject();
            RootComponent = new StructureComponent { Text = string.Empty };
            SelectedElement = RootComponent;
        }

        private void SetSelection(DataElement element)
        {
            bool typeChanged = element?.GetType() != SelectedElement?.GetType();
            SelectedElement = element;
            SelectedElementChanged?.Invoke(this, EventArgs.Empty);
            if (typeChanged)
                SelectedElementTypeChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Read(string fileName)
        {
            var document = new XmlDocument();
            document.Load(fileName);
            XmlElement root = document.DocumentElement;
            var project = new StructureProject { PrNr = root["Project"]?.GetAttribute("PrNr") ?? string.Empty };
            XmlElement[] lines = root["Project"]?.ChildNodes.OfType<XmlElement>().ToArray() ?? new XmlElement[0];
            string[] bp = lines.Where(e => e.Name == "BP").Select(e => e.InnerText).ToArray();
            string[] adr = lines.Where(e => e.Name == "Adr").Select(e => e.InnerText).ToArray();
            Array.Copy(bp, project.BP, Math.Min(bp.Length, project.BP.Length));
            Array.Copy(adr, project.Adr, Math.Min(adr.Length, project.Adr.Length));
            var component = (StructureComponent)Read(root["Component"]);

            Project = project;
            RootComponent = component;
            SetSelection((DataElement)FirstPosition(component) ?? component);
        }

        private StructureElement Read(XmlElement xml)
        {
            if (xml.Name == "Component")
            {
                var component = new StructureComponent { Text = xml.GetAttribute("Text") };
                foreach (XmlElement child in xml.ChildNodes.OfType<XmlElement>())
                    component.List.Add(Read(child));
                return component;
            }
            var position = (StructurePosition)Activator.CreateInstance(m_assembly.GetType(xml.GetAttribute("Type"), true), true);
            position.Text = xml.GetAttribute("Text");
            position.SetXMLValues(xml);
            return position;
        }

        private static XmlElement Write(XmlDocument document, StructureElement element)
        {
            XmlElement xml = document.CreateElement(element is StructureComponent ? "Component" : "Position");
            xml.SetAttribute("Text", element.Text ?? string.Empty);
            if (element is StructureComponent component)
            {
                foreach (StructureElement child in component.List)
                    xml.AppendChild(Write(document, child));
            }
            else
            {
                xml.SetAttribute("Type", element.GetType().FullName);
                xml.InnerXml = ((IDataXMLValues)element).GetXMLValues();
            }
            return xml;
        }
    }
}
