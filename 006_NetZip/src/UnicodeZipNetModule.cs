/*
 * Exposes three PSP-callable entry points that parse one space-separated argument string and then
 * zip files, unzip an archive, or list an archive's entries into a named map, each returning 0 on
 * success and -1 on any exception. SplitArgument turns the raw string into tokens, rejoining
 * pieces that were split inside quotes or parentheses; each entry point reads flags and positional
 * names from those tokens before calling its private worker. ZipUtil and UnzipUtil stream data
 * through SharpZipLib in fixed-size buffers, and UnzipUtil checks each file's output path against
 * the destination folder with IsWithinFolder. ListFileUtil builds a name-to-path dictionary that
 * ZipListFilesUnicode pushes into the map through CallFunction.
 */
using System;
using System.Collections.Generic;
using System.IO;

using EltaVel;
using ICSharpCode.SharpZipLib.Zip;

namespace NetZip
{
    [PSPClass("Exposed PSP class")]
    public class UnicodeZipNetModule : CCustomerNetModuleBase
    {
        #region PSP callable function
        [PSPMethod("PSP Method")]
        public int ZipUnicode(string arg)
        {
            // Only 0 and 1 are set here; ZipUtil also handles 2 by turning it into 1 when the
            // target does not exist yet.
            int overwritePolicy = 0;  //0: do not overwrite; 1: overwrite if exist;  2: update, create if not exist (only for ZIP)
            // -1 means no level was given; ZipUtil applies the level only when it falls in 0..9,
            // so a flag such as "-12" is parsed but has no effect.
            int compressLevel = -1;
            int compressTyep = 0;
            string sourceDir = string.Empty;
            string targetPackage = string.Empty;
            var files = new List<string>();
            string password = string.Empty;

            try
            {
                // The first token without a leading dash is the package name and every later one
                // is a file to add; flag tokens may appear anywhere.
                string[] AllStr = SplitArgument(arg);               //得到参数列表
                for (int i = 0; i < AllStr.Length; i++)
                {
                    if (AllStr[i].StartsWith("-"))
                    {
                        // The dash is stripped here, so the comparisons below use bare names,
                        // unlike UnzipUnicode, which keeps the dash.
                        string param = AllStr[i].Remove(0, 1);      //取得参数
                        if (string.Compare(param, "o", true) == 0)
                        {
                            overwritePolicy = 1;
                        }
                        else if (string.Compare(param, "p", true) == 0)
                        {
                            // The token after "-p" is consumed as the password and skipped by the
                            // loop.
                            password = AllStr[++i];
                        }
                        else if (int.TryParse(param, out compressTyep))
                        {
                            // Checked before the source flag, so a purely numeric flag such as
                            // "-6" is always taken as a compression level.
                            compressLevel = compressTyep;
                        }
                        else if (string.Compare(param, 0, "prefix", 0, 6, true) == 0 ||
                                 string.Compare(param, 0, "source", 0, 6, true) == 0)
                        {
                            // Skips the six-letter keyword plus one separator character, e.g.
                            // "source=C:\data" gives "C:\data"; either "prefix" or "source" is
                            // accepted.
                            string s = param.Substring(7);
                            sourceDir = s.Trim('"');
                        }
                    }
                    else if (string.IsNullOrEmpty(targetPackage))
                    {
                        targetPackage = AllStr[i].Trim('"');
                        // Appends ".zip" when there is no dot among the last five characters:
                        // "out" has no dot, so it becomes "out.zip", while "a.zip" keeps its dot
                        // at index 1, which is not below max(0, 0) = 0.
                        if (targetPackage.LastIndexOf(".") < Math.Max(0, targetPackage.Length - 5))
                        {
                            targetPackage += ".zip";       //没写后缀 自动偷加
                        }
                    }
                    else
                    {
                        files.Add(AllStr[i].Trim('"'));
                    }
                }

                ZipUtil(sourceDir, files, targetPackage, overwritePolicy, compressLevel, password);
                return 0;
            }
            catch
            {
                // Any failure, from bad arguments to I/O errors thrown inside ZipUtil, collapses
                // into -1 with no detail.
                return -1;
            }
        }

