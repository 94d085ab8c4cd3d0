using System.IO;
using System.Text;

namespace DupliDelete
{
    /// <summary>
    /// One line read by TextFileStream.ReadLine, without its line break.
    /// </summary>
    public class StringByte
    {
        public string out_string = "";
    }

    /// <summary>
    /// A file stream read line by line; settings files hold one "key=value" line per setting.
    /// </summary>
    public class TextFileStream : FileStream
    {
        public TextFileStream(string path, FileMode mode, FileAccess access)
            : base(path, mode, access)
        {
        }

        /// <summary>
        /// Reads up to the next "\n" or the end of the file; a "\r" before the break is dropped.
        /// </summary>
        public StringByte ReadLine()
        {
            StringByte sb = new StringByte();
            MemoryStream line = new MemoryStream();
            int b;
            while ((b = ReadByte()) != -1 && b != '\n')
                line.WriteByte((byte)b);
            sb.out_string = Encoding.UTF8.GetString(line.ToArray()).TrimEnd('\r');
            return sb;
        }

        /// <summary>
        /// The value of the first line that starts with "setting=", or "" when there is none.
        /// </summary>
        public string ReadSettings(TextFileStream fs, string setting)
        {
            fs.Position = 0;
            while (fs.Position < fs.Length)
            {
                string line = fs.ReadLine().out_string;
                if (line.StartsWith(setting + "="))
                    return line.Substring(setting.Length + 1);
            }
            return "";
        }

        /// <summary>
        /// An absent or non-numeric value reads as 0.
        /// </summary>
        public int ReadSettingsAsInt(TextFileStream fs, string setting)
        {
            int out_var;
            int.TryParse(ReadSettings(fs, setting), out out_var);
            return out_var;
        }

        public bool ReadSettingsAsBool(TextFileStream fs, string setting)
        {
            return ReadSettingsAsInt(fs, setting) == 1;
        }
    }
}
