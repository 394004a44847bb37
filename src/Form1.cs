/*
 * Runs a two-step setup wizard. On load it picks Turkish or English texts from the UI culture,
 * downloads a JSON configuration and proposes an install folder on the root of the user profile's
 * drive. The install button checks the folder and its free space, then starts an asynchronous zip
 * download; the progress and completion handlers do the rest on the UI thread. On completion the
 * handler stops the listed services, extracts the zip into a fresh temp folder and copies the
 * files named in setupinfo.json. It may also register DLLs, create shortcuts, install LocalDB,
 * restart services, copy a language file and add an uninstall entry. The config field, the temp
 * folder path and the msg strings are shared state, and each is set before any code reads it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using C1.C1Zip;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace dorrirel
{
    /// <summary>
    /// Setup sihirbazı formu.
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// Uzaktaki setupconfig.json dosyasının içeriğine karşılık gelen sınıf.
        /// </summary>
        public class RemoteConfig
        {
            /// <summary>
            /// Used as the window title prefix, the default install folder name, the Start Menu
            /// subfolder for shortcuts and the name of the uninstall registry key.
            /// </summary>
            public string programAdi { get; set; }
            /// <summary>
            /// File name appended to the download base URL and later opened from the temp folder;
            /// this one is used on 32-bit Windows and zipDosya64 on 64-bit Windows.
            /// </summary>
            public string zipDosya32 { get; set; }
            public string zipDosya64 { get; set; }
            /// <summary>
            /// Only the text "evet", compared case-insensitively, turns on the LocalDB step; null,
            /// empty or any other value skips it.
            /// </summary>
            public string sqllocaldbKur { get; set; }
            /// <summary>
            /// Extra msiexec arguments, appended after the /i "msi path" part of the command line.
            /// </summary>
            public string sqllocaldbPrm1 { get; set; }
            /// <summary>
            /// Version folder name that GetLocalDBPath inserts as Microsoft SQL
            /// Server\&lt;version&gt;\Tools\Binn\sqllocaldb.exe; null or empty makes that method
            /// throw.
            /// </summary>
            public string sqllocaldbPrm2 { get; set; }
            /// <summary>
            /// Argument strings separated by "||", each passed whole to its own sqllocaldb.exe run,
            /// in order.
            /// </summary>
            public string sqllocaldbPrm3 { get; set; }
            /// <summary>
            /// Service names separated by "||"; each is stopped before extraction and started again
            /// after the install steps.
            /// </summary>
            public string stopStartServis { get; set; }
            /// <summary>
            /// Two-letter language codes separated by "||", compared with the first two letters of
            /// the current UI culture name.
            /// </summary>
            public string dilKopyala { get; set; }
            /// <summary>
            /// Like sqllocaldbKur, only "evet" (any case) writes the uninstall registry entry.
            /// </summary>
            public string uninstall { get; set; }
            /// <summary>
            /// Completion text shown in label4 for Turkish; sonMsgEng is used for every other
            /// culture.
            /// </summary>
            public string sonMsgTrk { get; set; }
            public string sonMsgEng { get; set; }
        }

        /// <summary>
        /// Stays null until Form1_Load assigns it, and stays null if the download or parse fails;
        /// the click and download handlers read it without a check.
        /// </summary>
        private RemoteConfig config;

        // Temp klasör yolu (zip dosyasının açılacağı geçici klasör)
        private string tempFolder = "";

        //---------------------------------------------------------------------
        // Genel Değişkenler
        //---------------------------------------------------------------------
        private bool turkce = true; // Türkçe / İngilizce bilgisi

        // Dile bağlı mesajlar
        private string messageTitle = "";
        /// <summary>
        /// These fields stay empty strings until dilBilgisi runs, so a message box shown before
        /// Form1_Load would have no text; each number keeps the same meaning in both languages.
        /// </summary>
        private string msg1 = "";
        private string msg2 = "";
        private string msg3 = "";
        private string msg4 = "";
        private string msg5 = "";
        private string msg6 = "";
        private string msg7 = "";
        private string msg8 = "";
        private string msg9 = "";
        private string msg10 = "";
        private string msg11 = "";
        private string msg12 = "";
        private string msg13 = "";
        private string msg14 = "";
        private string msg15 = "";
        private string msg16 = "";
        private string msg17 = "";
        private string msg18 = "";
        private string msg19 = "";
        private string msg20 = "";

        //---------------------------------------------------------------------
        // Dil Bilgisi Kontrolü
        //---------------------------------------------------------------------

        /// <summary>
        /// Seçili kültüre göre (ör. tr-TR, en-US) turkce bayrağı ve mesajlar ayarlanır.
        /// </summary>
        private void dilBilgisi()
        {
            // Only the exact name "tr-TR" selects Turkish; any other name, such as en-US or de-DE,
            // selects English.
            var currentCulture = Thread.CurrentThread.CurrentUICulture;
            if (currentCulture.Name == "tr-TR")
            {
                // turkce is read later by the free-space label, the Form1_Load button captions and
                // the choice of completion message.
                turkce = true;
                messageTitle = "Kurulum Sihirbazı";
                msg1 = "Yapılandırma dosyası yüklenemedi!";
                msg2 = "Yapılandırma dosyası kaydedilemedi!";
                msg3 = "Geçersiz klasör yolu:";
                msg4 = "Seçilen sürücüde yeterli boş alan yok!";
                msg5 = "Gerekli:";
                msg6 = "Mevcut:";
                msg7 = "Disk bilgisi alınamadı!";
                msg8 = "Kurulum bilgisi dosyası bulunamadı!";
                msg9 = "Kayıt yapılamadı: ";
                msg10 = "Dosya kopyalanamadı: ";
                msg11 = "Hata oluştu:";
                msg12 = "sqllocaldb.exe yolu bulunamadı!";
                msg13 = "Kurulum dosyaları indiriliyor. Lütfen bekleyiniz.";
                msg14 = "Kurulum yapılıyor. Lütfen bekleyiniz.";
                msg15 = "Version parametresi boş olamaz!";
                msg16 = "Klasör yolu boş olamaz!";
                msg17 = "Seçilen sürücüyü bulamıyoruz!";
                msg18 = "Kayıt sırasında hata:";
                msg19 = "Yönetici izni gerekli:";
                msg20 = "regsvr32 çalıştırılamadı:";
            }
            else
            {
                turkce = false;
                messageTitle = "Setup Wizard";
                msg1 = "Configuration file could not be loaded!";
                msg2 = "Configuration file could not be saved!";
                msg3 = "Invalid folder path:";
                msg4 = "Not enough free space on the selected drive!";
                msg5 = "Required:";
                msg6 = "Available:";
                msg7 = "Disk information could not be retrieved!";
                msg8 = "Installation info file not found!";
                msg9 = "Registration failed: ";
                msg10 = "File could not be copied: ";
                msg11 = "An error occurred:";
                msg12 = "sqllocaldb.exe path not found!";
                msg13 = "Setup files are being downloaded. Please wait.";
                msg14 = "Installation in progress. Please wait.";
                msg15 = "The version parameter cannot be empty!";
                msg16 = "The folder path cannot be empty!";
                msg17 = "The selected drive cannot be found!";
                msg18 = "Error during registration:";
                msg19 = "Administrator permission required:";
                msg20 = "Failed to run regsvr32:";
            }
        }

        //---------------------------------------------------------------------
        // Remote Config Yükleyici
        //---------------------------------------------------------------------

        /// <summary>
        /// Uzak URL'den JSON formatlı setupconfig.json dosyasını indirir ve RemoteConfig nesnesine dönüştürür.
        /// </summary>
        /// <param name="url">Uzaktaki setupconfig.json dosyasının URL'si.</param>
        private RemoteConfig LoadRemoteConfig(string url)
        {
            // On any failure, such as a network error or malformed JSON, the catch shows msg1 with
            // the exception text, requests exit and returns null. Application.Exit does not stop
            // the caller, so Form1_Load must check for null.
            try
            {
                using (WebClient client = new WebClient())
                {
                    // DownloadString decodes the response with this encoding, so Turkish
                    // characters in the JSON come through intact.
                    client.Encoding = Encoding.UTF8;
                    string jsonText = client.DownloadString(url);
                    // JSON keys are matched to the property names; any key the JSON lacks leaves
                    // its property null, and the handlers treat null like an empty setting.
                    RemoteConfig configData = JsonConvert.DeserializeObject<RemoteConfig>(jsonText);
                    return configData;
                }
            }
            catch (Exception ex)
            {
                // msg1 and messageTitle are already set, because Form1_Load calls dilBilgisi
                // before this method.
                MessageBox.Show(msg1 + "\n" + ex.Message, messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
                return null;
            }
        }

        //---------------------------------------------------------------------
        // Remote Config Kaydetme
        //---------------------------------------------------------------------

        /// <summary>
        /// RemoteConfig nesnesini JSON formatında "setupconfig.json" olarak kaydeder.
        /// </summary>
        /// <param name="config">Kaydedilecek yapılandırma nesnesi.</param>
        /// <param name="savePath">Dosyanın kaydedileceği tam yol.</param>
        private void SaveRemoteConfig(RemoteConfig config, string savePath)
        {
            try
            {
                // Newtonsoft writes null properties as JSON nulls, so every field of the
                // downloaded config appears in the saved copy.
                string json = JsonConvert.SerializeObject(config, Formatting.Indented);
                // WriteAllText overwrites an existing file. The target folder already exists
                // because IsValidInstallPath created it before the download.
                File.WriteAllText(savePath, json, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                // A failure here only shows msg2; the install carries on with the next steps.
                MessageBox.Show(msg2 + "\n" + ex.Message, messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //---------------------------------------------------------------------
        // CreateShortcut
        //---------------------------------------------------------------------

        /// <summary>
        /// Kısayol oluşturur.
        /// </summary>
        private static void CreateShortcut(string name, string targetPath, string location, string iconPath, string tempFolder, string programAdi)
        {
            // iconPath is relative to the extracted temp folder and is used only if that file
            // exists; otherwise the shortcut keeps the target's default icon.
            string resolvedIconPath = null;
            if (!string.IsNullOrEmpty(iconPath))
            {
                string possible = Path.Combine(tempFolder, iconPath);
                if (File.Exists(possible))
                    resolvedIconPath = possible;
            }

            // The location is compared case-insensitively. Any value other than Desktop, StartMenu
            // or Both creates no shortcut, and a null location throws into the caller's per-file
            // catch.
            if (location.Equals("Desktop", StringComparison.OrdinalIgnoreCase))
            {
                // DesktopDirectory is the current user's desktop folder, so the shortcut is
                // per-user.
                string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                string shortcutPath = Path.Combine(desktopPath, name + ".lnk");

                // WshShell.CreateShortcut only builds the shortcut object in memory; nothing is
                // written until Save is called.
                var shell = new IWshRuntimeLibrary.WshShell();
                var shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutPath);
                shortcut.TargetPath = targetPath;
                // The working directory is the target's own folder, so relative paths used by the
                // installed program resolve against the install folder.
                shortcut.WorkingDirectory = Path.GetDirectoryName(targetPath);

                if (resolvedIconPath != null)
                    shortcut.IconLocation = resolvedIconPath;
                shortcut.Save();
            }
            else if (location.Equals("StartMenu", StringComparison.OrdinalIgnoreCase))
            {
                // StartMenu is the current user's Start Menu; CreateMenuShortcut places the link
                // in its Programs\<programAdi> subfolder.
                string startMenuPath = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);
                // Programs alt klasöründeki programAdi klasörüne kısayol oluşturuyoruz
                CreateMenuShortcut(startMenuPath, programAdi, name, targetPath, resolvedIconPath);
            }
            else if (location.Equals("Both", StringComparison.OrdinalIgnoreCase))
            {
                // Masaüstü kısayolu
                string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                // This branch repeats the Desktop branch and then also creates the Start Menu
                // link, so "Both" yields two .lnk files with the same target and icon.
                string shortcutPath = Path.Combine(desktopPath, name + ".lnk");
                var shell = new IWshRuntimeLibrary.WshShell();
                var shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutPath);
                shortcut.TargetPath = targetPath;
                shortcut.WorkingDirectory = Path.GetDirectoryName(targetPath);
                if (resolvedIconPath != null)
                    shortcut.IconLocation = resolvedIconPath;
                shortcut.Save();

                // Menü kısayolu: Başlat menüsünün Programs klasörü altında programAdi klasörüne
                string startMenuPath = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);
                CreateMenuShortcut(startMenuPath, programAdi, name, targetPath, resolvedIconPath);
            }
        }
        /// <summary>
        /// Builds &lt;shortcutDir&gt;\Programs\&lt;programAdi&gt;\&lt;name&gt;.lnk. For example,
        /// name "App" under the Start Menu becomes ...\Start
        /// Menu\Programs\&lt;programAdi&gt;\App.lnk.
        /// </summary>
        private static void CreateMenuShortcut(string shortcutDir, string programAdi, string name, string targetPath, string iconLocation)
        {
            // Örneğin: shortcutDir + "\\Programs" + "\\programAdi"
            string folder = Path.Combine(shortcutDir, "Programs", programAdi);
            // CreateDirectory does nothing if the folder exists, so several shortcuts can share
            // the same program folder.
            Directory.CreateDirectory(folder);

            string shortcutPath = Path.Combine(folder, name + ".lnk");
            var shell = new IWshRuntimeLibrary.WshShell();
            var shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutPath);
            shortcut.TargetPath = targetPath;
            shortcut.WorkingDirectory = Path.GetDirectoryName(targetPath);
            if (iconLocation != null)
                shortcut.IconLocation = iconLocation;
            shortcut.Save();
        }

        //---------------------------------------------------------------------
        // SysWOW64 Yolu Alma (Windows API)
        //---------------------------------------------------------------------
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern uint GetSystemWow64Directory([Out] StringBuilder lpBuffer, uint uSize);

        /// <summary>
        /// SysWOW64 klasörü yolunu döndürür; alınamazsa System32 klasöründen türetir.
        /// </summary>
        private static string GetSysWow64DirectoryPath()
        {
            try
            {
                // A capacity of 260 characters matches the classic Windows MAX_PATH limit, which
                // is ample for the system folder path.
                var sb = new StringBuilder(260);
                // The API returns the number of characters written, or 0 on failure, as happens on
                // 32-bit Windows where no WOW64 folder exists.
                uint result = GetSystemWow64Directory(sb, (uint)sb.Capacity);
                if (result != 0)
                    return sb.ToString();
            }
            catch
            {
                // Hata olursa fallback uygulanır.
            }
            // Fallback path: a system folder such as C:\Windows\System32 becomes
            // C:\Windows\SysWOW64; any other name is returned unchanged.
            string sysFolder = Environment.GetFolderPath(Environment.SpecialFolder.System);
            if (sysFolder.EndsWith("System32", StringComparison.OrdinalIgnoreCase))
                return Path.Combine(Path.GetDirectoryName(sysFolder), "SysWOW64");
            else
                return sysFolder; // Son çare
        }

        //---------------------------------------------------------------------
        // DLL Bitness Tespiti (PE header inceleme)
        //---------------------------------------------------------------------
        /// <summary>
        /// Verilen DLL dosyasındaki PE bilgisine bakarak 32 veya 64 bit olduğunu tespit eder.
        /// 0 dönerse tespit edilemedi.
        /// </summary>
        private static int GetPeBitness(string filePath)
        {
            try
            {
                // The file is opened read-only, because only three header fields are read.
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                using (BinaryReader br = new BinaryReader(fs))
                {
                    // 1) PE başlığının konumu (e_lfanew) 0x3C ofsetinde
                    fs.Seek(0x3C, SeekOrigin.Begin);
                    // The DOS header stores the file offset of the PE signature (e_lfanew) at
                    // 0x3C. If it holds 0x80, the signature is read at 0x80 and the magic at 0x80
                    // + 4 + 20 = 0x98.
                    int peHeaderPointer = br.ReadInt32();

                    // 2) PE imzası 'PE\0\0' = 0x00004550
                    fs.Seek(peHeaderPointer, SeekOrigin.Begin);
                    // The signature is read as a little-endian uint, so the bytes 'P','E',0,0
                    // compare equal to 0x00004550.
                    uint peSignature = br.ReadUInt32();
                    if (peSignature != 0x00004550)
                        return 0; // PE değil

                    // 3) COFF başlığı + Optional Header
                    // Optional Header'ın ilk 2 baytı => MagicNumber
                    //  0x010B => PE32 (32-bit)
                    //  0x020B => PE32+ (64-bit)
                    fs.Seek(peHeaderPointer + 4 + 20, SeekOrigin.Begin); 
                    // +4 => signature, +20 => COFF header boyutu => Optional Header'a geldik
                    ushort magic = br.ReadUInt16();
                    // 0x10B is the PE32 optional-header magic, which marks a 32-bit image.
                    if (magic == 0x10B) return 32;   // PE32
                    // 0x20B is PE32+, which marks a 64-bit image; any other magic falls through to
                    // return 0.
                    if (magic == 0x20B) return 64;   // PE32+
                }
            }
            catch
            {
                // Hata olursa 0 => tespit edilemedi
            }
            // 0 means unknown. The catch returns 0 for a missing file, a file too short for these
            // offsets, or a negative e_lfanew that makes Seek throw.
            return 0;
        }

        //---------------------------------------------------------------------
        // regsvr32 ile DLL kaydı
        //---------------------------------------------------------------------
        /// <summary>
        /// DLL'i regsvr32 ile (regsvr32 /s "DllPath") şeklinde sessiz kaydeder.
        /// Dll'in bitness'ı (32 veya 64 bit) tespit edilir ve sistemde uygun regsvr32 çağrılır.
        /// </summary>
        private bool RegisterWithRegsvr32(string dllFullPath)
        {
            try
            {
                // The OS bitness decides whether two regsvr32 copies exist. On 64-bit Windows,
                // System32 holds the 64-bit copy and SysWOW64 the 32-bit one, and each can load
                // only DLLs of its own bitness.
                bool is64BitOS = Environment.Is64BitOperatingSystem;
                int dllBitness = GetPeBitness(dllFullPath);

                // System32 is computed first; finalRegsvr's initial value is replaced on every
                // branch that reaches the final RunRegsvr call.
                string sys32 = Environment.GetFolderPath(Environment.SpecialFolder.System);
                string sysWow = GetSysWow64DirectoryPath();

                // Hangi regsvr32.exe kullanılacak?
                string finalRegsvr = sys32;

                // A 32-bit OS has a single regsvr32, in System32, so the DLL bitness is ignored.
                if (!is64BitOS)
                {
                    // 32-bit OS
                    finalRegsvr = Path.Combine(sys32, "regsvr32.exe");
                }
                else
                {
                    // 64-bit OS
                    if (dllBitness == 64)
                    {
                        finalRegsvr = Path.Combine(sys32, "regsvr32.exe");
                    }
                    else if (dllBitness == 32)
                    {
                        finalRegsvr = Path.Combine(sysWow, "regsvr32.exe");
                    }
                    else
                    {
                        // Unknown bitness (0) tries the 64-bit regsvr32 first and the 32-bit one
                        // only if that returns false. Each attempt may raise its own elevation
                        // prompt.
                        string try64 = Path.Combine(sys32, "regsvr32.exe");
                        string try32 = Path.Combine(sysWow, "regsvr32.exe");
                        if (RunRegsvr(try64, dllFullPath)) return true;
                        return RunRegsvr(try32, dllFullPath);
                    }
                }

                // The result is true only when the chosen regsvr32 exists, starts and exits with
                // code 0.
                return RunRegsvr(finalRegsvr, dllFullPath);
            }
            catch (Exception ex)
            {
                // This catches failures from the path lookups. It shows msg18 and returns false,
                // and the caller then also shows msg9 with the file name.
                MessageBox.Show(msg18 + ex.Message, messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Returns false without a message if the executable is missing; each other failure gets
        /// its own message box.
        /// </summary>
        private bool RunRegsvr(string regsvr32ExePath, string dllFullPath)
        {
            try
            {
                // A missing regsvr32 path is common for SysWOW64 on 32-bit Windows, where
                // GetSysWow64DirectoryPath may return a folder that does not exist.
                if (!File.Exists(regsvr32ExePath))
                    return false;

                // The "runas" verb takes effect only with UseShellExecute set to true; it asks
                // Windows to elevate regsvr32. The /s switch suppresses regsvr32's own success and
                // error dialogs.
                ProcessStartInfo psi = new ProcessStartInfo
                {
                    FileName = regsvr32ExePath,
                    Arguments = $"/s \"{dllFullPath}\"",
                    UseShellExecute = true,
                    Verb = "runas",
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                };

                // With shell execute, Process.Start can return null when no new process is
                // created, so the null check avoids reading ExitCode from nothing.
                using (Process p = Process.Start(psi))
                {
                    if (p == null)
                        return false;

                    // WaitForExit blocks the UI thread until regsvr32 ends; exit code 0 is
                    // regsvr32's success result.
                    p.WaitForExit();
                    return (p.ExitCode == 0);
                }
            }
            catch (System.ComponentModel.Win32Exception wex)
            {
                // A Win32Exception here typically means the elevation prompt was declined or
                // regsvr32 could not be launched, which msg19 reports.
                MessageBox.Show(msg19 + wex.Message, messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(msg20 + ex.Message, messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        //---------------------------------------------------------------------
        // Sistem DLL Hedef Yolunu Belirleme
        //---------------------------------------------------------------------
        /// <summary>
        /// Her durumda null döndürür.
        /// Bu fonksiyon artık kullanılmıyor.
        /// </summary>
        private static string GetSystemDestinationPath(string fileName)
        {
            return null;
        }

        // LocalDB aramasında kullanılan Program Files klasörleri
        private static List<string> GetAllProgramFilesFolders()
        {
            // The order is the 64-bit Program Files, the Program Files folder seen by this
            // process, then the two Common Files variants. Paths that are missing or already
            // listed are skipped, so on a 64-bit process C:\Program Files appears once.
            List<string> folders = new List<string>();
            string pf64 = Environment.GetEnvironmentVariable("ProgramW6432");
            if (!string.IsNullOrEmpty(pf64) && Directory.Exists(pf64))
                folders.Add(pf64);
            string pf = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            if (!string.IsNullOrEmpty(pf) && Directory.Exists(pf) && !folders.Contains(pf))
                folders.Add(pf);
            string cpf64 = Environment.GetEnvironmentVariable("CommonProgramW6432");
            if (!string.IsNullOrEmpty(cpf64) && Directory.Exists(cpf64) && !folders.Contains(cpf64))
                folders.Add(cpf64);
            string cpf = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
            if (!string.IsNullOrEmpty(cpf) && Directory.Exists(cpf) && !folders.Contains(cpf))
                folders.Add(cpf);
            return folders;
        }
        /// <summary>
        /// Searches the Program Files folders in order and returns the first sqllocaldb.exe found,
        /// or null if none exists; a null or empty version throws ArgumentException carrying msg15.
        /// </summary>
        public string GetLocalDBPath(string version)
        {
            if (string.IsNullOrEmpty(version))
                throw new ArgumentException(msg15);

            List<string> programFilesFolders = GetAllProgramFilesFolders();

            foreach (string folder in programFilesFolders)
            {
                // For version "150" and folder C:\Program Files this checks C:\Program
                // Files\Microsoft SQL Server\150\Tools\Binn\sqllocaldb.exe.
                string fullPath = Path.Combine(folder, $"Microsoft SQL Server\\{version}\\Tools\\Binn\\sqllocaldb.exe");
                if (File.Exists(fullPath))
                    return fullPath;
            }
            return null;
        }

        /// <summary>
        /// Setup sihirbazı formu constructor.
        /// </summary>
        public Form1()
        {
            // Only builds the controls; the language, config and default path are set later in
            // Form1_Load.
            InitializeComponent();
        }

        /// <summary>
        /// Seçilen klasöre ait sürücüdeki boş alanı ekranda gösterir.
        /// </summary>
        private void ShowDriveFreeSpace(string folderPath)
        {
            // A blank path leaves the label text unchanged.
            if (string.IsNullOrWhiteSpace(folderPath))
                return;

            try
            {
                // GetPathRoot turns "D:\Apps\X" into "D:\". A path with no root gives an empty
                // string, DriveInfo then throws, and the label shows msg7.
                string root = Path.GetPathRoot(folderPath);
                DriveInfo di = new DriveInfo(root);
                // Bytes are divided by 1024³ to get gigabytes; for example 53,687,091,200 bytes
                // shows as "50.00 GB".
                double availableGB = di.AvailableFreeSpace / (1024.0 * 1024.0 * 1024.0);
                if (turkce)
                    lblFreeSpace.Text = string.Format("Sürücüdeki kullanılabilir boş alan: {0:F2} GB", availableGB);
                else
                    lblFreeSpace.Text = string.Format("Available free space on the drive: {0:F2} GB", availableGB);
            }
            catch
            {
                lblFreeSpace.Text = msg7;
            }
        }

        /// <summary>
        /// Each failure is raised as an exception so one catch shows a single message, msg3
        /// followed by the reason. The method returns true once the folder exists.
        /// </summary>
        private bool IsValidInstallPath(string path)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(path))
                    throw new Exception(msg16);
                // GetFullPath resolves a relative path against the current directory and throws on
                // a malformed path, which ends in the catch.
                string fullPath = Path.GetFullPath(path);
                string root = Path.GetPathRoot(fullPath);
                // The root check rejects a drive letter that is not present, for example "Q:\App"
                // when no Q: drive exists, with msg17.
                if (!Directory.Exists(root))
                    throw new Exception(msg17);
                // The folder is created here, during validation, so it exists even if the
                // free-space check below then fails.
                if (!Directory.Exists(fullPath))
                    Directory.CreateDirectory(fullPath);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(msg3 + " " + ex.Message, messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Seçilen sürücüde yeterli boş alan olup olmadığını kontrol eder.
        /// </summary>
        private bool IsEnoughFreeSpace(string folderPath, double requiredMB = 200)
        {
            // Any failure to read the drive, including a path with no root, shows msg7 and returns
            // false, which blocks the install.
            try
            {
                string root = Path.GetPathRoot(folderPath);
                DriveInfo di = new DriveInfo(root);
                // Bytes are converted to megabytes. For example, 104,857,600 bytes is 100 MB,
                // which is below the 200 MB default, so the warning reads "Required: 200 MB
                // Available: 100 MB".
                double availableMB = di.AvailableFreeSpace / (1024.0 * 1024.0);
                if (availableMB < requiredMB)
                {
                    MessageBox.Show($"{msg4} {msg5} {requiredMB:F0} MB {msg6} {availableMB:F0} MB", messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                return true;
            }
            catch
            {
                MessageBox.Show(msg7, messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Sistem temp klasörü altında benzersiz bir geçici klasör oluşturur.
        /// </summary>
        private string CreateUniqueTempFolder()
        {
            // The "N" GUID format gives 32 hex digits with no hyphens, so each run extracts into
            // its own new folder under the user's temp path.
            string systemTemp = Path.GetTempPath();
            string uniqueFolder = Path.Combine(systemTemp, "dorriRel_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(uniqueFolder);
            return uniqueFolder;
        }

        //---------------------------------------------------------------------
        // Dosya İndirme ve İşlemler
        //---------------------------------------------------------------------
        private void indir()
        {
            // Geçici klasörü oluştur.
            tempFolder = CreateUniqueTempFolder();

            // Later message boxes and labels use msg13 and msg14, which dilBilgisi filled in
            // earlier.
            label_progbar_baslik.Text = msg13;
            // This centres the percentage label horizontally inside panel2; it is repeated after
            // each text change because the AutoSize label's width changes.
            label_progbar.Left = panel2.Width / 2 - label_progbar.Width / 2;
            label_progbar.Refresh();

            // The designer's Maximum of 3 is replaced with 100 so that ProgressPercentage values
            // map straight onto the bar.
            progressBar1.Maximum = 100;

            string indir = "";
            // The archive is chosen by OS bitness, not process bitness, matching the choice
            // Indirildi makes when it opens the file.
            if (Environment.Is64BitOperatingSystem)
                indir = "http://downloads.example-vendor.example/tt/sd/" + config.zipDosya64;
            else
                indir = "http://downloads.example-vendor.example/tt/sd/" + config.zipDosya32;

            // WebClient raises its async events through the synchronization context captured when
            // DownloadFileAsync is called. Both handlers therefore run on the UI thread and can
            // touch controls.
            WebClient client = new WebClient();
            Uri url = new Uri(indir);
            client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(DosyaIndir);
            client.DownloadFileCompleted += new AsyncCompletedEventHandler(Indirildi);
            // Dosyanın adını URL'den alıyoruz
            string fileName = url.ToString().Substring(url.ToString().LastIndexOf('/') + 1);
            // This returns at once; everything that follows happens in DosyaIndir and then
            // Indirildi.
            client.DownloadFileAsync(url, Path.Combine(tempFolder, fileName));
        }

        private void DosyaIndir(object sender, DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage runs from 0 to 100, matching the Maximum set in indir.
            progressBar1.Value = e.ProgressPercentage;
            label_progbar.Text = "%" + progressBar1.Value.ToString();
            label_progbar.Left = panel2.Width / 2 - label_progbar.Width / 2;
            label_progbar.Refresh();
        }

        /// <summary>
        /// The whole install runs synchronously inside this UI-thread handler. The window does not
        /// repaint by itself meanwhile, which is why the explicit Refresh calls are there.
        /// </summary>
        private void Indirildi(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                progressBar1.Value = 100;
                progressBar1.Refresh();

                label_progbar.Text = "%100";
                label_progbar.Refresh();
                // This short pause on the UI thread leaves "%100" visible before the bar is
                // hidden.
                Thread.Sleep(500);

                label_progbar.Visible = false;
                label_progbar.Refresh();

                progressBar1.Visible = false;
                progressBar1.Refresh();

                // Top 39 moves the title into the space left by the hidden bar and percentage
                // label.
                label_progbar_baslik.Top = 39;
                label_progbar_baslik.Text = msg14;
                label_progbar_baslik.Font = new Font(label_progbar_baslik.Font, FontStyle.Bold);
                label_progbar_baslik.Refresh();

                // --- Servisleri durdur ---
                if (!string.IsNullOrEmpty(config.stopStartServis))
                {
                    try
                    {
                        // "SvcA||SvcB" yields two names, stopped in order with a 300 ms pause
                        // before each. The first exception abandons the remaining stops silently.
                        string[] stopServices = config.stopStartServis.Split(new[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < stopServices.Length; i++)
                        {
                            Thread.Sleep(300);
                            ProcessStartInfo psi = new ProcessStartInfo
                            {
                                FileName = "sc.exe",
                                Arguments = $"stop \"{stopServices[i]}\"",
                                CreateNoWindow = true,
                                UseShellExecute = false,
                                WindowStyle = ProcessWindowStyle.Hidden
                            };
                            using (Process p = Process.Start(psi))
                            {
                                // Each sc.exe run is awaited before the next one starts.
                                p.WaitForExit();
                            }
                        }
                    }
                    catch
                    {
                        // Hata durumunda sessizce geç.
                    }
                }

                // Dosyaları geçici klasöre aç.
                bool kurulumHatasi = false;
                // Errors in extraction, reading setupinfo.json or deserializing it end up in the
                // outer catch; per-file copy errors are handled inside the loop.
                try
                {
                    // C1ZipFile opens the archive saved by indir, using the same bitness-based
                    // name.
                    C1ZipFile zip = new C1ZipFile();
                    if (Environment.Is64BitOperatingSystem)
                        zip.Open(Path.Combine(tempFolder, config.zipDosya64));
                    else
                        zip.Open(Path.Combine(tempFolder, config.zipDosya32));

                    // Geçici klasörün dışına çıkan (../ ile ya da tam yolla) girdi açılmaz.
                    string tempKlasoru = Path.GetFullPath(tempFolder) + Path.DirectorySeparatorChar;
                    // Each entry's target is normalized with GetFullPath and must start with the
                    // temp folder path plus a separator. For example, "..\a.dll" resolves above
                    // that folder and throws, which aborts the whole install through the outer
                    // catch.
                    foreach (C1ZipEntry entry in zip.Entries)
                    {
                        string dosyaYolu = Path.GetFullPath(Path.Combine(tempFolder, entry.FileName));
                        // The trailing separator in tempKlasoru keeps a sibling folder whose name
                        // merely starts with the same text from passing the check.
                        if (!dosyaYolu.StartsWith(tempKlasoru, StringComparison.OrdinalIgnoreCase))
                            throw new IOException(entry.FileName);
                        // Entries inside subfolders need their folders created before Extract
                        // writes the file.
                        string oDizin = Path.GetDirectoryName(dosyaYolu);
                        if (!Directory.Exists(oDizin))
                            Directory.CreateDirectory(oDizin);
                        entry.Extract(dosyaYolu);
                    }

                    // setupinfo.json dosyasını bulup kurulum dosyalarının bilgilerini alıyoruz.
                    string setupInfoPath = Path.Combine(tempFolder, "setupinfo.json");
                    // Returning here skips every later step of the handler, including the service
                    // restart and the completion panel.
                    if (!File.Exists(setupInfoPath))
                    {
                        MessageBox.Show(msg8, messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Application.Exit();
                        return;
                    }
                    string setupInfoJson = File.ReadAllText(setupInfoPath, Encoding.UTF8);
                    // setupinfo.json is expected at the root of the archive as {"files":[...]}; a
                    // missing files list throws at the foreach into the outer catch.
                    SetupInfo setupInfo = JsonConvert.DeserializeObject<SetupInfo>(setupInfoJson);

                    // Kurulum dosyalarını açılan klasörden alıp hedef dizine kopyala
                    foreach (SetupFile file in setupInfo.files)
                    {
                        // Each file has its own try, so one failed copy, registration or shortcut
                        // shows msg10 and the loop moves on to the next file.
                        try
                        {
                            // source is relative to the extraction folder.
                            string sourceFilePath = Path.Combine(tempFolder, file.source);

                            string destinationFilePath;
                            // For system files the destination field is ignored; only the source's
                            // file name is used, placed in a system folder.
                            if (file.isSystemFile)
                            {
                                // Sistem DLL ise 32/64 bit tespiti yapıp kopyala
                                int dllBitness = GetPeBitness(sourceFilePath);
                                bool is64OS = Environment.Is64BitOperatingSystem;
                                string sys32 = Environment.GetFolderPath(Environment.SpecialFolder.System);
                                string sysWow = GetSysWow64DirectoryPath();

                                string finalSysFolder;
                                if (!is64OS)
                                {
                                    finalSysFolder = sys32;
                                }
                                else
                                {
                                    // A 64-bit DLL goes to System32; a 32-bit or undetected one
                                    // goes to SysWOW64. For example, magic 0x10B gives 32, so the
                                    // file goes to SysWOW64.
                                    if (dllBitness == 64)
                                        finalSysFolder = sys32;
                                    else if (dllBitness == 32)
                                        finalSysFolder = sysWow;
                                    else
                                    {
                                        // Tespit edemezsek SysWOW64 kullanılır
                                        finalSysFolder = sysWow;
                                    }
                                }

                                destinationFilePath = Path.Combine(finalSysFolder, Path.GetFileName(file.source));
                            }
                            else
                            {
                                // Normal dosyalar
                                destinationFilePath = Path.Combine(txtInstallPath.Text, file.destination);
                            }

                            // Hedef klasörü oluştur + dosyayı kopyala
                            Directory.CreateDirectory(Path.GetDirectoryName(destinationFilePath));
                            // Existing files are overwritten. Writing into a system folder without
                            // sufficient rights throws into the per-file catch.
                            File.Copy(sourceFilePath, destinationFilePath, true);

                            // Sistem dosyası ve regsvr32 kaydı istenmişse kaydet.
                            if (file.isSystemFile && file.registerWithRegsvr32)
                            {
                                // Registration runs on the copied file, so the path stored in the
                                // registry is the final location. Shortcuts are created after
                                // this, only when createShortcut is true.
                                bool regSuccess = RegisterWithRegsvr32(destinationFilePath);
                                if (!regSuccess)
                                {
                                    MessageBox.Show(msg9 + Path.GetFileName(destinationFilePath), messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }
                            // Eğer bu dosya için masaüstü/başlat menüsü kısayolu oluşturulacaksa, kısayol oluştur.
                            if (file.createShortcut)
                                CreateShortcut(file.shortcutName, destinationFilePath, file.shortcutLocation, file.iconPath, tempFolder, config.programAdi);
                        }
                        catch (Exception exFile)
                        {
                            // The message names the source path from setupinfo.json together with
                            // the exception text.
                            MessageBox.Show(msg10 + file.source + "\n" + exFile.Message, messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Application.Exit does not end this handler. Execution continues below with
                    // kurulumHatasi set, which skips the config save, LocalDB, language and
                    // uninstall steps but not the service restart.
                    MessageBox.Show(msg11 + "\n" + ex.Message, messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    kurulumHatasi = true;
                    Application.Exit();
                }

                // Dosyalar açılamadıysa yalnızca durdurulan servisler tekrar başlatılır.
                if (!kurulumHatasi)
                    SaveRemoteConfig(config, Path.Combine(txtInstallPath.Text, "setupconfig.json"));

                // LocalDB kurulumu (varsa)
                if (!kurulumHatasi && !string.IsNullOrEmpty(config.sqllocaldbKur) && config.sqllocaldbKur.Equals("evet", StringComparison.OrdinalIgnoreCase))
                {
                    // The msiexec step and the instance step are separate: an msiexec failure only
                    // shows a warning, and the instance commands still run.
                    try
                    {
                        // msi kurulumu 64 / 32 bit'e göre
                        string fileName = "";
                        if (Environment.Is64BitOperatingSystem)
                            fileName = Path.Combine(tempFolder, "SqlLocalDB64.msi");
                        else
                            fileName = Path.Combine(tempFolder, "SqlLocalDB32.msi");
                        // The MSI is expected at the root of the extracted archive. With
                        // sqllocaldbPrm1 "/qn" the arguments become /i "<temp>\SqlLocalDB64.msi"
                        // /qn.
                        string parameters = $"/i \"{fileName}\" {config.sqllocaldbPrm1}";
                        Process proc = new Process();
                        proc.StartInfo.FileName = "msiexec.exe";
                        proc.StartInfo.Arguments = parameters;
                        proc.StartInfo.UseShellExecute = false;
                        proc.StartInfo.CreateNoWindow = true;
                        proc.Start();
                        // msiexec is awaited so that sqllocaldb.exe exists before the instance
                        // commands look for it; its exit code is not checked.
                        proc.WaitForExit();
                    }
                    catch (Exception exLocalDb)
                    {
                        MessageBox.Show(msg11 + "\n" + exLocalDb.Message, messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    // LocalDB instance oluşturulacaksa, "||" ile ayrılmış parametreleri sırayla çalıştır.
                    if (!string.IsNullOrEmpty(config.sqllocaldbPrm3))
                    {
                        // "create A||start A" yields two runs, "create A" and then "start A", each
                        // with a 300 ms pause before it.
                        string[] instanceParams = config.sqllocaldbPrm3.Split(new[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
                        // This call sits outside the try above, so an exception thrown for an
                        // empty sqllocaldbPrm2 is not caught by the LocalDB warning handler.
                        string sqllocaldbPath = GetLocalDBPath(config.sqllocaldbPrm2);
                        if (sqllocaldbPath == null)
                        {
                            // If no sqllocaldb.exe is found, no instance command is run.
                            MessageBox.Show(msg12, messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            for (int i = 0; i < instanceParams.Length; i++)
                            {
                                Thread.Sleep(300);
                                ProcessStartInfo psi = new ProcessStartInfo
                                {
                                    FileName = sqllocaldbPath,
                                    Arguments = instanceParams[i],
                                    CreateNoWindow = true,
                                    UseShellExecute = false,
                                    WindowStyle = ProcessWindowStyle.Hidden
                                };
                                using (Process p = Process.Start(psi))
                                {
                                    p.WaitForExit();
                                }
                            }
                        }
                    }
                }

                // Servisleri tekrar başlat
                if (!string.IsNullOrEmpty(config.stopStartServis))
                {
                    try
                    {
                        // This loop runs whether or not kurulumHatasi is set, so the services
                        // stopped earlier are started again even after an extraction error.
                        string[] startServices = config.stopStartServis.Split(new[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < startServices.Length; i++)
                        {
                            Thread.Sleep(300);
                            ProcessStartInfo psi = new ProcessStartInfo
                            {
                                FileName = "sc.exe",
                                Arguments = $"start \"{startServices[i]}\"",
                                CreateNoWindow = true,
                                UseShellExecute = false,
                                WindowStyle = ProcessWindowStyle.Hidden
                            };
                            using (Process p = Process.Start(psi))
                            {
                                p.WaitForExit();
                            }
                        }
                    }
                    catch
                    {
                        // Hata durumunda sessizce geç.
                    }
                }

                // Seçili dil için dil dosyasını hedef klasöre kopyalama.
                if (!kurulumHatasi && !string.IsNullOrEmpty(config.dilKopyala))
                {
                    try
                    {
                        // The culture is read again here rather than from turkce, because it must
                        // be compared with two-letter codes.
                        var currentCulture = Thread.CurrentThread.CurrentUICulture;
                        string[] dillist = config.dilKopyala.Split(new[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
                        bool dilvar = false;
                        for (int i = 0; i < dillist.Length; i++)
                        {
                            // "de-DE" gives "de". If "de" is in dilKopyala, language\dil.de from
                            // the temp folder replaces <install>\language\dil.cfg.
                            if (currentCulture.Name.Substring(0, 2) == dillist[i])
                            {
                                File.Copy(Path.Combine(tempFolder, "language", "dil." + dillist[i]), Path.Combine(txtInstallPath.Text, "language", "dil.cfg"), true);
                                dilvar = true;
                            }
                        }
                        // Without a match, any non-Turkish culture gets dil.en copied as dil.cfg;
                        // a Turkish culture keeps whatever dil.cfg the file list installed.
                        if (!dilvar)
                        {
                            if (currentCulture.Name.Substring(0, 2) != "tr")
                            {
                                // File.Copy does not create folders, so the install folder's
                                // language subfolder must already exist; otherwise the error is
                                // swallowed by the catch.
                                File.Copy(Path.Combine(tempFolder, "language", "dil.en"), Path.Combine(txtInstallPath.Text, "language", "dil.cfg"), true);
                            }
                        }
                    }
                    catch
                    {
                        // Hata olursa sessiz geçilir.
                    }
                }

                // Uygulamayı HKLM altında uninstall listesine ekleme
                if (!kurulumHatasi && !string.IsNullOrEmpty(config.uninstall) && config.uninstall.Equals("evet", StringComparison.OrdinalIgnoreCase))
                {
                    // The uninstall command points at uninstall.exe in the install folder, which
                    // the file list is expected to have copied there.
                    string uninstallExePath = Path.Combine(txtInstallPath.Text, "uninstall.exe");

                    // CreateSubKey opens the key if it already exists, so a reinstall overwrites
                    // these values. Writing under HKLM needs administrator rights.
                    RegistryKey uninstallKey = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + config.programAdi);
                    uninstallKey.SetValue("DisplayName", config.programAdi);
                    uninstallKey.SetValue("Publisher", "Example Vendor");
                    uninstallKey.SetValue("InstallLocation", txtInstallPath.Text);
                    // The path is quoted so that an install folder containing spaces still runs
                    // correctly from Programs and Features.
                    uninstallKey.SetValue("UninstallString", "\"" + uninstallExePath + "\"");
                    uninstallKey.SetValue("DisplayIcon", uninstallExePath);
                    uninstallKey.Close();
                }
            }
            else
            {
                // e.Error is appended through its ToString text. After Exit is requested,
                // execution still falls through to the completion panel code below.
                MessageBox.Show(msg11 + "\n" + e.Error, messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }

            // The wait cursor set in button2_Click is cleared only here, at the end of the
            // handler.
            Cursor.Current = Cursors.Default;
            this.UseWaitCursor = false;
            panel2.Visible = false;

            // The completion text comes from the config and replaces the designer default in
            // label4.
            if (turkce)
                label4.Text = config.sonMsgTrk;
            else
                label4.Text = config.sonMsgEng;

            // panel3 sits on top of the other panels, leaving only the completion message visible.
            panel3.Visible = true;
            panel3.BringToFront();
        }

        //---------------------------------------------------------------------
        // Form Load ve İlgili Olaylar
        //---------------------------------------------------------------------
        private void button1_Click(object sender, EventArgs e)
        {
            // Kullanıcının bir klasör seçmesini sağlayan ekran
            if (!string.IsNullOrWhiteSpace(txtInstallPath.Text))
                folderBrowserDialog1.SelectedPath = txtInstallPath.Text;
            else
                folderBrowserDialog1.SelectedPath = Path.Combine(Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)), config.programAdi);

            // The dialog starts at the current text, or at <profile drive root>\<programAdi> when
            // the box is blank. Cancelling leaves both the path and the free-space label
            // unchanged.
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                txtInstallPath.Text = folderBrowserDialog1.SelectedPath;
                ShowDriveFreeSpace(txtInstallPath.Text);
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // dilBilgisi must run first, because every message box and caption below depends on
            // messageTitle and the msg fields.
            dilBilgisi(); // dil bilgisi
            if (turkce)
            {
                label2.Text = "Yazılım, aşağıda belirtilen klasöre kurulacaktır.";
                button1.Text = "Göz at";
                button2.Text = "Kur";
            }
            else
            {
                label2.Text = "The software will be installed in the folder specified below.";
                button1.Text = "Browse";
                button2.Text = "Install";
            }
            // The title is set before the download so that a config error box already shows it.
            this.Text = messageTitle;

            // --- Uzak URL'den yapılandırma dosyasını çekiyoruz ---
            string tempconfigurl = "http://downloads.example-vendor.example/tt/sd/setupconfig_ttfree.json";
            // The config download runs synchronously, so the form stays unresponsive until it
            // finishes or fails.
            config = LoadRemoteConfig(tempconfigurl);
            
            // On failure LoadRemoteConfig has already shown the error and requested exit;
            // returning here avoids reading programAdi from null.
            if (config == null)
                return;

            // Yapılandırmadan gelen programAdi ile this.Text güncelleniyor.
            this.Text = config.programAdi + " " + messageTitle;
            // Later message boxes use the combined title, such as "<programAdi> Setup Wizard".
            messageTitle = this.Text;

            // A profile at C:\Users\... gives the root "C:\", so the default install path becomes
            // C:\<programAdi>.
            string defaultPath = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
            string defaultInstallPath = Path.Combine(defaultPath, config.programAdi);
            txtInstallPath.Text = defaultInstallPath;
            ShowDriveFreeSpace(defaultInstallPath);
        }

        /// <summary>
        /// The order matters: the path check may create the folder, the free-space check reads that
        /// folder's drive, and only then do the controls switch to the progress view.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            string selectedPath = txtInstallPath.Text;
            if (!IsValidInstallPath(selectedPath))
                return;

            // The requirement is fixed at 200 MB whatever the archive size.
            if (!IsEnoughFreeSpace(selectedPath, requiredMB: 200))
                return;

            // DoEvents lets the wait cursor and pending repaints show before the synchronous work
            // in the handlers.
            this.UseWaitCursor = true;
            Application.DoEvents();
            // label1 is the separator line; all controls of the path step are hidden while panel2
            // shows progress.
            label1.Visible = false;
            label2.Visible = false;
            lblFreeSpace.Visible = false;
            txtInstallPath.Visible = false;
            button1.Visible = false;
            button2.Visible = false;
            panel2.Visible = true;
            panel2.BringToFront();
            // indir returns as soon as the download starts; the click handler ends and the
            // completion handler takes over.
            indir();
        }

        private void txtInstallPath_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typed characters in this list are swallowed. The colon and backslash are not in it,
            // so drive letters and folder separators can still be typed.
            char[] invalidChars = new char[] { '/', '*', '?', '"', '<', '>', '|' };
            if (invalidChars.Contains(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Matches the root of setupinfo.json, whose files array lists every file to install.
        /// </summary>
        public class SetupInfo
        {
            public List<SetupFile> files { get; set; }
        }

        /// <summary>
        /// One entry of setupinfo.json. source is relative to the extraction folder, and
        /// destination is relative to the install folder and used only when isSystemFile is false.
        /// </summary>
        public class SetupFile
        {
            public string source { get; set; }
            public string destination { get; set; }
            public bool createShortcut { get; set; }
            public string shortcutName { get; set; }
            public string shortcutLocation { get; set; }
            public string iconPath { get; set; }
            /// <summary>
            /// isSystemFile sends the file to System32 or SysWOW64 according to its PE bitness.
            /// </summary>
            public bool isSystemFile { get; set; }
            /// <summary>
            /// Takes effect only together with isSystemFile; ordinary files are never registered.
            /// </summary>
            public bool registerWithRegsvr32 { get; set; }
        }
    }
}
