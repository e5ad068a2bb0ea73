/*
 * Two wall installation modes, INST_HIDE at 0 and INST_OPEN at 1, are each paired with a
 * localization entry by the Enum attribute.
 */
using System;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.EquipmentInstallation
{

	[Enum(new object[]{InstWallEnum.INST_HIDE,WireCommonLocalizationDictionary.Скрытый, InstWallEnum.INST_OPEN, WireCommonLocalizationDictionary.Открытый})]
	public enum InstWallEnum {INST_HIDE = 0, INST_OPEN = 1}
}
