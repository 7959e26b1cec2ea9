/*
 * Drives ListedXaps against the folder-backed stub device: each test gets its own temporary folder
 * whose "phone" subfolder is the device, builds real zip packages in it, and records every
 * StatusMessage notification. Dispose removes the folder, so nothing is left between tests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using EzDeploy;
using Microsoft.SmartDevice.Connectivity;
using WindowsPhone.Tools;
using Xunit;

namespace Tests
{
    public class ListedXapsTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps each test's folder apart.
        /// </summary>
        private string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private string _phone;
        private WindowsPhoneDevice _device;
        private ListedXaps _xaps;
        private List<string> _statuses = new List<string>();

        public ListedXapsTests()
        {
            _phone = Path.Combine(_folder, "phone");
            // The folder must exist before use, since the stub treats a missing folder as a
            // disconnected device.
            Directory.CreateDirectory(_phone);
            _device = new WindowsPhoneDevice(new Device(_phone));
            _xaps = new ListedXaps(_device);
            // Subscribes the way a binding does, through the collection's INotifyPropertyChanged.
            ((INotifyPropertyChanged)_xaps).PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "StatusMessage")
                {
                    _statuses.Add(_xaps.StatusMessage);
                }
            };
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        // Makes a .xap, a zip holding WMAppManifest.xml, and returns it as the program reads it.
        private Xap MakeXap(string name)
        {
            string path = Path.Combine(_folder, name + ".xap");
            using (ZipArchive package = ZipFile.Open(path, ZipArchiveMode.Create))
            using (StreamWriter manifest = new StreamWriter(package.CreateEntry("WMAppManifest.xml").Open()))
            {
                // The root is in the deployment namespace, while xmlns="" puts App in none, the
                // way Xap looks it up; each call gets a fresh braced ProductID, so packages are
                // distinct applications.
                manifest.Write("<Deployment xmlns=\"http://schemas.microsoft.com/windowsphone/2009/deployment\">"
                    + "<App xmlns=\"\" ProductID=\"{" + Guid.NewGuid() + "}\" Title=\"" + name + "\"/></Deployment>");
            }
            return new Xap(path);
        }

        private string Installed(Xap xap)
        {
            // Guid.ToString() gives the unbraced form, matching the name the stub gives an
            // installed package.
            return Path.Combine(_phone, xap.Guid + ".xap");
        }

        [Fact]
        public void InstallPutsEachPackageOnTheDeviceAndUpdatesOneThatIsThere()
        {
            Xap first = MakeXap("first");
            Xap second = MakeXap("second");
            _xaps.Add(first);
            _xaps.Add(second);

            _xaps.InstallListedXaps();

            Assert.True(File.Exists(Installed(first)));
            Assert.True(File.Exists(Installed(second)));
            // Contains, not Equal, because the first package's status has since been replaced by
            // later ones.
            Assert.Contains("Installed: " + first.FileName, _statuses);
            Assert.Equal("Installed: " + second.FileName, _xaps.StatusMessage);
            // A count of two expects the batch to have refreshed the device's list.
            Assert.Equal(2, _device.InstalledApps.Count);

            // The same ProductID is already on the device, so this takes the update path.
            _xaps.InstallSelectedXap(first);

            Assert.Equal("Updated: " + first.FileName, _xaps.StatusMessage);
        }

        [Fact]
        public void UninstallRemovesAnInstalledPackageAndLeavesTheDeviceAloneForAnAbsentOne()
        {
            Xap installed = MakeXap("installed");
            Xap absent = MakeXap("absent");
            _xaps.InstallSelectedXap(installed);

            _xaps.UninstallSelectedXap(absent);

            // The absent package's failure leaves the installed one in place.
            Assert.Equal(new[] { Installed(installed) }, Directory.GetFiles(_phone));
            // The cause follows the message after two spaces.
            Assert.Equal("Not uninstalled: " + absent.FileName + "  " + LocalizedStrings.str_appnotinstalled, _xaps.StatusMessage);

            _xaps.UninstallSelectedXap(installed);

            Assert.Empty(Directory.GetFiles(_phone));
            Assert.Equal("Uninstalled: " + installed.FileName, _xaps.StatusMessage);
        }

        [Fact]
        public void AStoppedBatchInstallsNothingAndTheNextBatchInstalls()
        {
            Xap xap = MakeXap("app");
            _xaps.Add(xap);
            // Stop is requested before the batch starts.
            _xaps.IsWillStop = true;

            _xaps.InstallListedXaps();

            Assert.Empty(Directory.GetFiles(_phone));
            Assert.Equal(LocalizedStrings.str_operationstopped, _xaps.StatusMessage);

            // The second batch installs, so a stop request applies to one batch only.
            _xaps.InstallListedXaps();

            Assert.True(File.Exists(Installed(xap)));
        }

        [Fact]
        public void ADeviceThatIsNotConnectedIsNamedAsTheCause()
        {
            Xap xap = MakeXap("app");
            // This folder is never created, so the stub reports the device as not connected.
            ListedXaps xaps = new ListedXaps(new WindowsPhoneDevice(new Device(Path.Combine(_folder, "absent"))));

            xaps.InstallSelectedXap(xap);

            Assert.Equal("The device is not connected " + LocalizedStrings.str_notconnect, xaps.StatusMessage);

            // Clearing the message keeps the next assert from passing on the install's leftover
            // status.
            xaps.StatusMessage = null;
            xaps.UninstallSelectedXap(xap);

            Assert.Equal("The device is not connected " + LocalizedStrings.str_notconnect, xaps.StatusMessage);
        }
    }
}
