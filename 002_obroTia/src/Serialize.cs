/*
 * Stores any object in a file and reads it back with BinaryFormatter. Both methods reject a path
 * shorter than two characters and create an empty file when none exists. The reader treats an
 * empty file as "nothing saved yet" and returns null. Every failure, including a null path, leaves
 * as an ArgumentException that carries only a message text.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace obroTia
{
    /// <summary>
    /// 序列化
    /// </summary>
    public class Serialize
    {
        #region 序列化存储
        /// <summary>
        /// 序列化存储到指定的路径(包含文件名)
        /// </summary>
        /// <param name="FilePath">物理路径</param>
        /// <param name="obj">存储的实例化对象</param>
        public static void FileSerialize(string FilePath, Object obj)
        {
            // The outer catch rethrows anything from this block, including the inner
            // ArgumentException, as a new ArgumentException built from the message alone.
            try
            {
                // A null path fails here with NullReferenceException, which the outer catch turns
                // into an ArgumentException.
                if (FilePath.Length < 2) throw new ArgumentException("路径不合法！");
                if (!File.Exists(FilePath))
                {
                    File.WriteAllText(FilePath, ""); //如果不存在,一个次的创建该文件
                }
                if (File.Exists(FilePath))
                {
                    FileStream fstream = null;
                    try
                    {
                        // FileMode.Create truncates the empty placeholder or any older content, so
                        // the file holds only this object's bytes.
                        fstream = new FileStream(FilePath, FileMode.Create);
                        BinaryFormatter binFormat = new BinaryFormatter();
                        binFormat.Serialize(fstream, obj);
                    }
                    catch (Exception e)
                    {
                        // Failures in opening or serializing are prefixed with a fixed text here,
                        // and the outer catch wraps them again with the same message.
                        throw new ArgumentException("序列化存储失败！" + e.Message);
                    }
                    finally
                    {
                        // Closing in finally releases the file handle even when Serialize throws
                        // partway, which can leave a partial file behind.
                        if (fstream != null) fstream.Close();
                    }
                }
            }
            catch (Exception e)
            {
                throw new ArgumentException(e.Message);
            }
        }
        #endregion

        #region 反序列化恢复实例.
        /// <summary>
        /// 反序列化恢复实例.
        /// </summary>
        /// <param name="FilePath">序列化文件的路径(包含名称)</param>
        /// <returns>返回实例化的对象</returns>
        public static object FileDeSerialize(string FilePath)
        {
            try
            {
                if (FilePath.Length < 2) throw new ArgumentException("路径不合法！");
                if (!File.Exists(FilePath))
                {
                    // For a missing file, the reader creates it empty here, so the length check
                    // below returns null instead of a file-not-found error.
                    File.WriteAllText(FilePath, ""); //如果不存在,一个次的创建该文件
                }
                if (File.Exists(FilePath))
                {
                    FileStream fstream = null;
                    try
                    {
                        // The file opens read-only and shared for reading, so several readers may
                        // hold it at once.
                        fstream = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                        if (fstream.Length == 0) return null; // 空文件：尚未保存任何内容
                        BinaryFormatter binFormat = new BinaryFormatter();
                        return binFormat.Deserialize(fstream);
                    }
                    catch (Exception e)
                    {
                        throw new ArgumentException("读取序列化存储失败！" + e.Message);
                    }
                    finally
                    {
                        // This finally also runs after the returns above, so the stream is closed
                        // before the caller gets the object or null.
                        if (fstream != null) fstream.Close();
                    }
                }
                // Reached only if the file still does not exist after the create attempt.
                return null;
            }
            catch (Exception e)
            {
                throw new ArgumentException(e.Message);
            }
        }
        #endregion
    }
}
