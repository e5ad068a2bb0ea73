/*
 * Lists the twin installation methods Grid (value 0) and Point (value 1), each paired with a
 * localized display label through EnumAttribute.
 */
using Prisarix.CAE.Localization;
using Prisarix.Platform.UI.Localization;
using Prisarix.Reflection;

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller;

[EnumAttribute(
	 TwinInstallMethod.Grid, CaeProjectLocalizationDictionary.WithShift,
	 TwinInstallMethod.Point, CaeProjectLocalizationDictionary.OnePoint)]
public enum TwinInstallMethod
{
	Grid,
	Point
}
