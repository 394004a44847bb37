/*
 * Each InstallRun performs one full install through Wizard in a given UI culture and copies
 * everything the tests check: captured messages, the closing label, the command log, both shortcut
 * texts and the uninstall registry values. The registry key and desktop shortcut are removed after
 * copying, so the next run starts from the same state. InstallRuns performs the English install
 * and then the Turkish one, and xUnit builds it once for InstallTests. Each Fact only asserts on
 * those stored results and never installs again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Newtonsoft.Json;
using Xunit;

namespace dorrirel.Tests
{
    /// <summary>
    /// Örnek paketin bir kurulumu: kurulumdan sonra kullanıcının göreceği her şey.
    /// </summary>
    public class InstallRun
    {
        /// <summary>
        /// A fresh path that does not exist yet, so the install itself has to create the folder.
        /// </summary>
        public readonly string Folder = Wizard.NewFolder();
        /// <summary>
        /// Read from the same served JSON file the form loads, so expected values track whatever
        /// that file holds.
        /// </summary>
        public readonly Form1.RemoteConfig Config = Wizard.Config;
        public readonly List<string> Messages;
        public readonly string ClosingMessage;
        public readonly string[] Log;
        public readonly string DesktopShortcut;
        public readonly string MenuShortcut;
        public readonly Dictionary<string, object> UninstallKey = new Dictionary<string, object>();

        public InstallRun(string culture)
        {
            // DeleteSubKeyTree with false does not throw when the key is absent, so a leftover key
            // from an earlier run is cleared without failing a clean machine.
            string uninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + Config.programAdi;
            Registry.LocalMachine.DeleteSubKeyTree(uninstallKey, false);
            // Truncating the shared log means Log holds only this install's commands; the ordering
            // asserts on the first and last two lines depend on it.
            File.WriteAllText(Wizard.Log, "");
            // Disposing closes the form and stops the timer before the log and shortcuts are read.
            using (Wizard w = new Wizard(culture))
            {
                w.Install(Folder);
                Messages = w.Messages;
                // Read inside the using block, while the form still exists.
                ClosingMessage = w["label4"].Text;
            }
            Log = File.ReadAllLines(Wizard.Log);
            string desktopShortcut = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "SampleApp.lnk");
            DesktopShortcut = File.ReadAllText(desktopShortcut);
            // Both runs write the desktop shortcut to the same path, so it is deleted once read.
            File.Delete(desktopShortcut);
            // The menu shortcut is looked up relative to the current directory, under a folder
            // named after programAdi.
            MenuShortcut = File.ReadAllText(Path.Combine("Programs", Config.programAdi, "SampleApp.lnk"));
            // OpenSubKey returns null when the key is missing, so a failed registration makes the
            // fixture itself throw.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(uninstallKey))
                foreach (string name in key.GetValueNames())
                    UninstallKey[name] = key.GetValue(name);
            // Without the false argument this throws when the key is gone, which would mean the
            // key disappeared during the run.
            Registry.LocalMachine.DeleteSubKeyTree(uninstallKey);
        }
    }

    /// <summary>
    /// Field initializers run in order, so English installs first; each field costs a complete
    /// install.
    /// </summary>
    public class InstallRuns
    {
        public readonly InstallRun English = new InstallRun("en-US");
        public readonly InstallRun Turkish = new InstallRun("tr-TR");
    }

    public class InstallTests : IClassFixture<InstallRuns>
    {
        private readonly InstallRun en;
        private readonly InstallRun tr;

        public InstallTests(InstallRuns runs)
        {
            en = runs.English;
            tr = runs.Turkish;
        }

        /// <summary>
        /// Reads the expected content of a file from the served package directory, which is
        /// compared as text with the installed copy.
        /// </summary>
        private static string Package(string file)
        {
            return File.ReadAllText(Path.Combine(Wizard.Www, "package", file));
        }

        [Fact]
        public void CreatesFolderAndCopiesSetupInfoFiles()
        {
            Assert.Empty(en.Messages);
            Assert.Equal(Package("SampleApp.exe"), File.ReadAllText(Path.Combine(en.Folder, "SampleApp.exe")));
            Assert.Equal(Package("language/dil.en"), File.ReadAllText(Path.Combine(en.Folder, "language", "dil.en")));
        }

        [Fact]
        public void CreatesDesktopAndMenuShortcutsToInstalledProgram()
        {
            // Shortcut files are saved as Name=value lines, so containment of this line checks the
            // target path.
            string target = "TargetPath=" + Path.Combine(en.Folder, "SampleApp.exe");
            Assert.Contains(target, en.DesktopShortcut);
            Assert.Contains(target, en.MenuShortcut);
            Assert.Contains("SampleApp.ico", en.DesktopShortcut);
        }

        [Fact]
        public void SavesConfigurationInInstallFolder()
        {
            string saved = File.ReadAllText(Path.Combine(en.Folder, "setupconfig.json"));
            // Both sides are serialized, so the comparison is field by field on JSON text rather
            // than on object references.
            Assert.Equal(JsonConvert.SerializeObject(en.Config), JsonConvert.SerializeObject(JsonConvert.DeserializeObject<Form1.RemoteConfig>(saved)));
        }

        [Fact]
        public void StopsServicesBeforeAndStartsThemAfter()
        {
            // Services must be stopped before any other command and started only after all of
            // them.
            Assert.Equal(new[] { "sc.exe stop SampleSvc1", "sc.exe stop SampleSvc2" }, en.Log.Take(2));
            Assert.Equal(new[] { "sc.exe start SampleSvc1", "sc.exe start SampleSvc2" }, en.Log.Skip(en.Log.Length - 2));
        }

        [Fact]
        public void InstallsLocalDbAndRunsInstanceCommandsInOrder()
        {
            // The regex is anchored at both ends, so msiexec must receive exactly sqllocaldbPrm1
            // after an installer path ending in SqlLocalDB64.msi.
            Assert.Matches("^msiexec.exe /i .*/SqlLocalDB64.msi " + en.Config.sqllocaldbPrm1 + "$", en.Log[2]);
            Assert.Equal(en.Config.sqllocaldbPrm3.Split(new[] { "||" }, StringSplitOptions.None).Select(c => "sqllocaldb.exe " + c), en.Log.Skip(3).Take(2));
            // 7 = 2 stops + 1 msiexec + 2 sqllocaldb commands + 2 starts, which also pins prm3 to
            // two commands.
            Assert.Equal(7, en.Log.Length);
        }

        [Fact]
        public void CopiesLanguageFileOfUserLanguageOrEnglish()
        {
            // dil.cfg must be a copy of the file matching the UI language: dil.en for en-US,
            // dil.tr for tr-TR.
            Assert.Equal(Package("language/dil.en"), File.ReadAllText(Path.Combine(en.Folder, "language", "dil.cfg")));
            Assert.Equal(Package("language/dil.tr"), File.ReadAllText(Path.Combine(tr.Folder, "language", "dil.cfg")));
        }

        [Fact]
        public void RegistersUninstallEntry()
        {
            Assert.Equal(en.Config.programAdi, en.UninstallKey["DisplayName"]);
            Assert.Equal(en.Folder, en.UninstallKey["InstallLocation"]);
            // The uninstall command is quoted so a folder path with spaces stays one argument.
            Assert.Equal("\"" + Path.Combine(en.Folder, "uninstall.exe") + "\"", en.UninstallKey["UninstallString"]);
        }

        [Fact]
        public void ShowsClosingMessageInUserLanguage()
        {
            Assert.Equal(en.Config.sonMsgEng, en.ClosingMessage);
            Assert.Equal(tr.Config.sonMsgTrk, tr.ClosingMessage);
        }
    }
}
