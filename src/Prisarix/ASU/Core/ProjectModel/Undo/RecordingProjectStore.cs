using System;
using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.Data;

namespace Prisarix.ASU.Core.ProjectModel.Undo
{
    /// <summary>
    /// <see cref="IProjectStore"/>, ktorý každé čítanie aj každú zmenu obaleného úložiska vykoná
    /// v rámci <see cref="ProjectHistory"/> a zaznamená ju do nej.
    /// </summary>
    internal sealed class RecordingProjectStore : IProjectStore
    {
        /// <summary>Obalené skutočné úložisko projektu.</summary>
        private readonly IProjectStore _store;
        /// <summary>
        /// História, do ktorej sa zaznamenáva každá zmena a každý prečítaný záznam.
        /// </summary>
        private readonly ProjectHistory _history;
        /// <summary>
        /// Obalí <paramref name="store"/>, pri ktorého každej prevádzanej zmene zaznamená jej prvok do
        /// <paramref name="history"/>; obe drží ako cudzie.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="store"/> alebo <paramref name="history"/> je nezadaná.
        /// </exception>
        public RecordingProjectStore(IProjectStore store, ProjectHistory history)
        {
            Guard.ThrowIf.Argument.IsNull(store, nameof(store));
            Guard.ThrowIf.Argument.IsNull(history, nameof(history));

            _store = store;
            _history = history;
        }
        /// <inheritdoc cref="IProjectStore.Changed" />
        public event EventHandler Changed
        {
            add => _store.Changed += value;
            remove => _store.Changed -= value;
        }
        /// <inheritdoc cref="IProjectStore.Schema" />
        public ProjectSchema Schema => _store.Schema;
        /// <inheritdoc cref="IProjectStore.Version" />
        public int Version => _store.Version;
        /// <inheritdoc cref="IProjectStore.Rows{TRow}" />
        public ImmutableArray<TRow> Rows<TRow>()
            where TRow : class, IDbIdProvider
        {
            IProjectTable table = TableOf<TRow>();
            // The table is looked up before the read so an unknown row type fails in the schema
            // indexer before anything runs; the read runs inside the history so the rows returned
            // are recorded as seen in this table.
            return _history.Run(() => _history.Seen(table, _store.Rows<TRow>()));
        }
        /// <inheritdoc cref="IProjectStore.Add{TRow}" />
        public TRow Add<TRow>(Action<TRow> fill)
            where TRow : class, IDbIdProvider
        {
            Guard.ThrowIf.Argument.IsNull(fill, nameof(fill));

            IProjectTable table = TableOf<TRow>();
            // The store adds the row first and only the row it returns is recorded as added, so an
            // add that throws leaves nothing in the history.
            return _history.Run(() => _history.Added(table, _store.Add(fill)));
        }
        /// <inheritdoc cref="IProjectStore.Restore{TRow}" />
        public TRow Restore<TRow>(int id, Action<TRow> fill)
            where TRow : class, IDbIdProvider
        {
            Guard.ThrowIf.Argument.IsNull(fill, nameof(fill));

            IProjectTable table = TableOf<TRow>();
            // Restore is recorded exactly like an add, under the given id, so undoing a restore
            // removes that row again.
            return _history.Run(() => _history.Added(table, _store.Restore(id, fill)));
        }
        /// <inheritdoc cref="IProjectStore.Save{TRow}" />
        public void Save<TRow>(TRow row)
            where TRow : class, IDbIdProvider
        {
            Guard.ThrowIf.Argument.IsNull(row, nameof(row));

            IProjectTable table = TableOf<TRow>();
            _history.Run(() =>
            {
                // The store saves before the history records the row, so a save that throws is
                // never recorded.
                _store.Save(row);
                _history.Saved(table, row);
            });
        }
        /// <inheritdoc cref="IProjectStore.Remove{TRow}" />
        public bool Remove<TRow>(TRow row)
            where TRow : class, IDbIdProvider
        {
            Guard.ThrowIf.Argument.IsNull(row, nameof(row));

            IProjectTable table = TableOf<TRow>();
            // The store's result is handed to the history along with the row, and that same value
            // is returned, so the history sees whether anything was actually removed.
            return _history.Run(() => _history.Removed(table, row, _store.Remove(row)));
        }
        /// <inheritdoc cref="IProjectStore.TableTitleOf" />
        public string TableTitleOf(IDbObject row)
        {
            Guard.ThrowIf.Argument.IsNull(row, nameof(row));

            // Reading a table title does not go through the history and is never recorded.
            return _store.TableTitleOf(row);
        }
        /// <summary>
        /// Tabuľka <see cref="Schema"/> pre záznamy typu <typeparamref name="TRow"/>.
        /// </summary>
        private IProjectTable TableOf<TRow>() => _store.Schema[typeof(TRow)];
    }
}
