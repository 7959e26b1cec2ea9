/*
 * Wraps a Device; InstalledApps stays null until RefreshInstalledApps replaces it with a fresh
 * list read from the device.
 */
using System.Collections.Generic;
using Microsoft.SmartDevice.Connectivity;

namespace WindowsPhone.Tools
{
    public class WindowsPhoneDevice
    {
        public WindowsPhoneDevice(Device device)
        {
            CurrentDevice = device;
        }

        public Device CurrentDevice { get; private set; }

        public List<RemoteApplication> InstalledApps { get; private set; }

        public void RefreshInstalledApps()
        {
            InstalledApps = CurrentDevice.GetInstalledApplications();
        }
    }
}
