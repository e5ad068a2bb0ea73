using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.AddIn.Reports.SignalList;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Checks;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ASU.ProjectEditor.Shell.Checks;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.AddIn.Reconciliation;

/// <summary>
/// Reconciles a project against an <see cref="IoTable"/>: a row's <b>TAG</b> is matched to a project signal, and the table's columns are compared with the
/// values that the project holds for that signal.
/// </summary>
public sealed class IoReconciliation : IProjectReconciliation
{
	/// <summary>
	/// A signal list record paired with the project signal it lists, so a table column can read the
	/// record while keys and tags come from the signal.
	/// </summary>
	private readonly record struct Listed(AsuSignalListRecord Record, DeviceConnection Signal)
	{
		/// <summary>
		/// Lists the project's signals the way the signal list reads them, keeping each signal together with its record there.
		/// </summary>
		public static ImmutableArray<Listed> Of(CheckedProject project)
		{
			Guard.ThrowIf.Argument.IsNull(project, nameof(project));

			var listed = ImmutableArray.CreateBuilder<Listed>();

			foreach (var record in SignalListSheets.SignalList(project.Model, project.Layout).Records)
			{
				// Records that carry no signal are left out, so they are never matched and never
				// reported as missing from the table.
				if (record.Signal is { } signal) listed.Add(new Listed(record, signal));
			}

			return listed.ToImmutable();
		}
	}

	private readonly IoTable _table;

	public IoReconciliation(IoTable table)
	{
		Guard.ThrowIf.Argument.IsNull(table, nameof(table));

		_table = table;
	}

	/// <inheritdoc />
	public ImmutableArray<FaultRow> Find(CheckedProject project)
	{
		Guard.ThrowIf.Argument.IsNull(project, nameof(project));

		var masks = project.Layout.Masks;
		var listed = Listed.Of(project);

		// two keys are tried in turn: the signal's tag first, then its position tag, which counts only when a single signal carries it
		var byName = listed.ToLookup(entry => IoText.Fold(entry.Signal.TagBy(masks)));
		// A position tag shared by two or more signals matches none of them, since Only gives null
		// for more than one entry.
		var byPosition = listed.ToLookup(entry => IoText.Fold(entry.Signal.PositionTagBy(masks)));

		var difference = new List<FaultRow>();
		var absent = new List<FaultRow>();
		// Signals met by any row; whatever is not in it afterwards is reported as missing from the
		// table.
		var found = new HashSet<SignalKey>();

		foreach (var row in _table.Rows)
		{
			var tag = IoText.Fold(row.Tag);
			// Materialised once because it is read twice, for the first entry and for the found
			// keys.
			var paired = byName[tag].ToImmutableArray();
			// The name lookup wins even when several signals share the tag: the first one is
			// compared. The position lookup is used only when the name lookup is empty.
			var entry = First(paired) ?? Only(byPosition[tag]);
			if (entry is null)
			{
				absent.Add(new FaultRow(Title(AsuAddinLocalizationDictionary.СверкаС_0_НетВПроекте), new ProjectFault(
					Format(AsuAddinLocalizationDictionary._0_Строка_1_, row.Tag, row.Line), null)));

				continue;
			}

			// every signal that the row's tag names counts as found
			found.Add(entry.Value.Signal.Key);
			// When two signals share a tag, both count as found, though only the first is compared
			// with the row.
			found.UnionWith(paired.Select(other => other.Signal.Key));

			// Each filled cell is read from the matched record by its own column; only cells that
			// the column judges unlike the project give a difference.
			foreach (var (cell, project_) in row.Cells.Select(cell => (cell, project: cell.Column.ValueOf(entry.Value.Record))).Where(read => !read.cell.Column.Alike(read.cell.Value, read.project)))
			{
				difference.Add(new FaultRow(Title(AsuAddinLocalizationDictionary.СверкаС_0_Отличается), Difference(entry.Value.Signal, cell, project_, masks)));
			}
		}

		var lack = Title(AsuAddinLocalizationDictionary.СверкаС_0_НетВТаблице);
		var skipped = listed.Where(entry => !found.Contains(entry.Signal.Key)).Select(entry => new FaultRow(lack, new ProjectFault(
			Format(AsuAddinLocalizationDictionary._0__1_, entry.Signal.TagBy(masks), entry.Signal.Device.DbName.Trim()), null, NodeRowKeys.Of(entry.Signal.Node, entry.Signal.Unit))));

		// The order of the report is fixed: differences, then rows absent from the project, then
		// signals absent from the table.
		return [.. difference, .. absent, .. skipped];
	}

	private static ProjectFault Difference(DeviceConnection signal, IoCell cell, string project, MarkingMasks masks)
	{
		var where = signal.TagBy(masks);

		// A project value that is blank after trimming gets the "empty in the project" message
		// instead of quoting it.
		return new ProjectFault(project.Trim().Length == 0
			? Format(AsuAddinLocalizationDictionary._0__1_ВТаблице_2_ВПроектеПусто, where, cell.Column.Title, cell.Value)
			: Format(AsuAddinLocalizationDictionary._0__1_ВТаблице_2_ВПроекте_3_, where, cell.Column.Title, cell.Value, project), cell.Column.MendedIn(signal),
			NodeRowKeys.Of(signal.Node, signal.Unit));
	}

	private static Listed? First(IEnumerable<Listed> entries)
	{
		// Returns on the first entry, so the rest of the lookup group is never looked at.
		foreach (var entry in entries) return entry;

		return null;
	}

	private static Listed? Only(IEnumerable<Listed> entries)
	{
		using var enumerator = entries.GetEnumerator();
		if (!enumerator.MoveNext()) return null;

		var first = enumerator.Current;

		// A second entry makes the match ambiguous, so null is returned rather than the first.
		return enumerator.MoveNext() ? null : first;
	}

	private string Title(AsuAddinLocalizationDictionary text) => Format(text, _table.FileName);

	private static string Format(AsuAddinLocalizationDictionary text, params object?[] args) => string.Format(text.GetLocalizedString(), args);
}
