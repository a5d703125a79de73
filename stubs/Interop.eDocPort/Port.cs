// Stand-in for the printer driver's COM interop assembly Interop.eDocPort: declarations only,
// the driver's COM server is not on this machine.
namespace Interop.eDocPort
{
    public interface Port
    {
        LayoutPage GetLayoutPage(string printerName);
        string GetInstallFolder(string printerName);
        int GetPrintersCount();
        string GetPrinterNameFromIndex(short index);
    }

    public interface LayoutPage
    {
        void ReadSettings();
        string esfFolder { get; }
    }
}
