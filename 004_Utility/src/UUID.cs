/*
 * Produces identifiers by calling the Windows UuidCreateSequential function through P/Invoke.
 * NewGuid and CreateSequentialUuid return the Guid, and GetUUID renders it in the default
 * hyphenated form in upper case.
 */
using System;
using System.Runtime.InteropServices;

namespace Utility
{
    /// <summary>
    /// 获取唯一标识码
    /// </summary>
    public class UUID
    {

        [DllImport("rpcrt4.dll", SetLastError = true)]
        private static extern int UuidCreateSequential(out Guid guid);

        public static Guid NewGuid()
        {
            return CreateSequentialUuid();
        }

        /// <summary>
        /// v1唯一标识码
        /// </summary>
        public static string GetUUID
        {
            get { return NewGuid().ToString().ToUpper(); }
        }


        public static Guid CreateSequentialUuid()
        {
            Guid guid;
            UuidCreateSequential(out guid);
            return guid;
        }
    }
}
