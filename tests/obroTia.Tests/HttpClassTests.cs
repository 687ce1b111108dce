/*
 * Starts a local song service over a catalogue folder beside the test binaries, then drives
 * httpClass through a search, image fetches and file downloads against it. The finally block stops
 * the service even when an assertion fails.
 */
using System;
using System.IO;
using songservice;
using Xunit;

namespace obroTia.Tests
{
    /// <summary>httpClass against a local HTTP server (the song service stand-in).</summary>
    public class HttpClassTests
    {
        [Fact]
        public void FetchesTextImageAndFile()
        {
            string catalogue = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalogue");
            // Port 0 is passed in, and the port actually used is read back from service.Port.
            SongService service = new SongService(catalogue, 0);
            try
            {
                httpClass http = new httpClass();
                string root = "http://127.0.0.1:" + service.Port;
                string json = http.sendWebRequest(root + "/song_search_v2?keyword=rain&page=1&pagesize=5");
                Assert.Contains("\"SongName\":\"Evening Rain\"", json);
                // The 32-character hash follows the 11-character FileHash":" key.
                string hash = json.Substring(json.IndexOf("FileHash\":\"") + 11, 32);

                Assert.Equal(64, http.DownloadCheckImg(root + "/cover/" + hash).Width);
                // Audio bytes and an unknown hash both yield null instead of an image.
                Assert.Null(http.DownloadCheckImg(root + "/audio/" + hash));
                Assert.Null(http.DownloadCheckImg(root + "/cover/0"));

                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mp3");
                Assert.True(http.Download(root + "/audio/" + hash, path));
                Assert.Equal(File.ReadAllBytes(Path.Combine(catalogue, "Evening Rain.mp3")), File.ReadAllBytes(path));
                Assert.False(http.Download(null, path + "2"));
                Assert.False(http.Download(root + "/audio/0", path + "3"));
            }
            finally
            {
                service.Stop();
            }
        }
    }
}
