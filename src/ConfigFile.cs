using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;

namespace readWriteCfg {
    /// <summary>
    /// Used to read / save configuration (.cfg) files.
    /// </summary>
    public class ConfigFile {

        /// <summary>
        /// Used to read the config file at the given path.
        /// </summary>
        /// <param name="path">Path of the config file to read.</param>
        /// <returns>A hashtable that contains all read entries as Key/Values.</returns>
        public static Hashtable ReadConfig(string path) {
            // Retrieve cfg file content
            string readText = File.ReadAllText(path);
            // Split on '\r' as well as '\n', so that no '\r' from CRLF files
            // stays in any value that has no quotes.
            string[] lines = readText.Split(new char[] { '\r', '\n' });
            string key = "", value = "";
            Hashtable ht = new Hashtable();

            // On a duplicate key, the later line's value replaces the earlier one.
            try {
                // Browse all lines
                foreach (string line in lines) {
                    // Retrieve only those beginning with a token (no comments)
                    if (line.Trim() != "" && !line.StartsWith("//", StringComparison.Ordinal)) {
                        // Retrieve key and value
                        key = Regex.Replace(line, @"^([^\s]+).+", @"$1");
                        // The first greedy .* makes this capture the last quoted span, so a = "x"
                        // "y" gives y. A line without quotes does not match, and the whole line
                        // becomes the value.
                        value = Regex.Replace(line, @".*""(.*)"".*", @"$1");
                        // Adding to hashtable
                        ht[key] = value;
                    }
                }
            } catch(Exception) { }
            return ht;
        }

        /// <summary>
        /// Save cfg at the given path, overwriting the existing file.
        /// All other comments lines will be left intact.
        /// </summary>
        /// <param name="cfg">Hashtable containing all needed properties.</param>
        /// <param name="path">Path of the config file to save.</param>
        public static void SaveConfig(Hashtable cfg, string path) {
            // The file must already exist, since only matching key = "..." entries are rewritten.
            // For example, name = "old" becomes name = "new", with at most one space on each side
            // of =.
            string readText = File.ReadAllText(path);
            // Browse hashtable
            foreach (DictionaryEntry entry in cfg) {
                // Replace in original readText all match with new values
                readText = Regex.Replace(readText, "(?m)^(" + Regex.Escape(entry.Key.ToString()) + "\\s?=\\s?)\".*\"", "$1\"" + Convert.ToString(entry.Value).Replace("$", "$$") + "\"");
            }
            // Saving file
            using (StreamWriter outputFile = new StreamWriter(path, false)) {
                // The whole text is rewritten, so lines that matched no key stay exactly as read.
                outputFile.Write(readText);
            }
        }
    }
}
