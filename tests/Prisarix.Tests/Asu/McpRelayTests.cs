/*
 * Starts a pipe bridge server under the current user's pipe name, launches the built relay
 * process, and speaks MCP to it over stdio. The exchange is initialize, the initialized
 * notification, tools/list and one tools/call. The server's handler records the request it
 * receives and answers success, so the test checks both the relay's MCP answer and what arrived at
 * the server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Prisarix.ASU.AiBridge;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Contract;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The ASU MCP relay (build/AsuMcp, Program.cs over Prisarix.ASU.Mcp's AsuRelay) over stdio, as an MCP client starts it: it lists the
    /// ASU tools and forwards a tool call over the named pipe to the CAD side's bridge server
    /// (Prisarix.ASU.AiBridge.PipeBridgeServer), whose handler here stands in for the assistant that runs in the CAD program.
    /// </summary>
    public sealed class McpRelayTests
    {
        [Fact]
        public async Task The_relay_lists_the_ASU_tools_and_forwards_a_call_to_the_CAD_bridge()
        {
            // Set by the server's handler when the forwarded call arrives, and read after
            // tools/call returns.
            BridgeRequest seen = null;
            // The pipe is named through the product's contract for the current user, which is
            // where the relay's forwarded call arrives.
            using var server = new PipeBridgeServer(
                AsuBridge.Product.PipeNameFor(BridgeContract.CurrentUser()),
                request =>
                {
                    seen = request;
                    return Task.FromResult(BridgeResponse.Success(request.Id, JsonDocument.Parse("{\"ok\":1}").RootElement));
                },
                _ => { });

            // A fresh HOME with .local/share under the temp folder, so the relay's per-user files
            // go there.
            string home = Path.Combine(Path.GetTempPath(), "asumcp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(home, ".local", "share"));
            // Five levels up from the test output folder is taken as the repository root holding
            // the relay's build output.
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            var info = new ProcessStartInfo("dotnet", $"exec \"{Path.Combine(root, "build/AsuMcp/bin/Debug/net10.0/AsuMcp.dll")}\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            info.EnvironmentVariables["HOME"] = home;
            using var relay = Process.Start(info);
            // Standard error is drained asynchronously so the relay cannot block on a full error
            // pipe.
            relay.BeginErrorReadLine();
            try
            {
                // Sends one JSON-RPC request and reads lines until one with the same id, skipping
                // notifications and other answers, then returns its result; an answer with no
                // result property throws. Each read may wait 60 seconds, and a null line means the
                // relay closed its output.
                JsonElement Ask(int id, string method, string parameters)
                {
                    relay.StandardInput.WriteLine($"{{\"jsonrpc\":\"2.0\",\"id\":{id},\"method\":\"{method}\",\"params\":{parameters}}}");
                    relay.StandardInput.Flush();
                    while (true)
                    {
                        var read = relay.StandardOutput.ReadLineAsync();
                        Assert.True(read.Wait(TimeSpan.FromSeconds(60)), "the relay did not answer " + method);
                        Assert.NotNull(read.Result);
                        var message = JsonDocument.Parse(read.Result).RootElement;
                        if (message.TryGetProperty("id", out var answered) && answered.GetInt32() == id)
                            return message.GetProperty("result");
                    }
                }

                Ask(1, "initialize", "{\"protocolVersion\":\"2025-06-18\",\"capabilities\":{},\"clientInfo\":{\"name\":\"test\",\"version\":\"1\"}}");
                // A notification has no id and gets no answer, so it is only written; the flush in
                // the next Ask sends it too.
                relay.StandardInput.WriteLine("{\"jsonrpc\":\"2.0\",\"method\":\"notifications/initialized\"}");

                var names = Ask(2, "tools/list", "{}").GetProperty("tools").EnumerateArray()
                    .Select(tool => tool.GetProperty("name").GetString()).ToList();
                Assert.Contains("get_project", names);
                Assert.Contains("add_cabinet", names);

                // The call's arguments carry the same element "1.2" that must arrive at the server
                // unchanged.
                var result = Ask(3, "tools/call", "{\"name\":\"add_cabinet\",\"arguments\":{\"element\":\"1.2\"}}");
                // isError must be absent or false; on failure the whole result is shown as the
                // message.
                Assert.False(result.TryGetProperty("isError", out var isError) && isError.GetBoolean(), result.ToString());
                // Spaces are stripped so the check does not depend on how the forwarded JSON is
                // spaced.
                Assert.Contains("\"ok\":1", result.GetProperty("content")[0].GetProperty("text").GetString().Replace(" ", ""));
                Assert.Equal("add_cabinet", seen.Tool);
                Assert.Equal("1.2", seen.Args.GetProperty("element").GetString());
            }
            finally
            {
                // Killing a relay that is still running keeps a failed assertion from leaving the
                // process behind.
                if (!relay.HasExited)
                    relay.Kill();
            }
        }
    }
}
