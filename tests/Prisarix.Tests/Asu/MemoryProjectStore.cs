using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The ASU project's tables held in memory, with the schema of the real store (<see cref="AsuTables.Schema"/>):
    /// the project database as the model sees it, without a database file. Every write bumps the version, as a
    /// table's change does in the real store.
    /// </summary>
    internal sealed class MemoryProjectStore : IOwnedProjectStore
    {
        private readonly Dictionary<Type, List<IDbIdProvider>> _tables = new Dictionary<Type, List<IDbIdProvider>>();
        private int _lastId;

        // Writes through the store are its own: like the real store, it does not echo them as changes.
        public event EventHandler Changed { add { } remove { } }

        public ProjectSchema Schema => AsuTables.Schema;

        /// <summary>Whether its owner has closed it.</summary>
        public bool Disposed { get; private set; }

        public void Dispose() => Disposed = true;

        public int Version { get; private set; }

        public ImmutableArray<TRow> Rows<TRow>() where TRow : class, IDbIdProvider =>
            Table(typeof(TRow)).Cast<TRow>().ToImmutableArray();

        public TRow Add<TRow>(Action<TRow> fill) where TRow : class, IDbIdProvider => Restore(++_lastId, fill);

        public TRow Restore<TRow>(int id, Action<TRow> fill) where TRow : class, IDbIdProvider
        {
            var row = Activator.CreateInstance<TRow>();
            row.DbId = id;
            _lastId = Math.Max(_lastId, id);
            fill(row);
            Remember(row);
            Table(typeof(TRow)).Add(row);
            Wrote();
            return row;
        }

        public void Save<TRow>(TRow row) where TRow : class, IDbIdProvider
        {
            Remember(row);
            Wrote();
        }

        public bool Remove<TRow>(TRow row) where TRow : class, IDbIdProvider
        {
            bool removed = Table(typeof(TRow)).RemoveAll(other => other.DbId == row.DbId) > 0;
            Wrote();
            return removed;
        }

        public string TableTitleOf(IDbObject row) => row.GetType().Name;

        private List<IDbIdProvider> Table(Type type)
        {
            if (!_tables.TryGetValue(type, out var rows))
            {
                _tables[type] = rows = new List<IDbIdProvider>();
            }
            return rows;
        }

        // As the real store does on a write, a row that holds a catalog record names it by its table and id.
        private static void Remember(object row)
        {
            if (row is ICatalogReference { CatalogObject: { } record } reference)
            {
                reference.CatalogTable = record.GetType().Name;
                reference.CatalogId = record.DbId;
            }
        }

        private void Wrote()
        {
            Version++;
        }
    }

    /// <summary>The add-in's project reader (IAsuProjectReader) over a project that is open: the model of the
    /// project's tables, as the reports and checks read it.</summary>
    internal sealed class ProjectReader : Prisarix.ASU.AddIn.ProjectReading.IAsuProjectReader
    {
        private readonly Prisarix.ASU.Core.ProjectModel.AsuProjectModel _model;

        public ProjectReader(Prisarix.ASU.Core.ProjectModel.AsuProjectModel model) => _model = model;

        public T Read<T>(Func<Prisarix.ASU.Core.ProjectModel.AsuProjectModel, T> read, T none) => read(_model);
    }

    /// <summary>The application's deferred actions: posted actions wait until <see cref="Run"/>, as on the
    /// dispatcher after the command that posted them.</summary>
    internal sealed class QueuedActions : IDeferredActions
    {
        private readonly Queue<Action> _posted = new Queue<Action>();

        public void Post(Action action) => _posted.Enqueue(action);

        public void Run()
        {
            while (_posted.Count > 0)
            {
                _posted.Dequeue()();
            }
        }
    }

    /// <summary>The CAD's work as the bridge's tool table takes it, for tables whose tools are called without the
    /// CAD: a command line, project documents and cables that do nothing.</summary>
    internal static class IdleCad
    {
        public static Prisarix.ASU.AiBridge.CadWork Work => new Prisarix.ASU.AiBridge.CadWork(
            Moq.Mock.Of<Prisarix.ASU.ProjectEditor.Cables.IProjectCables>(),
            Moq.Mock.Of<Prisarix.ASU.ProjectEditor.Composition.IAsuProjectDocuments>(),
            Moq.Mock.Of<Prisarix.CAE.AiBridge.Calls.ICommandLine>());
    }
}
