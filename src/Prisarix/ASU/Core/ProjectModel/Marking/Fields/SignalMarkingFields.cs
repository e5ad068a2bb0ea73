using Prisarix.CAE.Model.Markable;
using Prisarix.ObjectLib.ASU.Db.Localization;

namespace Prisarix.ASU.Core.ProjectModel.Marking.Fields;

/// <summary>Signal marking fields — the variables of a device signal annotation string.</summary>
public sealed class SignalMarkingFields
{
	/// <summary>The device the port belongs to.</summary>
	[Markable(AsuDbLocalizationDictionary.MarkingFieldDevice)]
	public string Device { get; init; } = string.Empty;
	/// <summary>The port name.</summary>
	[Markable(AsuDbLocalizationDictionary.MarkingFieldPortLabel)]
	public string Port { get; init; } = string.Empty;
	/// <summary>The signal address of the port.</summary>
	[Markable(AsuDbLocalizationDictionary.MarkingFieldAddress)]
	public string Address { get; init; } = string.Empty;
}
