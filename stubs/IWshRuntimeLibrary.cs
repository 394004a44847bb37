// Stand-in for the Windows Script Host COM library (IWshRuntimeLibrary), which does not exist
// off Windows: only the members that Form1 calls. Save writes the shortcut file as text.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    public class WshShell
    {
        public IWshShortcut CreateShortcut(string pathLink)
        {
            return new Shortcut(pathLink);
        }

        private class Shortcut : IWshShortcut
        {
            private readonly string pathLink;

            public Shortcut(string pathLink)
            {
                this.pathLink = pathLink;
            }

            public string TargetPath { get; set; }
            public string WorkingDirectory { get; set; }
            public string IconLocation { get; set; }

            public void Save()
            {
                File.WriteAllLines(pathLink, new[] { "TargetPath=" + TargetPath, "WorkingDirectory=" + WorkingDirectory, "IconLocation=" + IconLocation });
            }
        }
    }
}
