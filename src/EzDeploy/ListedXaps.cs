/*
 * Keeps a list of Xap packages and installs, updates or uninstalls them on the phone held by the
 * WindowsPhoneDevice given to the constructor, reporting each step through StatusMessage change
 * notifications. The install and uninstall methods first ask the device whether the package's Guid
 * is installed, then act through the device or the returned RemoteApplication. After a successful
 * install or removal they refresh the device's installed-app list. Any exception is caught and
 * turned into a status message instead of being rethrown. InstallListedXaps runs the install path
 * for each item in order until IsWillStop is set.
 */
using System;
using WindowsPhone.Tools;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Microsoft.SmartDevice.Connectivity;

namespace EzDeploy
{
    public class ListedXaps : ObservableCollection<Xap>
    {
        /// <summary>
        /// Checked before each package in InstallListedXaps, so a package already being installed
        /// finishes first.
        /// </summary>
        public bool IsWillStop = false;
        /// <summary>
        /// Holds the RemoteApplication most recently fetched by an update or uninstall; each call
        /// overwrites it before use.
        /// </summary>
        RemoteApplication existingInstall;

        private string _statusMessage;
        public string StatusMessage
        {
            get { return _statusMessage; }
            set
            {
                // Assigning the same text again raises no PropertyChanged, so repeated identical
                // statuses are silent.
                if (_statusMessage != value)
                {
                    _statusMessage = value;
                    NotifyPropertyChanged("StatusMessage");
                }
            }
        }

        /// <summary>
        /// ObservableCollection's own PropertyChanged event is protected; this public event
        /// forwards handlers to it so callers can subscribe to StatusMessage changes.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged
        {
            add { base.PropertyChanged += value; }
            remove { base.PropertyChanged -= value; }
        }

        private void NotifyPropertyChanged(String property)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(property));
        }

        private Microsoft.SmartDevice.Connectivity.Device _currentDevice;
        private WindowsPhone.Tools.WindowsPhoneDevice _device;

        public ListedXaps(WindowsPhone.Tools.WindowsPhoneDevice device)
        {
            _device = device;
        }

        /// <summary>
        /// With this constructor _device stays null, so the install and uninstall calls throw
        /// inside their try blocks and only set an error status.
        /// </summary>
        public ListedXaps()
        {

        }

        /// <summary>
        /// The install and uninstall methods read the device from _device.CurrentDevice, not from
        /// this property.
        /// </summary>
        public Microsoft.SmartDevice.Connectivity.Device CurrentDevice
        {
            get { return _currentDevice; }
            set
            {
                if (_currentDevice != value)
                {
                    _currentDevice = value;
                }
            }
        }

        public void InstallSelectedXap(Xap _xap)
        {
            try
            {
                // An already installed Guid is updated in place rather than installed again.
                if (isXapExisted(_xap))
                {
                    StatusMessage = LocalizedStrings.str_updating + ": " + _xap.FileName;
                    existingInstall = _device.CurrentDevice.GetApplication(_xap.Guid);
                    existingInstall.UpdateApplication("genre", "noicon", _xap.FilePath);
                    StatusMessage = LocalizedStrings.str_updated + ": " + _xap.FileName;
                }
                else
                {
                    StatusMessage = LocalizedStrings.str_installing + ": " + _xap.FileName;
                    _device.CurrentDevice.InstallApplication(_xap.Guid, Guid.Empty, "genre", "noicon", _xap.FilePath);
                    StatusMessage = LocalizedStrings.str_installed + ": " + _xap.FileName;
                }

                // Reached only when the install or update returned without throwing, so a failed
                // attempt leaves the installed list unrefreshed.
                _device.RefreshInstalledApps();
            }
            catch (Exception e)
            {
                // This status is raised and then replaced by the combined message below.
                StatusMessage = LocalizedStrings.str_notinstalled + ": "  + _xap.FileName;
                string reasonOfCrash = LocalizedStrings.str_Error;
                // Matching is on the exact exception text, and any other message keeps the generic
                // str_Error suffix. For example, "The device is not connected" yields that text, a
                // space, then str_notconnect.
                switch (e.Message)
                {
                    case "0x81030111":
                        reasonOfCrash = LocalizedStrings.str_cause + ": " + _device.CurrentDevice.Name + " " + LocalizedStrings.str_usingapp;
                        break;
                    case "The device is not connected":
                        reasonOfCrash = LocalizedStrings.str_notconnect;
                        break;
                    default:
                        break;
                }
                
                StatusMessage = e.Message + " " + reasonOfCrash;
            }
        }

        public void UninstallSelectedXap(Xap _xap)
        {
            try
            {
                if (isXapExisted(_xap))
                {
                    StatusMessage = LocalizedStrings.str_uninstalling + ": " + _xap.FileName;
                    existingInstall = _device.CurrentDevice.GetApplication(_xap.Guid);
                    existingInstall.Uninstall();
                    // Refreshes before the success status is set, so listeners see the updated
                    // list when the message arrives.
                    _device.RefreshInstalledApps();
                    StatusMessage = LocalizedStrings.str_uninstalled + ": " + _xap.FileName;
                }
                else
                {
                    // No device call besides the installed check happens here.
                    StatusMessage = LocalizedStrings.str_notuninstalled + ": " + _xap.FileName + "  " + LocalizedStrings.str_appnotinstalled;
                }
            }
            catch (Exception e)
            {
                StatusMessage = LocalizedStrings.str_notinstalled + ": " + _xap.FileName;
                string reasonOfCrash = LocalizedStrings.str_Error;
                switch (e.Message)
                {
                    case "0x81030111":
                        reasonOfCrash = LocalizedStrings.str_cause + ": " + _device.CurrentDevice.Name + " " + LocalizedStrings.str_usingapp;
                        break;
                    case "The device is not connected":
                        reasonOfCrash = LocalizedStrings.str_notconnect;
                        break;
                    default:
                        break;
                }

                StatusMessage = e.Message + " " + reasonOfCrash;
            }
        }

        public void InstallListedXaps()
        {
            // Items is enumerated directly, so adding or removing entries while this loop runs
            // makes the enumerator throw.
            foreach (Xap eachXap in Items)
            {
                // The flag is read before each package, so setting it mid-install takes effect at
                // the next item.
                if (!IsWillStop)
                {
                    InstallSelectedXap(eachXap);
                }
                else
                {
                    StatusMessage = LocalizedStrings.str_operationstopped;
                    // Cleared after stopping so the next InstallListedXaps call runs from the
                    // start instead of stopping at once.
                    IsWillStop = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the device's answer for the package's Guid, so any exception from that query
        /// propagates into the caller's catch block.
        /// </summary>
        private bool isXapExisted(Xap xap)
        {
            if (_device.CurrentDevice.IsApplicationInstalled(xap.Guid))
            {
                return true;
            }
            else
            {
                return false;
            }
            
        }
    }
}
