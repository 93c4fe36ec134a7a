using System;
using System.Collections;
using System.Globalization;
using System.IO;
namespace Dbasic
{
    /// <summary>
    /// The compiler's runtime helpers for strings, numbers and files, reached through b4p's Other field.
    /// </summary>
    public class Other
    {
        private b4p b4p;
        public Other(b4p b4p)
        {
            this.b4p = b4p;
        }
        /// <summary>
        /// "true" when the text parses as a number in b4p.cul, the way the subs parse it later.
        /// </summary>
        public string IsNumber(string s)
        {
            double d;
            return double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, b4p.cul, out d) ? "true" : "false";
        }
        public string SubString(string s, int start, int count)
        {
            return s.Substring(start, count);
        }
        /// <summary>
        /// Refills the ArrayList registered under listName with the paths of the matching files
        /// and returns their count.
        /// </summary>
        public int FileSearch(string listName, string folder, string pattern)
        {
            ArrayList list = (ArrayList)b4p.htControls[listName];
            list.Clear();
            list.AddRange(Directory.GetFiles(folder, pattern));
            return list.Count;
        }
        public string GetStringFromObject(object o)
        {
            return o == null ? "" : Convert.ToString(o, b4p.cul);
        }
        /// <summary>
        /// Callers add one more "_" and lower-case it: ("YourTurn", "main") becomes "__main_yourturn".
        /// </summary>
        public static string FixRuntimeControlName(string name, string module)
        {
            return "_" + module + "_" + name;
        }
    }
}
