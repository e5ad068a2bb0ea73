using Prisarix.CAE.Localization;
using Prisarix.Platform.EnumUtils;
using Prisarix.Reflection;

namespace Prisarix.CAE.RoomsAndFloors.Environment;

/// <summary>
/// Numeric values are fixed explicitly, so stored values keep their meaning when members are
/// reordered.
/// </summary>
[EnumAttribute(
	EnvRoomCategoryEnum.Room_NoCategory, CaeProjectLocalizationDictionary.НеКатегор,
	EnvRoomCategoryEnum.Room_A, CaeProjectLocalizationDictionary.А,
	EnvRoomCategoryEnum.Room_B, CaeProjectLocalizationDictionary.Б,
	EnvRoomCategoryEnum.Room_B1, CaeProjectLocalizationDictionary.В1,
	EnvRoomCategoryEnum.Room_B2, CaeProjectLocalizationDictionary.В2,
	EnvRoomCategoryEnum.Room_B3, CaeProjectLocalizationDictionary.В3,
	EnvRoomCategoryEnum.Room_B4, CaeProjectLocalizationDictionary.В4,
	EnvRoomCategoryEnum.Room_G, CaeProjectLocalizationDictionary.Г,
	EnvRoomCategoryEnum.Room_D, CaeProjectLocalizationDictionary.Д)]
public enum EnvRoomCategoryEnum
{
	/// <summary>
	/// Zero means no category and is the default value; "-" is its display name.
	/// </summary>
	[DocEnumDisplayNameAttribute(NewName = "-")]
	Room_NoCategory = 0,

	Room_A = 1,
	Room_B = 2,
	Room_B1 = 3,
	Room_B2 = 4,
	Room_B3 = 5,
	Room_B4 = 6,
	Room_G = 7,
	Room_D = 8,

	// Members the callers name beyond the ones above.
	Normal = 9,

	/// <summary>
	/// The OPS room extension's value for a room without a CAE extension.
	/// </summary>
	M2 = 10
}
