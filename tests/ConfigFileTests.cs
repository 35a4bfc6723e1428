/*
 * xUnit tests that write a temporary .cfg file, call ConfigFile.ReadConfig or SaveConfig on it,
 * and check the parsed entries or the rewritten text. xUnit creates a new instance for each test,
 * so every test gets its own path, and Dispose deletes that file afterward.
 */
using System;
using System.Collections;
using System.IO;
using Xunit;

namespace readWriteCfg {
    public class ConfigFileTests : IDisposable {
        // Each test gets its own temporary .cfg file
        readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cfg");

        /// <summary>
        /// Runs after each test, and File.Delete does not throw when the file is missing.
        /// </summary>
        public void Dispose() {
            File.Delete(path);
        }

        [Fact]
        public void ReadSkipsCommentsAndBlankLines() {
            File.WriteAllText(path, "// note\r\n\r\nname = \"my app\"\r\nport = \"80\"\r\n");
            Hashtable ht = ConfigFile.ReadConfig(path);
            // The comment line and the blank line add no entries, and the surrounding quotes are
            // stripped from each value.
            Assert.Equal(2, ht.Count);
            Assert.Equal("my app", ht["name"]);
            Assert.Equal("80", ht["port"]);
        }

        [Fact]
        public void ReadKeepsLaterValueOfDuplicateKey() {
            File.WriteAllText(path, "a = \"1\"\nb = \"2\"\na = \"3\"\nc = \"4\"\n");
            Hashtable ht = ConfigFile.ReadConfig(path);
            // Four lines give three keys, because the second a replaces the first instead of
            // adding an entry.
            Assert.Equal(3, ht.Count);
            Assert.Equal("3", ht["a"]);
            Assert.Equal("4", ht["c"]);
        }

        [Fact]
        public void SaveRewritesOnlyGivenKeys() {
            // Only whole keys at the start of a line match, and '$' in a value is kept as written
            File.WriteAllText(path, "// name = \"c\"\nusername = \"u\"\nname = \"old\"\nhostXport = \"80\"\nhost.port = \"80\"\n");
            Hashtable cfg = new Hashtable();
            cfg["name"] = "pa$$word";
            cfg["host.port"] = "81";
            ConfigFile.SaveConfig(cfg, path);
            // Lines for keys not in cfg must come back unchanged, including the commented-out name
            // and the near-matches username and hostXport, and each new value is written inside
            // quotes.
            Assert.Equal("// name = \"c\"\nusername = \"u\"\nname = \"pa$$word\"\nhostXport = \"80\"\nhost.port = \"81\"\n", File.ReadAllText(path));
            Assert.Equal("pa$$word", ConfigFile.ReadConfig(path)["name"]);
        }
    }
}
