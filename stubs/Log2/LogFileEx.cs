// Stand-in for the Log2 logging library: Init only names the log file, <temp>/<name>.log.
using System.IO;

namespace Log2.Common
{
    public static class LogFileEx
    {
        public static string FileName { get; private set; }

        public static void Init(string name)
        {
            FileName = Path.Combine(Path.GetTempPath(), name + ".log");
        }
    }
}
