/*
 * Static helpers behind a WinForms UI. They cover folder and file pickers that can open the chosen
 * path in Explorer or its associated program, CSV appenders that turn numeric arrays into one
 * comma-separated row each, clipboard text with normalized line breaks, GZip compression between
 * files, and one-line text reads and writes. Every helper is static, and the only shared state is
 * MsgShow, which the failure paths call to report problems. The numeric CSV overloads build the
 * row text, then hand it to the string overload, which picks the target file and appends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace obroTia
{
	public class FileBase
	{
        /// <summary>
        /// Starts null and is dereferenced in the catch blocks and missing-path branches, so it
        /// must be assigned before any helper reaches one of those paths.
        /// </summary>
        public static IShowInfo MsgShow = null;

        /// <summary>
        /// Shows a folder browser starting at folderPath and returns the chosen folder. If the
        /// dialog ends with anything other than OK, it returns an empty string.
        /// </summary>
        public static string SetFolderPath(string folderPath = "")
        {
            FolderBrowserDialog folder = new FolderBrowserDialog();
            // The default empty string is not an existing directory, so a call with no argument
            // starts the browser at the application's startup folder.
            if (!Directory.Exists(folderPath))
                folderPath = Application.StartupPath;
            folder.SelectedPath = folderPath;
            DialogResult result = folder.ShowDialog();
            if (result == DialogResult.OK)
                return folder.SelectedPath;
            else
                return "";
        }
        /// <summary>
        /// Opens Explorer on the folder of filePath, or on filePath itself when it names a folder.
        /// Returns false and raises an alarm when that folder does not exist.
        /// </summary>
        public static bool OpenFolder(string filePath)
        {
            try
            {
                // Whether the path has an extension decides file versus folder: "C:\data\run.csv"
                // opens "C:\data", while "C:\data" opens as given. A last segment containing a dot
                // is handled as a file, so its parent is opened.
                string folder = Path.GetExtension(filePath);
                if (folder == string.Empty)
                    folder = filePath;
                else
                    folder = Path.GetDirectoryName(filePath);
                if (Directory.Exists(folder))
                {
                    Process.Start("explorer.exe", folder);
                    return true;
                }
                MsgShow.AlarmBox("系统不存在该路径!");
                return false;
            }
            catch (Exception e)
            {
                MsgShow.ExceptionBox(e);
                return false;
            }
        }
        /// <summary>
        /// Shows an open-file dialog seeded with filePath, optionally launches the picked file with
        /// its associated program, and returns its trimmed path. On cancel it returns the seed
        /// path; on a missing folder or an exception it returns an empty string.
        /// </summary>
        public static string OpenAndSetFilePath(string filePath, bool IsOpen = true)
        {
            try
            {
                string folder = Path.GetExtension(filePath);
                if (folder == string.Empty)
                {
                    folder = filePath;
                    // A bare folder gets a placeholder file name so the dialog opens inside that
                    // folder. This appended path is also what a cancel returns.
                    filePath += "\\temp.txt";
                }
                else
                    folder = Path.GetDirectoryName(filePath);
                if (Directory.Exists(folder))
                {
                    OpenFileDialog openFile = new OpenFileDialog();
                    openFile.CheckPathExists = true;
                    openFile.CheckFileExists = true;
                    openFile.FileName = filePath;
                    if (openFile.ShowDialog() == DialogResult.OK)
                    {
                        folder = openFile.FileName;
                        if (File.Exists(folder))
                        {
                            if (IsOpen)
                                Process.Start(folder);
                            return folder.Trim();
                        }
                    }
                    // Reached on cancel, so an empty result alone does not tell callers that
                    // nothing was picked.
                    return filePath;
                }
                MsgShow.AlarmBox("系统不存在该路径!");
                return "";
            }
            catch (Exception e)
            {
                MsgShow.ExceptionBox(e);
                return "";
            }
        }
        /// <summary>
        /// True for any non-empty result from OpenAndSetFilePath, which includes a cancelled
        /// dialog. False only for a missing folder or an exception.
        /// </summary>
        public static bool OpenSelectiveFile(string filePath, bool IsOpen = true)
        {
            string content = OpenAndSetFilePath(filePath, IsOpen);
            if (content == "") return false; else return true;
        }
        /// <summary>
        /// Checks that the file exists, then launches it with its associated program. Returns false
        /// with an alarm when the file does not exist.
        /// </summary>
        public static bool OpenFile(string filePath)
        {
            try
            {
                if (!File.Exists(filePath))
                {
                    MsgShow.AlarmBox("系统找不到指定文件!");
                    return false;
                }
                Process.Start(filePath);
                return true;
            }
            catch (Exception e)
            {
                MsgShow.ExceptionBox(e);
                return false;
            }
        }

        public static bool DeleteDirectory(string dateFormat = "yyyy_MM_dd")
        {
            return true;
        }
        public static bool DeleteFile(string directoryPath, string dateFormat = "yyyy_MM_dd")
        {
            return true;
        }
        /// <summary>
        /// Appends content plus a newline to a CSV file and returns true. Exceptions go to
        /// MsgShow.OnNotifyEX and yield false.
        /// </summary>
        public static bool SaveDataToCsvFile(string directoryPath, string content)
        {
            try
            {
                string filePath = string.Empty;
                // A path without an extension is a root folder: rows go to
                // root\yyyy_MM_dd\Data_HH_mm.csv, and the day folder is created as needed. A write
                // at 14:05 lands in Data_14_05.csv, and all rows written in the same minute share
                // that file. A path with an extension is used as the file itself.
                if (!Path.HasExtension(directoryPath))
                {
                    string folder = DateTime.Now.ToString("yyyy_MM_dd");
                    directoryPath = string.Format("{0}\\{1}", directoryPath, folder);
                    if (!Directory.Exists(directoryPath))
                        Directory.CreateDirectory(directoryPath);
                    string file = DateTime.Now.ToString("HH_mm");
                    filePath = string.Format("{0}\\{1}_{2}.csv", directoryPath, "Data", file);
                }
                else
                    filePath = directoryPath;
                // AppendAllText creates the file when absent. Encoding.Default is the runtime's
                // default encoding, so the bytes written can differ between machines.
                File.AppendAllText(filePath, content + Environment.NewLine, System.Text.Encoding.Default);
                return true;
            }
            catch (Exception e)
            {
                MsgShow.OnNotifyEX(e, "BaseFile.Save()");
                return false;
            }
        }
        /// <summary>
        /// Joins the values as four-decimal text separated by commas, so {1.5, 2} becomes
        /// "1.5000,2.0000", and appends it as one row. Formatting uses the current culture.
        /// </summary>
        public static bool SaveDataToCsvFile(string directoryPath, double[] content)
        {
            string txtbuff = string.Empty;
            foreach (double data in content)
            {
                txtbuff = string.Format("{0},{1}", txtbuff, data.ToString("0.0000"));
            }
            // Each value was added with a leading comma, so the first character is dropped. An
            // empty array leaves an empty string and writes a blank row.
            if (txtbuff.Length > 0) txtbuff = txtbuff.Remove(0, 1);
            return SaveDataToCsvFile(directoryPath, txtbuff);
        }
        /// <summary>
        /// Scales each integer by multiple, rounds it to digits decimals and writes the row. For
        /// example, 12345 with multiple 0.01 and digits 2 gives "123.45".
        /// </summary>
        public static bool SaveDataToCsvFile(string directoryPath, int[] content, double multiple = 1.0, int digits = 0)
        {
            string txtbuff = string.Empty;
            string digitsFormat = DigitsToStringFormat(digits);
            int rawData = 0;
            foreach (int data in content)
            {
                rawData = data;
                // Values are clamped to ±99999600 before scaling, so 100000000 is written as
                // 99999600 times multiple.
                if (rawData <= -99999600) rawData = -99999600;
                else if (rawData >= 99999600) rawData = 99999600;
                // Math.Round accepts only 0 to 15 digits. A negative digits value throws here,
                // before any file is touched, even though DigitsToStringFormat accepts it.
                double result = Math.Round(rawData * multiple, digits);
                txtbuff = string.Format("{0},{1}", txtbuff, result.ToString(digitsFormat));
            }
            if (txtbuff.Length > 0) txtbuff = txtbuff.Remove(0, 1);
            return SaveDataToCsvFile(directoryPath, txtbuff);
        }
        /// <summary>
        /// Builds a fixed-decimal format string: 0 or less gives "0", and 3 gives "0.000".
        /// </summary>
        private static string DigitsToStringFormat(int digits)
        {
            if (digits <= 0) return "0";
            string digitStr = "0.";
            for (int i = 0; i < digits; i++)
            {
                digitStr += "0";
            }
            return digitStr;
        }
        /// <summary>
        /// Same row building as the double[] overload, applied to a list.
        /// </summary>
        public static bool SaveDataToCsvFile(string directoryPath, List<double> content)
        {
            string txtbuff = string.Empty;
            foreach (double data in content)
            {
                txtbuff = string.Format("{0},{1}", txtbuff, data.ToString("0.0000"));
            }
            if (txtbuff.Length > 0) txtbuff = txtbuff.Remove(0, 1);
            return SaveDataToCsvFile(directoryPath, txtbuff);
        }
        /// <summary>
        /// Puts text on the clipboard with Windows line breaks and a trailing line break. Null,
        /// empty or whitespace-only text returns false without touching the clipboard.
        /// </summary>
        public static bool CopyTextToClipboard(string text)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(text)) return false;
                // Every break is first reduced to "\n" so the last replacement yields exactly one
                // "\r\n" per break; replacing "\n" directly would turn an existing "\r\n" into
                // "\r\r\n". For example, "a\rb\nc" becomes "a\r\nb\r\nc\r\n".
                text = text.Replace("\r\n", "\n");
                text = text.Replace("\r", "\n");
                text = text.Replace("\n", "\r\n");
                if (!text.EndsWith("\r\n"))
                    text = string.Format("{0}\r\n", text);
                Clipboard.SetText(text);
                return true;
            }
            catch (Exception e)
            {
                MsgShow.ExceptionBox(e);
                return false;
            }
        }
        /// <summary>
        /// 压缩文件
        /// </summary>
        public static void CompressFile(string srcFile, string dstFile)
        {
            // File.Create truncates or creates dstFile, so the output replaces any existing file.
            using (FileStream fsSrc = File.OpenRead(srcFile))
            using (FileStream fsDst = File.Create(dstFile))
            {
                CompressStream(fsSrc, fsDst);
                fsSrc.Close();
                fsDst.Close();
            }
        }
        private static void CompressStream(Stream src, Stream dst)
        {
            byte[] buf = new byte[4096];
            // leaveOpen is true, so disposing the GZipStream at the end of this block writes the
            // remaining compressed data and the footer without closing dst. The caller's using
            // block still owns dst.
            using (GZipStream gs = new GZipStream(dst, CompressionMode.Compress, true))
            {
                int len = 0;
                while ((len = src.Read(buf, 0, buf.Length)) > 0)
                {
                    gs.Write(buf, 0, len);
                }
            }
        }

        /// <summary>
        /// Inverse of CompressFile: it expands a GZip file into dstFile, replacing any existing
        /// file.
        /// </summary>
        private static void DecompressFile(string srcFile, string dstFile)
        {
            using (FileStream fsSrc = File.OpenRead(srcFile))
            using (FileStream fsDst = File.Create(dstFile))
            {
                DecompressStream(fsSrc, fsDst);
                fsSrc.Close();
                fsDst.Close();
            }
        }
        private static void DecompressStream(Stream src, Stream dst)
        {
            byte[] buf = new byte[4096];
            // leaveOpen keeps src open for the caller. A source that is not GZip data makes Read
            // throw.
            using (GZipStream gs = new GZipStream(src, CompressionMode.Decompress, true))
            {
                int len = 0;
                while ((len = gs.Read(buf, 0, buf.Length)) > 0)
                {
                    dst.Write(buf, 0, len);
                }
            }
        }

        /// <summary>
        /// Replaces the file at path with msg followed by a newline. A relative path resolves
        /// against the current directory through GetFullPath.
        /// </summary>
        public static void WriteToFile(string msg, string path)
        {
            StreamWriter streamWriter = null;
            try
            {
                path = Path.GetFullPath(path);
                streamWriter = File.CreateText(path);
                streamWriter.WriteLine(msg);
            }
            catch (Exception e)
            {
                MsgShow.ExceptionBox(e);
            }
            finally
            {
                if (streamWriter != null)
                {
                    streamWriter.Close();
                }
            }
        }
        /// <summary>
        /// Appends msg and a newline, creating the file when absent. Errors are reported and not
        /// rethrown.
        /// </summary>
        public static void AppendToFile(string msg, string path)
        {
            StreamWriter streamWriter = null;
            try
            {
                path = Path.GetFullPath(path);
                streamWriter = File.AppendText(path);
                streamWriter.WriteLine(msg);
            }
            catch (Exception e)
            {
                MsgShow.ExceptionBox(e);
            }
            finally
            {
                if (streamWriter != null)
                {
                    streamWriter.Flush();
                    streamWriter.Close();
                }
            }
        }
        /// <summary>
        /// Returns the first line of the file without its newline. Any failure is swallowed and
        /// returns an empty string.
        /// </summary>
        public static string ReadFromFile(string path)
        {
            string buff = "";
            StreamReader streamReader = null;
            try
            {
                path = Path.GetFullPath(path);
                streamReader = File.OpenText(path);
                // ReadLine returns null for an empty file, so callers can receive null as well as
                // an empty string.
                buff = streamReader.ReadLine();
            }
            catch (Exception)
            {
            }
            finally
            {
                if (streamReader != null)
                {
                    streamReader.Close();
                }
            }
            return buff;
        }

    }

    public class initProgram
    {
    }

}
