/*
 * Resolves the folders the program saves into, taking overrides from loadfile.ini beside the
 * executable and falling back to defaults. The cache folders are created on every request; the
 * save root is not. It also trims matched addresses and fetches update text through pub.
 */
namespace allanor
{
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Folders the program saves into. "0" is the save root, "8lineread" the page cache and
    /// "11lineread" the csv cache; a line "key=folder" in loadfile.ini beside the program
    /// overrides the default.
    /// </summary>
    public static class loadfile
    {
        public static string drivesji = "";

        public static string tulaodiset(string key, string a = "", string b = "")
        {
            // setting answers "" for a missing key or file, so "" means no override.
            string folder = setting(key);
            switch (key)
            {
                case "0":
                    return folder != "" ? folder : new A0Fc().retrunMMMyDocuments();
                case "8lineread":
                case "11lineread":
                    // With no ini line, "8lineread" becomes the folder "8lineread" under the
                    // program's base directory.
                    if (folder == "") { folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, key); }
                    Createmulu(folder);
                    return folder;
            }
            // Any other key returns the ini value unchanged, or "" when there is none.
            return folder;
        }

        public static string lansalorset(string key, string a = "", string b = "")
        {
            return tulaodiset(key, a, b);
        }

        private static string setting(string key)
        {
            try
            {
                // The first line starting with the key and "=" wins, so key "0" does not match
                // "01=...". A missing or unreadable file lands in the catch and reads as no
                // override.
                foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "loadfile.ini"), Encoding.UTF8))
                {
                    if (line.StartsWith(key + "=")) { return line.Substring(key.Length + 1).Trim(); }
                }
            }
            catch
            {
            }
            return "";
        }

        public static bool Createmulu(string path)
        {
            try
            {
                Directory.CreateDirectory(path);
                // Reports whether the folder exists after the attempt; any exception gives false.
                return Directory.Exists(path);
            }
            catch
            {
                return false;
            }
        }

        public static void creat_path(string path)
        {
            Createmulu(path);
        }

        /// <summary>The matched address without the character that ended the match.</summary>
        public static string pdurl(string listSoFar, string rawMatch)
        {
            return rawMatch.Length > 0 ? rawMatch.Substring(0, rawMatch.Length - 1) : "";
        }

        public static string LoadforUpdate(string url)
        {
            return pub.GetHttpWebRequestutf8(url);
        }
    }
}
