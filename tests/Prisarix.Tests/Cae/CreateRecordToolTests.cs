/*
 * Drives the AI bridge's create_record tool end to end: a JSON request goes through the request
 * handler and the product's common tools, then through the platform catalogue, and ends at a
 * mocked table whose rows and field values live in this class. The fields _values and _rows are
 * the only state. Field's setters and getters, NewRow's designation and field lookups, and the
 * table's row list all read and write them, so whatever the catalogue writes is what the
 * assertions see. The test first creates a record, then asks again with the same designation in
 * lower case, expecting a refusal and no new row.
 */
using System;
using System.Collections.Generic;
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
using Prisarix.Data.ExcelImpoter;
using Prisarix.Electrica.AddIn;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Utils;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The AI's create_record as the CAD side's bridge answers it for a product of the common tools (Electrica's AI
    /// product over CommonTools, through ProductBridgeHandler) with the catalogue the program makes over the
    /// project's database (PlatformCatalog): the record is added to the table's rows with the fields given, and the answer
    /// names it by its reference and designation; a designation the project's database holds already, in other letter
    /// case, is refused with the record that holds it, and nothing is added.
    /// </summary>
    public sealed class CreateRecordToolTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance, since xUnit builds one instance per test; it holds the
        /// access file and the session's files, and Dispose removes it.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "cae-create-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Every field value of every record, keyed by the record and the field's Name; the mocked
        /// fields' SetPropertyValue writes here, and everything that reads a record reads from
        /// here.
        /// </summary>
        private readonly Dictionary<(IDbObject Record, string Field), object> _values = new Dictionary<(IDbObject, string), object>();
        /// <summary>
        /// Rows in creation order; NewRow appends to this list as soon as the table is asked for a
        /// new row, so its count shows every add the catalogue made.
        /// </summary>
        private readonly List<IDataObject> _rows = new List<IDataObject>();

        [Fact]
        public void A_record_is_added_with_its_fields_and_a_designation_held_already_is_refused()
        {
            Directory.CreateDirectory(_folder);
            // Two fields: DbName, titled as the request names it and marked main, and Power as a
            // double; Category is set to an empty string rather than left at Moq's default.
            var dataType = Mock.Of<IDataType>(t => t.Name == "ElCSwitch" && t.Text == "Автоматический выключатель" && t.Category == ""
                && t.Type == typeof(DbElCSwitch) && t.IsVisible && !t.IsObsolete
                && t.DataFieldsPrimitive == Collection(Field("DbName", "Обозначение", typeof(string), true), Field("Power", "Мощность", typeof(double), false)));
            var rows = new Mock<IDataTypedSource>();
            rows.SetupGet(r => r.DataType).Returns(dataType);
            // A lambda, so each read enumerates a snapshot of the rows as they are at that moment;
            // a value fixed here would miss rows added later.
            rows.SetupGet(r => r.DataObjects).Returns(() => Collection<IDataObjectCollection, IDataObject>(_rows.ToArray()));
            // Ids count from 1, so the first new row gets 1, which the answer's reference
            // project/ElCSwitch/1 repeats.
            rows.Setup(r => r.AddNewDataObject()).Returns(() => NewRow(_rows.Count + 1));
            // An id with no row gives null.
            rows.Setup(r => r.GetDataObject(It.IsAny<int>())).Returns<int>(id => _rows.FirstOrDefault(row => row.Id == id));
            var database = new Mock<IDataSource>();
            database.SetupGet(d => d.Text).Returns("Корпус 1");
            database.SetupGet(d => d.DataTypedSources).Returns(Collection<IDataTypedSourceCollection, IDataTypedSource>(rows.Object));
            database.Setup(d => d.GetDataTypedSource(typeof(DbElCSwitch))).Returns(rows.Object);
            // The project's database is the only base, with no other databases and an identity
            // function as the third argument.
            var catalog = new PlatformCatalog(database.Object, new IDataBaseInfo[0], carried => carried);
            var project = Mock.Of<IBridgeProject<ProjectContext>>(p => p.Open() == new BridgeSession<ProjectContext>(
                new ProjectContext(Mock.Of<IProject>(), database.Object, catalog, "Electrica"), _folder));
            var product = new ElectricaAiProduct(Mock.Of<IApplicationInformation>(a => a.ApplicationName == "Electrica"),
                new CommonTools(Mock.Of<IProjectChecks>(), project));
            var handler = new ProductBridgeHandler(product, new AiAccessFileStore(Path.Combine(_folder, "access.json")),
                Mock.Of<IMainWindowState>(w => w.IsEnabled), new Logs());
            // Builds a create_record request with confirmation granted. The first field is named
            // by its title and the second by its Name in lower case, with its value "2,5" written
            // with a decimal comma, so the assertions below also check how names are matched and
            // numbers parsed. The designation is pasted into the JSON as is, which holds for plain
            // letters and digits.
            BridgeResponse Create(string designation) => handler.Handle(new BridgeRequest(product.Product.Contract, "1", DateTimeOffset.UtcNow.AddMinutes(1),
                "create_record", JsonDocument.Parse("{\"table\":\"ElCSwitch\",\"fields\":[{\"field\":\"Обозначение\",\"value\":\"" + designation
                + "\"},{\"field\":\"power\",\"value\":\"2,5\"}]}").RootElement), CallConfirmation.Granted);

            var created = Create("QF1");

            // The handler's error message becomes the failure text, so a refused or failed call
            // says why.
            Assert.True(created.Ok, created.Error?.Message);
            var record = (IDbObject)Assert.Single(_rows).Object;
            Assert.Equal("QF1", _values[(record, "DbName")]);
            // The text "2,5" arrived as the double 2.5.
            Assert.Equal(2.5, _values[(record, "Power")]);
            Assert.Equal("project/ElCSwitch/1", created.Result!.Value.GetProperty("ref").GetString());
            // Differs from QF1 only in letter case.
            var twin = Create("qf1");
            Assert.Equal("refused", twin.Error!.Code);
            Assert.Contains("project/ElCSwitch/1 QF1", twin.Error.Message);
            // RemoveDataObject is not set up to shrink _rows, so a single row here proves no new
            // row was ever asked for, not only that none was kept.
            Assert.Single(_rows);
        }

        public void Dispose()
        {
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Creates the mocked record and its row under the given id; DbName and GetFieldValue both
        /// read _values, so a designation written through the DbName field is visible through both
        /// the record and the row.
        /// </summary>
        private IDataObject NewRow(int id)
        {
            var record = new Mock<IDbObject>();
            record.SetupGet(r => r.DbId).Returns(id);
            record.SetupGet(r => r.DbName).Returns(() => _values.TryGetValue((record.Object, "DbName"), out var name) ? (string)name : null);
            var row = Mock.Of<IDataObject>(r => r.Id == id && r.Object == record.Object);
            Mock.Get(row).Setup(r => r.GetFieldValue(It.IsAny<string>())).Returns<string>(field => _values.TryGetValue((record.Object, field), out var value) ? value : null);
            _rows.Add(row);
            return row;
        }

        /// <summary>
        /// Builds a field whose getter and setter go through _values under this field's name; it is
        /// exported, application-visible and has no import-ignore attributes, which
        /// PlatformCatalogTests shows is what a field needs to be offered.
        /// </summary>
        private IDataFieldPrimitive Field(string name, string title, Type type, bool main)
        {
            var field = new Mock<IDataFieldPrimitive>();
            field.SetupGet(f => f.Name).Returns(name);
            field.SetupGet(f => f.Text).Returns(title);
            field.SetupGet(f => f.PropertyType).Returns(type);
            field.SetupGet(f => f.Main).Returns(main);
            field.SetupGet(f => f.ExportToExcel).Returns(true);
            field.SetupGet(f => f.IsApplicationVisible).Returns(true);
            field.Setup(f => f.GetCustomAttributes<IgnoreInImportAttribute>(true)).Returns(new IgnoreInImportAttribute[0]);
            field.Setup(f => f.GetPropertyValue(It.IsAny<object>())).Returns<object>(record => _values.TryGetValue(((IDbObject)record, name), out var value) ? value : null);
            field.Setup(f => f.SetPropertyValue(It.IsAny<object>(), It.IsAny<object>())).Callback<object, object>((record, value) => _values[((IDbObject)record, name)] = value);
            return field.Object;
        }

        private static Prisarix.Studio.Tree.IItemCollection<IDataFieldPrimitive> Collection(params IDataFieldPrimitive[] fields) =>
            Collection<Prisarix.Studio.Tree.IItemCollection<IDataFieldPrimitive>, IDataFieldPrimitive>(fields);

        /// <summary>
        /// Mocks only the enumeration of a collection interface, returning a fresh enumerator over
        /// the items on every call so the collection can be walked any number of times; every other
        /// member keeps Moq's default.
        /// </summary>
        private static TCollection Collection<TCollection, T>(params T[] items) where TCollection : class, IEnumerable<T>
        {
            var collection = new Mock<TCollection>();
            collection.As<IEnumerable<T>>().Setup(c => c.GetEnumerator()).Returns(() => ((IEnumerable<T>)items).GetEnumerator());
            return collection.Object;
        }

        /// <summary>
        /// Serves as both the bridge's logs and its settings, since the journal is built over this
        /// same object.
        /// </summary>
        private sealed class Logs : IBridgeLogs, IBridgeSettings
        {
            public Logs() => Journal = new BridgeJournal(this);

            public IBridgeJournal Journal { get; }
            /// <summary>
            /// Rethrows every reported error, so an error the bridge catches still fails the test.
            /// </summary>
            public Action<Exception> Error => error => throw error;
            /// <summary>
            /// 1 &lt;&lt; 20 is 1,048,576.
            /// </summary>
            public long JournalMaxLength => 1 << 20;
        }
    }
}
