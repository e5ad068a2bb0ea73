using Prisarix.CAE.Model.Markable;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ASU.Core.ProjectModel.Marking.Fields;

/// <summary>
/// Numbered item marking fields — code, number and system.
/// </summary>
public sealed class NumberedFields
{
	/// <summary>The code of the item.</summary>
	[Markable(WireCommonLocalizationDictionary.MarkingFieldCode)]
	public string Code { get; init; } = string.Empty;
	/// <summary>The number of the item.</summary>
	[Markable(AsuDbLocalizationDictionary.MarkingFieldNumber)]
	public string Number { get; init; } = string.Empty;
	/// <summary>The system of the item.</summary>
	[Markable(AsuDbLocalizationDictionary.MarkingFieldSystem)]
	public string System { get; init; } = string.Empty;
}
