using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace com.cynotec.OBDNow
{
    /// <summary>
    /// The app's string table: the texts of ResourceStrings.txt (one line per key, key TAB text,
    /// with \t, \r, \n and \\ escaped), embedded in the assembly, read by their key.
    /// </summary>
    public static class ResourceStrings
    {
        static readonly Dictionary<int, string> strings = Load();

        public static string Lookup(int key)
        {
            return strings[key];
        }

        static Dictionary<int, string> Load()
        {
            var table = new Dictionary<int, string>();
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("ResourceStrings.txt"))
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0)
                    {
                        table[int.Parse(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                }
            }
            return table;
        }

        static string Unescape(string text)
        {
            var result = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    i++;
                    switch (text[i])
                    {
                        case 't': result.Append('\t'); break;
                        case 'r': result.Append('\r'); break;
                        case 'n': result.Append('\n'); break;
                        default: result.Append(text[i]); break;
                    }
                }
                else
                {
                    result.Append(text[i]);
                }
            }
            return result.ToString();
        }
    }
}
