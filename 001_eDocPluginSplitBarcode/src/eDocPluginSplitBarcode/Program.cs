/*
 * Runs as a printer plugin program: it reads command-line switches, then installs or removes the
 * plugin, shows the settings form, or splits each listed PDF with the barcode-splitting processor.
 * For each file, SplitPDF copies the input into a fresh temp folder and subscribes
 * _processor_UpdateData, which records the real output and data folders and points the processor
 * at temp "out" and "data" subfolders instead. After processing, the files are optionally
 * compressed in place, then copied to the real folders by CopyOutFiles and CopyFile. The data
 * files have the copied file names rewritten first, and everything can also be zipped next to the
 * output path. The static fields carry this per-run state between SplitPDF, the callback and the
 * copy methods. ConfigParams keeps the chosen profile and two flags per printer in the registry.
 */
using Aspose.Cells;
using Ionic.Zip;
using Microsoft.Win32;
using PDFCompress;
using SBCComponent;
using SplitBarcodePrinterProfile;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using Vintasoft.Imaging.Pdf;

namespace eDocPluginSplitBarcode
{
    internal static class Program
    {
        /// <summary>
        /// Shared by Main, SplitPDF and CreateProfile. Its profilesFolder and flags stay at their
        /// initial values until LoadReg runs in Main.
        /// </summary>
        public static ConfigParams configParams = new ConfigParams();

        /// <summary>
        /// Temp folder that receives the split PDFs during the current SplitPDF call. It is set
        /// before ProcessFile so the callback can redirect into it.
        /// </summary>
        private static string _tempSplitOutFolder { get; set; }
        private static string _tempSplitDataFolder { get; set; }
        /// <summary>
        /// Reset to false at the start of each SplitPDF. The first UpdateData call captures the
        /// real folders, and later calls only reuse the redirected ones.
        /// </summary>
        private static bool isCalled { get; set; }
        /// <summary>
        /// When true, the first line of a newly produced CSV is dropped when it is appended to an
        /// existing one. _xlsxHeader does the same for the first sheet row.
        /// </summary>
        private static bool _csvHeader { get; set; }
        private static bool _xlsxHeader { get; set; }
        /// <summary>
        /// Output folder as the processor first reported it, before redirection. CopyOutFiles uses
        /// it as the target for the temp "out" files.
        /// </summary>
        private static string RealOutFolder { get; set; }
        /// <summary>
        /// Redirected paths that UpdateData hands back to the processor on every call after the
        /// first. This keeps all files of one run in the same temp tree.
        /// </summary>
        private static string _redirectedOutFolder { get; set; }
        private static string _redirectedDataFolder { get; set; }
        private static string RealOutDataFolder { get; set; }
        private static string _pdfPath { get; set; }
        /// <summary>
        /// Pairs of temp source path and final target path, added by CopyFile. CorrectFile
        /// substitutes them in the data files, so the out files must be copied before the data
        /// files.
        /// </summary>
        private static List<CorrectedOutNames> _list = new List<CorrectedOutNames>();
        /// <summary>
        /// From the template. When true, data files other than XML are appended to an existing
        /// target (CopyFile action 2) instead of overwriting it.
        /// </summary>
        private static bool _isSingleDataFile { get; set; } = false;
        /// <summary>
        /// CopyFile action for the split PDFs, taken from the template. Per CopyFile it is 0 to
        /// keep both, 1 to overwrite and 2 to append; it stays 0 until a template sets it.
        /// </summary>
        private static int _actionIfOutPdfExists { get; set; } = 0;

        /// <summary>
        /// Extensions without a leading dot. Only data-folder files whose extension is in this list
        /// are passed to the compressor.
        /// </summary>
        private static List<string> allowedExts = new List<string>("pdf,jpg,jpeg,png,bmp,tif,tiff,jp2,jpg2,jbig2,jb2,ico,pcx,gif,wmf,emf".ToLower().Split(','));
        /// <summary>
        /// Extension of the data files treated as CSV, including the dot. A template replaces it
        /// with "." plus its CsvExt value.
        /// </summary>
        private static string _csvExt { get; set; } = ".csv";
        /// <summary>
        /// Main returns 0 on every path. Problems during splitting are reported in a message box,
        /// not through the exit code.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                // A logging setup failure is ignored so the plugin still runs.
                Log2.Common.LogFileEx.Init("debug_log2");
            }
            catch
            {
            }

            bool configFlag = false;

            string[] infiles = null;
            string outFile = "";
            string titleArg = "";
            string eDocDataFolder = "";
            bool install = false;
            bool uninstall = false;

            IntPtr parentHWnd = IntPtr.Zero;
            string language = "";

            // Runs before any switch is parsed, so the default profile file exists before the
            // settings form or the processor needs it.
            CreateProfile();

