/*
 * Console example for PrinterProfile. It calls SetProfilesFolder and SetPrinterProfile for one
 * printer, prints what GetProfilesFolder and GetPrinterProfile return, then lists the profiles by
 * index. Missing arguments fall back to "Printer 1" and "default", and the folder is always
 * SBCProcessor.ProfilesFolder.
 */
using System;
using SBCComponent;
using SplitBarcodePrinterProfile;

namespace PrinterProfileExample
{
    /// <summary>
    /// Sets a printer's profiles folder and profile, reads them back and lists the profiles.
    /// Usage: PrinterProfileExample.exe ["printer name"] [profile]
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            string printer = args.Length > 0 ? args[0] : "Printer 1";
            string profile = args.Length > 1 ? args[1] : "default";
            string folder = SBCProcessor.ProfilesFolder;

            PrinterProfile printerProfile = new PrinterProfile();
            printerProfile.SetProfilesFolder(printer, folder);
            printerProfile.SetPrinterProfile(printer, profile);

            Console.WriteLine("Printer:         " + printer);
            Console.WriteLine("Profiles folder: " + printerProfile.GetProfilesFolder(printer));
            Console.WriteLine("Profile:         " + printerProfile.GetPrinterProfile(printer));

            // Count and names come from the same folder that was just set, for indices 0 to count
            // - 1.
            int count = printerProfile.GetProfileCount(printer, folder);
            Console.WriteLine("Profiles:        " + count);
            for (int i = 0; i < count; i++)
            {
                Console.WriteLine("  " + i + ": " + printerProfile.GetProfileName(printer, folder, i));
            }
        }
    }
}
