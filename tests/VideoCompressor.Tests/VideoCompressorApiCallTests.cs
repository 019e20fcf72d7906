/*
 * Runs one VideoCompressorApiCall against a local HttpListener. The server answers with two
 * ChangeApiKeyTo elements and an UpdateAvailableAt element. The test then checks the posted form
 * and the log lines appended during the call.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using AbSettings;
using Xunit;

namespace VideoCompressor.Tests
{
    public class VideoCompressorApiCallTests
    {
        private static readonly string LogFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Obrotia", G.S.AppName, "log.txt");

        [Fact]
        public async Task CallPostsTheKeyReplacesItAndIgnoresUpdateNotices()
        {
            // Port 0 lets the system pick a free port, and the probe is stopped at once so that
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();

            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                string posted = null;
                var server = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    posted = new StreamReader(context.Request.InputStream).ReadToEnd();
                    // A blank key is skipped, so only one key is replaced.
                    byte[] answer = Encoding.UTF8.GetBytes("<answer><ChangeApiKeyTo>new-key</ChangeApiKeyTo><ChangeApiKeyTo> </ChangeApiKeyTo>"
                        + "<UpdateAvailableAt>http://127.0.0.1/update-7</UpdateAvailableAt></answer>");
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                });
                // The log's length before the call marks where this call's lines begin, so lines
                // from earlier runs are ignored at 868.
                long logStart = File.Exists(LogFile) ? new FileInfo(LogFile).Length : 0;

                Assert.True(new VideoCompressorApiCall().Call(url));
                await server;

                var form = posted.Split('&').Select(pair => pair.Split('='))
                    .ToDictionary(pair => pair[0], pair => WebUtility.UrlDecode(pair[1]));
                Assert.Equal(G.S.ApplicationTitle, form["strangeKey"]);
                Assert.Equal(G.S.AppName, form["appName"]);
                string log = File.ReadAllText(LogFile).Substring((int)logStart);
                Assert.Single(log.Split('\n'), line => line.Contains("Replacing key"));
                // With one Replacing key line, this shows that the update notice goes unlogged.
                Assert.DoesNotContain("update-7", log);
            }
        }
    }
}
