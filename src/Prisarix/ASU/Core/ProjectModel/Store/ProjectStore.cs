/*
 * Reads and writes typed rows through the data sources of a ProjectSchema's tables, and turns
 * change notifications from those sources and the catalog's tables into one deferred Changed
 * event. Reads run each row through the catalog's Resolve, and add, restore and save hand the row
 * to the catalog's Remember before it is stored. Writes go through Write, which counts nested own
 * writes so that the changes they cause bump Version without raising Changed. Disposing
 * unsubscribes from every watched source.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Guard;
using Prisarix.Data;
using Prisarix.Reflection;
using Prisarix.Scaffolding;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.Core.ProjectModel.Store;

public sealed partial class ProjectStore : Disposable, IOwnedProjectStore
{
	private readonly IDataTypedSourceCollection _tables;
	private readonly IProjectCatalog _catalog;
	private readonly IDeferredActions _deferred;
	/// <summary>
	/// Holds schema tables only, so Rows, Add, Restore, Save and Remove fail in SourceOf for a row
	/// type outside the schema, even if the data source has a table for it.
	/// </summary>
	private readonly ConstantDictionary<Type, IDataTypedSource> _sources;
	/// <summary>
	/// Schema tables plus catalog tables without repeats, so a table in both gets one handler and
	/// one Version bump per change.
	/// </summary>
	private readonly ImmutableArray<IDataTypedSource> _watched;
	private bool _changePending;
	private int _ownWrites;
	/// <summary>
	/// Captured at construction; changes reported on another thread still bump Version but never
	/// post Changed.
	/// </summary>
	private readonly int _threadId = Environment.CurrentManagedThreadId;

	public ProjectStore(IDataSource dataSource, ProjectSchema schema, IProjectCatalog catalog,
	                    IDeferredActions deferred)
	{
		ThrowIf.Argument.IsNull(dataSource, nameof(dataSource));
		ThrowIf.Argument.IsNull(schema, nameof(schema));
		ThrowIf.Argument.IsNull(catalog, nameof(catalog));
		ThrowIf.Argument.IsNull(deferred, nameof(deferred));
		_tables = dataSource.DataTypedSources;
		_catalog = catalog;
		_deferred = deferred;
		Schema = schema;
		var sources = ConstantDictionary.CreateBuilder<Type, IDataTypedSource>();
		foreach ( var table in schema.Tables )
		{
			sources.Add(table.Type, _tables[table.Type]);
		}
		_sources = sources.MoveToConstant();
		_watched = schema.Tables.Select(table => table.Type)
		                 .Concat(catalog.Tables)
		                 .Distinct()
		                 .Select(type => _tables[type])
		                 .ToImmutableArray();
		foreach ( var source in _watched )
		{
			source.DataTableChanged += OnDataTableChanged;
		}
	}

	public event EventHandler? Changed;

	public ProjectSchema Schema { get; }

	public int Version { get; private set; }

	public ImmutableArray<TRow> Rows<TRow>() where TRow : class, IDbIdProvider
	{
		var rows = SourceOf<TRow>().DataObjects
		                           .Select(dataObject => dataObject.Object)
		                           .OfType<TRow>()
		                           .ToImmutableArray();
		foreach ( var row in rows )
		{
			_catalog.Resolve(row);
		}
		return rows;
	}

	public TRow Add<TRow>(Action<TRow> fill) where TRow : class, IDbIdProvider
	{
		ThrowIf.Argument.IsNull(fill, nameof(fill));
		var source = SourceOf<TRow>();
		return Write(() => Fill(source.AddNewDataObject(), fill));
	}

	public TRow Restore<TRow>(int id, Action<TRow> fill) where TRow : class, IDbIdProvider
	{
		ThrowIf.Argument.IsNull(fill, nameof(fill));
		var source = SourceOf<TRow>();
		return Write(() => Fill(source.AddNewDataObject(id), fill));
	}

	public void Save<TRow>(TRow row) where TRow : class, IDbIdProvider
	{
		ThrowIf.Argument.IsNull(row, nameof(row));
		var source = SourceOf<TRow>();
		Write(() =>
		      {
			      _catalog.Remember(row);
			      source.GetDataObject(row.DbId)
			            .SaveObject(row);
		      });
	}

	public bool Remove<TRow>(TRow row) where TRow : class, IDbIdProvider
	{
		ThrowIf.Argument.IsNull(row, nameof(row));
		var source = SourceOf<TRow>();
		return Write(() => source.RemoveDataObject(source.GetDataObject(row.DbId)));
	}

	public string TableTitleOf(IDbObject row)
	{
		ThrowIf.Argument.IsNull(row, nameof(row));
		// Looks up by the row's runtime type in the full data source, not the schema map, and
		// relies on that source also being an IItem.
		return ((IItem)_tables[row.GetType()]).Text;
	}

	protected override void FreeManagedResources()
	{
		foreach ( var source in _watched )
		{
			source.DataTableChanged -= OnDataTableChanged;
		}
	}

	private void OnDataTableChanged(object? _, EventArgs __)
	{
		// Version rises for every change, including those from other threads and from own writes,
		// even when nothing is posted.
		Version++;
		if ( _ownWrites > 0 || _changePending || Environment.CurrentManagedThreadId != _threadId )
		{
			return;
		}
		// Several changes before the posted action runs give one Changed: three changes bump
		// Version by 3 but post once. The flag is cleared before invoking, so a change made inside
		// a handler posts again.
		_changePending = true;
		_deferred.Post(() =>
		               {
			               _changePending = false;
			               Changed?.Invoke(this, EventArgs.Empty);
		               });
	}

	private T Write<T>(Func<T> write)
	{
		// This is a counter rather than a flag so that nested writes keep suppression until the
		// outermost write ends. The finally block restores the counter even when the write throws.
		// Because fill callbacks run inside Write, changes they cause are suppressed too.
		_ownWrites++;
		try
		{
			return write();
		}
		finally
		{
			_ownWrites--;
		}
	}

	private void Write(Action write)
	{
		Write<bool>(() =>
		            {
			            write();
			            return true;
		            });
	}

	/// <summary>
	/// The table of the schema that holds rows of <typeparamref name="TRow"/>.
	/// </summary>
	/// <exception cref="InvalidOperationException">The schema has no table of that type.</exception>
	private IDataTypedSource SourceOf<TRow>() where TRow : class
	{
		return _sources.TryGetValue(typeof(TRow), out var source)
			? source
			: throw new InvalidOperationException($"The project schema has no table of {typeof(TRow).Name}.");
	}

	private TRow Fill<TRow>(IDataObject dataObject, Action<TRow> fill) where TRow : class
	{
		// Order matters: the caller's fill sets the values, the catalog remembers the row, and
		// only then is it saved to the data object.
		var row = (TRow)dataObject.Object;
		fill(row);
		_catalog.Remember(row);
		dataObject.SaveObject(row);
		return row;
	}
}
