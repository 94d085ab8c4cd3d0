using System.Collections;
using System.IO;

namespace DupliDelete
{
    /// <summary>
    /// Writes options.ini in the format INIReader reads; the other lines keep their places.
    /// </summary>
    public static class INIWriter
    {
        public static void WriteSettings(string in_file, string setting, string value)
        {
            WritePluralSettings(in_file, setting, new string[] { value });
        }

        /// <summary>
        /// Replaces every "setting=" line with one line per value, where the first of them stood.
        /// </summary>
        public static void WritePluralSettings(string in_file, string setting, string[] values)
        {
            ArrayList lines = new ArrayList();
            int pos = -1;
            if (File.Exists(in_file))
            {
                foreach (string line in File.ReadAllLines(in_file))
                {
                    if (!line.StartsWith(setting + "="))
                        lines.Add(line);
                    else if (pos == -1)
                        pos = lines.Count;
                }
            }
            if (pos == -1)
                pos = lines.Count;
            for (int i = 0; i < values.Length; i++)
                lines.Insert(pos + i, setting + "=" + values[i]);
            File.WriteAllLines(in_file, (string[])lines.ToArray(typeof(string)));
        }
    }
}
