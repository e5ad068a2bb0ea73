using System;
using System.Collections.Immutable;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Prisarix.CAE.AiBridge.Channel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.CAE.AiTools.Contract;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The common MCP relay (build/CwMcp, Program.cs over Prisarix.CAE.Mcp's CommonRelay), as a product served by the common AI tools starts it
    /// (CommonBridge.Relay with the product's name after CommonBridge.ProductArgument): over stdio it lists the seven
    /// common tools and forwards a call over the named pipe of that product's bridge to the CAD side's bridge server
    /// (Prisarix.CAE.AiBridge.Channel.PipeBridgeServer), whose handler here stands in for the tools that run in the CAD program. A failure the
    /// bridge answers twice word for word is told to the AI as repeated, so that it stops calling the same way, and a kind
    /// of tool the designer denies in the product's access file is gone from the next list.
    /// </summary>
    public sealed class CommonMcpRelayTests
    {
        [Fact]
        public void The_relay_of_a_product_lists_the_common_tools_and_forwards_a_call_to_the_products_bridge()
        {
            BridgeRequest seen = null;
            // a product's name of its own for this run, so that no other run's bridge or relay answers on its pipe
            string name = "Electrica" + Guid.NewGuid().ToString("N");
            var product = new BridgeProduct(name, name, CommonBridge.Contract);
            using var server = new PipeBridgeServer(
                product.PipeNameFor(BridgeContract.CurrentUser()),
                request =>
                {
                    seen = request;
                    return Task.FromResult(request.Tool == "describe"
                        ? BridgeResponse.Failure(request.Id, new BridgeError("not_found", "No table Detector", ImmutableArray.Create("FireDetector")))
                        : BridgeResponse.Success(request.Id, JsonDocument.Parse("{\"records\":2}").RootElement));
                },
                _ => { });

            string home = Path.Combine(Path.GetTempPath(), "cwmcp-" + Guid.NewGuid().ToString("N"));
            string data = Path.Combine(home, ".local", "share");
            Directory.CreateDirectory(data);
            var info = new ProcessStartInfo("dotnet", $"exec \"{Relay}\" {CommonBridge.ProductArgument} {name}")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            info.EnvironmentVariables["HOME"] = home;
            // the relay's data folder (the product's access file) is XDG_DATA_HOME where the runner has one set
            info.EnvironmentVariables["XDG_DATA_HOME"] = data;
            using var relay = Process.Start(info);
            relay.BeginErrorReadLine();
            try
            {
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
                relay.StandardInput.WriteLine("{\"jsonrpc\":\"2.0\",\"method\":\"notifications/initialized\"}");

                var names = Ask(2, "tools/list", "{}").GetProperty("tools").EnumerateArray()
                    .Select(tool => tool.GetProperty("name").GetString()).OrderBy(listed => listed).ToList();
                Assert.Equal(new[] { "create_record", "describe", "edit_record", "find_catalog", "get_project", "list_tables", "run_checks" }, names);
                // the designer denies the AI to edit (the product's access file): the next list has no edit_record
                AiAccessFile.Write(Path.Combine(data, "Prisarix", name, "AiBridge", "access.json"),
                    AiAccess.Default with { Edit = AccessMode.Deny });
                Assert.DoesNotContain("edit_record", Ask(6, "tools/list", "{}").GetProperty("tools").EnumerateArray()
                    .Select(tool => tool.GetProperty("name").GetString()));

                var found = Ask(3, "tools/call", "{\"name\":\"find_catalog\",\"arguments\":{\"table\":\"FireDetector\",\"text\":\"smoke\"}}");
                Assert.False(found.TryGetProperty("isError", out var isError) && isError.GetBoolean(), found.ToString());
                Assert.Contains("\"records\":2", Text(found).Replace(" ", ""));
                Assert.Equal("find_catalog", seen.Tool);
                Assert.Equal(CommonBridge.Contract, seen.Contract);
                Assert.Equal("FireDetector", seen.Args.GetProperty("table").GetString());
                Assert.Equal("smoke", seen.Args.GetProperty("text").GetString());

                const string describe = "{\"name\":\"describe\",\"arguments\":{\"table\":\"Detector\"}}";
                var first = Ask(4, "tools/call", describe);
                Assert.True(first.GetProperty("isError").GetBoolean());
                Assert.Equal("not_found: No table Detector\nCandidates:\n- FireDetector", Text(first));
                Assert.Equal(Text(first) + "\nThis very call failed so before: repeating it changes nothing. "
                    + "Change the arguments as the answer says, or stop and ask the user.", Text(Ask(5, "tools/call", describe)));
            }
            finally
            {
                if (!relay.HasExited)
                    relay.Kill();
                relay.WaitForExit();
                Directory.Delete(home, true);
            }
        }

        [Fact]
        public void Without_a_product_of_letters_and_digits_after_the_product_argument_the_relay_does_not_start()
        {
            foreach (string arguments in new[] { "", CommonBridge.ProductArgument, $"{CommonBridge.ProductArgument} ../Electrica" })
            {
                var info = new ProcessStartInfo("dotnet", $"exec \"{Relay}\" {arguments}")
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                using var relay = Process.Start(info);
                var error = relay.StandardError.ReadToEndAsync();
                Assert.True(relay.WaitForExit(60_000), "the relay kept running with: " + arguments);
                Assert.Equal(2, relay.ExitCode);
                Assert.Contains("--product", error.Result);
            }
        }

        private static string Relay => Path.Combine(
            Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../..")), "build/CwMcp/bin/Debug/net10.0/CwMcp.dll");

        private static string Text(JsonElement result) => result.GetProperty("content")[0].GetProperty("text").GetString();
    }
}
