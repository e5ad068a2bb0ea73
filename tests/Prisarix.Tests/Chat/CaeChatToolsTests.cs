/*
 * Wires Electrica's AI product, its bridge handler and a file-backed access store into
 * AiChatTools, over a mocked project with no documents, then walks one chat session. The session
 * lists the tools while Edit is denied and calls get_project with good and broken arguments. It
 * then saves new rights and checks that the chat is told to relist, that a call made before
 * relisting is refused, and that a fresh listing shows the new ask flag. The same store object is
 * passed to both the handler and AiChatTools.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Threading;
using Moq;
using Prisarix.AgentChat.Products;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.AiBridge.Channel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.CAE.AiChat;
using Prisarix.CAE.AiTools;
using Prisarix.CAE.AiTools.Checks;
using Prisarix.Data;
using Prisarix.Electrica.AddIn;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Utils;
using Xunit;

namespace Prisarix.Tests.Chat
{
    /// <summary>
    /// The product's tools as the CAD program's chat sees them (AiChatTools over Electrica's AI product, its bridge
    /// handler and the designer's access file): a kind the designer denies leaves the list, with a note in the
    /// instructions; a call goes to the open project through the bridge and comes back as the tool's text; a change of the
    /// rights tells the chat to list again, and a call the designer now wants to be asked about is refused until then.
    /// </summary>
    public sealed class CaeChatToolsTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance; it holds the access file, is handed to the bridge
        /// session, and is removed in Dispose.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "cae-chat-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void The_chat_lists_the_allowed_tools_and_calls_them_on_the_open_project()
        {
            Directory.CreateDirectory(_folder);
            var documents = new Mock<IDocuments>();
            // Returns takes a factory here, so every enumeration gets a new, empty enumerator
            // instead of sharing one spent enumerator.
            documents.As<IEnumerable>().Setup(d => d.GetEnumerator()).Returns(() => new List<IDocument>().GetEnumerator());
            var project = Mock.Of<IProject>(p => p.Name == "Корпус 1" && p.Path == Path.Combine(_folder, "Корпус 1.prj") && p.Documents == documents.Object);
            var context = new ProjectContext(project, Mock.Of<IDataSource>(), Mock.Of<ICatalog>(c => c.Bases == ImmutableArray<ICatalogBase>.Empty), "Electrica");
            var open = Mock.Of<IBridgeProject<ProjectContext>>(p => p.Open() == new BridgeSession<ProjectContext>(context, _folder));
            var product = new ElectricaAiProduct(Mock.Of<IApplicationInformation>(a => a.ApplicationName == "Electrica"),
                new CommonTools(Mock.Of<IProjectChecks>(), open));
            var access = new AiAccessFileStore(Path.Combine(_folder, "access.json"));
            // With Edit denied, edit_record must vanish from the listing while create_record stays
            // listed without an ask flag.
            access.Save(AiAccess.Default with { Edit = AccessMode.Deny });
            var logs = new Logs();
            var tools = new AiChatTools(new ProductBridgeHandler(product, access, Mock.Of<IMainWindowState>(w => w.IsEnabled), logs), access, product);

            var listed = tools.DescribeAsync(CancellationToken.None).Result;
            Assert.DoesNotContain("edit_record", listed.Tools.Select(tool => tool.Name));
            Assert.False(listed.Tools.Single(tool => tool.Name == "create_record").AskBeforeCall);
            Assert.Contains("does not allow the AI to change in Electrica projects", listed.Instructions);

            var answer = tools.CallAsync(Call("get_project", "{}"), CancellationToken.None).Result;
            Assert.Equal(ToolResultKind.Success, answer.Kind);
            Assert.Contains("Корпус 1", answer.Content);
            // Arguments that are not valid JSON come back as the tool's text, not as an exception.
            Assert.Contains("The arguments are no JSON", tools.CallAsync(Call("get_project", "{"), CancellationToken.None).Result.Content);

            int relist = 0;
            tools.ToolsChanged += (_, _) => relist++;
            // ToolsChanged must fire during Save itself, since relist is checked right after it
            // with nothing awaited in between.
            access.Save(AiAccess.Default with { Edit = AccessMode.Deny, Add = AccessMode.Ask });
            Assert.Equal(1, relist);
            // create_record falls under the Add right, as its ask flag after relisting shows;
            // called before that relisting, it is refused as an Error result.
            var refused = tools.CallAsync(Call("create_record", "{\"table\":\"FireDetector\",\"fields\":[]}"), CancellationToken.None).Result;
            Assert.Equal(ToolResultKind.Error, refused.Kind);
            Assert.StartsWith("The rights changed after the chat listed its tools", refused.Content);
            Assert.True(tools.DescribeAsync(CancellationToken.None).Result.Tools.Single(tool => tool.Name == "create_record").AskBeforeCall);
            // None of the steps, the broken arguments and the refused call included, reported an
            // exception to the bridge's error sink.
            Assert.Empty(logs.Errors);
        }

        public void Dispose()
        {
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        private static ToolCall Call(string name, string arguments) => new ToolCall(name, arguments, new ToolCallContext(Guid.NewGuid(), 1, 1));

        /// <summary>
        /// Serves as both the bridge's log sink and its settings, so the journal built in the
        /// constructor gets this same object and its length limit of 1 &lt;&lt; 20, that is
        /// 1,048,576.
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
