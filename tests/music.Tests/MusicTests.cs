/*
 * End-to-end tests of Form1 through its named controls: searching, clicking a result to load its
 * details and player URL, downloading checked songs, and keeping the list and settings across
 * restarts. A SongService serves a catalogue folder on a local port, and setting
 * WebRequest.DefaultWebProxy to it routes Form1's web requests there. The constructor deletes
 * Form1's saved data and config files so each test starts clean, and Dispose stops the service.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using songservice;
using Tests;
using Xunit;

namespace music.Tests
{
    /// <summary>The program's jobs through Form1, against the song service stand-in reached as a proxy.</summary>
    public class MusicTests : IDisposable
    {
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Created with port 0; the actual port is read back from service.Port for the proxy
        /// address.
        /// </summary>
        readonly SongService service = new SongService(Path.Combine(Dir, "catalogue"), 0);

        public MusicTests()
        {
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + service.Port);
            File.Delete(Dir + "data"); // as Form1 names its files
            File.Delete(Dir + "config");
        }

        public void Dispose()
        {
            service.Stop();
        }

        /// <summary>
        /// DoEvents pumps pending messages so the form's load-time work runs before any assertion.
        /// </summary>
        static Form1 Start()
        {
            Form1 f = new Form1();
            f.Show();
            Application.DoEvents();
            return f;
        }

        static CheckedListBox List(Form1 f) { return Ui.Get<CheckedListBox>(f, "clbMusicList"); }

        static void Search(Form1 f, string keyword)
        {
            Ui.Get<TextBox>(f, "tbSearchtxt").Text = keyword;
            Ui.Get<Button>(f, "btnGetMusicList").PerformClick();
        }

        /// <summary>
        /// Selects the row, then fires the list's mouse-click handler as a real click would.
        /// </summary>
        static void ClickItem(Form1 f, int index)
        {
            List(f).SelectedIndex = index;
            Ui.Raise(List(f), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        }

        [Fact]
        public void FirstStartOpensWithNoSavedState()
        {
            Ui.Run(() =>
            {
                using (Form1 f = Start())
                {
                    Assert.Empty(List(f).Items);
                    f.Close();
                }
            });
        }

        [Fact]
        public void SearchFillsListFromFirstHitAndIgnoresOneCharacter()
        {
            Ui.Run(() =>
            {
                using (Form1 f = Start())
                {
                    // A one-character keyword leaves the list empty.
                    Search(f, "l");
                    Assert.Empty(List(f).Items);
                    // The match is case-insensitive. Each item reads "name,hash", with a 32-digit
                    // uppercase hex hash.
                    Search(f, "LIGHT");
                    string[] items = List(f).Items.Cast<string>().ToArray();
                    Assert.Equal(new[] { "Light Blue", "Morning Light" }, items.Select(i => i.Split(',')[0]));
                    Assert.All(items, i => Assert.Matches("^[^,]+,[0-9A-F]{32}$", i));
                    f.Close();
                }
            });
        }

        [Fact]
        public void ClickingAnItemShowsNameCoverLyricsAndPlayerUrl()
        {
            Ui.Run(() =>
            {
                using (Form1 f = Start())
                {
                    Search(f, "morning");
                    ClickItem(f, 0);
                    Assert.Equal("Morning Light", Ui.Get<Label>(f, "label1").Text);
                    // The 64 px cover and the lyrics come from the service for the clicked song.
                    Assert.Equal(64, Ui.Get<PictureBox>(f, "picMusicImg").Image.Width);
                    Assert.Contains("Morning light is on the hill", Ui.Get<RichTextBox>(f, "rtblyrics").Text);
                    string hash = List(f).Items[0].ToString().Split(',')[1];
                    // The player is pointed at the service's /audio/ path for the item's hash.
                    Assert.EndsWith("/audio/" + hash, Ui.Get<AxWMPLib.AxWindowsMediaPlayer>(f, "axWindowsMediaPlayer1").URL);
                    f.Close();
                }
            });
        }

        [Fact]
        public void DownloadSavesPlayedSongFailsForNeverPlayedAndSkipsEmptyFolder()
        {
            // A fresh temp folder with a "sub" child, so the download also has to create the
            // missing folders.
            string folder = Path.Combine(Path.GetTempPath(), "music-dl-" + Guid.NewGuid().ToString("N"), "sub");
            Ui.Run(() =>
            {
                using (Form1 f = Start())
                {
                    Search(f, "rain");
                    List(f).SelectedIndex = 0;
                    List(f).SetItemChecked(0, true);
                    Ui.Get<TextBox>(f, "tbMusicDownPath").Text = "";
                    // With an empty path no message box appears at all; MessageOf returns null.
                    Assert.Null(Ui.MessageOf(() => Ui.Get<Button>(f, "btnDownSelectMusic").PerformClick()));
                    Ui.Get<TextBox>(f, "tbMusicDownPath").Text = folder;
                    // Checked but never clicked, the song reports "下载失败" (download failed).
                    Assert.Contains("Evening Rain 下载失败", Ui.MessageOf(() => Ui.Get<Button>(f, "btnDownSelectMusic").PerformClick()));

                    ClickItem(f, 0);
                    Ui.Get<TextBox>(f, "tbMusicDownPath").Text = folder;
                    // After a click the same download reports "下载完成" (download complete).
                    Assert.Contains("Evening Rain 下载完成", Ui.MessageOf(() => Ui.Get<Button>(f, "btnDownSelectMusic").PerformClick()));

                    // The file takes the name of the song downloaded, not of the song played last.
                    Search(f, "light");
                    ClickItem(f, 0);
                    ClickItem(f, 1);
                    List(f).SelectedIndex = 0;
                    List(f).SetItemChecked(0, true);
                    Ui.Get<TextBox>(f, "tbMusicDownPath").Text = folder;
                    Assert.Contains("Light Blue 下载完成", Ui.MessageOf(() => Ui.Get<Button>(f, "btnDownSelectMusic").PerformClick()));
                    f.Close();
                }
            });
            // The saved files must be byte-for-byte the catalogue originals.
            Assert.Equal(File.ReadAllBytes(Path.Combine(Dir, "catalogue", "Evening Rain.mp3")), File.ReadAllBytes(Path.Combine(folder, "Evening Rain.mp3")));
            Assert.Equal(File.ReadAllBytes(Path.Combine(Dir, "catalogue", "Light Blue.mp3")), File.ReadAllBytes(Path.Combine(folder, "Light Blue.mp3")));
            // Morning Light was played last but never checked, so no file was written for it.
            Assert.False(File.Exists(Path.Combine(folder, "Morning Light.mp3")));
        }

        [Fact]
        public void ClosingKeepsListAndSettingsForNextStart()
        {
            Ui.Run(() =>
            {
                using (Form1 f = Start())
                {
                    Search(f, "light");
                    ClickItem(f, 1);
                    f.Close();
                }
                using (Form1 f = Start())
                {
                    // On restart the two results, the search text, and the details of the last
                    // clicked item (index 1, Morning Light) are restored.
                    Assert.Equal(2, List(f).Items.Count);
                    Assert.Equal("light", Ui.Get<TextBox>(f, "tbSearchtxt").Text);
                    Assert.Equal("Morning Light", Ui.Get<Label>(f, "label1").Text);
                    Assert.NotNull(Ui.Get<PictureBox>(f, "picMusicImg").Image);
                    f.Close();
                }
            });
        }
    }
}
