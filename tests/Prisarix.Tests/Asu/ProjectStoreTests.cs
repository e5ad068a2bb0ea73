using System;
using System.Collections.Generic;
using Moq;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The project store over the project's database (ProjectStore, opened by AsuTables.OpenStore as the
    /// add-in opens it): a row added is filled before it is saved into its table, its own writes are not echoed as
    /// changes, other changes of its tables and of the catalog tables come as one change a batch, and a closed store
    /// no longer listens. The database's tables are mocks.
    /// </summary>
    public sealed class ProjectStoreTests
    {
        private readonly Dictionary<Type, Mock<IDataTypedSource>> _sources = new Dictionary<Type, Mock<IDataTypedSource>>();

        [Fact]
        public void Own_writes_are_not_echoed_and_other_changes_come_once_a_batch_until_the_store_closes()
        {
            var tables = new Mock<IDataTypedSourceCollection>();
            tables.Setup(c => c[It.IsAny<Type>()]).Returns((Type type) => Source(type).Object);
            var database = new Mock<IDataSource>();
            database.Setup(d => d.DataTypedSources).Returns(tables.Object);
            var cabinets = Source(typeof(DbAsuCabinet));
            var row = new DbAsuCabinet();
            var saved = new List<string>();
            var dataObject = new Mock<IDataObject>();
            dataObject.Setup(o => o.Object).Returns(row);
            dataObject.Setup(o => o.SaveObject(It.IsAny<object>())).Callback<object>(o =>
            {
                saved.Add(((DbAsuCabinet)o).Position);
                cabinets.Raise(s => s.DataTableChanged += null, EventArgs.Empty);
            });
            cabinets.Setup(s => s.AddNewDataObject()).Returns(dataObject.Object);
            var deferred = new QueuedActions();
            var store = AsuTables.OpenStore(database.Object, deferred);
            int changes = 0;
            store.Changed += (sender, args) => changes++;

            Assert.Same(row, store.Add<DbAsuCabinet>(cabinet => cabinet.Position = "AK1"));
            Assert.Equal(new[] { "AK1" }, saved);
            deferred.Run();
            Assert.Equal(0, changes);
            Assert.Equal(1, store.Version);

            cabinets.Raise(s => s.DataTableChanged += null, EventArgs.Empty);
            Source(typeof(DbAsuNodeTemplate)).Raise(s => s.DataTableChanged += null, EventArgs.Empty);
            Assert.Equal(0, changes);
            deferred.Run();
            Assert.Equal(1, changes);
            Assert.Equal(3, store.Version);

            Assert.Throws<InvalidOperationException>(() => store.Rows<DbOpsLink>());
            store.Dispose();
            cabinets.Raise(s => s.DataTableChanged += null, EventArgs.Empty);
            Assert.Equal(3, store.Version);
        }

        private Mock<IDataTypedSource> Source(Type type)
        {
            if (!_sources.TryGetValue(type, out var source))
            {
                _sources[type] = source = new Mock<IDataTypedSource>();
            }
            return source;
        }
    }
}
