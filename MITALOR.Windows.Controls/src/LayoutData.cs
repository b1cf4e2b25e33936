/*
 * Holds a layout XML string backed by a per-user file named after the running executable. The
 * constructor builds the path under local application data, creating the folder if needed, and
 * loads the file's XML into Xmllayout, or "" if the file is absent. SaveLayoutToFile parses the
 * current Xmllayout and writes its content to that file.
 */
using System;
using System.Windows;
using System.Xml;
using System.IO;
using System.Windows.Forms;


namespace MITALOR.Windows.Controls
{
    public class LayoutData
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        public LayoutData()
        {
            //应用程序执行文件
            FileInfo file = new FileInfo(System.Windows.Forms.Application.ExecutablePath);
            string directory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData).Trim();
            // This ensures the folder name is appended after a separator, whether or not the
            // returned path already ends in one.
            if (directory[directory.Length - 1] != '\\') directory += "\\";
            // For an executable App.exe, this yields a folder App and, below, a file App.lay.
            directory += string.Format ("{0}\\",file.Name.Replace(file.Extension, ""));
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
            directory += string.Format("{0}.lay", file.Name.Replace(file.Extension, ""));

            xmlfile = directory;

            file = new FileInfo(xmlfile);

            if (file.Exists)
            {
                XmlDocument doc = new XmlDocument();
                // A file that is not well-formed XML makes Load throw, and the exception escapes
                // the constructor.
                doc.Load(xmlfile);
                StringWriter sw = new StringWriter();
                XmlTextWriter xw = new XmlTextWriter(sw);
                doc.WriteTo(xw);
                xmllayout = sw.ToString();
            }
            else
                xmllayout = "";
        }

        private string xmllayout;
        public string Xmllayout
        {
            get
            {
                return xmllayout;
            }
            set
            {
                if (xmllayout != value)
                {
                    xmllayout = value;
                }
            }
        }
        string xmlfile;

        public void SaveLayoutToFile()
        {
            XmlWriter xmlw = XmlWriter.Create(xmlfile);
            XmlWriterSettings xmlset = new XmlWriterSettings();
            xmlset.ConformanceLevel = ConformanceLevel.Auto;
            XmlDocument doc = new XmlDocument();
            // LoadXml throws on "" or malformed text, so Xmllayout must hold XML before saving, as
            // ClientPage ensures.
            doc.LoadXml(xmllayout);
            doc.WriteContentTo(xmlw);
            xmlw.Flush();         
            xmlw.Close();
        }
    }
}
