using System;
using System.Collections;

namespace readWriteCfg {
    /// <summary>
    /// Example: sets keys in a .cfg file, then prints its entries.
    /// </summary>
    public class Program {

        /// <summary>
        /// Reads the file, sets each given key, saves it when any were given and prints it again.
        /// </summary>
        /// <param name="args">Path of the config file, then any number of key=value pairs.</param>
        public static void Main(string[] args) {
            string path = args[0];
            Hashtable cfg = ConfigFile.ReadConfig(path);
            // Set each given key
            for (int i = 1; i < args.Length; i++) {
                string[] pair = args[i].Split(new char[] { '=' }, 2);
                cfg[pair[0]] = pair[1];
            }
            if (args.Length > 1) {
                ConfigFile.SaveConfig(cfg, path);
            }
            // Read the saved file back and print each entry
            foreach (DictionaryEntry entry in ConfigFile.ReadConfig(path)) {
                Console.WriteLine(entry.Key + " = " + entry.Value);
            }
        }
    }
}