        [PSPMethod("PSP Method")]
        public int UnzipUnicode(string arg)
        {
            bool overwrite = false;               //默认不覆盖原有文件              
            bool excludeSubfolder = false;        //不包含子目录
            string zipPackageName = string.Empty;
            string destDirName = string.Empty;

            try
            {
                string[] AllStr = SplitArgument(arg);               //得到参数
                for (int i = 0; i < AllStr.Length; i++)
                {
                    if (AllStr[i].StartsWith("-"))
                    {
                        // Unlike ZipUnicode, the dash is kept, so comparisons include it.
                        string param = AllStr[i];                   //取得参数
                        if (string.Compare(param, "-o", true) == 0)
                        {
                            overwrite = true;
                        }
                        else if (string.Compare(param, "-e", true) == 0)
                        {
                            excludeSubfolder = true;
                        }
                        else if (param.StartsWith("-dest", StringComparison.OrdinalIgnoreCase))
                        {
                            // Skips "-dest" and one separator character, e.g. "-dest=C:\out" gives
                            // "C:\out"; with no "-dest", files go under the current directory.
                            string s = param.Substring(6);
                            destDirName = s.Trim('"');
                        }
                    }
                    else if (string.IsNullOrEmpty(zipPackageName))
                    {
                        // Only the first non-flag token is used; later ones are ignored.
                        zipPackageName = AllStr[i].Trim('"');
                        if (zipPackageName.LastIndexOf(".") < Math.Max(0, zipPackageName.Length - 5))
                        {
                            zipPackageName += ".zip";
                        }
                    }
                }

                UnzipUtil(zipPackageName, destDirName, overwrite, excludeSubfolder);
                return 0;
            }
            catch
            {
                return -1;
            }
        }

        [PSPMethod("PSP Method")]
        public int ZipListFilesUnicode(string arg)
        {
            string zipPackageName = string.Empty;
            string map = string.Empty;
            try
            {
                // The first token names the archive; each later token replaces the map name, so
                // the last one wins.
                string[] AllStr = SplitArgument(arg);             //得到参数

                for (int i = 0; i < AllStr.Length; i++)
                {
                    if (string.IsNullOrEmpty(zipPackageName))
                    {
                        zipPackageName = AllStr[i].Trim('"');
                        if (zipPackageName.LastIndexOf(".") < Math.Max(0, zipPackageName.Length - 5))
                        {
                            zipPackageName += ".zip";
                        }
                    }
                    else
                    {
                        map = Substitute(AllStr[i]);
                    }
                }

                if (!File.Exists(zipPackageName))
                {
                    CallFunction("___Errlog", "Error in ZipListFilesUnicode: file not found: " + zipPackageName);
                    // The bare exception only jumps to the catch below so the call returns -1
                    // after the error has been logged.
                    throw new Exception();
                }
                if (map.Length <= 0)
                {
                    CallFunction("___Errlog", "Error in ZipListFilesUnicode: mapname is empty!");
                    throw new Exception();
                }
                // Every entry is sent as "set <map> <key>=<value>" after the map is created.
                string mapAssign = "set " + map + " ";
                // The map is created before the archive is read, so if reading fails the map
                // already exists and may hold only some entries.
                CallFunction("___Map", "create " + map);

                Dictionary<string, string> list = ListFileUtil(zipPackageName);
                foreach (KeyValuePair<string, string> pair in list)
                {
                    CallFunction("___Map", mapAssign + pair.Key + "=" + pair.Value);
                }
                return 0;
            }
            catch
            {
                return -1;
            }
        }
        #endregion

