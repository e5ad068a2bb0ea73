using System.Collections.Immutable;

using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Checks;

/// <summary>
/// A group of the project checks, by the part of the project they are about.
/// </summary>
public sealed class ProjectCheckGroup
{
	private readonly AsuProjectEditorLocalizationDictionary _title;
	private readonly AsuProjectEditorLocalizationDictionary _description;

	/// <summary>
	/// Initializes the group.
	/// </summary>
	/// <param name="title">The title of the group.</param>
	/// <param name="description">The description of the group.</param>
	/// <param name="checks">The checks of the group.</param>
	public ProjectCheckGroup(AsuProjectEditorLocalizationDictionary title,
		AsuProjectEditorLocalizationDictionary description, params ProjectCheck[] checks)
	{
		// A group may have no checks; it then adds no switches to the pane.
		Guard.ThrowIf.Argument.IsNull(checks);

		_title = title;
		_description = description;

		// The array is copied, so later changes to the caller's params array do not reach the
		// group.
		Checks = ImmutableArray.ToImmutableArray(checks);
	}

	/// <summary>
	/// The title of the group.
	/// </summary>
	public string Title => _title.GetLocalizedString();

	/// <summary>
	/// The description of the group.
	/// </summary>
	public string Description => _description.GetLocalizedString();

	/// <summary>
	/// The checks of the group.
	/// </summary>
	public ImmutableArray<ProjectCheck> Checks { get; }
}
