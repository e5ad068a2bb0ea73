/*
 * Wraps the typed tables of a data source and exposes the project rows (system elements, cabinets,
 * nodes, cabinet devices, signal links, signal texts, placements) as immutable snapshots, along
 * with add, restore, save and remove operations. Every mutation runs inside Write, which raises a
 * counter so that the table notifications it causes do not raise Changed. Notifications from other
 * sources, including template, device, connection, module and catalog tables, increment Version
 * and post at most one Changed through the deferred-action queue until that action runs. Rows that
 * implement ICatalogReference have their catalog object resolved on every read and remembered on
 * every write. The constructor subscribes to every table and disposal unsubscribes.
 */
namespace Prisarix.ASU.Core.ProjectModel.Store
{
	using System.Collections.Immutable;
	using Prisarix.Scaffolding;
	using Prisarix.Data;
	using Prisarix.ObjectLib.ASU.Db.Project;
	using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
	using Prisarix.ASU.Core.ProjectModel.Kinds;
	using Prisarix.ObjectLib.ASU.Db.Kinds;
	using Prisarix.OPS.Db.DbTables.DbOpsLinks;
	using Prisarix.OPS.Db.DbTables.DbDevices;
	using Prisarix.CAE.Db.DbMaterialSets;
	using Prisarix.Graphic.Db;
	using Prisarix.Studio.Tree;
	using Prisarix.Reflection;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Must be disposed, since the constructor attaches handlers to tables owned by the data
	/// source.
	/// </summary>
	public sealed class AsuProjectStore : Disposable, IRestorableAsuProjectStore
	{
		public AsuProjectStore(IDataSource dataSource, IDeferredActions deferred)
		{
			Guard.ThrowIf.Argument.IsNull(dataSource, nameof(dataSource));
			Guard.ThrowIf.Argument.IsNull(deferred, nameof(deferred));
			_tables = dataSource.DataTypedSources;
			_elements = _tables[typeof(DbAsuSystemElement)];
			_cabinets = _tables[typeof(DbAsuCabinet)];
			_nodes = _tables[typeof(DbAsuNodeInstance)];
			_cabinetDevices = _tables[typeof(DbAsuCabinetDevice)];
			_signalLinks = _tables[typeof(DbAsuSignalLink)];
			_signalTexts = _tables[typeof(DbAsuSignalText)];
			_placements = _tables[typeof(DbAsuCabinetPlacement)];
			_templates = _tables[typeof(DbAsuNodeTemplate)];
			// Distinct stops a table shared by template device types and standalone device kinds
			// from being listed twice, which would subscribe it twice and make Version rise by two
			// for each change.
			_devices =
				(
					from type in DbAsuNodeTemplate.DeviceTypes.Concat(StandaloneDeviceKind.Tables).Distinct()
					select _tables[type]
				).ToImmutableArray();
			_connectionTypes = _tables[typeof(DbOpsLink)];
			_modules =
				(
					from type in ControllerKind.Instance.ChildTables
					select _tables[type]
				).ToImmutableArray();
			//особое упорядоченное подмножество вложенных таблиц элементов системы,
			//но имеющих ссылки на произвольные каталоги
			_arrangedCatalog =
				(
					from type in new[] { typeof(DbOpsShell), typeof(DbCaeMaterialUtility), typeof(DbGraphic) }
					select _tables[type]
				).ToImmutableArray();
			_deferred = deferred;
			// Subscription runs after every table field is assigned, because Sources reads all of
			// them.
			foreach(var table in Sources)
			{
				table.DataTableChanged += OnDataTableChanged;
			}
		}

		/// <summary>
		/// Raised later through the deferred queue. Repeated external changes are merged into one
		/// event, and the store's own writes never post one.
		/// </summary>
		public event EventHandler Changed;

		/// <summary>
		/// Each read builds a new snapshot and re-resolves catalog references, so callers should
		/// cache the array rather than read it in a loop.
		/// </summary>
		public ImmutableArray<DbAsuSystemElement> Elements => Rows<DbAsuSystemElement>(_elements);

		public ImmutableArray<DbAsuCabinet> Cabinets => Rows<DbAsuCabinet>(_cabinets);

		public ImmutableArray<DbAsuNodeInstance> Nodes => Rows<DbAsuNodeInstance>(_nodes);