        #region ZIP-UNZIP core
        private string[] SplitArgument(string arg)
        {
            // Empty entries are dropped, so runs of spaces collapse, and rejoined pieces are glued
            // with exactly one space.
            string[] AllStr = arg.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            var AllStrList = new List<string>();
            for (int i = 0; i < AllStr.Length; i++)
            {
                string str = AllStr[i];
                // A token holding exactly one double quote opens a quoted run that absorbs
                // following tokens up to the next one holding a quote: "\"my" and "file.txt\""
                // rejoin as "\"my file.txt\"". The quotes stay in the token for callers to trim,
                // and an unclosed quote runs past the array end and throws, which callers turn
                // into -1.
                if (str.Contains("\"")
                    && str.IndexOf("\"") == str.LastIndexOf("\""))
                {
                    do
                    {
                        i++;
                        str = string.Format("{0} {1}", str, AllStr[i]);
                    } while (!AllStr[i].Contains("\""));
                }
                else if (str.StartsWith("'")
                    && str.IndexOf("'") == str.LastIndexOf("'")
                    && Array.FindIndex(AllStr, i + 1, s => s.Contains("'")) > i)
                {
                    do
                    {
                        i++;
                        str = string.Format("{0} {1}", str, AllStr[i]);
                    } while (!AllStr[i].Contains("'"));
                }
                else if (str.Contains("(")
                    && str.IndexOf(")") < 0)
                {
                    do
                    {
                        i++;
                        str = string.Format("{0} {1}", str, AllStr[i]);
                    } while (!AllStr[i].Contains(")"));
                }
                AllStrList.Add(str);
            }
            return AllStrList.ToArray();
        }

