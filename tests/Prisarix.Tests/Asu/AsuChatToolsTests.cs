/*
 * Checks the chat's tool adapter in three ways. The first test checks the tool list it describes,
 * filtered and flagged by the saved AI access, and the calls it forwards to a recording bridge
 * handler. The second shows that a call is judged by the access read at the last listing, not by a
 * later save. The third starts the built relay process and compares its tools/list names with the
 * embedded snapshot. Each test saves access to its own temp file, which Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using Prisarix.AgentChat.Products;
using Prisarix.ASU.AiBridge;
using Prisarix.ASU.AiBridge.Channel;
using Prisarix.ASU.AiChat;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Contract;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The ASU chat's tools (AsuChatTools, which AsuChatProduct hands the chat): the tool set is the contract snapshot
    /// embedded in the library, listed as the AI access allows, and a call goes to the CAD side's bridge. The snapshot is
    /// the ASU MCP relay's own tools/list, and must not drift from it.
    /// </summary>
    public sealed class AsuChatToolsTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own file name and no
        /// test reads another's access.
        /// </summary>
        private readonly string _access = Path.Combine(Path.GetTempPath(), "prisarix-access-" + Guid.NewGuid().ToString("N") + ".json");

        [Fact]
        public void The_chat_lists_the_snapshot_tools_the_access_allows_and_a_call_goes_to_the_bridge()
        {
            var store = new AiAccessFileStore(_access);
            // Add allowed, Edit asked, Delete denied: the listing should drop delete tools and
            // flag asked ones.
            store.Save(new AiAccess(Add: AccessMode.Allow, Edit: AccessMode.Ask, Delete: AccessMode.Deny, External: false));
            var bridge = new Bridge();
            var tools = new AsuChatTools(bridge, new ToolTitles(), store);

            var snapshot = SnapshotToolset.Load(new ToolTitles());
            var listed = tools.DescribeAsync(CancellationToken.None).Result;
            Assert.Empty(listed.FindProblems());
            Assert.False(string.IsNullOrWhiteSpace(listed.Instructions));
            // Sequence equality, so the listed names must match the snapshot's names in the same
            // order, minus every name ToolKinds classes as Delete.
            Assert.Equal(
                snapshot.Tools.Select(tool => tool.Name).Where(name => ToolKinds.Of(name) != ToolKind.Delete),
                listed.Tools.Select(tool => tool.Name));
            // A tool of an allowed kind is listed with AskBeforeCall false, and one of an asked
            // kind with true.
            Assert.Equal(false, listed.Tools.Single(tool => tool.Name == ToolNames.AddCabinet).AskBeforeCall);
            Assert.Equal(true, listed.Tools.Single(tool => tool.Name == ToolNames.Rename).AskBeforeCall);

            var conversation = Guid.NewGuid();
            // The context's conversation and the numbers 3 and 1 make the request id: the GUID in
            // "N" format followed by "/3/1", as asserted below.
            var result = tools.CallAsync(new ToolCall(ToolNames.AddCabinet, "{\"element\":\"1.2\"}", new ToolCallContext(conversation, 3, 1)), CancellationToken.None).Result;
            Assert.Equal(ToolResultKind.Success, result.Kind);
            // Spaces are stripped so the check does not depend on how the content's JSON is
            // spaced.
            Assert.Contains("\"ok\":1", result.Content.Replace(" ", ""));
            var request = bridge.Requests.Single();
            Assert.Equal((AsuBridge.Product.Contract, ToolNames.AddCabinet, conversation.ToString("N") + "/3/1"), (request.Contract, request.Tool, request.Id));
            Assert.Equal("1.2", request.Args.GetProperty("element").GetString());

            // a denied kind never reaches the bridge, whatever the model calls
            var denied = tools.CallAsync(new ToolCall(ToolNames.Delete, "{}", new ToolCallContext(conversation, 3, 2)), CancellationToken.None).Result;
            Assert.Equal(ToolResultKind.Error, denied.Kind);
            // Still the one request from the AddCabinet call, so the Delete call never reached the
            // handler.
            Assert.Single(bridge.Requests);
        }

        [Fact]
        public void A_kind_denied_when_listed_and_now_to_be_asked_about_is_refused_until_the_chat_lists_again()
        {
            var store = new AiAccessFileStore(_access);
            store.Save(new AiAccess(Add: AccessMode.Allow, Edit: AccessMode.Allow, Delete: AccessMode.Deny, External: false));
            var bridge = new Bridge();
            var tools = new AsuChatTools(bridge, new ToolTitles(), store);
            // Listing reads the access as it is now, with Delete denied.
            tools.DescribeAsync(CancellationToken.None).Wait();

            // Delete becomes Ask on disk, but the chat has not listed again, so the call below is
            // still refused and nothing reaches the bridge.
            store.Save(new AiAccess(Add: AccessMode.Allow, Edit: AccessMode.Allow, Delete: AccessMode.Ask, External: false));
            var refused = tools.CallAsync(new ToolCall(ToolNames.Delete, "{}", new ToolCallContext(Guid.NewGuid(), 1, 1)), CancellationToken.None).Result;
            Assert.Equal(ToolResultKind.Error, refused.Kind);
            Assert.Empty(bridge.Requests);
        }

        [Fact]
        public void The_embedded_snapshot_names_the_tools_the_ASU_relay_lists()
        {
            // Five levels up from the test output folder is taken as the repository root, under
            // which the relay's build output is looked for.
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            var info = new ProcessStartInfo("dotnet", $"exec \"{Path.Combine(root, "build/AsuMcp/bin/Debug/net10.0/AsuMcp.dll")}\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // A fresh HOME with .local/share created under the temp folder, so the relay's
            // per-user files go there rather than under the real home.
            string home = Path.Combine(Path.GetTempPath(), "asumcp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(home, ".local", "share"));
            info.EnvironmentVariables["HOME"] = home;
            using var relay = Process.Start(info);
            // Standard error is drained asynchronously so the relay cannot block on a full error
            // pipe.
            relay.BeginErrorReadLine();
            try
            {
                // MCP handshake: initialize with id 1, the initialized notification, then
                // tools/list with id 2.
                relay.StandardInput.WriteLine("{\"jsonrpc\":\"2.0\",\"id\":1,\"method\":\"initialize\",\"params\":{\"protocolVersion\":\"2025-06-18\",\"capabilities\":{},\"clientInfo\":{\"name\":\"test\",\"version\":\"1\"}}}");
                relay.StandardInput.WriteLine("{\"jsonrpc\":\"2.0\",\"method\":\"notifications/initialized\"}");
                relay.StandardInput.WriteLine("{\"jsonrpc\":\"2.0\",\"id\":2,\"method\":\"tools/list\",\"params\":{}}");
                relay.StandardInput.Flush();
                JsonElement answer;
                // Lines are read until the one whose id is 2, so the initialize answer and any
                // other output are skipped; each read may wait 60 seconds, and a null line means
                // the relay closed its output.
                do
                {
                    var read = relay.StandardOutput.ReadLineAsync();
                    Assert.True(read.Wait(TimeSpan.FromSeconds(60)), "the relay did not answer tools/list");
                    Assert.NotNull(read.Result);
                    answer = JsonDocument.Parse(read.Result).RootElement;
                }
                while (!(answer.TryGetProperty("id", out var id) && id.GetInt32() == 2));

                // Both lists are sorted ordinally, so only which names appear matters, not their
                // order.
                var relayNames = answer.GetProperty("result").GetProperty("tools").EnumerateArray()
                    .Select(tool => tool.GetProperty("name").GetString()).OrderBy(name => name, StringComparer.Ordinal);
                var snapshotNames = SnapshotToolset.Load(new ToolTitles()).Tools
                    .Select(tool => tool.Name).OrderBy(name => name, StringComparer.Ordinal);
                Assert.Equal(relayNames, snapshotNames);
            }
            finally
            {
                // Killing a relay that is still running keeps a failed assertion from leaving the
                // process behind.
                if (!relay.HasExited)
                    relay.Kill();
            }
        }

        public void Dispose() => File.Delete(_access);

        // The CAD side's bridge (AssistantBridgeHandler in the program): answers every call as done.
        private sealed class Bridge : IBridgeHandler
        {
            /// <summary>
            /// Every request handled, in order; a call that access refuses must not add one.
            /// </summary>
            public List<BridgeRequest> Requests { get; } = new List<BridgeRequest>();

            /// <summary>
            /// Records the request and answers success with {"ok":1} under the same id, without
            /// using the confirmation.
            /// </summary>
            public BridgeResponse Handle(BridgeRequest request, ICallConfirmation confirmation)
            {
                Requests.Add(request);
                return BridgeResponse.Success(request.Id, JsonDocument.Parse("{\"ok\":1}").RootElement);
            }
        }
    }
}
