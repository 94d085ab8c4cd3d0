using System.Collections;
using System.IO;

namespace DupliDelete
{
    /// <summary>
    /// Reads options.ini: one "key=value" line per setting, one line per value for a plural
    /// setting. A key that is absent reads as "" (0 as an int).
    /// </summary>
    public static class INIReader
    {
        public static string ReadSettings(string in_file, string setting)
        {
            string out_var;
            DupliDelete.ReadSettings.ReadSettingsFromFile(in_file, setting, out out_var);
            return out_var;
        }

        public static int ReadSettingsInt(string in_file, string setting)
        {
            int out_var;
            DupliDelete.ReadSettings.ReadSettingsFromFile(in_file, setting, out out_var);
            return out_var;
        }

        public static string[] ReadPluralSettings(string in_file, string setting)
        {
            ArrayList values = new ArrayList();
            TextFileStream fs = new TextFileStream(in_file, FileMode.OpenOrCreate, FileAccess.Read);
            while (fs.Position < fs.Length)
            {
                string line = fs.ReadLine().out_string;
                if (line.StartsWith(setting + "="))
                    values.Add(line.Substring(setting.Length + 1));
            }
            fs.Close();
            return (string[])values.ToArray(typeof(string));
        }
    }
}
