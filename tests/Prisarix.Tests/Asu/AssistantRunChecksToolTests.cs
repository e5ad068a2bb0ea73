/*
 * Builds an in-memory project with one system holding twelve sensors wired to an AI input and one
 * more sensor with no kit item, and gives one of the signals a caption. It then calls the
 * run_checks handler from the bridge tool table with an empty object as arguments and reads the
 * checks array of its JSON answer in order. Only three checks are switched on, so the assertions
 * fix how many entries come back, each entry's count, and the cap of ten listed messages.
 */
using System.Linq;
using System.Text.Json;
using Moq;
using Prisarix.ASU.AiBridge;
using Prisarix.ASU.Assistant;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Shell.Checks;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Db.Enums;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The ASU project checks as the AI runs them (Prisarix.ASU.AiBridge's run_checks through the bridge's tool table, over the check
    /// groups AsuChecks lists): only the checks the settings switch on run, a check that finds nothing leaves no
    /// entry, and a check's faults are counted whole but listed up to ten.
    /// </summary>
    public sealed class AssistantRunChecksToolTests
    {
        [Fact]
        public void Only_switched_on_checks_that_find_faults_are_reported_with_at_most_ten_messages_each()
        {
            var store = new MemoryProjectStore();
            var model = new AsuProjectModel(store, ModelSettings.Default);
            var system = model.Systems.AddElement(SystemElementKind.System, null);
            var input = new DbOpsLink { DbId = 3, DbName = "AI", LinkType = OpsLinkTypeEnum.KIP_INPUT };
            // Twelve instances, TE1 to TE12, each over its own catalog device with one kit item on
            // the same AI input, so each instance carries one signal.
            for (var at = 1; at <= 12; at++)
            {
                var sensor = new DbAsuSensor { DbId = 40 + at, DbName = "Sensor" };
                sensor.Children.Add(new DbOpsTrainKitItem { TrainId = 1, Number = 1, DbSlotSocket = input });
                store.Add<DbAsuNodeInstance>(row => { row.Element = system; row.InstanceName = "TE" + at; row.CatalogObject = sensor; });
            }
            // X1's catalog device gets no kit item.
            store.Add<DbAsuNodeInstance>(row => { row.Element = system; row.InstanceName = "X1"; row.CatalogObject = new DbAsuSensor { DbId = 99 }; });
            var named = model.Nodes.NodesOf(system).First();
            // Captioning one of the twelve signals leaves eleven without a name, which is the
            // count of 11 asserted below.
            model.SignalTexts.SetText(named.Connections()[0], new AsuSignalText("Temperature", AsuSignalRange.Empty, ""));
            // With Mock.Of, IsOn is true for these three names and false for any other, so every
            // other check stays off.
            var settings = Mock.Of<IProjectCheckSettings>(s => s.IsOn("SignalsWithoutName") && s.IsOn("UnconnectedSignals")
                && s.IsOn("LostEquipment"));
            var runChecks = new BridgeTools(settings, Mock.Of<ICadPlans>(), Mock.Of<IProjectCables>(), Mock.Of<ISpecificationExtras>(),
                IdleCad.Work).Handlers[ToolNames.RunChecks];

            var checks = runChecks(new AssistantContext(model, Mock.Of<ICatalog>(), "Project 1"), JsonSerializer.SerializeToElement(new { }))
                .GetProperty("checks").EnumerateArray().ToList();

            // Three checks are on but only two entries come back, so one switched-on check found
            // nothing and left no entry.
            Assert.Equal(2, checks.Count);
            var unconnected = checks[0];
            Assert.Equal(1, unconnected.GetProperty("count").GetInt32());
            var unnamed = checks[1];
            // Eleven faults are counted in full, while the message list below stops at ten.
            Assert.Equal(11, unnamed.GetProperty("count").GetInt32());
            var messages = unnamed.GetProperty("messages").EnumerateArray().Select(m => m.GetString()).ToList();
            Assert.Equal(10, messages.Count);
        }
    }
}
