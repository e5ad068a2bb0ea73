using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Commands;

namespace Prisarix.ASU.ProjectEditor.Checks;

/// <summary>
/// Lists the project faults found by the checks that are on and by the reconciliation with the registry.
/// </summary>
public sealed class CheckPane : INotifyPropertyChanged
{
	private readonly IProjectEditorDialogs _dialogs;
	private readonly IProjectDocuments _documents;

	private CheckedProject? _project;

	private IProjectReconciliation? _reconciliation;

	/// <summary>
	/// Initializes the pane.
	/// </summary>
	/// <param name="settings">The set which checks are on.</param>
	/// <param name="dialogs">Service of the dialogs.</param>
	/// <param name="documents">Service of the documents.</param>
	public CheckPane(IProjectCheckSettings settings, IProjectEditorDialogs dialogs,
		IProjectDocuments documents)
	{
		Guard.ThrowIf.Argument.IsNull(settings);
		Guard.ThrowIf.Argument.IsNull(dialogs);
		Guard.ThrowIf.Argument.IsNull(documents);

		_dialogs = dialogs;
		_documents = documents;

		// One switch per check across all groups, in group order; each switch reruns the search
		// when it is flipped.
		Switches = ProjectChecks.Groups
			.SelectMany(group => group.Checks.Select(check => new CheckSwitch(group, check, settings, Find)))
			.ToImmutableArray();

		// Enabled only while the selected fault points at a record, which keeps
		// ShowFaultInDatabase from being called with no selection.
		ShowFaultInDatabaseCommand = new RelayCommand(_ => ShowFaultInDatabase(), _ => SelectedFault?.Fault.Record is not null);
		ReconcileCommand = new RelayCommand(_ => ToggleReconciliation());
	}

	/// <summary>
	/// occurs when a property changes
	/// </summary>
	public event PropertyChangedEventHandler? PropertyChanged;

	/// <summary>
	/// The command showing the database under the selected fault.
	/// </summary>
	public ICommand ShowFaultInDatabaseCommand { get; }

	/// <summary>
	/// The command switching the reconciliation with the registry.
	/// </summary>
	public ICommand ReconcileCommand { get; }

	/// <summary>
	/// The checks.
	/// </summary>
	public ImmutableArray<CheckSwitch> Switches { get; }

	/// <summary>
	/// The faults found in the project.
	/// </summary>
	public ImmutableArray<FaultRow> Faults { get; private set; } = ImmutableArray<FaultRow>.Empty;

	/// <summary>
	/// The number of faults.
	/// </summary>
	public int FaultCount => Faults.Length;

	/// <summary>
	/// The fault the cursor is on.
	/// </summary>
	public FaultRow? SelectedFault { get; private set; }

	/// <summary>
	/// Indicates whether the faults are of the reconciliation with the registry.
	/// </summary>
	public bool IsReconciling => _reconciliation is not null;

	/// <summary>
	/// The text shown in the pane instead of the list.
	/// </summary>
	public string Placeholder => Faults.IsEmpty
		? (!IsReconciling && !Switches.Any(check => check.IsOn)
			? AsuProjectEditorLocalizationDictionary.NoChecksSwitchedOn
			: AsuProjectEditorLocalizationDictionary.NoFaultsFound).GetLocalizedString()
		: string.Empty;

	/// <summary>
	/// Finds the faults once again.
	/// </summary>
	/// <param name="project">The project to find them in.</param>
	public void Refresh(CheckedProject project)
	{
		Guard.ThrowIf.Argument.IsNull(project);

		_project = project;

		Find();
	}

	/// <summary>
	/// Reconciles the faults with the registry, or stops doing so.
	/// </summary>
	/// <param name="reconciliation">The registry.</param>
	public void Reconcile(IProjectReconciliation? reconciliation)
	{
		// Null stops reconciling; the faults are found again either way so the list matches the
		// new state.
		_reconciliation = reconciliation;

		Find();

		Raise(nameof(IsReconciling));
	}

	/// <summary>
	/// Shows the fault the cursor is on.
	/// </summary>
	/// <param name="row">The cursor row.</param>
	public void Pick(FaultRow row)
	{
		SelectedFault = row;

		Raise(nameof(SelectedFault));
	}

	private void ShowFaultInDatabase()
	{
		if (SelectedFault?.Fault.Record is { } record)
		{
			_dialogs.ShowInDatabase(record);
		}
	}

	private void ToggleReconciliation()
	{
		if (!IsReconciling)
		{
			// Cancelling the file pick, or a read that fails after its warning, falls through and
			// switches reconciliation off.
			if (_dialogs.PickIoTable() is { } fileName)
			{
				var reading = _documents.ReadIoTable(fileName);

				if (reading.Reconciliation is { } reconciliation)
				{
					Reconcile(reconciliation);

					return;
				}

				// A reading without a reconciliation is expected to carry a problem to show.
				_dialogs.ShowWarning(reading.Problem!);
			}
		}

		Reconcile(null);
	}

	private void Find()
	{
		var project = _project;

		// Before the first Refresh there is no project, so the list stays empty even with checks
		// on.
		Faults = project is null
			? ImmutableArray<FaultRow>.Empty
			: Switches.Where(check => check.IsOn)
				.SelectMany(check => FaultsOf(check, project))
				.Concat(_reconciliation?.Find(project) ?? ImmutableArray<FaultRow>.Empty)
				.ToImmutableArray();

		// Any old selection is dropped because the rows it pointed to are replaced.
		SelectedFault = null;

		// Placeholder depends on Faults and the switches, so it is raised together with the list.
		Raise(nameof(Faults), nameof(FaultCount), nameof(Placeholder), nameof(SelectedFault));
	}

	private static IEnumerable<FaultRow> FaultsOf(CheckSwitch check, CheckedProject project)
	{
		// Each fault is tagged with the check title so the list shows which check found it.
		return check.Check.Find(project).Select(fault => new FaultRow(check.Title, fault));
	}

	private void Raise(params string[] propertyNames)
	{
		foreach (var propertyName in propertyNames)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
