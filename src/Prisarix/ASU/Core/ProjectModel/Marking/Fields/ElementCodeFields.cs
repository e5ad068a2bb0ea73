using Prisarix.CAE.Model.Markable;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ASU.Core.ProjectModel.Marking.Fields;

/// <summary>
/// Structure element code marking fields — element name code and item designation number.
/// </summary>
public sealed class ElementCodeFields
{
	/// <summary>Element name code.</summary>
	[Markable(WireCommonLocalizationDictionary.MarkingFieldCode)]
	public string Code { get; init; } = string.Empty;
	/// <summary>Item designation number.</summary>
	[Markable(AsuDbLocalizationDictionary.MarkingFieldNumber)]
	public string Number { get; init; } = string.Empty;
}
