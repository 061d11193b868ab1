/*
 * Reads and writes INI key/value pairs through the Win32 private-profile functions, with the
 * section defaulting to "default". For files flagged as sectionless, KeyExists reads from a
 * temporary copy with a "[default]" header prepended, then deletes the copy and restores the
 * original path.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace CommonLib.Utils;

public class IniParser
{
    private string path;
    private readonly bool isSectionless;
        
    [DllImport("kernel32", CharSet = CharSet.Unicode)]
    private static extern long WritePrivateProfileString(string Section, string Key, string? Value, string FilePath);
    [DllImport("kernel32", CharSet = CharSet.Unicode)]
    private static extern int GetPrivateProfileString(string Section, string Key, string Default, StringBuilder RetVal, int Size, string FilePath);


    public IniParser(string path, bool isSectionless=false)
    {
        this.path = path;
        this.isSectionless = isSectionless;
    }

    private string Read(string key, string section)
    {
        // Values longer than the 5000-character buffer are truncated, and a missing key yields the
        // empty default.
        var sb = new StringBuilder(5000);
        GetPrivateProfileString(section, key, string.Empty, sb, 5000, this.path);
        return sb.ToString();
    }
    public void Write(string key, string Value, string section=null)
    {
        WritePrivateProfileString(section ?? "default", key, Value, path);
    }
    /// <summary>
    /// A null value makes WritePrivateProfileString remove the key, and Deletesection's null key
    /// removes the whole section.
    /// </summary>
    public void Deletekey(string key, string section = null)
    {
        Write(key, null, section ?? "default");
    }

    public void Deletesection(string section = null)
    {
        Write(null, null, section ?? "default");
    }

    /// <summary>
    /// Returns false both for a missing key and for a key with an empty value, since only Length is
    /// tested. In the sectionless copy only "default" exists, so any other section finds nothing.
    /// </summary>
    public bool KeyExists(string key, out string result, string section = "default")
    {
        if (isSectionless)
        {
            // ReadFromSectionlessCopy repoints this.path at the temporary copy; the delete below
            // relies on that, and the saved path is restored afterwards.
            var orgPath = this.path;
            result = ReadFromSectionlessCopy(key, section);
            DeleteSectionLessFile(this.path);
                
            this.path = orgPath;
        }
        else
        {
            result = Read(key, section);
        }
            
        return result.Length > 0;
    }

    private string ReadFromSectionlessCopy(string key, string section )
    {
        var dir = Path.Combine(Path.GetDirectoryName(this.path));
        // The copy sits beside the original as _CopyOf_<name>, is written as UTF-16 and overwrites
        // any earlier copy.
        var tempPath = Path.Combine(dir, "_CopyOf_" + Path.GetFileName(this.path));
        var fileContents = File.ReadAllText(this.path);
        fileContents = $"[default]\n{fileContents}";
        using (var writer = new StreamWriter(tempPath, false, Encoding.Unicode))
        {
            writer.Write(fileContents);
        }

        this.path = tempPath;
        return Read(key, section);
    }

    private void DeleteSectionLessFile(string path)
    {
        File.Delete(path);
    }
}