            // Each argument is tested against the switch prefixes in this order and stops at the
            // first match. Matching is case-insensitive through GetParam, unknown arguments are
            // ignored, and a repeated switch overwrites the earlier value.
            for (int i = 0; i < args.Length; i++)
            {
                string value;

                value = GetParam(args[i], "/CONFIG");
                if (value != null)
                {
                    configFlag = true;
                    continue;
                }

                value = GetParam(args[i], "/INSTALL");
                if (value != null)
                {
                    install = true;
                    continue;
                }

                value = GetParam(args[i], "/REMOVE");
                if (value != null)
                {
                    uninstall = true;
                    continue;
                }

                value = GetParam(args[i], "/PARENTHWND=");
                if (value != null)
                {
                    long lparentHwnd = 0;
                    // An unparsable value leaves lparentHwnd at 0, so parentHWnd stays
                    // IntPtr.Zero.
                    long.TryParse(value, out lparentHwnd);
                    parentHWnd = (IntPtr)lparentHwnd;
                    continue;
                }

                value = GetParam(args[i], "/PRINTER=");
                if (value != null)
                {
                    // получим имя принтера аргументом
                    MyUtils.argPrinter = value;
                    // получим из PpdToXml совместимое имя описателя принтера в реестре
                    MyUtils.argPrinterAlt = MyUtils.GetPrinterAltName(value);
                    continue;
                }

                // /JOBID= and /NAME= are accepted, but their values are not used.
                value = GetParam(args[i], "/JOBID=");
                if (value != null)
                    continue;
                value = GetParam(args[i], "/FOLDER=");
                if (value != null)
                {
                    eDocDataFolder = value;
                    continue;
                }

                value = GetParam(args[i], "/NAME=");
                if (value != null)
                    continue;
                value = GetParam(args[i], "/CHAIN=");
                if (value != null)
                {
                    titleArg = value;
                    continue;
                }
                value = GetParam(args[i], "/LANG=");
                if (value != null)
                {
                    language = value;
                    continue;
                }

                value = GetParam(args[i], "/FILES=");
                if (value != null)
                {
                    // File names are separated by '|' and later resolved against /FOLDER=. For
                    // example, "/FILES=a.pdf|b.pdf" gives { "a.pdf", "b.pdf" }.
                    infiles = value.Split('|');
                    continue;
                }

                value = GetParam(args[i], "/OUTPUT=");
                if (value != null)
                {
                    outFile = value;
                    continue;
                }

                value = GetParam(args[i], "/INSTALL");
                if (value != null)
                {
                    install = true;
                    continue;
                }

                value = GetParam(args[i], "/REMOVE");
                if (value != null)
                {
                    uninstall = true;
                    continue;
                }

                value = GetParam(args[i], "/SILENTPLUGIN=");
                if (value != null)
                {
                    // An empty value counts as 0. Only exactly 1 turns silent mode on; "2" leaves
                    // it off.
                    if (value == "") value = "0";

                    PluginArguments.silentPlugin = false;
                    int vv = 0;
                    try { int.TryParse(value, out vv); } catch { }
                    PluginArguments.silentPlugin = vv == 1;

                    continue;
                }

                value = GetParam(args[i], "/FORCEADDPLUGIN=");
                // принудительно добавляется любой файл в модуль разделения
                if (value != null)
                {
                    if (value == "")
                        value = "0";

                    int vv = 0;
                    PluginArguments.forceAddPlugin = false;
                    try { int.TryParse(value, out vv); } catch { }
                    // Unlike /SILENTPLUGIN=, any nonzero number enables this, so "2" sets it true.
                    PluginArguments.forceAddPlugin = vv != 0;
                    continue;
                }

                value = GetParam(args[i], "/UILEVEL=");
                // режим обработки ошибок PluginArguments.uiLevel - текущий режим процесса
                if (value != null)
                {
                    // An empty value becomes 5. A value that does not parse makes int.TryParse
                    // write 0 into uiLevel.
                    if (value == "") value = "5";

                    try
                    {
                        int.TryParse(value, out PluginArguments.uiLevel);
                    }
                    catch { }
                    continue;
                }



            }