		public ImmutableArray<DbAsuCabinetDevice> Devices => Rows<DbAsuCabinetDevice>(_cabinetDevices);

		public ImmutableArray<DbAsuSignalLink> SignalLinks => Rows<DbAsuSignalLink>(_signalLinks);

		public ImmutableArray<DbAsuSignalText> SignalTexts => Rows<DbAsuSignalText>(_signalTexts);

		public ImmutableArray<DbAsuCabinetPlacement> Placements => Rows<DbAsuCabinetPlacement>(_placements);

		/// <summary>
		/// Incremented for every notification from any subscribed table, including the store's own
		/// writes, so comparing two readings shows whether anything changed in between.
		/// </summary>
		public int Version { get; private set; }

		#region Create

		/// <summary>
		/// The data source assigns the new row's id. The fill callback sets the fields before the
		/// row is saved.
		/// </summary>
		public DbAsuSystemElement AddElement(Action<DbAsuSystemElement> fill)
		{
			Guard.ThrowIf.Argument.IsNull(fill, nameof(fill));
			return Write(() => Add(_elements, fill));
		}

		public DbAsuCabinet AddCabinet(Action<DbAsuCabinet> fill)
		{
			Guard.ThrowIf.Argument.IsNull(fill, nameof(fill));
			return Write(() => Add(_cabinets, fill));
		}

		public DbAsuNodeInstance AddNode(Action<DbAsuNodeInstance> fill)
		{
			Guard.ThrowIf.Argument.IsNull(fill, nameof(fill));
			return Write(() => Add(_nodes, fill));
		}

		public DbAsuCabinetDevice AddDevice(Action<DbAsuCabinetDevice> fill)
		{
			Guard.ThrowIf.Argument.IsNull(fill, nameof(fill));
			return Write(() => Add(_cabinetDevices, fill));
		}

		public DbAsuSignalLink AddSignalLink(Action<DbAsuSignalLink> fill)
		{
			Guard.ThrowIf.Argument.IsNull(fill, nameof(fill));
			return Write(() => Add(_signalLinks, fill));
		}

		public DbAsuSignalText AddSignalText(Action<DbAsuSignalText> fill)
		{
			Guard.ThrowIf.Argument.IsNull(fill, nameof(fill));
			return Write(() => Add(_signalTexts, fill));
		}

		public DbAsuCabinetPlacement AddPlacement(Action<DbAsuCabinetPlacement> fill)
		{
			Guard.ThrowIf.Argument.IsNull(fill, nameof(fill));
			return Write(() => Add(_placements, fill));
		}

		#endregion

		#region Restore

		/// <summary>
		/// Same as the Add methods, except the row is inserted under the caller's id instead of a
		/// newly assigned one.
		/// </summary>
		public DbAsuSystemElement RestoreElement(int id, Action<DbAsuSystemElement> fill)
		{
			Guard.ThrowIf.Argument.IsNull(fill, nameof(fill));
			return Write(() => Restore(_elements, id, fill));
		}

		public DbAsuCabinet RestoreCabinet(int id, Action<DbAsuCabinet> fill)
		{
			Guard.ThrowIf.Argument.IsNull(fill, nameof(fill));
			return Write(() => Restore(_cabinets, id, fill));
		}

		public DbAsuNodeInstance RestoreNode(int id, Action<DbAsuNodeInstance> fill)
		{
			Guard.ThrowIf.Argument.IsNull(fill, nameof(fill));
			return Write(() => Restore(_nodes, id, fill));
		}

		public DbAsuCabinetDevice RestoreDevice(int id, Action<DbAsuCabinetDevice> fill)
		{
			Guard.ThrowIf.Argument.IsNull(fill, nameof(fill));
			return Write(() => Restore(_cabinetDevices, id, fill));
		}

		public DbAsuSignalLink RestoreSignalLink(int id, Action<DbAsuSignalLink> fill)
		{
			Guard.ThrowIf.Argument.IsNull(fill, nameof(fill));
			return Write(() => Restore(_signalLinks, id, fill));
		}

		public DbAsuSignalText RestoreSignalText(int id, Action<DbAsuSignalText> fill)
		{
			Guard.ThrowIf.Argument.IsNull(fill, nameof(fill));
			return Write(() => Restore(_signalTexts, id, fill));
		}

