/*
 * Checks the FileBase, Serialize and Nofify file helpers against a new temporary folder for each
 * test. FileBase.MsgShow points at a recorder, so a test can compare the reported errors and their
 * order. Dialog and clipboard tests run their bodies through Ui.Run, and the picker dialogs are
 * answered with Ui.AnswerDialog. MsgShow and the ShowAlarm event are static, so the class sits in
 * a named collection and each test removes its handlers after use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Tests;
using Xunit;

namespace obroTia.Tests
{
    /// <summary>Records what FileBase reports through MsgShow.</summary>
    class RecordingShowInfo : IShowInfo
    {
        /// <summary>
        /// Entries are kept in call order, each with a prefix naming the channel, so a whole
        /// sequence of reports can be compared at once.
        /// </summary>
        public readonly List<string> Reports = new List<string>();
        public void AlarmBox(string msg) { Reports.Add("alarm:" + msg); }
        public void ExceptionBox(Exception e) { Reports.Add("exception:" + e.GetType().Name); }
        public void OnNotifyEX(Exception e, string where) { Reports.Add("notify:" + where); }
    }

    /// <summary>
    /// xUnit runs the classes of one named collection one after another, so no other class there
    /// replaces the static FileBase.MsgShow while these tests run.
    /// </summary>
    [Collection("MsgShow")]
    public class FilesTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own uniquely named
        /// folder and an empty recorder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "obroTia-" + Guid.NewGuid().ToString("N"));
        readonly RecordingShowInfo shown = new RecordingShowInfo();

        public FilesTests()
        {
            Directory.CreateDirectory(dir);
            FileBase.MsgShow = shown;
        }

        [Serializable]
        public class Sample { public string Name; public List<int> Values; }

        [Fact]
        public void SerializeRoundTripsAndNothingSavedGivesNull()
        {
            string path = Path.Combine(dir, "sample");
            Assert.Null(Serialize.FileDeSerialize(path));
            Assert.Null(Serialize.FileDeSerialize(path)); // the empty file left by the first read
            Serialize.FileSerialize(path, new Sample { Name = "a", Values = new List<int> { 1, 2 } });
            Sample back = (Sample)Serialize.FileDeSerialize(path);
            Assert.Equal("a", back.Name);
            Assert.Equal(new[] { 1, 2 }, back.Values);
            // A bare name with no folder is expected to be refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => Serialize.FileSerialize("x", new Sample()));
        }

        [Fact]
        public void CsvDataGoesToGivenFileOrDatedFolder()
        {
            string file = Path.Combine(dir, "d.csv");
            Assert.True(FileBase.SaveDataToCsvFile(file, new[] { 1.5, 2.0 }));
            // Ints are multiplied by the factor and written with the given number of decimals: -50
            // × 0.01 gives -0.5 and 250 × 0.01 gives 2.5.
            Assert.True(FileBase.SaveDataToCsvFile(file, new[] { 123456789, -50, 250 }, 0.01, 1));
            Assert.True(FileBase.SaveDataToCsvFile(file, new List<double> { 0.25 }));
            Assert.True(FileBase.SaveDataToCsvFile(file, new double[0]));
            Assert.True(FileBase.SaveDataToCsvFile(file, new int[0]));
            Assert.True(FileBase.SaveDataToCsvFile(file, new List<double>()));
            // Each call appends one line. Doubles written without a decimal count get four
            // decimals, and an empty array or list still adds an empty line, which gives the three
            // trailing empty strings.
            Assert.Equal(new[] { "1.5000,2.0000", "999996.0,-0.5,2.5", "0.2500", "", "", "" }, File.ReadAllLines(file, Encoding.Default));

            // Given a folder instead of a file, the data goes into a subfolder named after today's
            // date, as a single file matching Data_*.csv.
            Assert.True(FileBase.SaveDataToCsvFile(dir, "x,y"));
            string dated = Path.Combine(dir, DateTime.Now.ToString("yyyy_MM_dd"));
            Assert.Single(Directory.GetFiles(dated, "Data_*.csv"));
        }

        [Fact]
        public void FileErrorsAreReportedThroughMsgShow()
        {
            string missing = Path.Combine(dir, "none");
            Assert.False(FileBase.OpenFolder(missing));
            Assert.False(FileBase.OpenFile(Path.Combine(missing, "a.txt")));
            Assert.Equal("", FileBase.OpenAndSetFilePath(missing));
            Assert.False(FileBase.SaveDataToCsvFile(Path.Combine(missing, "sub.csv"), "1"));
            // Reports arrive in call order. The missing path gives the same alarm for OpenFolder
            // and OpenAndSetFilePath, and the missing file gives its own alarm. The failed CSV
            // write goes through OnNotifyEX with a place name, not through an alarm.
            Assert.Equal(new[] { "alarm:系统不存在该路径!", "alarm:系统找不到指定文件!", "alarm:系统不存在该路径!", "notify:BaseFile.Save()" }, shown.Reports);
        }

        [Fact]
        public void PickersReturnTheChosenFolderOrFile()
        {
            string file = Path.Combine(dir, "pick.txt");
            File.WriteAllText(file, "x");
            Ui.Run(() =>
            {
                string picked = null;
                // OK returns the folder the dialog started in; Cancel returns an empty string.
                Ui.AnswerDialog(() => picked = FileBase.SetFolderPath(dir), DialogResult.OK);
                Assert.Equal(dir, picked);
                Ui.AnswerDialog(() => picked = FileBase.SetFolderPath(dir), DialogResult.Cancel);
                Assert.Equal("", picked);
                Ui.AnswerDialog(() => picked = FileBase.OpenAndSetFilePath(file, false), DialogResult.OK);
                Assert.Equal(file, picked);
                Ui.AnswerDialog(() => picked = FileBase.OpenAndSetFilePath(dir, false), DialogResult.Cancel);
                // Cancelling the file picker on a folder yields that folder joined to temp.txt
                // with a backslash, not an empty string.
                Assert.Equal(dir + "\\temp.txt", picked);
            });
            Assert.Empty(shown.Reports);
        }

        [Fact]
        public void TextLinesWriteAppendAndReadBack()
        {
            string path = Path.Combine(dir, "line.txt");
            FileBase.WriteToFile("first", path);
            FileBase.AppendToFile("second", path);
            Assert.Equal("first", FileBase.ReadFromFile(path));
            Assert.Equal(new[] { "first", "second" }, File.ReadAllLines(path));
            Assert.Equal("", FileBase.ReadFromFile(Path.Combine(dir, "none.txt")));
        }

        [Fact]
        public void CompressFileWritesGzipOfSource()
        {
            string src = Path.Combine(dir, "src.txt"), dst = Path.Combine(dir, "src.gz");
            // Fifteen thousand characters of one repeating pattern must shrink to under 1000
            // bytes, so the size check shows the output is really compressed and not a plain copy.
            File.WriteAllText(src, string.Concat(Enumerable.Repeat("abc", 5000)));
            FileBase.CompressFile(src, dst);
            using (GZipStream gz = new GZipStream(File.OpenRead(dst), CompressionMode.Decompress))
            using (StreamReader r = new StreamReader(gz))
                Assert.Equal(File.ReadAllText(src), r.ReadToEnd());
            Assert.True(new FileInfo(dst).Length < 1000);
        }

        [Fact]
        public void CopyTextToClipboardNormalisesLineEnds()
        {
            Ui.Run(() =>
            {
                Assert.False(FileBase.CopyTextToClipboard("  "));
                Assert.True(FileBase.CopyTextToClipboard("a\nb"));
                // The bare LF becomes CRLF, and a CRLF is also added after the last line.
                Assert.Equal("a\r\nb\r\n", Clipboard.GetText());
            });
        }

        [Fact]
        public void NofifyAppendsLinesFromManyThreads()
        {
            string path = Path.Combine(dir, "log.txt");
            // Fifty concurrent appends to one file must each succeed. The distinct count below
            // shows that no line was lost or merged with another.
            System.Threading.Tasks.Parallel.For(0, 50, i => Assert.True(Nofify.Append(path, "line" + i)));
            Assert.True(Nofify.AddResultToFile(path, "last"));
            // An .xls path returns true, but nothing is written to it.
            Assert.True(Nofify.AddResultToFile(Path.Combine(dir, "skip.xls"), "x"));
            string[] lines = File.ReadAllLines(path);
            Assert.Equal(51, lines.Length);
            Assert.Equal(50, lines.Distinct().Count(l => l.StartsWith("line")));
            Assert.False(File.Exists(Path.Combine(dir, "skip.xls")));

            List<string> reported = new List<string>();
            EventHandler<ShowInforEventArgs> h = (s, e) => reported.Add(e.GetMessage());
            // ShowInformationHandle is static, so the handler is removed right after the one call
            // it observes.
            ShowAlarm.ShowInformationHandle += h;
            Assert.False(Nofify.AppendDataToFile(Path.Combine(dir, "no", "such.txt"), "x"));
            ShowAlarm.ShowInformationHandle -= h;
            // The failed write raises exactly one message, and that message must contain the given
            // text.
            Assert.Contains("写文件到：", Assert.Single(reported));
        }
    }
}
