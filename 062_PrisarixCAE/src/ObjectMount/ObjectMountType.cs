using Prisarix.CAE.Localization;
using Prisarix.Reflection;

namespace Prisarix.CAE.ObjectMount;

/// <summary>
/// OnWall has no entry in this table, so it has no localized caption.
/// </summary>
[EnumAttribute(new object[]
{
	ObjectMountType.None, (PlatformLocalizationDictionary)188,
	ObjectMountType.Default, CaeProjectLocalizationDictionary.По_точке_установки,
	ObjectMountType.OnCanal, CaeProjectLocalizationDictionary.Короб
})]
public enum ObjectMountType
{
	None,
	Default,
	OnCanal,
	OnWall
}
