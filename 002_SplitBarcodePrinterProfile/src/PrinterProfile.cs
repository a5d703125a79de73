/*
 * Exposes a COM-visible class that lists printers, lists split-barcode profiles and stores
 * per-printer settings. Printer names and counts come from a COM port object created fresh on each
 * call. Profile names come from one shared processor instance. The chosen profiles folder and
 * profile name are kept per printer under the current user's registry, in one subkey per printer
 * name, as the values "Folder" and "Profile". Every failure is swallowed and turned into 0, an
 * empty string or a silent no-op, so callers never see an exception.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using SBCComponent;

namespace SplitBarcodePrinterProfile
{
    [Guid("0A20BAC7-CCF7-4A21-AE42-86716100F482")]
    [ClassInterface(ClassInterfaceType.None)]
    public class PrinterProfile : IPrinterProfile
    {

        /// <summary>
        /// Each printer's settings live in a subkey made by appending a backslash and the printer
        /// name to this path, under HKEY_CURRENT_USER.
        /// </summary>
        private string regPath = @"SOFTWARE\GalviVel\SplitBarcodePrinterProfile";
        /// <summary>
        /// One processor serves every profile call on this instance.
        /// </summary>
        private SBCProcessor sbcProcessor = new SBCProcessor();

        public int GetPrinterCount()
        {
            Interop.eDocPort.Port port = null;
            // Any failure to resolve or create the COM object is swallowed, leaving port null so
            // the method reports zero printers.
            try
            {
                Type pType = Type.GetTypeFromCLSID(new Guid("34023581-E0C5-4605-B27E-7DDD5602342B"));
                port = (Interop.eDocPort.Port)Activator.CreateInstance(pType);
            }
            catch
            { }
            if (port == null) { return 0; }
            return port.GetPrintersCount();
        }

        public string GetPrinterName(int index)
        {
            Interop.eDocPort.Port port = null;
            try
            {
                Type pType = Type.GetTypeFromCLSID(new Guid("34023581-E0C5-4605-B27E-7DDD5602342B"));
                port = (Interop.eDocPort.Port)Activator.CreateInstance(pType);
            }
            catch { }
            if (port == null) { return string.Empty; }
            // With no printers, an empty name is returned before the index is used.
            if (port.GetPrintersCount() == 0) { return string.Empty; }
            // The index is narrowed to a short for the COM call.
            return port.GetPrinterNameFromIndex((short)index);
        }
        public int GetProfileCount(string printerName, string profilesFolder)
        {
            // The folder only decides whether a count is returned; a missing or empty path gives
            // 0, otherwise the count is the length of the processor's profile list.
            if (string.IsNullOrEmpty(profilesFolder)) { return 0; }
            if (!Directory.Exists(profilesFolder)) { return 0; }

            string[] profiles = sbcProcessor.GetProfiles();
            if (null == profiles) { return 0; }
            return profiles.Length;
        }
        public string GetProfileName(string printerName, string profilesFolder, int index)
        {
            // Out-of-range indexes on either side give an empty string rather than an exception.
            if (index < 0) { return string.Empty; }

            string[] profiles = sbcProcessor.GetProfiles();
            if (index >= profiles.Length) { return string.Empty; }

            return profiles[index];
        }
        public string GetProfilesFolder(string printerName)
        {
            string val = string.Empty;
            string subRegFolderPath = regPath + @"\" + printerName;
            using (RegistryKey subRegFolder = Registry.CurrentUser.OpenSubKey(subRegFolderPath))
            {
                // OpenSubKey yields null when the printer has no subkey yet; the resulting
                // exception, or a non-string value failing the cast, is caught and leaves the
                // empty default.
                try
                {
                    val = (string)subRegFolder.GetValue("Folder", string.Empty);
                    subRegFolder.Close();
                }
                catch { }
            }
            return val;
        }
        public void SetProfilesFolder(string printerName, string profileFolder)
        {
            string subRegFolderPath = regPath + @"\" + printerName;
            try
            {
                // CreateSubKey opens the key or creates it, so the first save for a printer makes
                // its subkey.
                using (RegistryKey subRegFolder = Registry.CurrentUser.CreateSubKey(subRegFolderPath))
                {
                    if (subRegFolder != null)
                    {
                        subRegFolder.SetValue("Folder", profileFolder);
                        subRegFolder.Close();
                    }
                }
            }
            catch { }
        }
        public string GetPrinterProfile(string printerName)
        {
            string val = string.Empty;
            string subRegFolderProfilePath = regPath + @"\" + printerName;

            using (RegistryKey subRegFolderProfile = Registry.CurrentUser.OpenSubKey(subRegFolderProfilePath))
            {
                // As with the folder, a missing key or non-string value leaves the empty default.
                try
                {
                    val = (string)subRegFolderProfile.GetValue("Profile", string.Empty);
                    subRegFolderProfile.Close();
                }
                catch { }
            }
            return val;
        }

        public void SetPrinterProfile(string printerName, string profileName)
        {
            string subRegFolderPath = regPath + @"\" + printerName;
            try
            {
                using (RegistryKey subRegFolderProfile = Registry.CurrentUser.CreateSubKey(subRegFolderPath))
                {
                    if (subRegFolderProfile != null)
                    {
                        subRegFolderProfile.SetValue("Profile", profileName);
                        subRegFolderProfile.Close();
                    }
                }
            }
            catch { }
        }
    }

    [Guid("A97F6970-7D74-428B-B535-E327546B5E5B")]
    public interface IPrinterProfile
    {
        /// <summary>
        /// The fixed dispatch IDs let late-bound COM clients call each member by number, so
        /// renumbering breaks them.
        /// </summary>
        [DispId(1)]
        int GetPrinterCount();
        [DispId(2)]
        string GetPrinterName(int index);

        [DispId(3)]
        int GetProfileCount(string printerName, string profilesFolder);
        [DispId(4)]
        string GetProfileName(string printerName, string profilesFolder, int index);

        [DispId(5)]
        string GetProfilesFolder(string printerName);
        [DispId(6)]
        void SetProfilesFolder(string printerName, string profileFolder);

        [DispId(7)]
        string GetPrinterProfile(string printerName);
        [DispId(8)]
        void SetPrinterProfile(string printerName, string profileName);

    }
}
