/*
 * Searches a remote song catalogue, lists the results in a checked list box, plays a clicked song
 * and downloads the selected one as an .mp3. A search fills musicList from a JSON reply. A click
 * looks the song up by hash, fetches its cover, lyrics and play URL, stores them on the entry and
 * in config, and then pushes config to the controls. Download reads play_url from the matching
 * entry, so only songs clicked before have one. musicList and config are written to files beside
 * the program on closing and read back on loading.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using obroTia;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;


namespace music
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Holds one search result. imgurl, lyrics and play_url stay null until the song is clicked
        /// and playMusicByHash fills them.
        /// </summary>
        [Serializable]
        public class musicStruc
        {
            public string SongName;
            public string FileHash;
            public string AlbumID;
            public string imgurl;
            public string lyrics;
            public string play_url;
        }
        /// <summary>
        /// Snapshot of what the UI shows, applied as a whole by setUIfromConfig and saved on
        /// closing, so the last song, cover and paths come back on the next start.
        /// </summary>
        [Serializable]
        public class configStruc
        {
            public string searchtxt;
            public string savePath;
            public Image img;
            public string songname;
            public string lyrics;
            public string musicUrl;

        }
        /// <summary>
        /// Replaced on each search and on load; the list item strings and every lookup by hash are
        /// built from it.
        /// </summary>
        List<musicStruc> musicList=new List<musicStruc>();
        configStruc config = new configStruc();
        httpClass http = new httpClass();

        public Form1()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Each call clears musicList and refills it from data.lists of the JSON reply, returning
        /// the new count. A null keyword is searched as empty text, and the button handler asks for
        /// page 1 with 20 results.
        /// </summary>
        private int readMusicList(string keyword,int pageNums=1 ,int pagesize=1 )
        {
            // http://songsearch.kugou.com/song_search_v2?keyword=%E6%8A%96%E9%9F%B3&page=1&pagesize=30&platform=WebFilter
            string url = string.Format("http://songsearch.kugou.com/song_search_v2?keyword={0}&page={1}&pagesize={2}&platform=WebFilter",Uri.EscapeDataString(keyword ?? "") ,pageNums,pagesize);
            string html = http.sendWebRequest(url);
            JObject jobj = (JObject)JsonConvert.DeserializeObject(html);
            musicList.Clear();
            for (int i = 0; i < jobj["data"]["lists"].Count(); i++)
            {
                JToken jt = jobj["data"]["lists"][i];
                musicStruc music = new musicStruc();
                music.SongName = jt["SongName"].ToString();
                music.FileHash = jt["FileHash"].ToString();
                music.AlbumID = jt["AlbumID"].ToString();

                musicList.Add(music);
            }

            return musicList.Count;
        }

        private void playMusicByHash(string hash)
        {
            // Where is lazy, so the query reruns on each Count and FirstOrDefault; it yields the
            // same object held in musicList each time, so the writes below change the stored
            // entry.
            var matches = musicList.Where(s => s.FileHash == hash);
            string AlbumID = "";
            string SongName = "";

            if (matches.Count() > 0)
            {
                AlbumID = matches.FirstOrDefault().AlbumID;
                SongName = matches.FirstOrDefault().SongName;
            }
            else return;
            string url = string.Format("http://www.kugou.com/yy/index.php?r=play/getdata&hash={0}&album_id={1}&=",hash,AlbumID);
            string html = http.sendWebRequest(url);
            JObject jobj = (JObject)JsonConvert.DeserializeObject(html);
            JToken jt = jobj["data"];
            string imgurl = jt["img"].ToString();
            string lyrics = jt["lyrics"].ToString();
            string play_url = jt["play_url"].ToString();

            config.songname =SongName;
            config.lyrics = lyrics;
            // The cover is downloaded now and kept as an Image in config, so it is saved with it
            // and shown again at start without a request.
            config.img = http.DownloadCheckImg(imgurl);
            config.musicUrl = play_url;

            matches.FirstOrDefault().imgurl= imgurl;
            matches.FirstOrDefault().lyrics = lyrics ;
            matches.FirstOrDefault().play_url =play_url ;


            setUIfromConfig(config);

        }
        /// <summary>
        /// Also rewrites both text boxes from config, so after a song click the path box shows
        /// config.savePath, not any newer text typed into it.
        /// </summary>
        private void setUIfromConfig(configStruc data )
        {
            label1.Text = data.songname ;
            picMusicImg.Image = data.img;
            rtblyrics.Text = data.lyrics;
            axWindowsMediaPlayer1.URL = data.musicUrl;
            tbSearchtxt.Text = data.searchtxt ;
            tbMusicDownPath.Text= data.savePath ;

        }
        /// <summary>
        /// Replaces each character the file system forbids in a name with '_', e.g. "A/B:C" becomes
        /// "A_B_C"; null gives an empty name.
        /// </summary>
        private static string toFileName(string name)
        {
            char[] invalid = Path.GetInvalidFileNameChars();
            return new string((name ?? "").Select(c => invalid.Contains(c) ? '_' : c).ToArray());
        }
        /// <summary>
        /// Each item is "SongName,FileHash". The click and download handlers split on ',' and take
        /// the last part as the hash, so a name holding a comma still finds its song.
        /// </summary>
        private List<string> getMusicItems()
        {
            List<string> lst = new List<string>();
            foreach (var i in musicList)
            {
                lst.Add(i.SongName + "," + i.FileHash);
            }
            return lst;

        }
        private void btnGetMusicList_Click(object sender, EventArgs e)
        {
            string txt = tbSearchtxt.Text;
            // Queries under two characters, such as "a", are ignored and leave the list as it was.
            if (txt.Length < 2) return;
            config.searchtxt = txt;
            readMusicList(txt, 1, 20);
            clbMusicList.Items.Clear();
            clbMusicList.Items.AddRange(getMusicItems().ToArray());

        }

        private void clbMusicList_MouseClick(object sender, MouseEventArgs e)
        {
            CheckedListBox cb = (CheckedListBox)sender;
            // With nothing selected, Convert.ToString returns an empty string and no request is
            // made.
            string str = Convert.ToString(cb.SelectedItem);
            if (str.Length > 0)
            {
                playMusicByHash(str.Split(',').Last());
            }
        }
        #region  保存  读取  UI 数据
        private void Form1_Load(object sender, EventArgs e)
        {
            loadLastUiData();
        }
        void loadLastUiData()
        {
            // A null result keeps the current empty list; the config file is read separately, so
            // one can load without the other.
            List<musicStruc> lst = (List<musicStruc>)Serialize.FileDeSerialize(AppDomain.CurrentDomain.BaseDirectory + "data");
            if (lst != null)
            {
                musicList = lst;
                clbMusicList.Items.Clear();
                clbMusicList.Items.AddRange(getMusicItems().ToArray());

            }

            object obj = Serialize.FileDeSerialize(AppDomain.CurrentDomain.BaseDirectory + "config");
            if (obj != null)
            {
                config = (configStruc)obj;
                setUIfromConfig(config);
            }

        }
        void saveLastUidata()
        {
            if (musicList != null)
            {
                Serialize.FileSerialize(AppDomain.CurrentDomain.BaseDirectory + "data", musicList);
                // Text box contents are copied into config first, so what the user typed last is
                // what gets restored.
                config.savePath = tbMusicDownPath.Text;
                config.searchtxt = tbSearchtxt.Text ;
                Serialize.FileSerialize(AppDomain.CurrentDomain.BaseDirectory + "config", config);
            }
        }
        #endregion

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            saveLastUidata();
        }

        private void btnDownSelectMusic_Click(object sender, EventArgs e)
        {
            string savePath = tbMusicDownPath.Text;
            string musicItem = Convert.ToString(clbMusicList.SelectedItem);
            // Only whether anything is checked matters; the song downloaded is the selected one,
            // not the checked ones.
            bool hasChecked = false;
            foreach (var i in clbMusicList.CheckedItems)
            {
                hasChecked = true;
                break;
            }
            // An empty path is never created and fails the Exists test below, so nothing is
            // downloaded.
            if (savePath.Length > 0 && !Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }
            if (Directory.Exists(savePath) && musicItem.Length > 0 && hasChecked)
            {
                config.savePath = savePath;
                string hash = musicItem.Split(',').Last();
                foreach (var item in musicList)
                {
                    if (item.FileHash == hash)
                    {
                        // play_url comes from an earlier click on this song; the file is named
                        // from the sanitized song name, e.g. saving "A/B" to dir gives
                        // dir\A_B.mp3.
                        bool succ = http.Download(item.play_url, config.savePath + "\\" + toFileName(item.SongName) + ".mp3");
                        if (succ) MessageBox.Show(item.SongName + " 下载完成！");
                        else MessageBox.Show(item.SongName + " 下载失败！");
                        // Only the first entry with this hash is downloaded.
                        break;
                    }
                }
            }
        }
    }
}
