using Prisarix.CAE.Model.Markable;
using Prisarix.ObjectLib.ASU.Db.Localization;

namespace Prisarix.ASU.Core.ProjectModel.Marking.Fields;

/// <summary>Cabinet device marking fields — the variables of a device label.</summary>
public sealed class DeviceMarkingFields
{
	/// <summary>The designation of the cabinet the device is installed in.</summary>
	[Markable(AsuDbLocalizationDictionary.MarkingFieldCabinet)]
	public string Cabinet { get; init; } = string.Empty;
	/// <summary>The designation of the device being labeled.</summary>
	[Markable(AsuDbLocalizationDictionary.MarkingFieldCabinetDevice)]
	public string Device { get; init; } = string.Empty;
}
