/*
 * Drives Form1 through Wizard in separate scenarios: startup texts in two cultures, a missing
 * configuration, the folder browser, path validation, install error paths, PE bitness detection,
 * keystroke filtering and LocalDB path lookup. The error-path tests rewrite or move the served
 * configuration and add crafted zip archives, then put the configuration back in finally so later
 * tests see the original. Private members are reached by reflection, so renaming the form's
 * controls or methods breaks these tests. Private fields, methods and control names are reached by
 * reflection or by name.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace dorrirel.Tests
{
    public class WizardTests
    {
        [Fact]
        public void Start_LoadsConfigurationInUserLanguage()
        {
            string programAdi = Wizard.Config.programAdi;
            using (Wizard w = new Wizard("en-US"))
            {
                Assert.Equal(programAdi + " Setup Wizard", w.Form.Text);
                // The default install folder is programAdi under the filesystem root "/".
                Assert.Equal(Path.Combine("/", programAdi), w["txtInstallPath"].Text);
                Assert.StartsWith("Available free space on the drive: ", w["lblFreeSpace"].Text);
                Assert.Equal("Install", w["button2"].Text);
                Assert.Empty(w.Messages);
            }
            using (Wizard w = new Wizard("tr-TR"))
            {
                Assert.Equal(programAdi + " Kurulum Sihirbazı", w.Form.Text);
                Assert.Equal("Yazılım, aşağıda belirtilen klasöre kurulacaktır.", w["label2"].Text);
                Assert.Equal("Göz at", w["button1"].Text);
                Assert.Equal("Kur", w["button2"].Text);
                Assert.StartsWith("Sürücüdeki kullanılabilir boş alan: ", w["lblFreeSpace"].Text);
            }
        }

        [Fact]
        public void Start_WithoutConfiguration_ShowsMsg1AndStops()
        {
            string configPath = Path.Combine(Wizard.Www, "setupconfig_ttfree.json");
            // Moving the file aside makes the form's config load fail; finally restores it even
            // when an assert throws.
            File.Move(configPath, configPath + ".off");
            try
            {
                using (Wizard w = new Wizard("en-US"))
                {
                    // Single also asserts that exactly one message appeared.
                    Assert.StartsWith("Configuration file could not be loaded!", w.Messages.Single());
                    Assert.Equal("Setup Wizard", w.Form.Text);
                    // The title keeps its generic text because no configuration was read, and the
                    // form has already disposed itself after the message.
                    Assert.True(w.Form.IsDisposed);
                }
            }
            finally
            {
                File.Move(configPath + ".off", configPath);
            }
        }

        [Fact]
        public void Browse_OpensAtBoxPathOrDefaultAndTakesChosenFolder()
        {
            // GetTempPath ends with a separator, which is trimmed so the box text matches
            // SelectedPath.
            string start = Path.GetTempPath().TrimEnd('/');
            string chosen = Directory.CreateDirectory(Wizard.NewFolder()).FullName;
            string shown = null;
            using (Wizard w = new Wizard("en-US"))
            {
                // The dialog is fetched from its private field so SelectedPath can be read and set
                // while it is open.
                FolderBrowserDialog dialog = (FolderBrowserDialog)typeof(Form1).GetField("folderBrowserDialog1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(w.Form);
                // Kutu boşken kökteki programAdi klasöründe açılır; iptal kutuyu değiştirmez.
                w["txtInstallPath"].Text = "";
                w.Dialog = f =>
                {
                    // Clearing the callback first stops the next timer tick from handling the same
                    // window again while it closes.
                    w.Dialog = null;
                    shown = dialog.SelectedPath;
                    f.Controls.OfType<Button>().Single(b => b.Text == "Cancel").PerformClick();
                };
                ((Button)w["button1"]).PerformClick();
                // With an empty box, the dialog starts at /programAdi; cancelling leaves the box
                // empty.
                Assert.Equal(Path.Combine("/", Wizard.Config.programAdi), shown);
                Assert.Equal("", w["txtInstallPath"].Text);

                w["txtInstallPath"].Text = start;
                // Cleared so the later assert proves the free-space label was recomputed after the
                // choice.
                w["lblFreeSpace"].Text = "";
                w.Dialog = f =>
                {
                    w.Dialog = null;
                    shown = dialog.SelectedPath;
                    // Set before OK so the form reads the chosen folder from the dialog.
                    dialog.SelectedPath = chosen;
                    f.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                };
                ((Button)w["button1"]).PerformClick();
                Assert.Equal(start, shown);
                Assert.Equal(chosen, w["txtInstallPath"].Text);
                Assert.StartsWith("Available free space on the drive: ", w["lblFreeSpace"].Text);
            }
            Directory.Delete(chosen);
        }

        [Fact]
        public void Install_WithEmptyFolder_ShowsMsg16AndStaysOnFirstPage()
        {
            using (Wizard w = new Wizard("en-US"))
            {
                w.Install("");
                Assert.Equal("Invalid folder path: The folder path cannot be empty!", w.Messages.Single());
                Assert.True(w["button2"].Visible);
                // panel2 stays hidden, so the wizard never left its first page.
                Assert.False(w["panel2"].Visible);
            }
        }

        [Fact]
        public void Install_ErrorPaths_ShowMsg11AndMsg8()
        {
            string configPath = Path.Combine(Wizard.Www, "setupconfig_ttfree.json");
            string original = File.ReadAllText(configPath);
            // Every occurrence of this package name in the config text is replaced below,
            // redirecting the download to a crafted archive.
            string zipDosya = Wizard.Config.zipDosya64;
            try
            {
                // Sunucuda olmayan paket
                File.WriteAllText(configPath, original.Replace(zipDosya, "missing.zip"));
                using (Wizard w = new Wizard("en-US"))
                {
                    w.Install(Wizard.NewFolder());
                    Assert.StartsWith("An error occurred:", w.Messages.Single());
                }
                // setupinfo.json içermeyen paket
                using (ZipArchive zip = ZipFile.Open(Path.Combine(Wizard.Www, "nosetupinfo.zip"), ZipArchiveMode.Create))
                    zip.CreateEntry("readme.txt");
                File.WriteAllText(configPath, original.Replace(zipDosya, "nosetupinfo.zip"));
                using (Wizard w = new Wizard("en-US"))
                {
                    w.Install(Wizard.NewFolder());
                    Assert.Equal("Installation info file not found!", w.Messages.Single());
                }
                // Geçici klasörün dışına çıkan girdi: açılmaz, kurulum adımları atlanır, servisler yine başlar
                string disari = Path.GetFileName(Wizard.NewFolder());
                using (ZipArchive zip = ZipFile.Open(Path.Combine(Wizard.Www, "escape.zip"), ZipArchiveMode.Create))
                    zip.CreateEntry("../" + disari);
                File.WriteAllText(configPath, original.Replace(zipDosya, "escape.zip"));
                // Cleared so the final assert sees only this run's commands.
                File.WriteAllText(Wizard.Log, "");
                string folder = Wizard.NewFolder();
                using (Wizard w = new Wizard("en-US"))
                {
                    w.Install(folder);
                    // The message carries the offending entry name after a newline.
                    Assert.Equal("An error occurred:\n../" + disari, w.Messages.Single());
                }
                Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), disari)));
                Assert.False(File.Exists(Path.Combine(folder, "setupconfig.json")));
                // Only the service stop and start commands ran: no file escaped, no config was
                // saved, and the install steps were skipped.
                Assert.Equal(new[] { "sc.exe stop SampleSvc1", "sc.exe stop SampleSvc2", "sc.exe start SampleSvc1", "sc.exe start SampleSvc2" }, File.ReadAllLines(Wizard.Log));
            }
            finally
            {
                File.WriteAllText(configPath, original);
            }
        }

        [Fact]
        public void GetPeBitness_TellsPe32FromPe32PlusAndNonPe()
        {
            MethodInfo getPeBitness = typeof(Form1).GetMethod("GetPeBitness", BindingFlags.NonPublic | BindingFlags.Static);
            string exe = typeof(Form1).Assembly.Location;
            string pe64 = Path.GetTempFileName();
            byte[] bytes = File.ReadAllBytes(exe);
            // In the PE format, the offset stored at 0x3C points to the "PE\0\0" signature; adding
            // 4 for the signature and 20 for the COFF header reaches the optional header magic.
            int optionalHeader = BitConverter.ToInt32(bytes, 0x3C) + 24;
            // Writing 0x0B then 0x02 makes the little-endian magic 0x20B, marking the copy as
            // PE32+ while the unchanged assembly should read as 32.
            bytes[optionalHeader] = 0x0B;
            bytes[optionalHeader + 1] = 0x02;
            File.WriteAllBytes(pe64, bytes);

            Assert.Equal(32, getPeBitness.Invoke(null, new object[] { exe }));
            Assert.Equal(64, getPeBitness.Invoke(null, new object[] { pe64 }));
            // A JSON file is not a PE image and must give 0.
            Assert.Equal(0, getPeBitness.Invoke(null, new object[] { Path.Combine(Wizard.Www, "setupconfig_ttfree.json") }));
            File.Delete(pe64);
        }

        [Fact]
        public void InstallPathBox_RefusesInvalidCharactersButTakesBackslashAndColon()
        {
            // OnKeyPress is protected, so it is invoked by reflection to run the box's KeyPress
            // handlers on a fresh args object.
            MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
            using (Wizard w = new Wizard("en-US"))
            {
                foreach (char c in "/*?\"<>|\\:a")
                {
                    KeyPressEventArgs e = new KeyPressEventArgs(c);
                    onKeyPress.Invoke(w["txtInstallPath"], new object[] { e });
                    // Handled must be true for exactly / * ? " < > |; backslash, colon and a
                    // letter must pass through.
                    Assert.Equal("/*?\"<>|".IndexOf(c) >= 0, e.Handled);
                }
            }
        }

        [Fact]
        public void GetLocalDBPath_EmptyVersionThrowsMsg15_UnknownVersionGivesNull()
        {
            using (Wizard w = new Wizard("en-US"))
            {
                // An empty version throws with this exact message, while an unknown version such
                // as "999" returns null instead of throwing.
                Assert.Equal("The version parameter cannot be empty!", Assert.Throws<ArgumentException>(() => w.Form.GetLocalDBPath("")).Message);
                Assert.Null(w.Form.GetLocalDBPath("999"));
            }
        }
    }
}
