/*
 * Background cleaner that removes old files with chosen extensions from configured folders when
 * their drive runs short of space. One background thread runs OnStart, and on each cycle it checks
 * that Enable is set and the current hour is listed in TrigTime. DeleteFile then picks the
 * configured roots whose drive is below DeleteMinSpace and walks them with DeleteFolderFiles. That
 * walk deletes aged files, recurses into subfolders, removes emptied non-root folders, and stops a
 * level once free space exceeds DeleteMaxSpace. Settings are plain fields read on every cycle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace Utility.Files
{
    public class DeleteFiles
    {
        /// <summary>
        /// 磁盘空间状态
        /// </summary>
        enum DoWorkState
        {
            /// <summary>
            /// DownMin marks a drive below DeleteMinSpace and selects a root for cleaning. UpMax
            /// marks a drive above DeleteMaxSpace and ends the current walk level. Normal covers
            /// the range between, and also any failed lookup.
            /// </summary>
            DownMin = 0,
            UpMax = 1,
            Normal = 2
        }
        /// <summary>
        /// 是否启动自动删除文件
        /// </summary>
        public bool Enable { get; set; }
        /// <summary>
        /// 需要删除文件的后缀名,如（.jpg,.bmp,.csv）
        /// </summary>
        public string FileExtension { get; set; }
        /// <summary>
        /// 需要删除文件的路径,如(D:\Image,D:\Data)
        /// </summary>
        public string FilePath { get; set; }
        /// <summary>
        /// 文件需要保存的天数
        /// </summary>
        public double LatestTime { get; set; }
        /// <summary>
        /// 在每天那个时段删除文件,如(7,12)
        /// </summary>
        public string TrigTime { get; set; }
        /// <summary>
        /// 每次开始时,是否保存记录
        /// </summary>
        public bool LogEnable { get; set; }
        /// <summary>
        /// 当磁盘空间大于最大空间,不进行删除文件
        /// </summary>
        public UInt16 DeleteMaxSpace;
        /// <summary>
        /// 当磁盘空间小于最小空间,可以删除文件
        /// </summary>
        public UInt16 DeleteMinSpace;
        /// <summary>
        /// 删除文件的循环间隔,单位:分钟
        /// </summary>
        public UInt16 IntervalMinute;
        /// <summary>
        /// 异常输出
        /// </summary>
        public Notify Notifier = new Notify();
        /// <summary>
        /// 删除文件线程
        /// </summary>
        private Thread OnThreadStart = null;
        /// <summary>
        /// 是否启动时,执行删除文件操作
        /// </summary>
        /// <param name="startEnable"></param>
        public DeleteFiles(bool startEnable=true)
        {
            Enable = true;
            this.FileExtension = ".csv,.jpg,.bmp";
            this.FilePath = "";
            this.LatestTime = 7;
            this.TrigTime = "7,20";
            DeleteMaxSpace = 1;
            DeleteMinSpace = 0;
            IntervalMinute = 3;
            // With the default argument the worker starts at once with these defaults. Settings
            // passed later through SetConfig are picked up by the running loop on its next cycle.
            if (startEnable) this.Start();
        }
        /// <summary>
        /// 开始线程 ,开始删除文件
        /// </summary>
        public void Start()
        {
            // Calling Start while the worker is still alive does nothing, so each instance runs
            // only one loop. The thread is a background thread and does not keep the process
            // alive.
            if (OnThreadStart != null && OnThreadStart.IsAlive) 
                return;
            OnThreadStart = new Thread(new ThreadStart(OnStart)) { IsBackground = true};
            OnThreadStart.Start();
        }
        /// <summary>
        /// 设置文件属性
        /// </summary>
        /// <param name="arge"></param>
        public void SetConfig(DeleteFileArge arge)
        {
            this.Enable = arge.Enable;
            this.LogEnable = arge.LogEnable;
            this.FilePath = arge.FilePath;
            this.FileExtension = arge.FileExtension;
            this.TrigTime = arge.TrigTime;
            this.LatestTime = arge.LatestTime;
            this.DeleteMaxSpace = arge.DeleteMaxSpace;
            this.DeleteMinSpace = arge.DeleteMinSpace;
            this.IntervalMinute = arge.IntervalMinute;
        }
        /// <summary>
        /// 删除相应后缀名,超过保存天数的文件
        /// </summary>
        /// <param name="path">文件路径</param>
        void DeleteFileImplement(string path)
        {
            try
            {
                Application.DoEvents();
                FileInfo fileInfo = new FileInfo(path);
                if(!File.Exists(path))return;
                // The extension list is split on commas and trimmed, then compared with
                // FileInfo.Extension by exact, case-sensitive equality, so ".jpg" does not match
                // "photo.JPG". Age counts from creation time: with LatestTime 7, a file created at
                // 08:00 becomes deletable after 08:00 seven days later, and 0.5 would mean twelve
                // hours.
                if (FileExtension.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(ext => ext.Trim()).Contains(fileInfo.Extension) && fileInfo.CreationTime.AddDays(LatestTime) < DateTime.Now)
                {
                    WriteLog("DeleteFile:" + path);
                    File.Delete(path);
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                // Errors from one file are logged and swallowed, so the walk goes on with the next
                // file.
                WriteLog(ex.Message);
            }
        }
        /// <summary>
        /// 如果目标文件路径为空,则删除
        /// </summary>
        /// <param name="path"></param>
        void DeleteFolder(string path)
        {
            try
            {
                if (!Directory.Exists(path)) return;
                DirectoryInfo targetFolder = new DirectoryInfo(path);
                // Only a folder with no files and no subfolders is removed, because
                // Directory.Delete here is not recursive.
                if (!targetFolder.GetFiles().Any() && targetFolder.GetDirectories().Length <=0)
                {
                    Directory.Delete(targetFolder.FullName);
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex.Message);
            }
        }
        /// <summary>
        /// 检测磁盘使用状况
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        HardDiskInfo GetHardInfo(string path)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(path);
                DriveInfo dInfo = new DriveInfo(di.Root.ToString());
                // Sizes are divided by 1024^3 with integer division, so free space is whole
                // gibibytes rounded down: 5.9 GiB free reads as 5.
                return new HardDiskInfo()
                { 
                    FreeSpace = dInfo.AvailableFreeSpace / (1024 * 1024 * 1024),  //得到硬盘的可用空间   
                    SumSpace = dInfo.TotalSize / (1024 * 1024 * 1024), //得到总大小   
                    PartitionName = dInfo.Name 
                };
            }
            catch (Exception ex)
            {
                WriteLog(ex.Message);
                // Returning null makes the caller's info.FreeSpace access throw, and
                // RamIsUpperLimit catches that and treats it as Normal.
                return null;
            }
        }
        /// <summary>
        /// 获取硬盘空间与设定比较,控制文件删除
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        DoWorkState RamIsUpperLimit(string path)
        {
            try
            {
                HardDiskInfo info = GetHardInfo(path);
                // The max check comes first. With max 1 and min 0, 3 GB free gives UpMax and 1 GB
                // gives Normal; only a value below the min gives DownMin.
                if (info.FreeSpace > DeleteMaxSpace)
                {
                    return DoWorkState.UpMax;
                }
                return (info.FreeSpace < DeleteMinSpace) ? DoWorkState.DownMin : DoWorkState.Normal;

            }
            catch (Exception)
            {
                return DoWorkState.Normal;
            }
        }
        /// <summary>
        /// 延时等待
        /// </summary>
        /// <param name="minute"></param>
        void DelayMinute(double minute)
        {
            // Polls every 40 ms until the deadline passes, so a zero interval still pauses for one
            // 40 ms sleep, and an interval of 3 waits just over three minutes.
            DateTime later = DateTime.Now.AddMinutes(minute);
            while (true)
            {
                Thread.Sleep(40);
                Application.DoEvents();
                if (DateTime.Now > later)
                    return;
            }
        }
        /// <summary>
        /// 文件删除
        /// </summary>
        public void DeleteFile()
        {
            WriteLog("DeleteFile():DeleteFile");
            // Only roots whose drive reports DownMin are walked, and a root on a drive with enough
            // space is skipped entirely.
            DeleteFolderFiles(GetDeleteFolders());
        }
        /// <summary>
        /// 删除文件夹里的文件
        /// </summary>
        /// <param name="folders"></param>
        void DeleteFolderFiles(List<string> folders)
        {
            foreach (var path in folders)
            {
                List<string> deleteFiles = GetDeleteFiles(path);
                foreach (var file in deleteFiles)
                {
                    DeleteFileImplement(file);
                }
                List<string> deleteFolder = GetDeleteFolders(path);
                if (deleteFolder.Count > 0)
                {
                    // Recurses into subfolders first. A folder is removed only when it had no
                    // subfolders left to walk, and a configured root folder never is.
                    DeleteFolderFiles(deleteFolder);
                }
                else if (!GetFolders().Contains(path))
                {
                    // The match against GetFolders is by exact string, so a folder is protected
                    // only when its path text equals a configured root entry.
                    DeleteFolder(path);
                }
                // The space check runs after each folder is handled. UpMax ends only this loop, so
                // inside a recursive call the parent level goes on with its next folder and checks
                // space again there.
                if (RamIsUpperLimit(path) == DoWorkState.UpMax)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// 获取文件路径下的所有文件夹
        /// </summary>
        /// <returns></returns>
        List<string> GetFolders()
        {
            List<string> fileList = new List<string>();
            // Entries may be separated by commas or semicolons. Empty entries are dropped, and
            // entries that are not existing directories are left out, so they never reach the
            // walk.
            string[] paths = FilePath.Split(new string[] { ",", ";" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < paths.Count(); i++)
            {
                if (Directory.Exists(paths[i]))
                {
                    fileList.Add(paths[i]);
                }
            }
            return fileList;
        }
        /// <summary>
        /// 获取文件夹里的文件
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        List<string> GetDeleteFiles(string path)
        {
            List<string> fileList = new List<string>();
            try
            {
                // Only the folder's own files are listed, not those in subfolders. On error the
                // list gathered so far is returned.
                FileInfo[] files = (new DirectoryInfo(path)).GetFiles();
                for (int i = 0; i < files.Count(); i++)
                {
                    fileList.Add(files[i].FullName);
                }
                return fileList;
            }
            catch (Exception ex)
            {
                WriteLog(ex.Message);
                return fileList;
            }
        }
        /// <summary>
        /// 获取文件夹里的文件夹
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        List<string> GetDeleteFolders(string path)
        {
            List<string> fileList = new List<string>();
            try
            {
                DirectoryInfo targetFolder = new DirectoryInfo(path);
                // Collects the full paths of the direct subfolders. Any exception is logged and
                // whatever was gathered so far is returned.
                DirectoryInfo[] subFolders = targetFolder.GetDirectories();
                for (int i = 0; i < subFolders.Count(); i++)
                {
                    if (targetFolder.GetFiles().Any() || targetFolder.GetDirectories().Any())
                    {
                        fileList.Add(subFolders[i].FullName);
                    }
                    else
                    {
                        Directory.Delete(targetFolder.FullName);
                    }
                }
                return fileList;
            }
            catch (Exception ex)
            {
                WriteLog(ex.Message);
                return fileList;
            }
        }
        /// <summary>
        /// 获取删除的文件夹
        /// </summary>
        /// <returns></returns>
        public List<string> GetDeleteFolders()
        {
            List<string> fileList = new List<string>();
            try
            {
                List<string> folders = GetFolders();
                fileList.AddRange(folders.Where((item) => { return RamIsUpperLimit(item) == DoWorkState.DownMin; } ));
                return fileList;
            }
            catch (Exception ex)
            {
                WriteLog(ex.Message);
                return fileList;
            }
        }
        /// <summary>
        /// 随着系统开始工作
        /// </summary>
        public void OnStart()
        {
            while (true)
            {
                WriteLog("Begin DeleteFile System");
                // The trigger is checked on every cycle, so with TrigTime "7,20" and
                // IntervalMinute 3 a pass runs about every three minutes through both hours, not
                // once per hour.
                if (TrigTime_Trig() && Enable)
                {
                    WriteLog("TrigFile");
                    DeleteFile();
                }
                //等待
                DelayMinute(IntervalMinute);
            }
        }
        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="msg"></param>
        public void WriteLog(string msg)
        {
            try
            {
                // Every message goes to Notifier as Info whatever LogEnable is; only the copy
                // written to file depends on it.
                Notifier.OnNotify(msg, NotifyType.Info, null);
                if (!LogEnable ) return;
                // File logs go to one file per day, named by date, under the application's Log
                // folder; the folder is created when missing and the file is appended to. Any
                // failure is swallowed, so logging never stops the worker.
                FileInfo fileInfo = new FileInfo(Path.Combine(Application.StartupPath, "Log", DateTime.Now.ToString("yyyy-MM-dd") + ".log"));
                if (fileInfo.Directory != null && !fileInfo.Directory.Exists) fileInfo.Directory.Create();
                using (StreamWriter writer = new StreamWriter(fileInfo.FullName, true))
                {
                    writer.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff FFF ") + msg);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 删除工作时间
        /// </summary>
        /// <returns></returns>
        bool TrigTime_Trig()
        {
            string hour = DateTime.Now.Hour.ToString();
            // DateTime.Hour gives 0 to 23 without a leading zero, so at 20:15 the hour "20"
            // matches the entry " 20" after trimming.
            return this.TrigTime.Split(',').Any(item => item.Trim() == hour);
        }
    }
}
