/*
 * Opens Form1 the way Program does, but in a chosen UI culture, and polls open windows every 100
 * ms on the UI thread. Each message box found is closed, and its text is appended to Messages;
 * other visible windows go to the Dialog callback. Install fills the path box, clicks the install
 * button and pumps messages until something ends the run. The tests share the culture, the log
 * file, the registry and the served files, so parallel test runs are switched off.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace dorrirel.Tests
{
    /// <summary>
    /// Form1'i Program gibi açar; açılan mesaj kutularını kapatıp metinlerini toplar.
    /// </summary>
    class Wizard : IDisposable
    {
        /// <summary>
        /// Both come from environment variables; if either is unset, the Path.Combine calls that
        /// use it throw.
        /// </summary>
        public static readonly string Www = Environment.GetEnvironmentVariable("STUB_WWW");
        public static readonly string Log = Environment.GetEnvironmentVariable("STUB_LOG");

        public readonly Form1 Form;
        public readonly List<string> Messages = new List<string>();
        // Mesaj kutusu dışında açılan pencere (klasör seçimi) için
        public Action<Form> Dialog;
        /// <summary>
        /// A Forms timer fires only while messages are pumped, which happens both in Install's loop
        /// and inside the form's own modal dialogs, so a blocking message box still gets closed.
        /// </summary>
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };

        public Wizard(string culture)
        {
            // Set before the form is created, so the form picks its language from this culture.
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            timer.Tick += (s, e) =>
            {
                // ToList takes a snapshot because closing a form changes OpenForms during the
                // loop; the wizard form itself is skipped.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !(f is Form1)).ToList())
                {
                    // The message box type and its text field are not public, so they are matched
                    // by name and read through reflection.
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        f.Close();
                    }
                    else if (f.Visible && Dialog != null)
                        Dialog(f);
                }
            };
            // Started before the form is built, so a message box raised during construction is
            // also captured.
            timer.Start();
            Form = new Form1();
            Form.Show();
        }

        public static Form1.RemoteConfig Config
        {
            // Re-read on every access, so tests that rewrite the file see the new values.
            get { return JsonConvert.DeserializeObject<Form1.RemoteConfig>(File.ReadAllText(Path.Combine(Www, "setupconfig_ttfree.json"))); }
        }

        /// <summary>
        /// Henüz olmayan, benzersiz bir geçici klasör yolu.
        /// </summary>
        public static string NewFolder()
        {
            // The "N" format gives 32 hex digits with no hyphens; the folder is not created.
            return Path.Combine(Path.GetTempPath(), "dorrirel_test_" + Guid.NewGuid().ToString("N"));
        }

        public Control this[string name]
        {
            // Searches nested controls; [0] throws if no control has that name.
            get { return Form.Controls.Find(name, true)[0]; }
        }

        /// <summary>
        /// Klasörü yazar, Kur'a basar; kapanış sayfası ya da bir mesaj gelene dek bekler.
        /// </summary>
        public void Install(string folder)
        {
            this["txtInstallPath"].Text = folder;
            ((Button)this["button2"]).PerformClick();
            Stopwatch sw = Stopwatch.StartNew();
            // The loop ends on the first message, when the closing panel appears, or after 60
            // seconds without failing; callers' asserts decide the outcome.
            while (Messages.Count == 0 && !this["panel3"].Visible && sw.Elapsed < TimeSpan.FromSeconds(60))
            {
                // DoEvents lets the form's work and the timer's ticks run, and the sleep keeps the
                // loop from spinning.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void Dispose()
        {
            // The timer goes first so no tick touches a form being disposed.
            timer.Dispose();
            Form.Dispose();
        }
    }
}
