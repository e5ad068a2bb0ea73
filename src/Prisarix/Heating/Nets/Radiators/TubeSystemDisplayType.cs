/*
 * Two display choices, single-tube (0) and two-tube (1); the Enum attribute pairs each one with
 * its localized caption.
 */
namespace Prisarix.Heating.Nets.Radiators;

using Prisarix.Piping.Common.Localization;
using Prisarix.Reflection;

[Enum(
	TubeSystemDisplayType.SingleTube, PipingCommonLocalizationDictionary.ОднотрубнаяСистема,
	TubeSystemDisplayType.TwinTube, PipingCommonLocalizationDictionary.ДвухтрубнаяСистема
	)]
public enum TubeSystemDisplayType
{
	SingleTube = 0,
	TwinTube
}
