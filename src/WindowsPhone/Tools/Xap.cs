/*
 * Reads a package once, at construction: the file name without its last extension, and the
 * manifest's App ProductID as the Guid.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Xml.Linq;

namespace WindowsPhone.Tools
{
    /// <summary>
    /// A .xap package: a zip file whose WMAppManifest.xml names the application's ProductID.
    /// </summary>
    public class Xap
    {
        public Xap(string filePath)
        {
            FilePath = filePath;
            FileName = FileOpration.GetFileNameFromPath(filePath);
            using (ZipArchive package = ZipFile.OpenRead(filePath))
            using (Stream manifest = package.GetEntry("WMAppManifest.xml").Open())
            {
                // Throws if the entry, the App element or ProductID is missing or not a GUID; App
                // is looked up with no namespace.
                Guid = new Guid(XDocument.Load(manifest).Root.Element("App").Attribute("ProductID").Value);
            }
        }

        public string FilePath { get; private set; }

        public string FileName { get; private set; }

        public Guid Guid { get; private set; }
    }
}
