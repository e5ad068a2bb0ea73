using Prisarix.CAE.Model.Markable;
using Prisarix.ObjectLib.ASU.Db.Localization;

namespace Prisarix.ASU.Core.ProjectModel.Marking.Fields;

/// <summary>
/// Structure element number marking fields — numbers of the parent and the element itself.
/// </summary>
public sealed class ElementNumberFields
{
	/// <summary>Item designation number of the parent.</summary>
	[Markable(AsuDbLocalizationDictionary.MarkingFieldParent)]
	public string Parent { get; init; } = string.Empty;
	/// <summary>Item designation number of the element.</summary>
	[Markable(AsuDbLocalizationDictionary.MarkingFieldCode)]
	public string Code { get; init; } = string.Empty;
}
