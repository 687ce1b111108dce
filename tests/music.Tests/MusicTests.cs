using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace music.Tests
{
    public class MusicTests
    {
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;

        [Fact]
        public void FirstStartOpensWithNoSavedState()
        {
            File.Delete(Path.Combine(Dir, "data"));
            File.Delete(Path.Combine(Dir, "config"));
            Ui.Run(() =>
            {
                using (Form1 f = new Form1())
                {
                    f.Show();
                    Application.DoEvents();
                    Assert.Empty(Ui.Get<CheckedListBox>(f, "clbMusicList").Items);
                    f.Close();
                }
            });
        }
    }
}
