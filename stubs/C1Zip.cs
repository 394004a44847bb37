// Stand-in for ComponentOne's C1.C1Zip, which no registry here serves: only the members
// that Form1 calls, handing on to System.IO.Compression.
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;

namespace C1.C1Zip
{
    public class C1ZipFile
    {
        private ZipArchive archive;

        public void Open(string fileName)
        {
            archive = ZipFile.OpenRead(fileName);
        }

        // Klasör girdilerinin açılacak içeriği yok, listelenmez.
        public IEnumerable<C1ZipEntry> Entries
        {
            get { return archive.Entries.Where(e => e.Name != "").Select(e => new C1ZipEntry(e)); }
        }
    }

    public class C1ZipEntry
    {
        private readonly ZipArchiveEntry entry;

        internal C1ZipEntry(ZipArchiveEntry entry)
        {
            this.entry = entry;
        }

        public string FileName
        {
            get { return entry.FullName; }
        }

        public void Extract(string destFileName)
        {
            entry.ExtractToFile(destFileName, true);
        }
    }
}
