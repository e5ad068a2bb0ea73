using Prisarix.CAE.Localization;
using Prisarix.Reflection;

namespace Prisarix.CAE.ObjectMount;

/// <summary>
/// OnWall has no entry in this table, so it has no localized caption.
/// </summary>
[EnumAttribute(new object[]
{
	ObjectMountType.None, PlatformLocalizationDictionary.NotSetted,
	ObjectMountType.Default, CaeProjectLocalizationDictionary.По_точке_установки,
	ObjectMountType.OnCanal, CaeProjectLocalizationDictionary.Короб
})]
public enum ObjectMountType
{
	None,
	Default,
	OnCanal,
	OnWall,

	/// <summary>
	/// Placed above the traces (no cable canal under the object).
	/// </summary>
	AboveTraces,

	// Other names the mount services give to the same kinds.

	/// <summary> The default mount: the service picks between canals or above traces. </summary>
	AutoAdjust = Default,

	/// <summary> Mounted on the cable canals (the box): raised to the canal's plane. </summary>
	BeetweenCanals = OnCanal,

	/// <summary> Mounted on the wall's surface: no shift. </summary>
	OnSurface = OnWall,
}
