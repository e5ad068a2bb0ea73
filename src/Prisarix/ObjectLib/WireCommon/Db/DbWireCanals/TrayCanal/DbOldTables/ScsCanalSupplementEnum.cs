/*
 * Names canal supplements: COVER (0) and PARTITION (1) get captions through the Enum attribute,
 * while CABLE_STOP (2) and NONE (3) have fixed values but no caption.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using System;
using Prisarix.CAE.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables.PropertyVisible;
using System.Windows.Controls;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables
{
	[Enum(new object[]{ScsCanalSupplementEnum.COVER,WireCommonLocalizationDictionary.Cover
	 ,ScsCanalSupplementEnum.PARTITION,WireCommonLocalizationDictionary.Partition})]
	public enum ScsCanalSupplementEnum{COVER=0,PARTITION=1,
		// Members the callers name beyond the ones above.
		CABLE_STOP = 2,
		NONE = 3 }
}
