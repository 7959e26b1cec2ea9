/*
 * Deploys .xap packages to one device: an optional -u, the device, then the files. Non-.xap
 * arguments are skipped, each StatusMessage change is printed, and the packages are installed as
 * one batch or uninstalled one by one.
 */
using System;
using WindowsPhone.Tools;
using Microsoft.SmartDevice.Connectivity;

namespace EzDeploy
{
    class Program
    {
        static void Main(string[] args)
        {
            bool uninstall = args.Length > 0 && args[0] == "-u";
            int deviceArg = uninstall ? 1 : 0;
            // At least the device and one file must follow the flag, so "-u dev" (2 arguments,
            // needing 3) only prints the usage.
            if (args.Length < deviceArg + 2)
            {
                Console.WriteLine("usage: EzDeploy.exe [-u] DEVICE FILE.xap...");
                return;
            }

            ListedXaps xaps = new ListedXaps(new WindowsPhoneDevice(new Device(args[deviceArg])));
            xaps.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "StatusMessage")
                {
                    Console.WriteLine(xaps.StatusMessage);
                }
            };
            // Ctrl+C lets the package being installed finish, then the batch stops.
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                xaps.IsWillStop = true;
            };

            for (int i = deviceArg + 1; i < args.Length; ++i)
            {
                if (FileOpration.IsXapFile(args[i]))
                {
                    // Xap reads the zip's manifest here, so a broken package throws before any
                    // install starts.
                    xaps.Add(new Xap(args[i]));
                }
            }

            if (uninstall)
            {
                foreach (Xap eachXap in xaps)
                {
                    xaps.UninstallSelectedXap(eachXap);
                }
            }
            else
            {
                xaps.InstallListedXaps();
            }
        }
    }
}
