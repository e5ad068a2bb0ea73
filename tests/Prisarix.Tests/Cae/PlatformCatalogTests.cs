/*
 * Builds a PlatformCatalog over a mocked project database and four known databases, then drives
 * its whole record life cycle in one test. It lists the bases and a table's fields, adds a record
 * whose filling fails and one whose filling succeeds, and edits a record whose save fails. One row
 * and one record (id 7) back every add and edit, and a shared dictionary holds the field values,
 * so a value written in one step is what a later step sees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.CAE.AiBridge.Catalog;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Data;
using Prisarix.Data.ExcelImpoter;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The catalogue the AI's tools write through in the CAD program (Prisarix.CAE.AiBridge.Catalog.PlatformCatalog over the project's database
    /// and the databases the program knows): the project is the first base, each other database joins once by its file
    /// name and the project's own file not at all; a table offers the AI its imported, writable fields; a record whose
    /// filling fails is taken away again, and a change whose saving fails puts the record's fields back.
    /// </summary>
    public sealed class PlatformCatalogTests
    {
        [Fact]
        public void Records_are_added_and_changed_whole_or_not_at_all()
        {
            var values = new Dictionary<(IDbObject, string), object>();
            var power = Field("Power", typeof(double), values);
            // Power is writable and exported, while Code is read-only and Note is not exported, so
            // only Power should be offered.
            var fields = new[] { power, Field("Code", typeof(string), values, readOnly: true), Field("Note", typeof(string), values, exported: false) };
            var dataType = Mock.Of<IDataType>(t => t.DataFieldsPrimitive == Collection(fields));
            var record = Mock.Of<IDbObject>(r => r.DbId == 7);
            var row = new Mock<IDataObject>();
            row.SetupGet(r => r.Object).Returns(record);
            var rows = new Mock<IDataTypedSource>();
            rows.SetupGet(r => r.DataType).Returns(dataType);
            rows.Setup(r => r.AddNewDataObject()).Returns(row.Object);
            rows.Setup(r => r.GetDataObject(7)).Returns(row.Object);
            // The project's Path equals the third database's file, which is why that database must
            // not be listed.
            var project = Mock.Of<IDataSource>(p => p.Text == "Корпус 1" && p.Path == "/projects/building/project.db"
                && p.GetDataTypedSource(typeof(DbElCSwitch)) == rows.Object);
            var databases = new[]
            {
                Mock.Of<IDataBaseInfo>(d => d.DbFile == "/db/Electrica.db" && d.DbName == "Электрика"),
                Mock.Of<IDataBaseInfo>(d => d.DbFile == "/other/ELECTRICA.db" && d.DbName == "Копия"),
                Mock.Of<IDataBaseInfo>(d => d.DbFile == "/projects/building/project.db" && d.DbName == "Проект"),
                Mock.Of<IDataBaseInfo>(d => d.DbFile == "" && d.DbName == "Без файла"),
            };
            var catalog = new PlatformCatalog(project, databases, carried => carried);
            var table = Mock.Of<ICatalogTable>(t => t.Name == "ElCSwitch" && t.Type == typeof(DbElCSwitch));

            // The project is named "project", and the other base is named by its file name rather
            // than by its DbName.
            Assert.Equal(new[] { "project", "Electrica.db" }, catalog.Bases.Select(database => database.Name));
            // Titles come from the project's Text and the database's DbName.
            Assert.Equal(new[] { "Корпус 1", "Электрика" }, catalog.Bases.Select(database => database.Title));
            Assert.Equal(new[] { "Power" }, catalog.FieldsOf(table).Select(field => field.Name));

            // The filler throws; the exception reaches the caller, and the next line checks that
            // the new row was removed exactly once.
            Assert.Throws<FormatException>(() => catalog.AddRecord(table, _ => throw new FormatException()));
            rows.Verify(r => r.RemoveDataObject(row.Object), Times.Once);
            // A successful filling returns the record and saves it once, and the removal count
            // stays at one, so nothing is removed.
            Assert.Same(record, catalog.AddRecord(table, added => power.SetPropertyValue(added, 1.5)));
            row.Verify(r => r.SaveObject(record, false), Times.Once);
            rows.Verify(r => r.RemoveDataObject(row.Object), Times.Once);

            // From here on every save of the record fails.
            row.Setup(r => r.SaveObject(record, false)).Throws(new InvalidOperationException("the database is read-only"));
            // The change to 4.0 is made and then the save throws, so reading 1.5 below shows the
            // catalogue put the old value back.
            Assert.Throws<InvalidOperationException>(() => catalog.EditRecord(table, 7, changed => power.SetPropertyValue(changed, 4.0)));
            Assert.Equal(1.5, power.GetPropertyValue(record));
            // GetDataObject is set up only for 7, so 8 gives null, and the catalogue answers with
            // a ToolFailure coded not_found.
            Assert.Equal("not_found", Assert.Throws<ToolFailure>(() => catalog.EditRecord(table, 8, _ => { })).Code);
        }

        /// <summary>
        /// Builds a field like the one in CreateRecordToolTests, but it takes the value store as an
        /// argument and has flags for read-only and not exported.
        /// </summary>
        private static IDataFieldPrimitive Field(string name, Type type, Dictionary<(IDbObject, string), object> values,
            bool readOnly = false, bool exported = true)
        {
            var field = new Mock<IDataFieldPrimitive>();
            field.SetupGet(f => f.Name).Returns(name);
            field.SetupGet(f => f.PropertyType).Returns(type);
            field.SetupGet(f => f.IsReadOnly).Returns(readOnly);
            field.SetupGet(f => f.ExportToExcel).Returns(exported);
            field.SetupGet(f => f.IsApplicationVisible).Returns(true);
            field.Setup(f => f.GetCustomAttributes<IgnoreInImportAttribute>(true)).Returns(new IgnoreInImportAttribute[0]);
            field.Setup(f => f.GetPropertyValue(It.IsAny<object>())).Returns<object>(record => values.TryGetValue(((IDbObject)record, name), out var value) ? value : null);
            field.Setup(f => f.SetPropertyValue(It.IsAny<object>(), It.IsAny<object>())).Callback<object, object>((record, value) => values[((IDbObject)record, name)] = value);
            return field.Object;
        }

        private static Prisarix.Studio.Tree.IItemCollection<IDataFieldPrimitive> Collection(IDataFieldPrimitive[] fields)
        {
            var collection = new Mock<Prisarix.Studio.Tree.IItemCollection<IDataFieldPrimitive>>();
            collection.As<IEnumerable<IDataFieldPrimitive>>().Setup(c => c.GetEnumerator()).Returns(() => ((IEnumerable<IDataFieldPrimitive>)fields).GetEnumerator());
            return collection.Object;
        }
    }
}
