using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Moq;
using Prisarix.AgentChat.Products;
using Prisarix.ASU.AiBridge;
using Prisarix.ASU.AiBridge.Channel;
using Prisarix.ASU.AiBridge.Relay;
using Prisarix.ASU.AiChat;
using Prisarix.CAE.AiBridge.Contract;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The ASU AI settings page (Prisarix.ASU.AiChat.AiSettingsSection, which ASU_AI_SETTINGS shows) over the access file of the
    /// bridge (Prisarix.ASU.AiBridge.Channel.AiAccessFileStore): the model's rights to add, edit and delete shown as they are kept (the defaults while no file is written), a choice
    /// written to the file where the bridge reads it, a value or setting the page does not know refused, and turning
    /// outside access on answered with why the relay did not start.
    /// </summary>
    public sealed class AiSettingsTests : IDisposable
    {
        private readonly string _file = Path.Combine(Path.GetTempPath(), "asu-access-" + Guid.NewGuid().ToString("N") + ".json");

        [Fact]
        public async Task The_page_shows_the_kept_rights_writes_a_choice_where_the_bridge_reads_it_and_refuses_what_it_does_not_know()
        {
            var store = new AiAccessFileStore(_file);
            var external = new Mock<IExternalAccess>();
            external.Setup(e => e.TurnOnAsync()).Returns(Task.FromResult<HttpRelayStart>(new RelayNotInstalled("The relay is not installed")));
            var page = new AiSettingsSection(store, external.Object, Mock.Of<IHttpRelaySetup>());

            var groups = page.Describe().Groups;
            var rights = groups[0].Settings.Cast<ChoiceSetting>().ToList();
            Assert.Equal(new[] { "add", "edit", "delete" }, rights.Select(right => right.Id));
            Assert.Equal(new[] { "allow", "allow", "ask" }, rights.Select(right => right.Value));
            Assert.Equal(new[] { "allow", "ask", "deny" }, rights[1].Choices.Select(choice => choice.Id));
            Assert.False(Assert.IsType<FlagSetting>(Assert.Single(groups[1].Settings)).Value);

            var edit = rights[1];
            Assert.Null(await page.ApplyAsync(new ChoiceSetting(edit.Id, edit.Label, edit.Hint, edit.Choices, "deny")));
            Assert.Equal(AccessMode.Deny, new AiAccessFileStore(_file).Current.Edit);
            Assert.Equal(AccessMode.Allow, new AiAccessFileStore(_file).Current.Add);
            Assert.Equal("deny", page.Describe().Groups[0].Settings.Cast<ChoiceSetting>().Single(right => right.Id == "edit").Value);

            await Assert.ThrowsAsync<ArgumentException>(() => page.ApplyAsync(new ChoiceSetting(edit.Id, edit.Label, edit.Hint, edit.Choices, "Deny")));
            await Assert.ThrowsAsync<ArgumentException>(() => page.ApplyAsync(new ChoiceSetting("read", edit.Label, edit.Hint, edit.Choices, "allow")));
            Assert.Equal(AccessMode.Deny, store.Current.Edit);

            Assert.Equal("The relay is not installed", await page.ApplyAsync(new FlagSetting("external", "External", null, true)));
            external.Verify(e => e.TurnOnAsync(), Times.Once);
        }

        public void Dispose() => File.Delete(_file);
    }
}
