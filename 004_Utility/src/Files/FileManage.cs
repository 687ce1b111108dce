/*
 * Lists and reads files under directories given relative to the application's base directory, and
 * formats dates and integers with leading zeros. The listing methods join the AppDomain base
 * directory, a backslash and the caller's relative path, enumerate that directory's direct
 * entries, filter them by a numeric reType code and wrap each kept entry in a FileClass. LoadFile
 * returns a single FileClass with its full path, or null when the file is absent, and
 * TransFileByte reads a whole file into a byte array. All methods are static and share no state.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Utility.Files
{
    public class FileManage
    {
        /// <summary>
        /// 获取相对路径的所有文件和文件夹
        /// </summary>
        /// <param name="path"></param>
        /// <param name="reType">1 文件夹  2 文件夹和文件 3文件</param>
        /// <returns></returns>
        public static List<FileClass> LoadPath(string path, int reType)
        {
            var listFiles = new List<FileClass>();
            // This is plain string concatenation with a backslash separator; unlike Path.Combine,
            // a rooted path argument does not replace the base directory.
            string Fpath = AppDomain.CurrentDomain.BaseDirectory + @"\" + path;
            var root = new DirectoryInfo(Fpath);
            // Only direct children are returned, not nested entries; if the directory does not
            // exist this call throws DirectoryNotFoundException, whereas LoadPathNoNull returns an
            // empty list.
            var files = root.GetFileSystemInfos();
            foreach (var f in files)
            {
                if (reType == 1)
                {
                    // An entry is kept only when its attribute flags equal Directory exactly;
                    // reType 2 or any other unlisted code passes every filter and keeps all
                    // entries.
                    if (f.Attributes != FileAttributes.Directory)
                    {
                        continue;
                    }
                }
                else if (reType == 3)
                {
                    // The test is an ordinal, case-sensitive search for ".txt" anywhere in the
                    // full path, not only at the end of the name.
                    if (f.FullName.IndexOf(".txt", StringComparison.Ordinal) < 0)
                    {
                        continue;
                    }
                }
                else if (reType == 4)
                {
                    if (f.FullName.IndexOf(".txt", StringComparison.Ordinal) < 0 && f.FullName.IndexOf(".line", StringComparison.Ordinal) < 0)
                    {
                        continue;
                    }
                }
                // FilePath receives the bare entry name, not a full path as LoadFile sets it.
                var fc = new FileClass
                {
                    FileName = f.Name,
                    FilePath = f.Name
                };
                // FileInf is filled only for reType 3; for every other code it stays null.
                if (reType == 3)
                {
                    fc.FileInf = (FileInfo)f;
                }
                listFiles.Add(fc);
            }
            return listFiles;
        }
        /// <summary>
        /// 获得相对路径下的文件数量
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static int GetFileCount(string path)
        {
            string Fpath = AppDomain.CurrentDomain.BaseDirectory + @"\" + path;
            var root = new DirectoryInfo(Fpath);
            var files = root.GetFileSystemInfos();

            return files.Length;
        }
        /// <summary>
        /// 获得指定文件
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static FileClass LoadFile(string path)
        {
            var fileClass = new FileClass();
            var Fpath = AppDomain.CurrentDomain.BaseDirectory + @"\" + path;
            // A missing file gives null rather than an exception, so callers must check the
            // result.
            if (!File.Exists(Fpath))
            {
                return null;
            }
            var f = new FileInfo(Fpath);
            fileClass.FileName = f.Name;
            fileClass.FilePath = Fpath;
            fileClass.FileInf = f;
            return fileClass;
        }

        /// <summary>
        /// 获取相对路径的所有文件和文件夹
        /// </summary>
        /// <param name="path"></param>
        /// <param name="reType">1 文件夹  2 文件夹和文件 3文件</param>
        /// <returns></returns>
        public static List<FileClass> LoadPathNoNull(string path, int reType)
        {
            var listFiles = new List<FileClass>();
            string Fpath = AppDomain.CurrentDomain.BaseDirectory + @"\" + path;
            // A missing directory yields an empty list instead of an exception.
            if (!Directory.Exists(Fpath))
            {
                return listFiles;
            }
            var root = new DirectoryInfo(Fpath);
            var files = root.GetFileSystemInfos();
            foreach (var f in files)
            {
                if (reType == 1)
                {
                    if (f.Attributes != FileAttributes.Directory)
                    {
                        continue;
                    }
                }
                else if (reType == 3)
                {
                    // Here reType 3 accepts either a .txt or a .line match, the filter that
                    // LoadPath applies for reType 4; this method has no reType 4 branch, so code 4
                    // keeps everything.
                    if (f.FullName.IndexOf(".txt", StringComparison.Ordinal) < 0 && f.FullName.IndexOf(".line", StringComparison.Ordinal) < 0)
                    {
                        continue;
                    }
                }
                var fc = new FileClass
                {
                    FileName = f.Name,
                    FilePath = f.Name
                };
                if (reType == 3)
                {
                    fc.FileInf = (FileInfo)f;
                }
                listFiles.Add(fc);
            }
            return listFiles;
        }

        /// <summary>
        /// Month and day are zero-padded to two digits, but the year is left as DateTime.Year
        /// prints it; for example, month 3 and day 5 give year-03-05.
        /// </summary>
        public static string CheckData(DateTime dateStr)
        {
            string strMonth = dateStr.Month.ToString();
            if (dateStr.Month < 10)
            {
                strMonth = "0" + dateStr.Month;
            }
            string strDay = dateStr.Day.ToString();
            if (dateStr.Day < 10)
            {
                strDay = "0" + dateStr.Day;
            }
            return dateStr.Year + "-" + strMonth + "-" + strDay;

        }

        /// <summary>
        /// Left-pads with zeros up to max characters: CheckInt(42, 5) gives "00042"; a number that
        /// already has max or more characters is returned unchanged.
        /// </summary>
        public static string CheckInt(int date,int max)
        {
            string strInt = date.ToString();
            int szCount = max - date.ToString().Length;
            for (int i = 0; i < szCount; i++)
            {
                strInt = "0" + strInt;
            }
            return strInt;

        }

        public static byte[] TransFileByte(string filePath)
        {
            try
            {
                using (FileStream pFileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    // The buffer is sized from the stream length, which is then cast to int as the
                    // count still to read.
                    byte[] pReadByte = new byte[pFileStream.Length];
                    int r = (int)pFileStream.Length;
                    int offset = 0;
                    // Stream.Read may return fewer bytes than requested, so the loop reads until
                    // the full length is filled; a zero return means end of stream and ends the
                    // loop so it cannot spin forever.
                    while (r > 0)
                    {
                        int n = pFileStream.Read(pReadByte, offset, r);
                        if (n == 0) break;
                        offset += n;
                        r -= n;
                    }
                    return pReadByte;
                }
            }
            catch (FileNotFoundException)
            {
                // Only a missing file maps to null; other IO errors, such as a missing directory
                // or denied access, propagate to the caller.
                return null;
            }
        }
    }

    /// <summary>
    /// Plain data holder filled by the FileManage methods.
    /// </summary>
    public class FileClass
    {
        public string FileName { get; set; }

        public string FilePath { get; set; }

        public FileInfo FileInf { get; set; }

    }
}
