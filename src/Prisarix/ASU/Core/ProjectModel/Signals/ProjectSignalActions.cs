using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Data;
using Prisarix.Guard;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;

namespace Prisarix.ASU.Core.ProjectModel.Signals;

/// <summary>
/// Actions of the signals the project holds (section 10). Kept separately from the signals: a
/// signal only appears once a node of the project carries its device, while an action may describe a
/// connection none of the nodes carries, which is the point of extra actions (section 11.2.2).
/// </summary>
public sealed class ProjectSignalActions
{
	private readonly IProjectStore _store;
	private readonly SignalRowsCache _rows;

	internal ProjectSignalActions(IProjectStore store, SignalRowsCache rows)
	{
		Guard.ThrowIf.Argument.IsNull(store, nameof(store));
		Guard.ThrowIf.Argument.IsNull(rows, nameof(rows));
		_store = store;
		_rows = rows;
	}

	/// <summary>
	/// Signal actions of the signal, read under the read operation (section 10.2.3); empty for a signal whose
	/// channel actions were removed (section 10.2.4).
	/// </summary>
	/// <param name="signal">Connection signal whose actions are read.</param>
	public ImmutableArray<SignalAction> ActionsOf(DeviceConnection signal) =>
		_rows.Current.ActionsOf(signal.Key).Select(SignalAction.Of).ToImmutableArray();

	/// <summary>
	/// Actions of the signal together with their identities, for keeping an open action editor in step with a refresh (section 10.2.5).
	/// </summary>
	/// <param name="signal">Connection signal whose actions are read.</param>
	public ImmutableArray<HeldAction> HeldActionsOf(DeviceConnection signal) =>
		_rows.Current
			.ActionsOf(signal.Key)
			.Select(row => new HeldAction(row, SignalAction.Of(row)))
			.ToImmutableArray();

	/// <summary>
	/// Saves (section 10.2.7) or deletes (section 10.2.8) the signal's actions to match the passed list,
	/// which holds the unit's common actions first (section 10.2.1): an action saved unchanged keeps its own
	/// row, and stored rows taken by none of the actions are removed.
	/// </summary>
	/// <param name="signal">Connection signal whose actions are set.</param>
	/// <param name="actions">New actions of the signal, the common ones first.</param>
	public void SetActions(DeviceConnection signal, ImmutableArray<SignalAction> actions)
	{
		// Empty actions are dropped before numbering, so sort orders stay contiguous from 0 over
		// the kept actions only.
		var wanted = actions.Where(action => !action.IsEmpty).ToImmutableArray();
		var stored = _rows.Current.ActionsOf(signal.Key);
		// Matching runs before any write so that a row is claimed by at most one action and Fill
		// never changes a row another action still needs to compare with.
		var held = RowsHolding(wanted, stored);

		for (var index = 0; index < wanted.Length; index++)
		{
			var action = wanted[index];
			// Copied into a local because the lambda passed to Add captures it; capturing the loop
			// variable would see its final value.
			var sortOrder = index;
			var taken = held[index];

			if (taken is null)
			{
				_store.Add<DbAsuSignalAction>(added =>
				{
					added.Node = signal.Node;
					added.UnitId = signal.Unit.UnitId;
					added.TrainId = signal.Connection.TrainId;
					Fill(added, action, sortOrder);
				});
				continue;
			}

			// An unchanged row in its old place is not saved, which avoids needless writes when
			// the list is resaved as is.
			if (taken.SortOrder == sortOrder && Holds(taken, action))
				continue;

			Fill(taken, action, sortOrder);
			_store.Save(taken);
		}

		// Runs after all adds and saves; rows claimed by no action are removed through the
		// cascade. Reference comparison is used because the same row instances were handed out by
		// RowsHolding.
		ProjectCascade.Of(_store).Remove(stored.Where(row => held.All(taken => !ReferenceEquals(taken, row)))).Run();
	}

