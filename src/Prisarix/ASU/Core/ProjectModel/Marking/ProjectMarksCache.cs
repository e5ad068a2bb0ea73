/*
 * Keeps one ProjectMarks, built from a project tree plus the settings' masks and letter codes, and
 * returns it again while the same instances are passed or read.
 */
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ObjectLib.ASU.Db.Marking;
using Prisarix.Common.Guard;

namespace Prisarix.ASU.Core.ProjectModel.Marking;

/// <summary>Caches a <see cref="ProjectMarks"/> per project tree and marking settings.</summary>
sealed class ProjectMarksCache
{
	readonly ProjectTreeCache _tree;
	(ProjectTree Tree, MarkingMasks Masks, AsuLetterCodes Codes, ProjectMarks Marks)? _last;
	public ProjectMarksCache(ProjectTreeCache tree, IMarkingSettings settings)
	{
		ThrowIf.Argument.IsNull(tree);
		ThrowIf.Argument.IsNull(settings);
		_tree = tree;
		Settings = settings;
	}
	public IMarkingSettings Settings { get; }
	public ProjectMarks Current => Of(_tree.Current);
	public ProjectMarks Of(ProjectTree tree)
	{
		ThrowIf.Argument.IsNull(tree);
		// Masks and codes are read from the settings on every call, so replacing either object in
		// the settings forces a rebuild.
		var masks = Settings.Masks;
		var codes = Settings.LetterCodes;
		// Matching is by reference, and only the last entry is kept, so alternating between two
		// trees rebuilds each time.
		if (_last is { Tree: var lastTree, Masks: var lastMasks, Codes: var lastCodes } last
			&& ReferenceEquals(lastTree, tree)
			&& ReferenceEquals(lastMasks, masks)
			&& ReferenceEquals(lastCodes, codes))
			return last.Marks;
		var marks = new ProjectMarks(masks, codes, tree);
		_last = (tree, masks, codes, marks);
		return marks;
	}
}
