using System;
using System.Collections.Immutable;

using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Checks;

/// <summary>
/// A check of a whole project against a rule.
/// </summary>
public sealed class ProjectCheck
{
	private readonly AsuProjectEditorLocalizationDictionary _title;
	private readonly AsuProjectEditorLocalizationDictionary _description;
	/// <summary>
	/// The search is held as a delegate so each check's rule is given where the check is built.
	/// </summary>
	private readonly Func<CheckedProject, ImmutableArray<ProjectFault>> _find;

	/// <summary>
	/// Initializes the check.
	/// </summary>
	/// <param name="id">The identifier of the check.</param>
	/// <param name="title">The title of the check.</param>
	/// <param name="description">The description of the check.</param>
	/// <param name="find">Searches the faults that violate the rule.</param>
	public ProjectCheck(string id, AsuProjectEditorLocalizationDictionary title,
		AsuProjectEditorLocalizationDictionary description, Func<CheckedProject, ImmutableArray<ProjectFault>> find)
	{
		// The id keys the stored on/off setting, so it must be present and should stay unique
		// across all checks.
		Guard.ThrowIf.Argument.IsNull(id);
		Guard.ThrowIf.Argument.IsNull(find);

		Id = id;

		// Localized strings are resolved on each read of Title and Description, so they follow a
		// language switch.
		_title = title;
		_description = description;

		_find = find;
	}

	/// <summary>
	/// The identifier of the check.
	/// </summary>
	public string Id { get; }

	/// <summary>
	/// The title of the check.
	/// </summary>
	public string Title => _title.GetLocalizedString();

	/// <summary>
	/// The description of the check.
	/// </summary>
	public string Description => _description.GetLocalizedString();

	/// <summary>
	/// Searches the faults that violate the rule.
	/// </summary>
	/// <param name="project">The project to search the faults in.</param>
	/// <returns>The faults.</returns>
	public ImmutableArray<ProjectFault> Find(CheckedProject project)
	{
		Guard.ThrowIf.Argument.IsNull(project);

		// The project is checked for null here, so the rule delegates need not guard against it.
		return _find(project);
	}
}
