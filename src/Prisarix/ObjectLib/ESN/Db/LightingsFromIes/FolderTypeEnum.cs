/*
 * Two folder kinds, serie and category, each paired by the Enum attribute with a localized label.
 */
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.LightingsFromIes
{
	[Enum(new object[] { FolderTypeEnum.Serie, PlatformLocalizationDictionary.Серия, FolderTypeEnum.Category, PlatformLocalizationDictionary.Категория })]
	public enum FolderTypeEnum
	{
		Serie = 0,
		Category = 1
	}
}
