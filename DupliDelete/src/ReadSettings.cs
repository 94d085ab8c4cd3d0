/*
 * Reads one named setting from a file as an int, bool or string. Each overload opens a
 * TextFileStream read-only, hands the lookup to the matching TextFileStream reader, and closes the
 * stream before returning. The out parameter's type picks the overload.
 */
using System.IO;

namespace DupliDelete
{
    public static class ReadSettings
    {
        public static void ReadSettingsFromFile(string in_file, string setting, out int out_var)
        {
            // OpenOrCreate asks for the file to be created when missing rather than failing to
            // open.
            TextFileStream fs = new TextFileStream(in_file, FileMode.OpenOrCreate, FileAccess.Read);
            out_var = fs.ReadSettingsAsInt(fs, setting);
            fs.Close();
        }

        public static void ReadSettingsFromFile(string in_file, string setting, out bool out_var)
        {
            TextFileStream fs = new TextFileStream(in_file, FileMode.OpenOrCreate, FileAccess.Read);
            out_var = fs.ReadSettingsAsBool(fs, setting);
            fs.Close();
        }

        public static void ReadSettingsFromFile(string in_file, string setting, out string out_var)
        {
            TextFileStream fs = new TextFileStream(in_file, FileMode.OpenOrCreate, FileAccess.Read);
            out_var = fs.ReadSettings(fs, setting);
            fs.Close();
        }
    }
}
