using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Text.Json;
using Moq;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.AiBridge.Channel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.CAE.AiTools;
using Prisarix.CAE.AiTools.Checks;
using Prisarix.Data;
using Prisarix.Electrica.AddIn;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Utils;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The AI's list_tables and describe (by table) as the CAD side's bridge answers them for a product of the common
    /// tools (Electrica's AI product over CommonTools, through ProductBridgeHandler): the project database's
    /// tables are its visible, not obsolete record types, each listed with its number of records and kept when every
    /// word asked is in its name or title; describe names a table by its name before its title, a title two tables
    /// share is ambiguous, and a name of no table is not found with the tables that hold a word of it as hints.
    /// </summary>
    public sealed class TableToolsTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "cae-tables-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void The_tables_are_listed_by_words_and_named_by_name_before_title()
        {
            Directory.CreateDirectory(_folder);
            var sources = new[]
            {
                Source("ElCSwitch", "Автоматический выключатель", "Аппараты", typeof(DbElCSwitch), 3),
                Source("ElModuleBoard", "Щит модульный", "Щиты", typeof(DbElModuleBoard), 0),
                // a second table titled as the first one's name, and one titled as the second's title
                Source("ElRailBoard", "ElCSwitch", "Щиты", typeof(DbElRailBoard), 1),
                Source("ElBoxBoard", "Щит модульный", "Щиты", typeof(DbElRailBoard), 0),
                Source("ElHidden", "Щит скрытый", "Щиты", typeof(DbElRailBoard), 5, visible: false),
                Source("ElOld", "Щит старый", "Щиты", typeof(DbElRailBoard), 5, obsolete: true),
                Source("ElNoRecord", "Щит без записи", "Щиты", typeof(string), 5),
            };
            var collection = new Mock<IDataTypedSourceCollection>();
            collection.As<IEnumerable<IDataTypedSource>>().Setup(c => c.GetEnumerator()).Returns(() => ((IEnumerable<IDataTypedSource>)sources).GetEnumerator());
            var database = new Mock<IDataSource>();
            database.SetupGet(d => d.DataTypedSources).Returns(collection.Object);
            database.Setup(d => d.GetDataTypedSource(It.IsAny<Type>())).Returns<Type>(type => sources.First(s => s.DataType.Type == type));
            var catalog = Mock.Of<ICatalog>(c => c.FieldsOf(It.IsAny<ICatalogTable>()) == ImmutableArray<ICatalogField>.Empty);
            var project = Mock.Of<IBridgeProject<ProjectContext>>(p => p.Open() == new BridgeSession<ProjectContext>(
                new ProjectContext(Mock.Of<IProject>(), database.Object, catalog, "Electrica"), _folder));
            var product = new ElectricaAiProduct(Mock.Of<IApplicationInformation>(a => a.ApplicationName == "Electrica"),
                new CommonTools(Mock.Of<IProjectChecks>(), project));
            var handler = new ProductBridgeHandler(product, new AiAccessFileStore(Path.Combine(_folder, "access.json")),
                Mock.Of<IMainWindowState>(w => w.IsEnabled), new Logs());
            BridgeResponse Ask(string tool, string args) => handler.Handle(new BridgeRequest(product.Product.Contract, "1",
                DateTimeOffset.UtcNow.AddMinutes(1), tool, JsonDocument.Parse(args).RootElement), CallConfirmation.Granted);

            var all = Ask("list_tables", "{}");
            Assert.True(all.Ok, all.Error?.Message);
            var tables = all.Result!.Value.GetProperty("tables").EnumerateArray().ToList();
            Assert.Equal(new[] { "ElCSwitch", "ElModuleBoard", "ElRailBoard", "ElBoxBoard" }, tables.Select(t => t.GetProperty("name").GetString()));
            Assert.Equal(3, tables[0].GetProperty("records").GetInt32());
            Assert.Equal(new[] { "ElModuleBoard", "ElBoxBoard" }, Ask("list_tables", "{\"words\":\"щит МОДУЛЬНЫЙ\"}").Result!.Value
                .GetProperty("tables").EnumerateArray().Select(t => t.GetProperty("name").GetString()));

            // the name wins over the other table's title
            Assert.Equal("ElCSwitch", Ask("describe", "{\"table\":\"elcswitch\"}").Result!.Value.GetProperty("table").GetString());
            Assert.Equal("ElCSwitch", Ask("describe", "{\"table\":\"Автоматический выключатель\"}").Result!.Value.GetProperty("table").GetString());
            var ambiguous = Ask("describe", "{\"table\":\"Щит модульный\"}");
            Assert.Equal("ambiguous", ambiguous.Error!.Code);
            Assert.Equal(new[] { "ElModuleBoard (Щит модульный)", "ElBoxBoard (Щит модульный)" }, ambiguous.Error.Hints);
            var missing = Ask("describe", "{\"table\":\"Щит скрытый\"}");
            Assert.Equal("not_found", missing.Error!.Code);
            Assert.Equal(new[] { "ElModuleBoard (Щит модульный)", "ElBoxBoard (Щит модульный)" }, missing.Error.Hints);
        }

        public void Dispose()
        {
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        private static IDataTypedSource Source(string name, string title, string category, Type type, int records,
            bool visible = true, bool obsolete = false)
        {
            var dataType = Mock.Of<IDataType>(t => t.Name == name && t.Text == title && t.Category == category && t.Type == type
                && t.IsVisible == visible && t.IsObsolete == obsolete);
            var objects = Mock.Of<IDataObjectCollection>(o => o.Count == records);
            return Mock.Of<IDataTypedSource>(s => s.DataType == dataType && s.DataObjects == objects);
        }

        private sealed class Logs : IBridgeLogs, IBridgeSettings
        {
            public Logs() => Journal = new BridgeJournal(this);

            public IBridgeJournal Journal { get; }
            public Action<Exception> Error => error => throw error;
            public long JournalMaxLength => 1 << 20;
        }
    }
}
