using Prisarix.CAE.Model.Markable;
using Prisarix.ObjectLib.ASU.Db.Localization;

namespace Prisarix.ASU.Core.ProjectModel.Marking.Fields;

/// <summary>Cable line marking fields — the variables of an outlet label.</summary>
public sealed class CableLineFields
{
	/// <summary>The port of the line.</summary>
	[Markable(AsuDbLocalizationDictionary.MarkingFieldPort)]
	public string Port { get; init; } = string.Empty;
	/// <summary>The device the port belongs to.</summary>
	[Markable(AsuDbLocalizationDictionary.MarkingFieldDevice)]
	public string Device { get; init; } = string.Empty;
	/// <summary>The label of the port.</summary>
	[Markable(AsuDbLocalizationDictionary.MarkingFieldPortLabel)]
	public string PortLabel { get; init; } = string.Empty;
}