	/// <summary>
	/// Stored rows taking the wanted actions: an action keeps the row that already holds it whole first, then one holding its device, then one holding its texts alone - and the leftovers get new rows.
	/// </summary>
	/// <param name="actions">Actions of the signal, in wanted order.</param>
	/// <param name="rows">Stored actions of the signal.</param>
	private static DbAsuSignalAction?[] RowsHolding(ImmutableArray<SignalAction> actions, ImmutableArray<DbAsuSignalAction> rows)
	{
		var held = new DbAsuSignalAction?[actions.Length];
		// Each stored row can be taken once; removing it from this list keeps later passes from
		// giving it to a second action.
		var free = rows.ToList();

		void Take(Func<DbAsuSignalAction, SignalAction, bool> same)
		{
			for (var index = 0; index < actions.Length; index++)
			{
				// Actions matched in an earlier, stricter pass keep their row and are not matched
				// again.
				if (held[index] is not null)
					continue;

				var action = actions[index];
				// The first free row in stored order wins, so duplicate actions take duplicate
				// rows in that order.
				var place = free.FindIndex(row => same(row, action));

				if (place >= 0)
				{
					held[index] = free[place];
					free.RemoveAt(place);
				}
			}
		}

		// Passes go from strict to loose so that an exact match is never stolen by an action that
		// only shares its device or texts. For example, rows A and B with actions B' equal to B
		// and A' differing only in text: B' takes B first, then A' takes A by device.
		Take(Holds);
		Take(HoldsDevice);
		Take(HoldsTexts);

		return held;
	}

	/// <summary>
	/// True when the row saves the action as given - texts, device and the device's settings alike.
	/// </summary>
	/// <param name="row">Stored action record.</param>
	/// <param name="action">Action compared with it.</param>
	private static bool Holds(DbAsuSignalAction row, SignalAction action)
	{
		if (!HoldsTexts(row, action))
			return false;

		switch (action.Device)
		{
			// A device with a loaded record is compared by record type and id, not by table and
			// id.
			case { Record: { } record } device:
				return HoldsRecord(row, record) && HoldsSettings(row, device);

			// Without a record only table and id can be compared, and the row must not hold a
			// record either.
			case { } device:
				return row.CatalogObject is null
					&& row.CatalogTable == device.Table
					&& row.CatalogId == device.Id
					&& HoldsSettings(row, device);

			default:
				// An action without a device matches only a row that references no catalog entry
				// at all.
				return row.CatalogObject is null
					&& !row.RefersToCatalog();
		}
	}

	/// <summary>
	/// True when the row marks the device as the action marks it.
	/// </summary>
	/// <param name="row">Stored action record.</param>
	/// <param name="device">Device of the action.</param>
	private static bool HoldsSettings(DbAsuSignalAction row, SignalActionDevice device) =>
		row.Installation == device.Installation
		&& row.ExcludedFromSpecification == !device.InSpecification;

	/// <summary>
	/// True when the row keeps the action's device under its changed texts.
	/// </summary>
	/// <param name="row">Stored action record.</param>
	/// <param name="action">Action compared with it.</param>
	private static bool HoldsDevice(DbAsuSignalAction row, SignalAction action)
	{
		switch (action.Device)
		{
			case { Record: { } record }:
				return HoldsRecord(row, record);

			case { } device:
				return row.CatalogObject is null
					&& row.CatalogTable == device.Table
					&& row.CatalogId == device.Id;

			default:
				// An action without a device never matches here, so it falls through to the
				// text-only pass.
				return false;
		}
	}

	/// <summary>
	/// True when the row references the passed record.
	/// </summary>
	/// <param name="row">Stored action record.</param>
	/// <param name="record">Catalog record.</param>
	private static bool HoldsRecord(ICatalogReference row, IDbIdProvider record) =>
		row.CatalogObject is { } referenced
		&& referenced.GetType() == record.GetType()
		&& referenced.DbId == record.DbId;

	/// <summary>
	/// True when the row keeps the action's texts.
	/// </summary>
	/// <param name="row">Stored action record.</param>
	/// <param name="action">Action compared with it.</param>
	private static bool HoldsTexts(DbAsuSignalAction row, SignalAction action) =>
		row.ActionType == action.ActionType && row.Designation == action.Designation;

	/// <summary>
	/// Rewrites the row by the action; the device reference and its settings come with the device, the rest with the action's own text.
	/// </summary>
	/// <param name="row">Record being changed.</param>
	/// <param name="action">Source of the values.</param>
	/// <param name="sortOrder">Place of the action.</param>
	private static void Fill(DbAsuSignalAction row, SignalAction action, int sortOrder)
	{
		row.SortOrder = sortOrder;
		row.ActionType = action.ActionType;
		row.Designation = action.Designation;
		// Without a device the reference is cleared to an empty table and id 0, so the row keeps
		// no stale device from an earlier action.
		row.CatalogTable = action.Device?.Table ?? string.Empty;
		row.CatalogId = action.Device?.Id ?? 0;
		row.CatalogObject = action.Device?.Record;
		// Without a device, installation falls back to MASSIVE and the row stays in the
		// specification.
		row.Installation = action.Device?.Installation ?? AsuDeviceInstallation.MASSIVE;
		row.ExcludedFromSpecification = action.Device is { InSpecification: false };
	}
}
