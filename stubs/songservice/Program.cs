// Stand-in for the online song service that the music program searches and plays from, which this
// machine can't reach. It listens on 127.0.0.1 only and serves the songs of the catalogue folder beside
// it: each "<name>.mp3" with its lyrics in "<name>.txt" and, optionally, its cover in "<name>.png".
// The program reaches it through the proxy setting http_proxy=http://127.0.0.1:PORT, so a request line
// may carry the whole URL; only the path and query are read.
//   GET /song_search_v2?keyword=K&page=P&pagesize=N   songs whose name contains K, page P of N
//   GET /yy/index.php?r=play/getdata&hash=H           cover URL, lyrics and play URL of that song
//   GET /cover/H, GET /audio/H                        the cover (a blank image where there is none), the audio
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;

namespace songservice
{
    public class Song
    {
        public string Name, FileHash, AlbumID, AudioPath;
    }

    public class SongService
    {
        readonly List<Song> songs = new List<Song>();
        readonly string folder;
        readonly TcpListener listener;

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public SongService(string catalogue, int port)
        {
            folder = catalogue;
            foreach (string mp3 in Directory.GetFiles(catalogue, "*.mp3").OrderBy(p => p, StringComparer.Ordinal))
            {
                string hash;
                using (MD5 md5 = MD5.Create())
                    hash = BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(mp3))).Replace("-", "");
                songs.Add(new Song { Name = Path.GetFileNameWithoutExtension(mp3), FileHash = hash, AlbumID = Convert.ToUInt32(hash.Substring(0, 6), 16).ToString(), AudioPath = mp3 });
            }
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop() { listener.Stop(); }

        void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(client));
            }
        }

        void Answer(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string[] requestLine = (reader.ReadLine() ?? "").Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                int status = 200;
                string type = "application/json; charset=utf-8";
                byte[] body;
                try { body = Handle(requestLine.Length > 1 ? requestLine[1] : "/", ref type); }
                catch (FileNotFoundException) { status = 404; type = "text/plain"; body = Encoding.ASCII.GetBytes("not found"); }
                string head = string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\nConnection: close\r\n\r\n",
                    status, status == 200 ? "OK" : "Not Found", type, body.Length);
                byte[] headBytes = Encoding.ASCII.GetBytes(head);
                stream.Write(headBytes, 0, headBytes.Length);
                stream.Write(body, 0, body.Length);
            }
        }

        byte[] Handle(string target, ref string type)
        {
            if (target.StartsWith("http://")) target = target.Substring(target.IndexOf('/', 7) < 0 ? target.Length : target.IndexOf('/', 7));
            int q = target.IndexOf('?');
            string path = q < 0 ? target : target.Substring(0, q);
            NameValueCollection query = HttpUtility.ParseQueryString(q < 0 ? "" : target.Substring(q + 1), Encoding.UTF8);

            if (path == "/song_search_v2")
            {
                string keyword = query["keyword"] ?? "";
                int page = Math.Max(1, int.Parse(query["page"] ?? "1"));
                int size = Math.Max(1, int.Parse(query["pagesize"] ?? "20"));
                var lists = songs.Where(s => s.Name.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0)
                    .Skip((page - 1) * size).Take(size)
                    .Select(s => new { SongName = s.Name, s.FileHash, s.AlbumID });
                return Json(new { data = new { lists } });
            }
            if (path == "/yy/index.php" && query["r"] == "play/getdata")
            {
                Song song = Find(query["hash"]);
                string lyricsPath = Path.ChangeExtension(song.AudioPath, ".txt");
                string baseUrl = "http://127.0.0.1:" + Port;
                return Json(new
                {
                    data = new
                    {
                        img = baseUrl + "/cover/" + song.FileHash,
                        lyrics = File.Exists(lyricsPath) ? File.ReadAllText(lyricsPath, Encoding.UTF8) : "",
                        play_url = baseUrl + "/audio/" + song.FileHash
                    }
                });
            }
            if (path.StartsWith("/cover/"))
            {
                type = "image/png";
                string cover = Path.ChangeExtension(Find(path.Substring(7)).AudioPath, ".png");
                if (File.Exists(cover)) return File.ReadAllBytes(cover);
                using (Bitmap blank = new Bitmap(64, 64))
                using (Graphics g = Graphics.FromImage(blank))
                using (MemoryStream ms = new MemoryStream())
                {
                    g.Clear(Color.White);
                    blank.Save(ms, ImageFormat.Png);
                    return ms.ToArray();
                }
            }
            if (path.StartsWith("/audio/"))
            {
                type = "audio/mpeg";
                return File.ReadAllBytes(Find(path.Substring(7)).AudioPath);
            }
            throw new FileNotFoundException(path);
        }

        Song Find(string hash)
        {
            Song song = songs.FirstOrDefault(s => string.Equals(s.FileHash, hash, StringComparison.OrdinalIgnoreCase));
            if (song == null) throw new FileNotFoundException(hash);
            return song;
        }

        static byte[] Json(object value)
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value));
        }

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8123;
            string catalogue = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalogue");
            SongService service = new SongService(catalogue, port);
            Console.WriteLine("song service stand-in on 127.0.0.1:{0}, {1} songs", service.Port, service.songs.Count);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
