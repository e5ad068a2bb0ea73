using Prisarix.CAE.Model.Markable;
using Prisarix.ObjectLib.ASU.Db.Localization;

namespace Prisarix.ASU.Core.ProjectModel.Marking.Fields;

/// <summary>Node device marking fields.</summary>
public sealed class NodeDeviceFields
{
	/// <summary>The designation of the node.</summary>
	[Markable(AsuDbLocalizationDictionary.MarkingFieldNode)]
	public string Node { get; init; } = string.Empty;
	/// <summary>The position of the device.</summary>
	[Markable(AsuDbLocalizationDictionary.MarkingFieldPosition)]
	public string Position { get; init; } = string.Empty;
}