		public DbAsuCabinetPlacement RestorePlacement(int id, Action<DbAsuCabinetPlacement> fill)
		{
			Guard.ThrowIf.Argument.IsNull(fill, nameof(fill));
			return Write(() => Restore(_placements, id, fill));
		}

		#endregion

		#region Save

		/// <summary>
		/// Looks up the existing data object by DbId and overwrites it, so the row must already be
		/// in its table.
		/// </summary>
		public void Save(DbAsuSystemElement element)
		{
			Guard.ThrowIf.Argument.IsNull(element, nameof(element));
			Write(() => Save(_elements, element, element.DbId));
		}

		public void Save(DbAsuCabinet cabinet)
		{
			Guard.ThrowIf.Argument.IsNull(cabinet, nameof(cabinet));
			Write(() => Save(_cabinets, cabinet, cabinet.DbId));
		}

		public void Save(DbAsuNodeInstance node)
		{
			Guard.ThrowIf.Argument.IsNull(node, nameof(node));
			Write(() => Save(_nodes, node, node.DbId));
		}

		public void Save(DbAsuCabinetDevice controller)
		{
			Guard.ThrowIf.Argument.IsNull(controller, nameof(controller));
			Write(() => Save(_cabinetDevices, controller, controller.DbId));
		}

		public void Save(DbAsuSignalLink link)
		{
			Guard.ThrowIf.Argument.IsNull(link, nameof(link));
			Write(() => Save(_signalLinks, link, link.DbId));
		}

		public void Save(DbAsuSignalText text)
		{
			Guard.ThrowIf.Argument.IsNull(text, nameof(text));
			Write(() => Save(_signalTexts, text, text.DbId));
		}

		public void Save(DbAsuCabinetPlacement placement)
		{
			Guard.ThrowIf.Argument.IsNull(placement, nameof(placement));
			Write(() => Save(_placements, placement, placement.DbId));
		}

		#endregion

		#region Remove

		/// <summary>
		/// Returns whatever RemoveDataObject reports for the data object found under the row's
		/// DbId.
		/// </summary>
		public bool Remove(DbAsuSystemElement element)
		{
			Guard.ThrowIf.Argument.IsNull(element, nameof(element));
			return Write(() => Remove(_elements, element.DbId));
		}

		public bool Remove(DbAsuCabinet cabinet)
		{
			Guard.ThrowIf.Argument.IsNull(cabinet, nameof(cabinet));
			return Write(() => Remove(_cabinets, cabinet.DbId));
		}

		public bool Remove(DbAsuNodeInstance node)
		{
			Guard.ThrowIf.Argument.IsNull(node, nameof(node));
			return Write(() => Remove(_nodes, node.DbId));
		}

		public bool Remove(DbAsuCabinetDevice controller)
		{
			Guard.ThrowIf.Argument.IsNull(controller, nameof(controller));
			return Write(() => Remove(_cabinetDevices, controller.DbId));
		}

		public bool Remove(DbAsuSignalLink link)
		{
			Guard.ThrowIf.Argument.IsNull(link, nameof(link));
			return Write(() => Remove(_signalLinks, link.DbId));
		}

		public bool Remove(DbAsuSignalText text)
		{
			Guard.ThrowIf.Argument.IsNull(text, nameof(text));
			return Write(() => Remove(_signalTexts, text.DbId));
		}

		public bool Remove(DbAsuCabinetPlacement placement)
		{
			Guard.ThrowIf.Argument.IsNull(placement, nameof(placement));
			return Write(() => Remove(_placements, placement.DbId));
		}

		#endregion

		/// <summary>
		/// Finds the table by the row's exact runtime type and reads its title through IItem. The
		/// cast throws if that table is not an IItem.
		/// </summary>
		public string TableTitleOf(IDbObject row)
		{
			Guard.ThrowIf.Argument.IsNull(row, nameof(row));
			return ((IItem)_tables[row.GetType()]).Text;
		}

		/// <summary>
		/// Because every table field is readonly, Sources yields the same tables that were
		/// subscribed in the constructor.
		/// </summary>
		protected override void FreeManagedResources()
		{
			foreach(var table in Sources)
			{
				table.DataTableChanged -= OnDataTableChanged;
			}
		}

