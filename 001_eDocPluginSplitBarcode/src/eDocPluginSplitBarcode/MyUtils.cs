/*
 * Static helpers for the plugin. They make printer and profile names safe to use as file names,
 * store per-printer position values under the current user's registry, and find a per-printer
 * settings folder through the eDoc port COM object. The two coordinate helpers build their key
 * from regPath and argPrinterAlt, so argPrinterAlt must be set before either is called.
 * SettingsFolder names its printer subfolder with GetPrinterAltName.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;
using Interop.eDocPort;

namespace eDocPluginSplitBarcode
{
    public class MyUtils
    {
        public static string regPath = "SOFTWARE\\May Computer\\eDocPrintPro\\SplitBarcode";
        public static string argPrinter = "";
        /// <summary>
        /// Supplies the per-printer segment of the registry key that GetRegCoords and SaveRegCoords
        /// both use.
        /// </summary>
        public static string argPrinterAlt = "";
        /// <summary>
        /// Used by GetSafeProfilePathName to strip characters from profile names.
        /// </summary>
        public static char[] invalidProfileChars = Path.GetInvalidFileNameChars();

        /// <summary>
        /// Replaces each character that a file name cannot contain with an underscore. For example,
        /// "\\srv\P1" becomes "__srv_P1". The LastIndexOfAny check only skips the loop when there
        /// is nothing to replace.
        /// </summary>
        public static string GetPrinterAltName(string printerName)
        {
            string printerAlt = printerName;

            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
            if (printerName.LastIndexOfAny(invalidFileNameChars) >= 0)
            {
                foreach (Char c in invalidFileNameChars)
                {
                    printerAlt = printerAlt.Replace(c, '_');
                }
            }

            return printerAlt;
        }

        /// <summary>
        /// Reads the values pos-&lt;coordName&gt;-X and pos-&lt;coordName&gt;-Y from HKCU. If the
        /// key is missing, left and top keep their incoming values. If a value is missing, it
        /// yields 0. Any exception, such as a stored value that is not an int, is ignored.
        /// </summary>
        public static void GetRegCoords(string coordName, ref int left, ref int top)
        {
            string regKey = MyUtils.regPath + "\\" + MyUtils.argPrinterAlt + "\\Coords";
            try
            {
                using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(regKey))
                {
                    if (registryKey != null)
                    {
                        left = (int)registryKey.GetValue("pos-" + coordName + "-X", 0);
                        top = (int)registryKey.GetValue("pos-" + coordName + "-Y", 0);
                        registryKey.Close();
                    }
                }
            }
            catch
            {
            }

            // Clamps negative results to 0, including incoming values when nothing was read. For
            // example, a stored X of -8 becomes 0.
            if (left < 0)
            {
                left = 0;
            }
            if (top < 0)
            {
                top = 0;
            }
        }

        /// <summary>
        /// CreateSubKey creates any missing part of the key path. Errors are swallowed, so a failed
        /// save leaves earlier values in place.
        /// </summary>
        public static void SaveRegCoords(string coordName, int left, int top)
        {
            string regKey = MyUtils.regPath + "\\" + MyUtils.argPrinterAlt + "\\Coords";
            try
            {
                using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(regKey))
                {
                    if (registryKey != null)
                    {
                        registryKey.SetValue("pos-" + coordName + "-X", left);
                        registryKey.SetValue("pos-" + coordName + "-Y", top);
                        registryKey.Close();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes invalid characters instead of replacing them. For example, "A/B:C" becomes
        /// "ABC", and a name made only of such characters becomes empty.
        /// </summary>
        public static string GetSafeProfilePathName(string profileName)
        {
            string safeName = profileName;

            foreach (char c in invalidProfileChars)
            {
                safeName = safeName.Replace(c.ToString(), "");
            }

            return safeName;
        }

        /// <summary>
        /// Builds &lt;esfFolder&gt;\eDocPrintPro\&lt;printer alt name&gt; from the printer's
        /// layout-page settings and creates each level if it is absent. It returns "" when the port
        /// object cannot be created, when the printer has no layout page, or when any later step
        /// throws. A message box appears only when the port object cannot be created.
        /// </summary>
        static public string SettingsFolder(string printer)
        {
            string esfFolder = "";

            Port ePort = null;
            try
            {
                ePort = (Port)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("34023581-E0C5-4605-B27E-7DDD5602342B")));
            }
            catch
            {
            }

            if (ePort == null)
            {
                MessageBox.Show(new ForeWnd(), eDocPluginSplitBarcode.Properties.Resources.InvalidEDocDriver, "eDoc Plugin SplitBarcode");
                return "";
            }

            try
            {
                ePort = (Port)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("34023581-E0C5-4605-B27E-7DDD5602342B")));
                if (ePort == null)
                {
                    return "";
                }

                LayoutPage eLayoutPage = ePort.GetLayoutPage(printer);
                if (eLayoutPage == null)
                {
                    return "";
                }

                eLayoutPage.ReadSettings();
                esfFolder = eLayoutPage.esfFolder + "\\eDocPrintPro";
                if (!Directory.Exists(esfFolder))
                {
                    Directory.CreateDirectory(esfFolder);
                }
                esfFolder = esfFolder + "\\" + GetPrinterAltName(printer);
                if (!Directory.Exists(esfFolder))
                {
                    Directory.CreateDirectory(esfFolder);
                }
            }
            catch
            {
                // Callers get no folder when one could not be created.
                esfFolder = "";
            }

            return esfFolder;
        }

        /// <summary>
        /// Appends a GalviVel subfolder to the common program files path. The folder is neither
        /// checked nor created.
        /// </summary>
        static public string GetGalviVel()
        {
            string programFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
            programFilesPath.TrimEnd('\\');
            programFilesPath = programFilesPath + "\\GalviVel";
            return programFilesPath;
        }

        public static void debugProg(string fn)
        {
        }

    }
}
