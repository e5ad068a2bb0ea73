using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Data;
using Prisarix.Common.Guard;

namespace Prisarix.ASU.Core.ProjectModel.Marking;

/// <summary>Marks one project's elements: cabinets, nodes and per-cabinet devices.</summary>
public sealed class ProjectMarking
{
	readonly IProjectStore _store;
	readonly ProjectTreeCache _tree;
	readonly ProjectMarksCache _marks;
	/// <summary>
	/// Runs the whole update as one step, so the saves of all groups go through a single call of
	/// this action.
	/// </summary>
	readonly Action<Action> _asOneStep;

	internal ProjectMarking(
		IProjectStore store,
		ProjectTreeCache tree,
		ProjectMarksCache marks,
		Action<Action> asOneStep)
	{
		ThrowIf.Argument.IsNull(store);
		ThrowIf.Argument.IsNull(tree);
		ThrowIf.Argument.IsNull(marks);
		ThrowIf.Argument.IsNull(asOneStep);
		_store = store;
		_tree = tree;
		_marks = marks;
		_asOneStep = asOneStep;
	}
	/// <summary>Marking settings — letter codes and masks.</summary>
	public IMarkingSettings Settings => _marks.Settings;
	/// <summary>Marking masks of the current settings.</summary>
	public MarkingMasks Masks => _marks.Settings.Masks;
	/// <summary>
	/// Nominates designations for the project's cabinets, nodes and devices by the
	/// marking masks, assigns serial numbers, and stores the changed rows. Manually
	/// set designations are not changed.
	/// </summary>
	public void Update() =>
		_asOneStep(() =>
		{
			// The tree and the marks are read once, so every group below is numbered against the
			// same snapshot.
			var tree = _tree.Current;
			var marks = _marks.Of(tree);
			// Each group is numbered separately: cabinets, nodes, then the devices of each
			// cabinet, so device numbers restart per cabinet.
			SaveAll(StoredMarks.Update(tree.Cabinets.Select(marks.Stored).ToImmutableArray()));
			SaveAll(StoredMarks.Update(tree.Nodes.Select(marks.Stored).ToImmutableArray()));
			foreach (var cabinet in tree.Cabinets)
				SaveAll(StoredMarks.Update(
					tree.DevicesIn(cabinet.DbId).Select(device => marks.Stored(device, cabinet)).ToImmutableArray()));
		});
	/// <summary>
	/// Only the rows that Update reports as changed reach the store; unchanged rows are never
	/// saved.
	/// </summary>
	void SaveAll<TRow>(ImmutableArray<TRow> rows)
		where TRow : class, IDbIdProvider
	{
		foreach (var row in rows)
			_store.Save(row);
	}
}
