/*
 * Tests for the file utilities: DeleteFiles pruning aged files by folder and extension, both on
 * demand and from its hourly background schedule, TxtFile's line-limited rotation and plain
 * writes, FileManage listing paths relative to the application base directory, ImageFile resizing,
 * cutting and merging bitmaps, and HardDiskInfo's derived values. Each test gets its own temporary
 * folder from the constructor. The Old helper plants backdated files in it, so the age rules can
 * be checked without waiting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Tests;
using Utility.Files;
using Xunit;

namespace Utility.Tests
{
    public class FilesTests
    {
        /// <summary>
        /// A fresh GUID per instance gives every test its own folder, since xUnit builds a new
        /// class instance for each test.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "utility-files-" + Guid.NewGuid().ToString("N"));

        public FilesTests() { Directory.CreateDirectory(dir); }

        /// <summary>
        /// Writes a one-byte file at a path under dir, creating any parent folders. It then
        /// backdates both its creation and last-write times by the given days, so the file counts
        /// as that old whichever timestamp is compared; Old("a.csv", 10) gives a ten-day-old file.
        /// </summary>
        string Old(string relative, int days)
        {
            string path = Path.Combine(dir, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "x");
            DateTime when = DateTime.Now.AddDays(-days);
            File.SetCreationTime(path, when);
            File.SetLastWriteTime(path, when);
            return path;
        }

        [Fact]
        public void DeleteFilesRemovesOldFilesOfTheGivenExtensions()
        {
            // The files are an old csv, a fresh csv, an old txt whose extension is not configured,
            // and an old jpg one folder down to check that the search recurses.
            string oldCsv = Old("a.csv", 10), newCsv = Old("b.csv", 0), oldTxt = Old("c.txt", 10), nested = Old(Path.Combine("sub", "d.jpg"), 10);
            DeleteFiles deleter = new DeleteFiles(false);
            List<string> log = new List<string>();
            // Keeps every notified message so the deletion of oldCsv can be checked through its
            // log text.
            deleter.Notifier.NotifyEvent += (e, type, sender) => log.Add(e.Msg);
            // FilePath and FileExtension are comma-separated lists, and LatestTime 7 falls between
            // the 0-day and 10-day files. The nonexistent folder is listed so its removal from the
            // folder list can be checked.
            deleter.SetConfig(new DeleteFileArge { FilePath = dir + ",/no/such/folder", FileExtension = ".csv,.jpg", LatestTime = 7, DeleteMinSpace = ushort.MaxValue, DeleteMaxSpace = ushort.MaxValue });
            Assert.Equal(new[] { dir }, deleter.GetDeleteFolders());
            deleter.DeleteFile();
            Assert.False(File.Exists(oldCsv));
            Assert.True(File.Exists(newCsv));
            Assert.True(File.Exists(oldTxt));
            // The nested old jpg goes too, and the subfolder it leaves empty is removed with it.
            Assert.False(File.Exists(nested));
            Assert.False(Directory.Exists(Path.Combine(dir, "sub")));
            // Each deletion is reported as "DeleteFile:" followed by the full path.
            Assert.Contains("DeleteFile:" + oldCsv, log);

            // A configured folder that is left empty stays.
            string lone = Path.Combine(dir, "lone"), loneCsv = Old(Path.Combine("lone", "e.csv"), 10);
            // Here the configured folder itself is the only one holding files.
            deleter.SetConfig(new DeleteFileArge { FilePath = lone, FileExtension = ".csv", LatestTime = 7, DeleteMinSpace = ushort.MaxValue, DeleteMaxSpace = ushort.MaxValue });
            deleter.DeleteFile();
            Assert.False(File.Exists(loneCsv));
            Assert.True(Directory.Exists(lone));

            // With DeleteMinSpace at 0 and the other fields at their defaults, no folder is
            // offered for deletion at all.
            deleter.SetConfig(new DeleteFileArge { FilePath = dir, DeleteMinSpace = 0 });
            Assert.Empty(deleter.GetDeleteFolders());
        }

        [Fact]
        public void DeleteFilesRunsInTheBackgroundOnlyAtTheGivenHours()
        {
            string early = Old("early.csv", 10);
            // TrigTime holds the hours at which the background run may act, as a comma-separated
            // list.
            DeleteFileArge arge = new DeleteFileArge { FilePath = dir, LatestTime = 7, DeleteMinSpace = ushort.MaxValue, DeleteMaxSpace = ushort.MaxValue, IntervalMinute = 0 };
            // The next hour wraps at midnight: at 23 o'clock this gives "0", so the file should
            // survive the first half second.
            arge.TrigTime = ((DateTime.Now.Hour + 1) % 24).ToString();
            DeleteFiles deleter = new DeleteFiles(false);
            deleter.SetConfig(arge);
            deleter.Start();
            System.Threading.Thread.Sleep(500);
            Assert.True(File.Exists(early));
            // Adding the current hour to the list and handing the same object to SetConfig lets
            // the running deleter pick it up without a restart.
            arge.TrigTime = "3," + DateTime.Now.Hour;
            deleter.SetConfig(arge);
            Ui.WaitFor(() => !File.Exists(early));
            // Switches the worker off through the same SetConfig path before the test ends.
            deleter.SetConfig(new DeleteFileArge { Enable = false });
            Assert.False(File.Exists(early));
        }

        [Fact]
        public void TxtFileRotatesAfterMaxLines()
        {
            string path = Path.Combine(dir, "logs", "log.txt");
            // With a limit of 2 lines, five writes fill log_0 and log_1 with two lines each and
            // leave line4 in log_2. No file remains at the plain name.
            for (int i = 0; i < 5; i++) TxtFile.WriteLimitLines(path, "line" + i + Environment.NewLine, 2);
            Assert.Equal(new[] { "line0", "line1" }, TxtFile.ReadAllLines(Path.Combine(dir, "logs", "log_0.txt")));
            Assert.Equal(new[] { "line2", "line3" }, TxtFile.ReadAllLines(Path.Combine(dir, "logs", "log_1.txt")));
            // ReadAll returns the raw text, so the last file shows its single line with the
            // newline that was written.
            Assert.Equal("line4" + Environment.NewLine, TxtFile.ReadAll(Path.Combine(dir, "logs", "log_2.txt")));
            Assert.False(File.Exists(path));
            // Writing an object stores its text form and creates the missing "o" folder.
            Assert.True(TxtFile.Write(Path.Combine(dir, "o", "obj.txt"), (object)42));
            Assert.Equal("42", TxtFile.ReadAll(Path.Combine(dir, "o", "obj.txt")));
            Assert.True(TxtFile.CreateFile(Path.Combine(dir, "empty.txt")));
            Assert.True(TxtFile.IsExistFile(Path.Combine(dir, "empty.txt")));
        }

        [Fact]
        public void FileManageListsFoldersAndFilesUnderTheBaseDirectory()
        {
            // FileManage resolves names against the application base directory, so the fixture
            // goes there under a unique name and is removed in finally.
            string name = "fm-" + Guid.NewGuid().ToString("N");
            string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
            Directory.CreateDirectory(Path.Combine(root, "folder"));
            File.WriteAllText(Path.Combine(root, "a.txt"), "1");
            File.WriteAllText(Path.Combine(root, "b.line"), "2");
            File.WriteAllText(Path.Combine(root, "c.bin"), "3");
            try
            {
                // The second argument picks what is listed. 1 returns only the folder, 3 only the
                // .txt file, and 4 both .txt and .line files, sorted here because the listing
                // order is not fixed.
                Assert.Equal(new[] { "folder" }, FileManage.LoadPath(name, 1).Select(f => f.FileName));
                Assert.Equal(new[] { "a.txt" }, FileManage.LoadPath(name, 3).Select(f => f.FileName));
                Assert.Equal(new[] { "a.txt", "b.line" }, FileManage.LoadPath(name, 4).Select(f => f.FileName).OrderBy(n => n));
                // The count of 4 covers the folder and all three files, the .bin one included.
                Assert.Equal(4, FileManage.GetFileCount(name));
                Assert.Equal(1, FileManage.LoadFile(Path.Combine(name, "a.txt")).FileInf.Length);
                Assert.Null(FileManage.LoadFile(Path.Combine(name, "none.txt")));
                // For a missing folder the NoNull variant returns an empty list, while LoadPath
                // throws.
                Assert.Empty(FileManage.LoadPathNoNull(name + "-missing", 1));
                Assert.Throws<DirectoryNotFoundException>(() => FileManage.LoadPath(name + "-missing", 1));
            }
            finally { Directory.Delete(root, true); }
        }

        [Fact]
        public void ImagesResizeCropAndMerge()
        {
            // Left half blue, right half red from x 20 to 39.
            Bitmap src = new Bitmap(40, 20);
            using (Graphics g = Graphics.FromImage(src))
            {
                g.Clear(Color.Blue);
                g.FillRectangle(Brushes.Red, 20, 0, 20, 20);
            }
            // Halving to 20×10 maps pixel (15, 5) back to about (30, 10) in the source, which lies
            // in the red half.
            Bitmap small = ImageFile.KiResizeImage(src, 20, 10, 0);
            Assert.Equal(new Size(20, 10), small.Size);
            Assert.Equal(Color.Red.ToArgb(), small.GetPixel(15, 5).ToArgb());

            // The cut starting at x 20 covers the red half: the result is 20×20 and red at its
            // corner.
            Bitmap cut = ImageFile.KiCut(src, 20, 0, 40, 20);
            Assert.Equal(new Size(20, 20), cut.Size);
            Assert.Equal(Color.Red.ToArgb(), cut.GetPixel(2, 2).ToArgb());
            Assert.Null(ImageFile.KiCut(src, 30, 0, 20, 20));

            // The canvas grows to fit the second image drawn at (30, 10): 30+20 = 50 wide and
            // 10+20 = 30 high. Pixel (45, 25) lies inside the pasted red square.
            Bitmap merged = ImageFile.ImageAdd(new Bitmap(src), new Bitmap(cut), 30, 10);
            Assert.Equal(new Size(50, 30), merged.Size);
            Assert.Equal(Color.Red.ToArgb(), merged.GetPixel(45, 25).ToArgb());
        }

        [Fact]
        public void HardDiskInfoWorksOutUsedSpaceAndSystemDrive()
        {
            HardDiskInfo info = new HardDiskInfo { SumSpace = 100, FreeSpace = 30, PartitionName = "C:\\" };
            // Used space is total minus free: 100 − 30 = 70.
            Assert.Equal(70, info.UseSpace);
            // IsPrimary compares the partition with the SystemDrive variable, so the test pins it
            // and restores it in finally; "C:\\" matches "C:" despite the trailing backslash.
            Environment.SetEnvironmentVariable("SystemDrive", "C:");
            try
            {
                Assert.True(info.IsPrimary);
                info.PartitionName = "D:\\";
                Assert.False(info.IsPrimary);
            }
            finally { Environment.SetEnvironmentVariable("SystemDrive", null); }
        }
    }
}
