// Stand-in for ZipStorer, the one-file zip library, over System.IO.Compression's ZipArchive.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

public class ZipStorer
{
    public enum Compression
    {
        Store,
    }

    /// <summary>One file of the archive, as the central directory lists it.</summary>
    public struct ZipFileEntry
    {
        public string FilenameInZip;
        internal ZipArchiveEntry Entry;
    }

    /// <summary>ZipArchive always writes names as UTF-8 (flagged when they are not ASCII), so this is kept only.</summary>
    public bool EncodeUTF8;

    ZipArchive archive;

    public static ZipStorer Create(string filename, string comment)
    {
        ZipStorer zip = new ZipStorer();
        zip.archive = new ZipArchive(new FileStream(filename, FileMode.Create, FileAccess.ReadWrite), ZipArchiveMode.Create);
        zip.archive.Comment = comment;
        return zip;
    }

    public static ZipStorer Open(string filename, FileAccess access)
    {
        ZipStorer zip = new ZipStorer();
        zip.archive = new ZipArchive(new FileStream(filename, FileMode.Open, access),
            access == FileAccess.Read ? ZipArchiveMode.Read : ZipArchiveMode.Update);
        return zip;
    }

    public void AddFile(Compression method, string pathname, string filenameInZip, string comment)
    {
        ZipArchiveEntry entry = archive.CreateEntryFromFile(pathname, filenameInZip, CompressionLevel.NoCompression);
        entry.Comment = comment;
    }

    public List<ZipFileEntry> ReadCentralDir()
    {
        List<ZipFileEntry> entries = new List<ZipFileEntry>();
        foreach (ZipArchiveEntry entry in archive.Entries)
            entries.Add(new ZipFileEntry { FilenameInZip = entry.FullName, Entry = entry });
        return entries;
    }

    /// <summary>Writes the entry's content to filename, making its folder if needed.</summary>
    public bool ExtractFile(ZipFileEntry zipFileEntry, string filename)
    {
        string directory = Path.GetDirectoryName(filename);
        if (!string.IsNullOrEmpty(directory))
            Directory.CreateDirectory(directory);
        zipFileEntry.Entry.ExtractToFile(filename, true);
        return true;
    }

    public void Close()
    {
        archive.Dispose();
    }
}
