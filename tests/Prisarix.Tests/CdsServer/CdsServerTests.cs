/*
 * Runs the CDS HTTP server as a real process next to the collaboration server process, and talks
 * to it over HTTP and raw TCP. The fixture picks two free loopback ports, starts both processes
 * and waits until each answers /ping. xUnit builds the fixture once for the test class, so all
 * tests share one pair of processes and use different project names to keep their data apart. The
 * tests cover publishing and reading a model, the refusal of requests while an upload holds the
 * guard, and a second server's exit code.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace Prisarix.Tests.CdsServer
{
    /// <summary>
    /// Starts the CDS HTTP server (build/Eldeza.Cds.Server.Http) and the collaboration server stand-in
    /// (stubs/CollaborationServer) on loopback ports, both as built by build/test.sh.
    /// </summary>
    public sealed class CdsServerFixture : IDisposable
    {
        /// <summary>
        /// Only Server is exposed, so a test can check it is still running; this process is reached
        /// only through its URL.
        /// </summary>
        private readonly Process _collaborationServer;

        public CdsServerFixture()
        {
            CollaborationUrl = "http://127.0.0.1:" + FreePort();
            ServerUrl = "http://127.0.0.1:" + FreePort();
            _collaborationServer = Start("stubs/CollaborationServer/bin/Debug/net10.0/CollaborationServer.dll", CollaborationUrl);
            Server = Start("build/Eldeza.Cds.Server.Http/bin/Debug/net10.0/Eldeza.Cds.Server.Http.dll", ServerUrl);
            WaitForPing(Client, CollaborationUrl);
            WaitForPing(Client, ServerUrl);
        }

        public string CollaborationUrl { get; }

        public string ServerUrl { get; }

        public Process Server { get; }

        public HttpClient Client { get; } = new HttpClient();

        public static Process Start(string dll, string url)
        {
            // Five levels up from an output folder such as tests/<project>/bin/Debug/<framework>/
            // reaches the root that the dll paths are relative to.
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            // Each process gets its URL through --urls and the test process's id through
            // --ParentProcessId.
            var info = new ProcessStartInfo("dotnet", $"exec \"{Path.Combine(root, dll)}\" --urls {url} --ParentProcessId {Process.GetCurrentProcess().Id}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            var process = Process.Start(info);
            // Both streams are drained, so a server that logs a lot never blocks on a full pipe.
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            return process;
        }

        public void Dispose()
        {
            // Kills whichever process is still running and waits up to 5 s for it to end.
            foreach (var process in new[] { Server, _collaborationServer })
            {
                if (!process.HasExited)
                {
                    process.Kill();
                    process.WaitForExit(5000);
                }
            }
        }

        public static void WaitForPing(HttpClient client, string url)
        {
            // A minute at most, as the relay tests wait: on a loaded machine a server had not answered within 20 s.
            for (int i = 0; i < 300; i++)
            {
                try
                {
                    // .Result wraps a refused connection in an AggregateException, which the catch
                    // below swallows so the loop tries again; a non-OK status also leads to
                    // another try.
                    if (client.GetAsync(url + "/ping").Result.StatusCode == HttpStatusCode.OK)
                    {
                        return;
                    }
                }
                catch (AggregateException)
                {
                }

                // 300 tries with a 200 ms pause each make 60 s of pausing, plus the time the
                // requests themselves take.
                Thread.Sleep(200);
            }

            throw new TimeoutException(url + " did not answer /ping");
        }

        public static int FreePort()
        {
            // Port 0 lets the system choose a free port, and stopping the listener releases that
            // port for a server to bind.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    public class CdsServerTests : IClassFixture<CdsServerFixture>
    {
        /// <summary>
        /// Three objects with ids, nested in order: product p-1, building b-1 and level l-1; the
        /// first publish of this model is expected to report changeCount 3.
        /// </summary>
        private const string Model = "{\"Products\":[{\"Id\":\"p-1\",\"Name\":\"House\",\"Instances\":[{\"Id\":\"b-1\",\"Name\":\"Block A\",\"Kind\":\"Building\",\"Instances\":[{\"Id\":\"l-1\",\"Name\":\"Floor 1\",\"Kind\":\"Level\",\"LevelName\":\"L1\",\"TransformationMatrix\":[1,0,0,0,1,0,0,0,1,0,0,3000]}]}]}]}";

        private readonly CdsServerFixture _server;

        public CdsServerTests(CdsServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// Every call names the collaboration server, a project and the main branch in its query
        /// string.
        /// </summary>
        private string Location(string project) => $"serverUrl={_server.CollaborationUrl}&project={project}&branch=main";

        /// <summary>
        /// GetStringAsync throws on a non-success status, so Get also asserts success; the refused
        /// request below uses GetAsync instead so it can read the status.
        /// </summary>
        private string Get(string route) => _server.Client.GetStringAsync(_server.ServerUrl + route).Result;

        private string Put(string route, string body)
        {
            var response = _server.Client.PutAsync(_server.ServerUrl + route, new StringContent(body, Encoding.UTF8, "application/json")).Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void APublishedModelGivesItsLevelsAndProductStructureAndAnUnchangedOneNoChanges()
        {
            Assert.Equal("\"OK\"", Get("/ping"));
            // The same model is sent twice, and the second publish finds nothing changed.
            Assert.Contains("\"state\":\"Published\",\"changeCount\":3", Put("/collabdtr?" + Location("house"), Model));
            Assert.Contains("\"state\":\"NoChanges\"", Put("/collabdtr?" + Location("house"), Model));

            string levels = Get("/collablevels?" + Location("house"));
            // The level's path joins the product, building and level names, with the level's
            // LevelName added in brackets.
            Assert.Contains("\"path\":\"House - Block A - Floor 1 (L1)\"", levels);
            Assert.Contains("\"levelInstanceId\":{\"serializedValue\":\"l-1\"}", levels);
            string structure = Get("/collabproductstructure?" + Location("house") + "&productName=House");
            Assert.Contains("\"buildings\":[{\"buildingName\":\"Block A\",\"levels\":[{\"levelInstanceId\":{\"serializedValue\":\"l-1\"},\"levelName\":\"L1\"", structure);
            // A branch that holds no model answers with no levels and a warning rather than an error.
            Assert.Contains("\"value\":[],\"diagnostics\":[{\"level\":\"Warning\"", Get("/collablevels?" + Location("empty")));
        }

        [Fact]
        public void ARequestWhileAnotherHoldsTheGuardIsRefusedButPingIsNot()
        {
            var uri = new Uri(_server.ServerUrl);
            // A raw TCP client, so the upload can be left half sent.
            using (var slowUpload = new TcpClient(uri.Host, uri.Port))
            {
                NetworkStream stream = slowUpload.GetStream();
                // Content-Length announces the whole model, which is ASCII, so its length in
                // characters equals its length in bytes.
                byte[] head = Encoding.ASCII.GetBytes($"PUT /collabdtr?{Location("busy")} HTTP/1.1\r\nHost: {uri.Authority}\r\nContent-Type: application/json\r\nContent-Length: {Model.Length}\r\n\r\n");
                stream.Write(head, 0, head.Length);
                // Sends only the first 10 bytes of the body, then pauses a second so the server is
                // inside this request, waiting for the rest.
                stream.Write(Encoding.ASCII.GetBytes(Model), 0, 10);
                Thread.Sleep(1000);

                // A data route answers 503 while the upload is unfinished.
                var refused = _server.Client.GetAsync(_server.ServerUrl + "/collablevels?" + Location("busy")).Result;
                Assert.Equal(HttpStatusCode.ServiceUnavailable, refused.StatusCode);
                Assert.Equal("\"OK\"", Get("/ping"));

                // The remaining bytes complete the upload, after which the held request answers
                // 200.
                stream.Write(Encoding.ASCII.GetBytes(Model), 10, Model.Length - 10);
                string answer = new StreamReader(stream).ReadLine();
                Assert.Equal("HTTP/1.1 200 OK", answer);
            }
        }

        [Fact]
        public void ASecondServerExitsWithOne()
        {
            // Port 1 and no wait for /ping, because the test only watches the process end.
            using (var second = CdsServerFixture.Start("build/Eldeza.Cds.Server.Http/bin/Debug/net10.0/Eldeza.Cds.Server.Http.dll", "http://127.0.0.1:1"))
            {
                // Allows up to 30 s for the process to exit; exit code 1 is expected, and the
                // fixture's server must still be running.
                Assert.True(second.WaitForExit(30000));
                Assert.Equal(1, second.ExitCode);
                Assert.False(_server.Server.HasExited);
            }
        }
    }
}
