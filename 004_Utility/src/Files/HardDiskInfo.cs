using System;
using System.Collections.Generic;

namespace Utility.Files
{
    /// <summary>
    /// 硬盘信息
    /// </summary>
    public class HardDiskInfo
    { 
        /// <summary>
        /// 剩余空间
        /// </summary>
        public double FreeSpace { get; set; } = 0;
        /// <summary>
        /// 和系统变量比较的盘符
        /// </summary>
        public bool IsPrimary 
        { 
            get 
            {
                // SystemDrive is usually like "C:" and PartitionName like "C:\"; both are compared
                // without a trailing backslash.
                string root = Environment.GetEnvironmentVariable("SystemDrive");
                return root != null && root.TrimEnd('\\') == PartitionName?.TrimEnd('\\');
            }
        }
        /// <summary>
        /// 盘符
        /// </summary>
        public string PartitionName { get; set; }
        /// <summary>
        /// 总空间
        /// </summary>
        public double SumSpace { get; set; }
        /// <summary>
        /// 使用空间
        /// </summary>
        public double UseSpace
        {
            get
            {
                // Derived, not stored: with SumSpace 500 and FreeSpace 120 this gives 380, in
                // whatever unit the two sizes were set in.
                return SumSpace - FreeSpace;
            }
        }
    }
}
