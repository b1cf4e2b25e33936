// Stand-in for Telerik UI for WPF: the XML form in which the RadDocking stand-in saves and loads its
// layout (no WPF types, so this file also runs where WPF does not).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A docking layout: the split containers in order, each with its initial position and its pane
    /// groups, each group with its panes (name and visibility). As XML:
    /// <code>
    /// &lt;DockingLayout&gt;
    ///   &lt;RadSplitContainer InitialPosition="DockedLeft"&gt;
    ///     &lt;RadPaneGroup Name="ProjGroup"&gt;
    ///       &lt;RadPane Name="ProjectExplorerPane" Visibility="Visible" /&gt;
    /// </code>
    /// A container without InitialPosition has none set.
    /// </summary>
    internal sealed class DockingLayout
    {
        internal const string RootName = "DockingLayout";

        internal sealed class Container
        {
            public string InitialPosition;
            public readonly List<Group> Groups = new List<Group>();
        }

        internal sealed class Group
        {
            public string Name;
            public readonly List<Pane> Panes = new List<Pane>();
        }

        internal sealed class Pane
        {
            public string Name;
            public string Visibility;
        }

        public readonly List<Container> Containers = new List<Container>();

        /// <summary>
        /// Writes the layout as UTF-8 XML without a declaration; the stream stays open.
        /// </summary>
        public void Write(Stream destination)
        {
            var root = new XElement(RootName,
                Containers.Select(c => new XElement("RadSplitContainer",
                    c.InitialPosition == null ? null : new XAttribute("InitialPosition", c.InitialPosition),
                    c.Groups.Select(g => new XElement("RadPaneGroup",
                        new XAttribute("Name", g.Name ?? ""),
                        g.Panes.Select(p => new XElement("RadPane",
                            new XAttribute("Name", p.Name ?? ""),
                            new XAttribute("Visibility", p.Visibility ?? "Visible"))))))));

            var settings = new XmlWriterSettings
            {
                Encoding = new UTF8Encoding(false),
                OmitXmlDeclaration = true,
                Indent = true,
                CloseOutput = false,
            };
            using (XmlWriter writer = XmlWriter.Create(destination, settings))
                root.Save(writer);
        }

        /// <summary>
        /// Reads a layout written by <see cref="Write"/>. Throws <see cref="XmlException"/> for text that
        /// is not XML and <see cref="InvalidDataException"/> for XML that is not a docking layout.
        /// </summary>
        public static DockingLayout Read(Stream source)
        {
            XElement root = XDocument.Load(source).Root;
            if (root == null || root.Name != RootName)
                throw new InvalidDataException("The stream does not hold a docking layout.");

            var layout = new DockingLayout();
            foreach (XElement c in root.Elements("RadSplitContainer"))
            {
                var container = new Container { InitialPosition = (string)c.Attribute("InitialPosition") };
                foreach (XElement g in c.Elements("RadPaneGroup"))
                {
                    var group = new Group { Name = (string)g.Attribute("Name") };
                    foreach (XElement p in g.Elements("RadPane"))
                    {
                        group.Panes.Add(new Pane
                        {
                            Name = (string)p.Attribute("Name"),
                            Visibility = (string)p.Attribute("Visibility") ?? "Visible",
                        });
                    }
                    container.Groups.Add(group);
                }
                layout.Containers.Add(container);
            }
            return layout;
        }
    }
}
