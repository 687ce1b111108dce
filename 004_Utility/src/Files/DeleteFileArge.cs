/*
 * Serializable settings object holding the same nine options as DeleteFiles, with display names
 * and descriptions for a property editor. DeleteFiles.SetConfig copies every property across, so
 * an edited value takes effect only once it is passed in.
 */
using System;
using Utility.Configuration;
using System.ComponentModel;

namespace Utility.Files
{
    #region  机台参数
    [Serializable]
    [TypeConverter(typeof(CustomConverter))]
    public class DeleteFileArge: IPropertyDisplay
    {
        /// <summary>
        /// 是否启动自动删除文件
        /// </summary>
        [Description("是否启动自动删除文件")]
        [UserDisplayName("使能", "Enable")]
        public bool Enable { get; set; }
        /// <summary>
        /// 需要删除文件的后缀名,如（.jpg,.bmp,.csv）
        /// </summary>
        [UserDisplayName("文件后缀名", "FileExtension"), Description("需要删除文件的后缀名,如（.jpg,.bmp,.csv）")]
        public string FileExtension { get; set; }
        /// <summary>
        /// 需要删除文件的路径,如(D:\Image,D:\Data)
        /// </summary>
        [Description("需要删除文件的路径,如(D:\\Image,D:\\Data"), UserDisplayName("文件路径", "FilePath")]
        public string FilePath { get; set; }
        /// <summary>
        /// 文件需要保存的天数
        /// </summary>
        [UserDisplayName("文件保存天数", "LatestTime"), Description("文件需要保存的天数")]
        public double LatestTime { get; set; }
        /// <summary>
        /// 在每天那个时段删除文件,如(7,12)
        /// </summary>
        [Description("在每天那个时段删除文件,如(7,12)"), UserDisplayName("启动删除的时间", "TrigTime")]
        public string TrigTime { get; set; }
        /// <summary>
        /// 每次开始时,是否保存记录
        /// </summary>
        [UserDisplayName("保存日志文件", "LogEnable"), Description("每次开始时,是否保存记录")]
        public bool LogEnable { get; set; }
        /// <summary>
        /// 当磁盘空间小于最小空间,可以删除文件
        /// </summary>
        [Description("当磁盘空间小于最小空间,可以删除文件"), UserDisplayName("最小空间", "DeleteMinSpace")]
        public UInt16 DeleteMinSpace { get; set; }
        /// <summary>
        /// 当磁盘空间大于最大空间,不进行删除文件
        /// </summary>
        [Description("当磁盘空间大于最大空间,不进行删除文件"), UserDisplayName("最大空间", "DeleteMaxSpace")]
        public UInt16 DeleteMaxSpace { get; set; }
        /// <summary>
        /// 删除文件的循环间隔,单位:分钟
        /// </summary>
        [Description("删除文件的循环间隔,单位:分钟"),UserDisplayName("循环时间","IntervalMinute")]
        public UInt16 IntervalMinute { get; set; }
        /// <summary>
        /// 构造函数
        /// </summary>
        public DeleteFileArge()
        {
            // These defaults match the DeleteFiles constructor, so applying a fresh settings
            // object through SetConfig leaves the cleaner unchanged. LogEnable is set in neither
            // place, so writing to the log file starts off.
            this.Enable = true;
            this.FileExtension = ".csv,.jpg,.bmp";
            this.FilePath = "";
            this.LatestTime = 7;
            // Hours are compared with DateTime.Hour as plain text, so "7,20" fires during
            // 07:00–07:59 and 20:00–20:59, and an entry written as "07" would never match.
            this.TrigTime = "7,20";
            // Both limits are whole gigabytes of free space on the folder's drive: with max 1 a
            // cleaning pass stops once at least 2 GB is free.
            this.DeleteMaxSpace = 1;
            this.DeleteMinSpace = 0;
            this.IntervalMinute = 3;
        }
        /// <summary>
        /// 显示信息
        /// </summary>
        /// <returns></returns>
        public string DisplayName()
        {
            // The configured path list, separated by commas or semicolons, serves as the item's
            // display text.
            return FilePath;
        }
        /// <summary>
        /// 显示信息描述
        /// </summary>
        /// <returns></returns>
        public string Description()
        {
            return "System To Delete " + FilePath + " With Extension " + FileExtension + " TrigTime " + TrigTime + " Files LatestTime" + "With System FreeSpace To Control Delete";
        }
    }
    #endregion

}
