/*
 * Whether a room's fire zone covers the whole room or parts of it. The Enum attribute links each
 * value to its localized label.
 */
using Prisarix.OPS.Localization;
using Prisarix.Reflection;

namespace Prisarix.OPS.GostTable
{
	[Enum(OpsRoomFireZoneStructure.EntireRoomZone, ObjectLibOpsLocalizationDictionary.Вся_комната,
		OpsRoomFireZoneStructure.CompoundRoomZone, ObjectLibOpsLocalizationDictionary.На_части)]
	public enum OpsRoomFireZoneStructure
	{
		EntireRoomZone,
		CompoundRoomZone
	}
}