		/// <summary>
		/// Built anew on each call from the readonly fields, so subscription and unsubscription
		/// always cover the same set.
		/// </summary>
		private IEnumerable<IDataTypedSource> Sources =>
			new[] { _elements, _cabinets, _nodes, _cabinetDevices, _signalLinks, _signalTexts, _placements, _templates, _connectionTypes }
				.Concat(_devices).Concat(_modules).Concat(_arrangedCatalog);

		/// <summary>
		/// Example: two external changes arrive before the deferred action runs. Version rises by
		/// 2, the first change posts the action, the second sees _changePending, and Changed fires
		/// once. During a Write, Version still rises but nothing is posted.
		/// </summary>
		private void OnDataTableChanged(object x, EventArgs __)
		{
			Version++;
			if(_ownWrites > 0)
			{
				return;
			}
			if(_changePending)
			{
				return;
			}
			_changePending = true;
			_deferred.Post(() =>
				{
					// The flag is cleared before invoking, so a change made by a Changed handler
					// posts a new notification instead of being dropped.
					_changePending = false;
					Changed?.Invoke(this, EventArgs.Empty);
				});
		}
		
		/// <summary>
		/// A counter rather than a flag lets writes nest. The finally block restores the count even
		/// when the write throws, so later external changes are still reported.
		/// </summary>
		private T Write<T>(Func<T> write)
		{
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
			Write(() =>
				{
					write();
					return true;
				});
		}

		/// <summary>
		/// Each data object is unwrapped to its payload, and OfType drops payloads of other types.
		/// Catalog references are set on the returned rows, so reading changes them.
		/// </summary>
		private ImmutableArray<T> Rows<T>(IDataTypedSource source)
		{
			var rows = source.DataObjects.Select(x => ((IItemObject)x).Object).OfType<T>().ToImmutableArray();
			foreach(var row in rows.OfType<ICatalogReference>())
			{
				row.CatalogObject = CatalogReferences.Find(_tables, row);
			}
			return rows;
		}

		private T Add<T>(IDataTypedSource source, Action<T> fill)
			where T : class =>
			Fill(source.AddNewDataObject(), fill);

		private T Restore<T>(IDataTypedSource source, int id, Action<T> fill)
			where T : class =>
			Fill(source.AddNewDataObject(id), fill);

		/// <summary>
		/// Remember runs after fill, so it sees the values fill set, and before SaveObject persists
		/// the row.
		/// </summary>
		private T Fill<T>(IDataObject dataObject, Action<T> fill)
			where T : class
		{
			var row = (T)((IItemObject)dataObject).Object;
			fill(row);
			Remember(row);
			dataObject.SaveObject(row, false);
			return row;
		}

		private void Save(IDataTypedSource source, object row, int id)
		{
			Remember(row);
			source.GetDataObject(id).SaveObject(row, false);
		}

		private void Remember(object row)
		{
			if(row is ICatalogReference reference)
			{
				CatalogReferences.Remember(_tables, reference);
			}
		}

		/// <summary>
		/// Static because it touches only the given source.
		/// </summary>
		private static bool Remove(IDataTypedSource source, int id)
		{
			var dataObject = source.GetDataObject(id);
			return source.RemoveDataObject(dataObject);
		}

		/// <summary>
		/// Shared type-to-table lookup, used for table titles and for catalog reference resolution.
		/// </summary>
		private readonly IDataTypedSourceCollection _tables;
		private readonly IDataTypedSource _elements;
		private readonly IDataTypedSource _cabinets;
		private readonly IDataTypedSource _nodes;
		private readonly IDataTypedSource _cabinetDevices;
		private readonly IDataTypedSource _signalLinks;
		private readonly IDataTypedSource _signalTexts;
		private readonly IDataTypedSource _placements;
		private readonly IDataTypedSource _templates;
		private readonly ImmutableArray<IDataTypedSource> _devices;
		private readonly IDataTypedSource _connectionTypes;
		private readonly ImmutableArray<IDataTypedSource> _modules;
		private readonly ImmutableArray<IDataTypedSource> _arrangedCatalog;
		private readonly IDeferredActions _deferred;
		/// <summary>
		/// True from the moment a Changed notification is posted until its action starts.
		/// </summary>
		private bool _changePending;
		/// <summary>
		/// Nesting depth of Write. Above zero, table notifications count as the store's own.
		/// </summary>
		private int _ownWrites;
	}
}
