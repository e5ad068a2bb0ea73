using Prisarix.CAE.Model.Markable;
using Prisarix.ObjectLib.ASU.Db.Localization;

namespace Prisarix.ASU.Core.ProjectModel.Marking.Fields;

/// <summary>Cable number marking fields — the line and the span.</summary>
public sealed class CableNumberFields
{
	/// <summary>The designation of the line.</summary>
	[Markable(AsuDbLocalizationDictionary.MarkingFieldLine)]
	public string Line { get; init; } = string.Empty;
	/// <summary>The designation of the span.</summary>
	[Markable(AsuDbLocalizationDictionary.MarkingFieldSpan)]
	public string Span { get; init; } = string.Empty;
}
