using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Net;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.AiBridge.Channel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.CAE.AiTools;
using Prisarix.CAE.AiTools.Checks;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.ChecksLib.Checks;
using Prisarix.Data;
using Prisarix.Electrica.AddIn;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Utils;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The AI's run_checks as the CAD side's bridge answers it for a product of the common tools (Electrica's AI product
    /// over CommonTools and ProjectChecks, through ProductBridgeHandler): the project's check groups run on a new
    /// net, each check with errors is one entry with its number of errors and at most ten of its messages, the total
    /// counts every error, and a check that throws is one error carrying its message while the others still run.
    /// </summary>
    public sealed class RunChecksToolTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "cae-bridge-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void Run_checks_answers_each_failed_check_with_its_error_count_and_at_most_ten_messages()
        {
            Directory.CreateDirectory(_folder);
            var net = new Mock<IAcadNet>();
            // twelve buildings, each with two floors at one height: twelve errors of the floor heights check
            var floors = Enumerable.Range(1, 12).SelectMany(building => new[] { Floor(building, 1), Floor(building, 2) }).ToList();
            net.Setup(n => n.GetNodes<IBuildingModelFloorContour>()).Returns(floors);
            var checks = new ProjectChecks(Mock.Of<IAcadNetFactory>(f => f.NewNet() == net.Object), new[] { new Group() },
                new IProjectCheckOnNetLoadHandler[0]);
            var project = new Mock<IBridgeProject<ProjectContext>>();
            project.Setup(p => p.Open()).Returns(() => new BridgeSession<ProjectContext>(new ProjectContext(
                Mock.Of<IProject>(), Mock.Of<IDataSource>(), Mock.Of<ICatalog>(), "Electrica"), _folder));
            var product = new ElectricaAiProduct(Mock.Of<IApplicationInformation>(a => a.ApplicationName == "Electrica"),
                new CommonTools(checks, project.Object));
            var logs = new Logs();
            var handler = new ProductBridgeHandler(product, new AiAccessFileStore(Path.Combine(_folder, "access.json")), Mock.Of<IMainWindowState>(w => w.IsEnabled), logs);

            var response = handler.Handle(new BridgeRequest(product.Product.Contract, "1", DateTimeOffset.UtcNow.AddMinutes(1), "run_checks",
                JsonDocument.Parse("{}").RootElement), CallConfirmation.Granted);

            Assert.True(response.Ok, response.Error?.Message);
            net.Verify(n => n.Load(), Times.Once);
            var result = response.Result!.Value;
            Assert.Equal(13, result.GetProperty("errors").GetInt32());
            var entries = result.GetProperty("checks").EnumerateArray().ToList();
            Assert.Equal(2, entries.Count);
            Assert.Equal("Broken", entries[0].GetProperty("name").GetString());
            Assert.Equal(1, entries[0].GetProperty("errors").GetInt32());
            Assert.Equal("the net is not loaded", entries[0].GetProperty("messages")[0].GetString());
            Assert.Equal(12, entries[1].GetProperty("errors").GetInt32());
            Assert.Equal(10, entries[1].GetProperty("messages").GetArrayLength());
            Assert.Empty(logs.Errors);
        }

        public void Dispose()
        {
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        private static IBuildingModelFloorContour Floor(int building, int floor) => Mock.Of<IBuildingModelFloorContour>(
            f => f.BuildingIndex == building && f.RoomFloor == floor && f.FloorAbsolutHeight == 3000);

        // The product's check group: a check that throws, then the building model's floor heights check.
        private sealed class Group : IProjectCheckGroup
        {
            public IEnumerable<CaeBaseCheck> GetChecks(IAcadNet net) => new CaeBaseCheck[] { new Broken(net), new DifferentFloorsHaveSameAbsoluteHeight(net) };
        }

        private sealed class Broken : CaeBaseCheck
        {
            public Broken(IAcadNet net) : base(net) => Text = "Broken";

            protected override void Check() => throw new InvalidOperationException("the net is not loaded");
        }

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
