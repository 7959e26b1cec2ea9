// A plain stand-in for the Windows Phone SDK's Microsoft.SmartDevice.Connectivity, which no registry
// serves. The phone is a folder, and an installed application is the file <ProductID>.xap in it;
// where the folder does not exist, the device is not connected.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.SmartDevice.Connectivity
{
    public class Device
    {
        private string _folder;

        public Device(string folder)
        {
            _folder = folder;
        }

        public string Name
        {
            get { return new DirectoryInfo(_folder).Name; }
        }

        public bool IsApplicationInstalled(Guid productId)
        {
            return File.Exists(PackagePath(productId));
        }

        public RemoteApplication GetApplication(Guid productId)
        {
            return new RemoteApplication(productId, PackagePath(productId));
        }

        /// <summary>
        /// This stub ignores the instance ID, genre and icon path and only copies the package,
        /// where the SDK installs the application with them; UpdateApplication below likewise
        /// ignores genre and icon.
        /// </summary>
        public void InstallApplication(Guid productId, Guid instanceId, string genre, string iconPath, string xapPath)
        {
            File.Copy(xapPath, PackagePath(productId));
        }

        public List<RemoteApplication> GetInstalledApplications()
        {
            List<RemoteApplication> apps = new List<RemoteApplication>();
            foreach (string package in Directory.GetFiles(ConnectedFolder(), "*.xap"))
            {
                apps.Add(new RemoteApplication(new Guid(Path.GetFileNameWithoutExtension(package)), package));
            }
            return apps;
        }

        private string PackagePath(Guid productId)
        {
            return Path.Combine(ConnectedFolder(), productId + ".xap");
        }

        private string ConnectedFolder()
        {
            if (!Directory.Exists(_folder))
            {
                throw new Exception("The device is not connected");
            }
            return _folder;
        }
    }

    public class RemoteApplication
    {
        private string _packagePath;

        public RemoteApplication(Guid productId, string packagePath)
        {
            ProductID = productId;
            _packagePath = packagePath;
        }

        public Guid ProductID { get; private set; }

        public void UpdateApplication(string genre, string iconPath, string xapPath)
        {
            File.Copy(xapPath, _packagePath, true);
        }

        public void Uninstall()
        {
            File.Delete(_packagePath);
        }
    }
}