        private void ZipUtil(string sourceDir, List<string> files, string targetPackage, int overwritePolicy, int compressLevel, string password)
        {
            // An empty source directory also fails here, so ZipUnicode needs a "-source" flag to
            // succeed.
            if (!Directory.Exists(sourceDir))
            {
                throw new Exception();
            }
            if (2 == overwritePolicy && !File.Exists(targetPackage))
            {
                overwritePolicy = 1;
            }
            if (0 == overwritePolicy && File.Exists(targetPackage))
            {
                throw new Exception();
            }

            try
            {
                // File.Create replaces any existing file, so every policy that gets past the
                // checks above writes a new archive.
                using (ZipOutputStream outstream = new ZipOutputStream(File.Create(targetPackage)))
                {
                    if (compressLevel >= 0 && compressLevel <= 9)
                    {
                        outstream.SetLevel(compressLevel);
                    }
                    if (!string.IsNullOrEmpty(password))
                    {
                        outstream.Password = password;
                    }

                    byte[] buffer = new byte[4096];
                    foreach (string filename in files)
                    {
                        // The entry name is the relative name as given, while the data is read
                        // from that name under sourceDir.
                        ZipEntry entry = new ZipEntry(filename);
                        string fullPath = Path.Combine(sourceDir, filename);
                        // Marks the entry name as UTF-8 so non-ASCII file names survive in the
                        // archive.
                        entry.Flags |= (int)GeneralBitFlags.UnicodeText;
                        entry.DateTime = File.GetLastWriteTime(fullPath);
                        outstream.PutNextEntry(entry);

                        using (FileStream fstream = File.OpenRead(fullPath))
                        {
                            int readsize;
                            do
                            {
                                // The loop ends after a zero-length read, whose Write call adds
                                // nothing.
                                readsize = fstream.Read(buffer, 0, buffer.Length);
                                outstream.Write(buffer, 0, readsize);
                            } while (readsize > 0);
                        }
                    }
                    // Finish writes the archive's central directory; without it the output is not
                    // a readable zip.
                    outstream.Finish();
                    outstream.Close();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private void UnzipUtil(string zipPackageName, string destDirName, bool overwrite, bool excludeSubfolder)
        {
            if (!File.Exists(zipPackageName))
            {
                throw new Exception();
            }
            using (ZipInputStream inStream = new ZipInputStream(File.OpenRead(zipPackageName)))
            {
                ZipEntry entry;
                while ((entry = inStream.GetNextEntry()) != null)
                {
                    string fileDirectory = Path.GetDirectoryName(entry.Name);
                    fileDirectory = Path.Combine(destDirName, fileDirectory);
                    string fileName = Path.GetFileName(entry.Name);
                    // Skips entries whose folder resolves outside the destination, e.g. a name
                    // starting with "..\", before any directory is created for them.
                    if (!excludeSubfolder && !IsWithinFolder(destDirName, fileDirectory))
                    {
                        continue;
                    }

                    if (!excludeSubfolder)
                    {
                        // Also covers directory entries, whose empty file name means nothing else
                        // is written for them.
                        Directory.CreateDirectory(fileDirectory); //总之要确保
                    }
                    else
                    {
                        if (!Directory.Exists(destDirName))
                        {
                            Directory.CreateDirectory(destDirName);
                        }
                    }
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        string fullPath;
                        if (excludeSubfolder)
                        {
                            // With subfolders excluded, every file lands directly in the
                            // destination, so same-named files from different folders share one
                            // path and only the first is kept unless overwrite is set.
                            fullPath = Path.Combine(destDirName, fileName);
                        }
                        else
                        {
                            fullPath = Path.Combine(fileDirectory, fileName);
                        }

                        // This check still runs when subfolders are excluded, where the folder
                        // check above was bypassed.
                        if (!IsWithinFolder(destDirName, fullPath))
                        {
                            continue;
                        }

                        // An entry left unwritten is not read; GetNextEntry moves past its data.
                        if (overwrite || !File.Exists(fullPath))
                        {
                            using (FileStream fstream = File.Create(fullPath))
                            {
                                int size = 2048;
                                byte[] buffer = new byte[2048];
                                while (true)
                                {
                                    size = inStream.Read(buffer, 0, buffer.Length);
                                    if (size > 0)
                                        fstream.Write(buffer, 0, size);

                                    else
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        private static bool IsWithinFolder(string baseDir, string path)
        {
            char[] separators = new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            // Both paths are resolved and given exactly one trailing separator, so "C:\out2\a" is
            // not taken as inside "C:\out": "C:\out2\a\" does not start with "C:\out\". A path
            // equal to the base counts as inside, and the comparison ignores case.
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir).TrimEnd(separators) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path).TrimEnd(separators) + Path.DirectorySeparatorChar;
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private Dictionary<string, string> ListFileUtil(string zipPackageName)
        {
            var list = new Dictionary<string, string>();

            if (!File.Exists(zipPackageName))
            {
                throw new Exception();
            }

            using (ZipInputStream inStream = new ZipInputStream(File.OpenRead(zipPackageName)))
            {
                ZipEntry entry;
                while ((entry = inStream.GetNextEntry()) != null)
                {
                    // For "sub/a.txt" this gives "sub" and "a.txt", rebuilt below as "sub\a.txt"
                    // with the platform separator; a top-level "a.txt" rebuilds as just "a.txt".
                    string fileDirectory = Path.GetDirectoryName(entry.Name);
                    string fileName = Path.GetFileName(entry.Name);
                    fileDirectory = Path.Combine(fileDirectory, fileName);
                    // Trace for "sub/a.txt" then "a.txt": the first is stored as a.txt=sub\a.txt;
                    // the second is top-level, so that pair is re-keyed as sub\a.txt=sub\a.txt and
                    // a.txt=a.txt is added. In the reverse order the second simply gets key
                    // sub\a.txt.
                    if (list.ContainsKey(fileName))
                    {
                        if (fileName == fileDirectory)
                        {
                            list.Add(list[fileName], list[fileName]);   //顶层文件用文件名作键 先列出的同名文件改用包内路径
                            list.Remove(fileName);
                        }
                        else
                        {
                            fileName = fileDirectory;               //同名已列出 用包内路径作键
                        }
                    }
                    // A second entry with the same in-archive path makes Add throw, which
                    // ZipListFilesUnicode turns into -1.
                    list.Add(fileName, fileDirectory);
                }
            }
            return list;
        }
        #endregion
    }
}