            // Only "de" and "en" change the thread cultures. For any other value, language is
            // derived from the first two letters of the current UI culture name, and the cultures
            // are left as they are.
            if (language.ToLower() == "de")
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
            }
            else if (language.ToLower() == "en")
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            }
            else
            {
                if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.Substring(0, 2).ToLower() == "de")
                    language = "de";
                else
                    language = "en";
            }
            // The plugin metadata is filled in before the install and remove branches.
            PluginArguments.pluginName = eDocPluginSplitBarcode.Properties.Resources.pluginTitle;
            PluginArguments.pluginDescription = eDocPluginSplitBarcode.Properties.Resources.pluginDescription;
            PluginArguments.extensions = @"pdf";
            PluginArguments.hasUI = true;

            if (install)
            {
                PluginInstall p = new PluginInstall();
                p.Install();
                return 0;
            }

            if (uninstall)
            {
                PluginInstall p = new PluginInstall();
                p.Uninstall();
                return 0;
            }

            // LoadReg builds its registry key and profile lookup from MyUtils.argPrinter and
            // argPrinterAlt, so it must run after /PRINTER= has been parsed.
            configParams.LoadReg();
            // Settings mode: the form runs as the main window, and its last position is saved
            // afterwards. A stored position of 0,0 means none was saved, so the form is centered.
            if (configFlag)
            {
                int l = 0;
                int t = 0;
                MyUtils.GetRegCoords("Settings", ref l, ref t);

                FConfig config = new FConfig(new ForeWnd(), configParams, configFlag, titleArg);

                if (l == 0 && t == 0)
                {
                    config.StartPosition = FormStartPosition.CenterScreen;
                }
                else
                {
                    config.StartPosition = FormStartPosition.Manual;
                    config.Left = l;
                    config.Top = t;
                }

                Application.Run(config);

                MyUtils.SaveRegCoords("Settings", config.Left, config.Top);

                return 0;
            }

            // When profile selection is allowed, the same form is shown modally before splitting
            // and can change configParams. Any result other than OK ends the run without
            // processing a file.
            if (configParams.bAllowSelectProfile)
            {
                int l = 0;
                int t = 0;
                MyUtils.GetRegCoords("Settings", ref l, ref t);

                FConfig config = new FConfig(new ForeWnd(), configParams, configFlag, titleArg);
                if (l == 0 && t == 0)
                {
                    config.StartPosition = FormStartPosition.CenterScreen;
                }
                else
                {
                    config.StartPosition = FormStartPosition.Manual;
                    config.Left = l;
                    config.Top = t;
                }

                config.ShowDialog();
                MyUtils.SaveRegCoords("Settings", config.Left, config.Top);

                if (config.DialogResult != DialogResult.OK)
                    return 0;


            }

            // Without /FILES= there is nothing to split.
            if (infiles == null)
                return 0;

            List<string> messages = new List<string>();
            foreach (var item in infiles)
            {
                // Each name is joined to the /FOLDER= value with a backslash. Names whose file
                // does not exist are skipped without a message.
                var inFile = eDocDataFolder + @"\" + item;
                if (File.Exists(inFile))
                {
                    // With a /CHAIN= value, that value is used as a registry value name holding a
                    // profile for the chain. When the value is missing, the current profile is
                    // kept. This is re-read for every file.
                    if (!string.IsNullOrWhiteSpace(titleArg))
                    {
                        using (RegistryKey rk = Registry.CurrentUser.CreateSubKey("SOFTWARE\\GalviVel\\eDocPrintPro\\SplitBarcode"))
                        {
                            configParams.currentProfile = rk.GetValue(titleArg, configParams.currentProfile).ToString();
                        }
                    }
                    // SplitPDF returns an empty string on success. Any other text is collected
                    // together with the input path.
                    string msg = SplitPDF(inFile, outFile, configParams);
                    if (msg.Length > 0)
                        messages.Add(msg + " - " + inFile);
                }
            }
            // All collected errors are joined with CRLF and shown together in one message box.
            if (messages.Count > 0)
            {
                string ss = "";
                foreach (var m in messages)
                {
                    ss += m + "\r\n";
                }
                MessageBox.Show(ss);
            }

            return 0;
        }

        /// <summary>
        /// Processes one PDF through a temp folder and returns "" on success or an error text.
        /// Processing, compression, copy and zip steps run in that order. A failure before the copy
        /// step means nothing reaches the real folders. The temp folder is deleted whatever
        /// happens.
        /// </summary>
        private static string SplitPDF(String pdfPath, string output, ConfigParams cp)
        {
            // A new GUID per call gives every run its own temp root, so parallel or repeated runs
            // do not share files.
            string RootTempFolder = Path.Combine(Path.GetTempPath(), "GalviVel", eDocPluginSplitBarcode.Properties.Resources.AppName, Guid.NewGuid().ToString().Trim(new char[] { '{', '}' }));
            if (!Directory.Exists(RootTempFolder))
            {
                try { Directory.CreateDirectory(RootTempFolder); } catch { }
            }

            try
            {
                // The input is copied under the file name of the /OUTPUT= path, so the processor
                // sees that name. If the copy fails, pdfPath keeps pointing at the original input.
                File.Copy(pdfPath, Path.Combine(RootTempFolder, Path.GetFileName(output)), true);
                pdfPath = Path.Combine(RootTempFolder, Path.GetFileName(output));
            }
            catch { }

            // The shared per-run state is reset before the processor runs, because the UpdateData
            // callback and CopyOutFiles read it.
            _pdfPath = pdfPath;
            _list = new List<CorrectedOutNames>();
            isCalled = false;
            _tempSplitOutFolder = Path.Combine(RootTempFolder, "out");
            _tempSplitDataFolder = Path.Combine(RootTempFolder, "data");
            if (!Directory.Exists(_tempSplitOutFolder))
            {
                try { Directory.CreateDirectory(_tempSplitOutFolder); } catch { }
            }
            else ClearFolder(_tempSplitOutFolder);
            if (!Directory.Exists(_tempSplitDataFolder))
            {
                try { Directory.CreateDirectory(_tempSplitDataFolder); } catch { }
            }
            else ClearFolder(_tempSplitDataFolder);

            // The processor is unlocked according to two SysInfo checks; either one returning true
            // is enough.
            SBCProcessor.Unlock(SysInfo.CheckInfo("7SB", 0) || SysInfo.CheckInfo("7SB", 1));
            SBCProcessor processor = new SBCProcessor();
            processor.LoadProfile(cp.currentProfile);
            // The callback is attached before ProcessFile, so the processor's output and data
            // folders are redirected into the temp tree from the first file onward.
            processor.UpdateData += new SBCComponent.SBCProcessor.UpdateDataDelegate(_processor_UpdateData);

            SBCComponent.ProcessingResults pr = null;
            string msg = "";
            try
            {
                pr = processor.ProcessFile(pdfPath);
                if (pr.Success)
                {
                    // Template settings override the per-run copy behaviour. Without a template,
                    // these static fields keep the values they already hold: the defaults on the
                    // first run, otherwise those of the previous file.
                    if (!String.IsNullOrEmpty(pr.Template))
                    {
                        SbcTemplate template = new SbcTemplate();
                        template.Load(pr.Template, "");
                        _isSingleDataFile = template.Single;
                        _actionIfOutPdfExists = template.Existing;
                        _csvExt = "." + template.CsvExt;
                        _csvHeader = template.CsvHeader;
                        _xlsxHeader = template.XlsxHeader;
                    }

                    Dictionary<string, string> appData = processor.ApplicationData;
                    //Добавим сжатие файла
                    if (appData.ContainsKey("is-compress") && appData["is-compress"].ToLower() == "true" && appData.ContainsKey("profile-compress"))
                    {
                        string compress_profile = appData["profile-compress"];

                        if (!string.IsNullOrWhiteSpace(compress_profile))
                        {
                            if (SysInfo.CheckInfo("7SB", 1))
                                PDFCompress.PDFCompressor.Unlock(true);
                            // Split PDFs are compressed in place. The first failure throws, and
                            // the outer catch turns it into the returned message, so no files are
                            // copied.
                            var pdffiles = Directory.GetFiles(_tempSplitOutFolder, "*.pdf", SearchOption.AllDirectories);
                            foreach (var item in pdffiles)
                            {
                                string msgerror = "";
                                if (Path.GetExtension(item).ToLower() == ".pdf")
                                {
                                    if (!CompressPdfFile(item, compress_profile, ref msgerror))
                                        throw new Exception("Signature error: " + msgerror);
                                }
                            }

                            // Data files are compressed only if their extension is in allowedExts,
                            // with the same abort-on-failure rule.
                            var datafiles = Directory.GetFiles(_tempSplitDataFolder, "*.*", SearchOption.AllDirectories);
                            foreach (var item in datafiles)
                            {
                                string msgerror = "";
                                // The extension list has no leading dot, so it is dropped from the
                                // file's extension before the check.
                                if (allowedExts.Contains(Path.GetExtension(item).TrimStart('.').ToLower()))
                                {
                                    if (!CompressPdfFile(item, compress_profile, ref msgerror))
                                        throw new Exception("Signature error: " + msgerror);
                                }
                            }
                        }
                    }
                }
                else
                    throw new Exception("Signature error: " + pr.Error);

                try
                {
                    // Out files must be copied first. Their target names fill _list, which
                    // CorrectFile then uses to rewrite paths inside the data files.
                    CopyOutFiles(_tempSplitOutFolder, RootTempFolder, "out", RealOutFolder);
                    CopyOutFiles(_tempSplitDataFolder, RootTempFolder, "data", RealOutDataFolder);

                    if (configParams.bZipOutFiles)
                    {
                        // The zip is placed next to the output path and holds the files of both
                        // temp folders, subfolders included, stored flat without folders.
                        string outZipFile = Path.GetFileNameWithoutExtension(output) + ".zip";

                        string outZipPath = Path.Combine(Path.GetDirectoryName(output), outZipFile);

                        try
                        {
                            using (ZipFile z = new ZipFile())
                            {
                                var files = Directory.GetFiles(_tempSplitOutFolder, "*.*", SearchOption.AllDirectories);
                                foreach (string fn in files)
                                {
                                    z.AddFile(fn, "");
                                }
                                files = Directory.GetFiles(_tempSplitDataFolder, "*.*", SearchOption.AllDirectories);
                                foreach (string fn in files)
                                {
                                    z.AddFile(fn, "");
                                }
                                z.Save(outZipPath);
                            }
                        }
                        catch (Exception ex0)
                        {
                            // A zip failure only sets the returned message. The files already
                            // copied to the real folders stay.
                            msg = "Signature error: " + ex0.Message + "\n" + ex0.StackTrace;
                        }

                    }

                }
                catch (Exception ex)
                {
                    // A copy error is shown at once and then rethrown. The outer catch turns it
                    // into the returned message, so it is reported again at the end of Main.
                    MessageBox.Show(ex.Message);
                    throw new Exception("Signature error: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                msg = "Signature error: " + ex.Message + "\n" + ex.StackTrace;
            }
            finally
            {
                #region Delete temp folder
                // Temp cleanup runs on success and on failure; a failed delete is ignored.
                try
                {
                    Directory.Delete(RootTempFolder, true);
                }
                catch { }
                #endregion
            }
            return msg;
        }

        /// <summary>
        /// Copies every file under a temp folder, recursively, to its real folder. When outDir
        /// contains '%', the part before the first '%' replaces the temp-root\subfolder prefix, so
        /// subfolders created by the processor are kept. Otherwise all files land flat in outDir.
        /// The first failed copy throws, and the rest are skipped.
        /// </summary>
        private static void CopyOutFiles(string tempSplitOutFolder, string tempFolder, string subfolder, string outDir)
        {
            var files = Directory.GetFiles(tempSplitOutFolder, "*.*", SearchOption.AllDirectories);
            foreach (var tempoutfile in files)
            {
                string destFile = "";

                if (outDir.Contains('%'))
                    destFile = tempoutfile.Replace(Path.Combine(tempFolder, subfolder), outDir.Substring(0, outDir.IndexOf('%')));
                else
                    destFile = Path.Combine(outDir, Path.GetFileName(tempoutfile));

                // The target folder is created with rights for everyone if it is new. A false
                // result is not checked here; CopyFile tries again without the extra rights.
                TryCreateDirectory(Path.GetDirectoryName(destFile), true, true);

                string msg = "";
                // A data file is rewritten by CorrectFile before copying. It is appended (action
                // 2) only when the template asks for a single data file and it is not XML;
                // otherwise it overwrites (action 1).
                if (subfolder == "data")
                {
                    CorrectFile(_pdfPath, tempFolder, tempoutfile, destFile, _list);
                    msg = CopyFile(tempoutfile, destFile, _isSingleDataFile && Path.GetExtension(tempoutfile).ToLower() != ".xml" ? 2 : 1, _csvExt, _csvHeader, _xlsxHeader, ref _list);
                }
                else
                    msg = CopyFile(tempoutfile, destFile, _actionIfOutPdfExists, _csvExt, _csvHeader, _xlsxHeader, ref _list);

                if (!string.IsNullOrWhiteSpace(msg))
                    throw new Exception(msg);
            }
        }

        private static bool CreateDirectoryForFile(string dstFile, bool everyOnePrivilege)
        {
            return TryCreateDirectory(Path.GetDirectoryName(dstFile), true, everyOnePrivilege);
        }

        /// <summary>
        /// Returns false for a blank path or on any exception, and trueIfExists for an existing
        /// folder. For a new folder, the result follows AddEveryOnePrivilege when everyOnePrivilege
        /// is set, so it can be false even though the folder was created.
        /// </summary>
        private static bool TryCreateDirectory(string dir, bool trueIfExists, bool everyOnePrivilege)
        {
            if (string.IsNullOrWhiteSpace(dir))
                return false;
            try
            {
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                    if (everyOnePrivilege)
                    {
                        if (AddEveryOnePrivilege(dir))
                            return true;
                        else
                        {
                            return false;
                        }
                    }
                    else
                        return true;
                }
                else
                    return trueIfExists;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Adds an allow rule for the world SID with read, write, append, attribute, execute,
        /// delete, read-permission and synchronize rights. The rule is inherited by files and
        /// subfolders. Any failure returns false.
        /// </summary>
        private static bool AddEveryOnePrivilege(string dir)
        {
            try
            {
                DirectorySecurity ds = Directory.GetAccessControl(dir);
                // Using this instead of the "Everyone" string means we work on non-English systems.
                SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                ds.AddAccessRule(new FileSystemAccessRule(everyone, FileSystemRights.ReadData | FileSystemRights.WriteData | FileSystemRights.AppendData | FileSystemRights.ReadExtendedAttributes | FileSystemRights.WriteExtendedAttributes | FileSystemRights.ExecuteFile | FileSystemRights.ReadAttributes | FileSystemRights.WriteAttributes | FileSystemRights.Delete | FileSystemRights.ReadPermissions | FileSystemRights.Synchronize, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.None, AccessControlType.Allow));
                Directory.SetAccessControl(dir, ds);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// action 0 keeps both files by adding "(n)" to the name, 1 overwrites, 2 appends PDF
        /// pages, CSV lines or XLSX rows to an existing target. Any other value copies nothing but
        /// still records the name pair. If the target folder cannot be created, nothing is copied
        /// and the error text is returned; a target with no folder at all is skipped with an empty
        /// string.
        /// </summary>
        private static string CopyFile(string inFile, string outFile, int action, string csvExt, bool csvHeader, bool xlsxHeader, ref List<CorrectedOutNames> list)
        {
            if (!CreateDirectoryForFile(outFile, false))
                return string.IsNullOrWhiteSpace(Path.GetDirectoryName(outFile)) ? "" : "Cannot create folder " + Path.GetDirectoryName(outFile);

            // Finds a free name by numbering. For example, if scan.pdf exists, scan(1).pdf and
            // then scan(2).pdf are tried until one does not exist.
            if (action == 0 && File.Exists(outFile))
            {
                int i = 0;
                string path;
                do
                {
                    i++;
                    path = Path.Combine(Path.GetDirectoryName(outFile), Path.GetFileNameWithoutExtension(outFile) + "(" + i.ToString() + ")" + Path.GetExtension(outFile));
                } while (File.Exists(Path.Combine(inFile, path)));
                outFile = path;
            }

            try
            {
                if (action == 0)
                {
                    // Copying without overwrite means a target that appeared meanwhile makes
                    // File.Copy throw, and the message is returned.
                    File.Copy(inFile, outFile, false);
                }
                else if (action == 1)
                {
                    File.Copy(inFile, outFile, true);
                }
                else if (action == 2)
                {
                    // Appending needs an existing target. If there is none, the file is copied as
                    // new.
                    if (File.Exists(outFile))
                    {
                        string ext = Path.GetExtension(inFile).ToLower();
                        if (ext == ".pdf")
                        {
                            // The existing target is opened and the new pages are added after its
                            // own pages.
                            using (PdfDocument resultDocument = new PdfDocument(outFile, FileMode.Open, new PdfFormat("1.6", true, true)))
                            using (PdfDocument appendDocument = new PdfDocument(inFile, true))
                            {
                                resultDocument.Pages.AddRange(appendDocument.Pages.ToArray());
                                resultDocument.SaveChanges();
                            }
                        }
                        else if (ext == ".csv" || ext == csvExt)
                        {
                            // With a header, the first line of the new CSV is skipped and the
                            // remaining lines are appended. For example, a three-line file adds
                            // two lines.
                            if (csvHeader)
                            {
                                StringBuilder sb = new StringBuilder();
                                using (StreamReader sr = new StreamReader(inFile))
                                {
                                    //headers skip
                                    sr.ReadLine();
                                    //lines from out csv
                                    while (!sr.EndOfStream)
                                    {
                                        sb.AppendLine(sr.ReadLine());
                                    }
                                }
                                File.AppendAllText(outFile, sb.ToString());
                            }
                            else
                            {
                                // Without a header, the whole new CSV text is appended unchanged.
                                File.AppendAllText(outFile, File.ReadAllText(inFile));
                            }
                        }
                        else if (ext == ".xlsx")
                        {
                            // Open the new and the existing Excel files.
                            Workbook wbNew = new Workbook(inFile);
                            Workbook wbExisting = new Workbook(outFile);

                            // The result is a fresh workbook holding only the first sheet of each
                            // input. The existing sheet's used range is copied at its own
                            // position, and the new sheet's range starts at row index rowCount.
                            Workbook wbResult = new Workbook();
                            wbResult.Worksheets[0].Name = wbNew.Worksheets[0].Name;
                            Aspose.Cells.Worksheet wsResult = wbResult.Worksheets[0];

                            //First worksheet copy
                            int rowCount = 0;
                            Aspose.Cells.Range range = wbExisting.Worksheets[0].Cells.MaxDisplayRange;

                            wsResult.Cells.CreateRange(range.FirstRow, range.FirstColumn, range.RowCount, range.ColumnCount).Copy(range);
                            // rowCount is the row count of the existing range. For example, an
                            // existing A1:C10 gives 10, so the new rows start at the eleventh row.
                            rowCount += range.RowCount;
                            //Second worksheet copy
                            Aspose.Cells.Worksheet ws = wbNew.Worksheets[0];
                            range = ws.Cells.MaxDisplayRange;
                            if (xlsxHeader)
                            {
                                // The header row is dropped only when the range starts at A1. For
                                // example, "A1:C5" becomes "A2" + ":C5" = "A2:C5".
                                range = ws.Cells.CreateRange(range.Address.StartsWith("A1:") ? "A2" + range.Address.Substring(2) : range.Address);
                            }

                            wsResult.Cells.CreateRange(rowCount, range.FirstColumn, range.RowCount, range.ColumnCount).Copy(range);
                            wsResult.AutoFitColumns();
                            // The target is overwritten with the merged workbook. Its sheet takes
                            // the name of the new file's first sheet.
                            wbResult.Save(outFile);
                        }
                    }
                    else
                    {
                        File.Copy(inFile, outFile, false);
                    }
                }

                // The pair is recorded with the final target name, including a "(n)" name chosen
                // above, for every action that reaches this point.
                list.Add(new CorrectedOutNames(inFile, outFile));
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Rewrites a temp data file in place before it is copied. Files with _csvExt or .xml have
        /// their text edited, .xlsx files their cells and links, and other files are left
        /// untouched. Only the temp file is changed.
        /// </summary>
        private static void CorrectFile(string infile, string tempFolder, string tempoutfile, string outfile, List<CorrectedOutNames> list)
        {
            string ext = Path.GetExtension(tempoutfile).ToLower();
            // The CSV test uses _csvExt alone, so a plain ".csv" file is edited here only when
            // _csvExt is ".csv".
            if (ext == _csvExt || ext == ".xml")
            {
                StreamReader sr = new StreamReader(tempoutfile);
                string text = sr.ReadToEnd();
                sr.Close();
                // Every "\data\" in the text becomes "\out\" first. The recorded path pairs are
                // then substituted in the order they were added.
                text = text.Replace("\\data\\", "\\out\\");
                if (list != null && list.Any())
                {
                    foreach (var item in list)
                    {
                        text = text.Replace(item.OldName, item.NewName);
                    }
                }

                StreamWriter sw = new StreamWriter(tempoutfile);
                sw.Write(text);
                sw.Close();

            }
            else if (ext == ".xlsx")
            {
                // Open an existing Excel file.
                Workbook wb = new Workbook(tempoutfile);

                ReplaceOptions options = new ReplaceOptions();
                // Replacement ignores case and also changes a name that appears as part of a
                // cell's text.
                options.CaseSensitive = false;
                options.MatchEntireCellContents = false;

                if (list != null && list.Any())
                {
                    foreach (var item in list)
                    {
                        wb.Replace(item.OldName, item.NewName, options);
                    }
                }

                // Hyperlink addresses on the first sheet are compared with spaces written as %20,
                // and must match exactly. For example, "C:\T\out\my scan.pdf" is looked up as
                // "C:\T\out\my%20scan.pdf".
                if (list != null && list.Any())
                {
                    Aspose.Cells.Worksheet ws = wb.Worksheets[0];
                    int count = ws.Hyperlinks.Count;

                    foreach (var item in list)
                    {
                        for (int j = 0; j < count; j++)
                        {
                            Aspose.Cells.Hyperlink link = ws.Hyperlinks[j];
                            if (link.Address == item.OldName.Replace(" ", "%20")) link.Address = item.NewName.Replace(" ", "%20");
                        }
                    }
                }

                wb.Worksheets[0].AutoFitColumns();
                wb.Save(tempoutfile);
            }
        }

        /// <summary>
        /// Best-effort emptying of a folder: each file is set to Normal attributes before deletion
        /// so read-only files can go, then each subfolder is deleted recursively. Single failures
        /// are ignored.
        /// </summary>
        private static void ClearFolder(string path)
        {
            DirectoryInfo dir = new DirectoryInfo(path);
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                try
                {
                    File.SetAttributes(file.FullName, FileAttributes.Normal);
                    file.Delete();
                }
                catch { }
            }
            DirectoryInfo[] dirs = dir.GetDirectories();
            foreach (DirectoryInfo folder in dirs)
            {
                try
                {
                    folder.Delete(true);
                }
                catch { }
            }
        }

        private static bool CompressPdfFile(string inPath, string profile, ref string error)
        {
            if (!CompressPdf(inPath, profile, out error))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compresses a file onto itself: same input and output path, empty suffix. It uses a
        /// profile from the PDFCompressor folder under the processor's profiles folder.
        /// </summary>
        private static bool CompressPdf(String inFile, string profile, out string error)
        {
            var compressor = new PDFCompressor();
            compressor.ProfilesFolder = Path.Combine(SBCComponent.SBCProcessor.ProfilesFolder, "PDFCompressor");
            compressor.LoadProfile(profile);

            compressor.Suffix = string.Empty;
            PdfCompressionResult rez = new PdfCompressionResult();
            var pp = compressor.Compress(inFile, inFile, rez);
            error = compressor.Errors.ToString();
            // Returns false only when Compress returns 0, errors are present, and at least one
            // error text lacks "compressed". For example, pp 0 with one error "file compressed"
            // gives true, and any nonzero pp also gives true.
            if (pp == 0)
            {
                if (HasCompressionErrors(ref compressor, ref rez))
                {
                    foreach (var item in compressor.Errors)
                    {
                        if (item.LastIndexOf("compressed") < 0)
                        {
                            return false;
                        }
                    }

                }
                else

                    return true;
            }
            return true;

        }

        /// <summary>
        /// True when the compressor lists any error or the result carries a non-blank Error text.
        /// </summary>
        private static bool HasCompressionErrors(ref PDFCompressor compressor, ref PdfCompressionResult compressRez)
        {
            if (!compressor.Errors.Any() && String.IsNullOrWhiteSpace(compressRez.Error))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called by the processor with its metadata and folders by reference. On the first call of
        /// a run it saves the real folders. If a folder contains '%', the part from the first '%'
        /// on is placed under the temp folder, for example "D:\Out\%x%" becomes temp "out\%x%".
        /// Without '%', the temp folder is used. Later calls reuse those redirected paths.
        /// </summary>
        private static void _processor_UpdateData(string filePath, ref string title, ref string author, ref string subject, ref string keywords, ref string application, ref string producer, ref string outFolder, ref string dataFolder)
        {
            if (!isCalled)
            {
                RealOutFolder = outFolder;
                outFolder = _redirectedOutFolder = outFolder.Contains("%") ? Path.Combine(_tempSplitOutFolder, outFolder.Substring(outFolder.IndexOf("%"))) : _tempSplitOutFolder;
                RealOutDataFolder = dataFolder;
                dataFolder = _redirectedDataFolder = dataFolder.Contains("%") ? Path.Combine(_tempSplitDataFolder, dataFolder.Substring(dataFolder.IndexOf("%"))) : _tempSplitDataFolder;
            }
            else
            {
                outFolder = _redirectedOutFolder;
                dataFolder = _redirectedDataFolder;
            }
            // The application and producer fields are overwritten on every call, whatever the
            // profile set.
            application = eDocPluginSplitBarcode.Properties.Resources.AppName;
            producer = eDocPluginSplitBarcode.Properties.Resources.AppName + " - www.example-vendor.example";
            isCalled = true;
        }

        /// <summary>
        /// Makes sure default.psb exists in the processor's profiles folder. If no profile named
        /// profilename exists (ignoring case) and configParams.profilesFolder is set, it saves a
        /// copy of default.psb under that name. Errors are shown in a message box and not rethrown.
        /// </summary>
        public static void CreateProfile(string profilename = "default")
        {
            try
            {
                SBCComponent.SBCProcessor processor = new SBCComponent.SBCProcessor();
                string path = Path.Combine(SBCComponent.SBCProcessor.ProfilesFolder, "default.psb");
                if (!File.Exists(path)) processor.CreateDefaultProfile();

                var profiles = processor.GetProfiles();
                if (profiles != null)
                {
                    bool exists = false;
                    foreach (string p in profiles)
                    {
                        if (p.ToLower() == profilename.ToLower())
                        {
                            exists = true;
                            break;
                        }
                    }
                    if (!exists && !String.IsNullOrWhiteSpace(configParams.profilesFolder))
                    {
                        try
                        {
                            processor.Load(path);
                            processor.SaveProfile(profilename);
                        }
                        catch { }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private static string GetIniPath(Interop.eDocPort.Port ePort, string prnName)
        {
            // The trailing backslash is trimmed first so the joined path has a single separator.
            return ePort.GetInstallFolder(prnName).TrimEnd('\\') + "\\Plugins\\SplitBarcode.ini";
        }

        /// <summary>
        /// Case-insensitive prefix match that returns the rest of the argument in its original
        /// case, with surrounding quotes trimmed. An exact match returns "" and a non-match returns
        /// null. For example, "/folder=\"C:\Data\"" with "/FOLDER=" gives C:\Data.
        /// </summary>
        private static string GetParam(string arg, string param)
        {
            string upper = arg.ToUpper();
            if (upper.Length >= param.Length && upper.Substring(0, param.Length) == param)
            {
                if (upper.Length == param.Length)
                    return "";
                else
                    return arg.Substring(param.Length).Trim('"');
            }
            return null;
        }

        /// <summary>
        /// Loads mcl1.dll from the MyUtils.GetGalviVel folder, creates m1.M1 by reflection with the
        /// three arguments, and calls V. Returns true only when V's result converts to 2 or 3; any
        /// exception is shown and gives false.
        /// </summary>
        private static bool Test(string appID, int i0, int i1)
        {
            try
            {
                Assembly asm1 = Assembly.LoadFile(Path.Combine(MyUtils.GetGalviVel(), "mcl1.dll"));
                if (asm1 == null)
                    return false;

                object checker = asm1.CreateInstance("m1.M1", true, BindingFlags.CreateInstance, null, new object[] { appID, i0, i1 }, CultureInfo.InvariantCulture, null);
                int result = Convert.ToInt32(checker.GetType().InvokeMember("V", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, checker, new object[] { }));
                return result == 2 || result == 3;
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }
    }

    /// <summary>
    /// Holds the chosen profile, the profile-selection and zip flags, and the profiles folder, all
    /// keyed by the /PRINTER= names in MyUtils.
    /// </summary>
    public class ConfigParams
    {
        public string currentProfile = "";
        public bool bAllowSelectProfile;
        public bool bZipOutFiles;
        public string profilesFolder = "";
        /// <summary>
        /// The profile comes from the printer profile store. A blank processor profiles folder is
        /// replaced by CommonApplicationData\argPrinterAlt and stored back. The flags are read as
        /// DWORDs from HKCU regPath\argPrinterAlt; a missing key or non-integer value leaves them
        /// false, because the exceptions are caught.
        /// </summary>
        public void LoadReg()
        {
            SplitBarcodePrinterProfile.PrinterProfile pp = new SplitBarcodePrinterProfile.PrinterProfile();

            currentProfile = pp.GetPrinterProfile(MyUtils.argPrinter);

            profilesFolder = SBCComponent.SBCProcessor.ProfilesFolder;
            if (profilesFolder.Trim().Length == 0)
            {
                profilesFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\" + MyUtils.argPrinterAlt;
                pp.SetProfilesFolder(MyUtils.argPrinter, profilesFolder);
            }

            try
            {
                string keyPath = MyUtils.regPath + "\\" + MyUtils.argPrinterAlt;
                using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(keyPath))
                {
                    int n = 0;
                    try
                    {
                        n = (int)rk.GetValue("allow-select-profile", 0);
                    }
                    catch { }
                    bAllowSelectProfile = n != 0;
                    n = 0;
                    try
                    {
                        n = (int)rk.GetValue("zip-outfiles", 0);
                    }
                    catch { }
                    bZipOutFiles = n != 0;

                    rk.Close();

                }
            }
            catch { }
        }

        /// <summary>
        /// Stores the profile in the printer profile store, and the two flags as 1 or 0 plus the
        /// folder under HKCU regPath\argPrinterAlt. The folder uses the value name "profiles -
        /// folder" exactly as written. Errors are shown in a message box.
        /// </summary>
        public void SaveReg()
        {
            SplitBarcodePrinterProfile.PrinterProfile pp = new SplitBarcodePrinterProfile.PrinterProfile();
            pp.SetPrinterProfile(MyUtils.argPrinter, currentProfile);

            string keyPath = MyUtils.regPath + "\\" + MyUtils.argPrinterAlt;
            try
            {
                using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(keyPath))
                {
                    if (rk != null)
                    {
                        rk.SetValue("zip-outfiles", bZipOutFiles ? 1 : 0);
                        rk.SetValue("allow-select-profile", bAllowSelectProfile ? 1 : 0);
                        rk.SetValue("profiles - folder", profilesFolder);
                        rk.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(new ForeWnd(), ex.Message, "eDoc Plugin SplitBarcode");
            }
        }
    }
}
