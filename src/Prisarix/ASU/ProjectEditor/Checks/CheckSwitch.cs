using System;
using System.ComponentModel;

namespace Prisarix.ASU.ProjectEditor.Checks;

/// <summary>
/// A check and whether the project faults include it.
/// </summary>
public sealed class CheckSwitch : INotifyPropertyChanged
{
	private readonly ProjectCheckGroup _group;
	private readonly IProjectCheckSettings _settings;
	private readonly Action _switched;

	/// <summary>
	///	Initializes the switch.
	/// </summary>
	/// <param name="group">The group the check is in.</param>
	/// <param name="check">The check.</param>
	/// <param name="settings">The set which checks are on.</param>
	/// <param name="switched">The handler invoked when the switch changes.</param>
	public CheckSwitch(ProjectCheckGroup group, ProjectCheck check, IProjectCheckSettings settings,
		Action switched)
	{
		Guard.ThrowIf.Argument.IsNull(group);
		Guard.ThrowIf.Argument.IsNull(check);
		Guard.ThrowIf.Argument.IsNull(settings);
		Guard.ThrowIf.Argument.IsNull(switched);

		_group = group;
		_settings = settings;
		_switched = switched;

		Check = check;
	}

	/// <summary>
	/// occurs when a property changes
	/// </summary>
	public event PropertyChangedEventHandler? PropertyChanged;

	/// <summary>
	/// The check.
	/// </summary>
	public ProjectCheck Check { get; }

	/// <summary>
	/// The title of the group the check is in.
	/// </summary>
	public string Group => _group.Title;

	/// <summary>
	/// The title of the check.
	/// </summary>
	public string Title => Check.Title;

	/// <summary>
	/// The description of the check.
	/// </summary>
	public string Description => Check.Description;

	/// <summary>
	/// Determines whether the project faults include the check.
	/// </summary>
	public bool IsOn
	{
		get => _settings.IsOn(Check.Id);
		set
		{
			// Writing the same value does nothing, so the search is not rerun and no change is
			// raised.
			if (value == IsOn)
			{
				return;
			}

			// The setting is stored first, so the getter and the rerun search both see the new
			// value.
			_settings.Switch(Check.Id, value);

			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsOn)));

			// Called after the change is raised so the pane recomputes its faults with the new
			// switch state.
			_switched();
		}
	}
}
