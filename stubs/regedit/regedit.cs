// Stand-in for Windows' regedit: "regedit /s <file.reg>" imports the file's keys with their string
// and dword values into the registry (Mono's here); "[-key]" and "name"=- delete, as in regedit.
using System;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;

static class Regedit
{
    static int Main(string[] args)
    {
        RegistryKey key = null;
        foreach (string raw in File.ReadAllLines(args[args.Length - 1].Replace('\\', '/')))
        {
            string line = raw.Trim();
            if (line.StartsWith("["))
            {
                key?.Dispose();
                key = null;
                bool delete = line.StartsWith("[-");
                string path = line.Substring(delete ? 2 : 1, line.Length - (delete ? 3 : 2));
                int slash = path.IndexOf('\\');
                // Any hive but HKEY_CURRENT_USER goes to LocalMachine here; regedit keeps
                // HKEY_USERS and HKEY_CLASSES_ROOT apart.
                RegistryKey hive = path.Substring(0, slash).Equals("HKEY_CURRENT_USER", StringComparison.OrdinalIgnoreCase) ? Registry.CurrentUser : Registry.LocalMachine;
                if (delete)
                    hive.DeleteSubKeyTree(path.Substring(slash + 1), false);
                else
                    key = hive.CreateSubKey(path.Substring(slash + 1));
                continue;
            }
            Match m = Regex.Match(line, "^(@|\"((?:[^\"\\\\]|\\\\.)*)\")=(.*)$");
            if (key == null || !m.Success)
                continue;
            string name = m.Groups[1].Value == "@" ? "" : Unescape(m.Groups[2].Value);
            string value = m.Groups[3].Value;
            // hex: and other value kinds are skipped here, while regedit imports them.
            if (value == "-")
                key.DeleteValue(name, false);
            else if (value.StartsWith("dword:"))
                key.SetValue(name, Convert.ToInt32(value.Substring(6), 16), RegistryValueKind.DWord);
            else if (value.StartsWith("\""))
                key.SetValue(name, Unescape(value.Substring(1, value.Length - 2)), RegistryValueKind.String);
        }
        key?.Dispose();
        return 0;
    }

    static string Unescape(string s)
    {
        return Regex.Replace(s, @"\\(.)", "$1");
    }
}
