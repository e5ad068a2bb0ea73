/*
 * Builds the bridge's request handler over a one-tool table, a project source that never has a
 * project open, a main window that can be switched off and a log sink. It then sends five requests
 * that each break one rule and reads the error code of each refusal. Every request goes through
 * Code, which grants confirmation, so only the handler's own checks can refuse it. No request ever
 * has a project, so the contract, deadline and window checks must all come before the project is
 * opened, and only the last request gets that far.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Prisarix.ASU.AiBridge.Channel;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Contract;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The AI bridge's handler of calls as the ASU product builds it (its product, contract and tool kinds): what it
    /// refuses before any tool runs, each with the code the AI acts on.
    /// </summary>
    public sealed class AssistantBridgeTests : IDisposable
    {
        /// <summary>
        /// A fresh name under the temp folder for each test instance, so one run's access store
        /// never reads another's file. Dispose removes it.
        /// </summary>
        private readonly string _access = Path.Combine(Path.GetTempPath(), "prisarix-access-" + Guid.NewGuid().ToString("N") + ".json");
        private readonly Window _window = new Window();
        private readonly Logs _logs = new Logs();

        [Fact]
        public void A_call_is_refused_for_another_contract_an_unknown_tool_a_passed_deadline_a_modal_window_or_no_open_project()
        {
            // The table has a single tool, get_project, which reads the project's name; it is
            // never reached here because every request is refused first.
            var tools = BridgeToolSet<Project>.Table(new BridgeToolSet<Project>().Add(ToolNames.GetProject, project => project.Name));
            var handler = new BridgeRequestHandler<Project>(
                new BridgeService<Project>(AsuBridge.Product, new NoProject(), tools, ToolKinds.Of, new AiAccessFileStore(_access)),
                _window, _logs, () => DateTimeOffset.UtcNow);
            // Requests carry the product's own contract number, so only the one field under test
            // is off in each.
            int contract = AsuBridge.Product.Contract;
            var soon = DateTimeOffset.UtcNow.AddMinutes(1);

            Assert.Equal("contract_mismatch", Code(handler, new BridgeRequest(contract - 1, "1", soon, ToolNames.GetProject, Args())));
            // An unknown tool name is refused with the same contract_mismatch code as a wrong
            // contract number, not with a code of its own.
            Assert.Equal("contract_mismatch", Code(handler, new BridgeRequest(contract, "2", soon, "no_such_tool", Args())));
            // The handler's clock is UtcNow, so a deadline one second back has already passed when
            // the request is handled.
            Assert.Equal("deadline_passed", Code(handler, new BridgeRequest(contract, "3", DateTimeOffset.UtcNow.AddSeconds(-1), ToolNames.GetProject, Args())));
            // With the main window disabled the call is busy, even though no project is open
            // either, so the window check comes before the project check.
            _window.IsEnabled = false;
            Assert.Equal("bridge_busy", Code(handler, new BridgeRequest(contract, "4", soon, ToolNames.GetProject, Args())));
            // The window must be enabled again here, or the last request would stop at bridge_busy
            // and never reach the project check.
            _window.IsEnabled = true;
            Assert.Equal("no_project", Code(handler, new BridgeRequest(contract, "5", soon, ToolNames.GetProject, Args())));
            // Refusals are answered to the caller, not reported, so the error sink must stay empty
            // after all five.
            Assert.Empty(_logs.Errors);
        }

        public void Dispose() => File.Delete(_access);

        /// <summary>
        /// Sends the request with confirmation granted, asserts it was refused and returns its
        /// code; the null-forgiving access relies on every refused response carrying an Error.
        /// </summary>
        private static string Code(BridgeRequestHandler<Project> handler, BridgeRequest request)
        {
            var response = handler.Handle(request, CallConfirmation.Granted);
            Assert.False(response.Ok);
            return response.Error!.Code;
        }

        /// <summary>
        /// An empty JSON object, since get_project takes no arguments and no request gets as far as
        /// reading them.
        /// </summary>
        private static JsonElement Args() => JsonDocument.Parse("{}").RootElement;

        private sealed class Project
        {
            public string Name => "Project 1";
        }

        // No project is open in the CAD program.
        private sealed class NoProject : IBridgeProject<Project>
        {
            /// <summary>
            /// A null session is how this source says no project is open, which the handler answers
            /// with no_project.
            /// </summary>
            public BridgeSession<Project> Open() => null;
        }

        private sealed class Window : IMainWindowState
        {
            public bool IsEnabled { get; set; } = true;
        }

        /// <summary>
        /// One object serves as both the log sink and the journal's settings: the journal is built
        /// with this instance, so it reads JournalMaxLength, 1 &lt;&lt; 20 = 1,048,576, from here,
        /// and every reported exception lands in Errors.
        /// </summary>
        private sealed class Logs : IBridgeLogs, IBridgeSettings
        {
            public Logs() => Journal = new BridgeJournal(this);

            public List<Exception> Errors { get; } = new List<Exception>();
            public IBridgeJournal Journal { get; }
            public Action<Exception> Error => Errors.Add;
            public long JournalMaxLength => 1 << 20;
        }
    }
}
