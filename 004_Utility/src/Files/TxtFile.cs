/*
 * Appends text to files and reads them back under one static lock, and spreads output over
 * numbered files capped at a given line count. Write creates the target's directory when it is
 * missing and then appends. WriteLimitLines picks a numbered file name and then calls Write, and
 * the two thread-pool variants run WriteLimitLines in the background. The Write and Read methods
 * all take LockObject, so those calls from different threads are serialized with one another
 * whatever paths they use.
 */
using System.IO;
using System.Threading;

namespace Utility.Files
{
    /** 
      * 描述：存储txt文件，提供文件的读写操作 
      */
    public class TxtFile
    {
        #region 写文件
        /// <summary>
        /// The lock is public and static, so it serializes access to every file path, and outside
        /// code can also lock on it to coordinate with these methods.
        /// </summary>
        public static object LockObject = new object();
        /// <summary>
        /// 写文件
        /// </summary>
        /// <param name="filePath">需要写入文件完整路径</param>
        /// <param name="content">信息内容</param>
        /// <returns>成功返回true;失败返回false</returns>
        public static bool Write(string filePath, string content)
        {
            lock (LockObject)
            {
                //验证是否存在目录
                if (!IsExistDirectory(filePath))
                {
                    //不存在，则创建目录
                    if (!CreateDirectory(filePath))
                    {
                        // False is returned only when the directory cannot be created; exceptions
                        // from AppendAllText itself are not caught.
                        return false;
                    }
                }
                // Appends without adding a newline and creates the file if it does not exist, so
                // callers supply their own line breaks.
                File.AppendAllText(filePath, content);
                return true;
            }
        }

        public static string[] ReadAllLines(string filePath)
        {
            lock (LockObject)
            {
                return File.ReadAllLines(filePath);
            }
        }

        public static string ReadAll(string filePath)
        {
            lock (LockObject)
            {
                return File.ReadAllText(filePath);
            }
        }

        /// <summary>
        /// 写文件
        /// </summary>
        /// <param name="filePath">需要写入文件完整路径</param>
        /// <param name="obj">任意类型对象（会转成字符串类型）</param>
        /// <returns>成功返回true;失败返回false</returns>
        public static bool Write(string filePath, object obj)
        {
            lock (LockObject)
            {
                // obj.ToString() is called, so a null obj throws; entering the lock again in the
                // inner Write is allowed because Monitor locks are re-entrant on the same thread.
                return Write(filePath, obj.ToString());
            }
        }
        #endregion 写文件

        /// <summary>
        /// 写文件（限制每个文件的行数）
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="content">写入内容</param>
        /// <param name="maxLine">每个文件的行数</param>
        /// <returns></returns>
        public static bool WriteLimitLines(string filePath, string content, int maxLine)
        {
            int i = 0;
            FileInfo fi = new FileInfo(filePath);
            string strFileEx = fi.Extension;//扩展名
            DirectoryInfo di = fi.Directory;//当前路径
            string strFileFirst = Path.GetFileNameWithoutExtension(filePath);
            string backFileName;
            while (true)
            {
                // Probes name_0.ext, name_1.ext and so on until it reaches the first index with no
                // file.
                backFileName = Path.Combine(di.FullName, strFileFirst + "_" + i + strFileEx);
                if (!IsExistFile(backFileName))
                {
                    break;
                }
                else
                {
                    i++;
                }
            }
            // Steps back to the last existing file, or stays at 0 when none exists. Example: with
            // name_0 and name_1 present the probe stops at 2, this gives 1, and name_1 is read.
            if (i > 0) i--;
            backFileName = Path.Combine(di.FullName, strFileFirst + "_" + i + strFileEx);
            string[] strLines = new string[0];
            if (IsExistFile(backFileName)) strLines = ReadAllLines(backFileName);
            // A full file moves the write to the next index: if name_1 already has maxLine or more
            // lines the content goes to name_2, otherwise it is appended to name_1.
            if (strLines.Length >= maxLine)
            {
                i++;
            }
            backFileName = Path.Combine(di.FullName, strFileFirst + "_" + i + strFileEx);
            return Write(backFileName, content);
        }

        /// <summary>
        /// 异步写文件（限制每个文件的行数）
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="content">写入内容</param>
        /// <param name="maxLine">每个文件的行数</param>
        /// <returns></returns>
        public static void WriteLimitLinesCallBack(string filePath, string content, int maxLine)
        {
            // The work runs on a thread-pool thread, so the caller returns at once, the bool
            // result is discarded, and an exception is raised on the pool thread rather than to
            // the caller.
            ThreadPool.QueueUserWorkItem(o =>
            {
                WriteLimitLines(filePath, content, maxLine);
            });
        }

        /// <summary>
        /// 异步写文件（限制每个文件的行数）
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="content">写入内容</param>
        /// <param name="maxLine">每个文件的行数</param>
        /// <returns></returns>
        public static void Write(string filePath, string content, int maxLine)
        {
            // Same background behaviour as WriteLimitLinesCallBack under a Write overload name;
            // the extra maxLine argument is what selects it.
            ThreadPool.QueueUserWorkItem(o =>
            {
                WriteLimitLines(filePath, content, maxLine);
            });
        }

        /// <summary>
        /// 判断目录是否存在
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <returns></returns>
        public static bool IsExistDirectory(string filePath)
        {
            FileInfo info = new FileInfo(filePath);
            DirectoryInfo di = info.Directory;
            // A path with no parent directory, such as a drive root, gives a null Directory and so
            // reports false.
            return di != null && di.Exists;
        }

        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <returns></returns>
        public static bool IsExistFile(string filePath)
        {
            FileInfo info = new FileInfo(filePath);
            return info.Exists;
        }


        /// <summary>
        /// 创建文件
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <returns>成功返回true;失败返回false</returns>
        public static bool CreateFile(string filePath)
        {
            FileInfo info = new FileInfo(filePath);
            if (info.Exists)
            {
                // An existing file counts as success and is left untouched.
                return true;
            }
            else
            {
                try
                {
                    info.Create();
                    return true;
                }
                catch
                {
                    // Any exception during creation is swallowed and reported as false.
                    return false;
                }
            }
        }

        /// <summary>
        /// 创建目录
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <returns>成功返回true;失败返回false</returns>
        public static bool CreateDirectory(string filePath)
        {
            FileInfo info = new FileInfo(filePath);
            if (info.Directory != null && info.Directory.Exists)
            {
                return true;
            }
            else
            {
                try
                {
                    // DirectoryInfo.Create also creates any missing parent directories; when the
                    // path has no parent directory nothing is created and true is still returned.
                    if (info.Directory != null) info.Directory.Create();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }
    }
}
