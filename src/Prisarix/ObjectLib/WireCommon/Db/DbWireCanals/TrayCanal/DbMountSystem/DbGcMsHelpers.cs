/*
 * Defines DbGcMsLevelType, a two-value choice with a localized caption for each member, and
 * IDbGcMsShelf, an interface whose single member is a read-only flag.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Drawing;
using Prisarix.Studio.Tree;
using Prisarix.Wpf.PropertyGrid.Editors;
using System;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbMountSystem
{
    /// <summary>
    /// Explicit 0 and 1 keep the numbers fixed if the members are reordered.
    /// </summary>
    [Enum(new object[] { DbGcMsLevelType.ONE_LEVEL, WireCommonLocalizationDictionary.Одноярусная, DbGcMsLevelType.MULTY_LEVEL, WireCommonLocalizationDictionary.Многоярусная })]
    public enum DbGcMsLevelType { ONE_LEVEL = 0, MULTY_LEVEL = 1 };

    /// <summary>
    /// Implementers expose only IsUse, so a caller can read the flag but not set it through this
    /// interface.
    /// </summary>
    public interface IDbGcMsShelf
    {
	    bool IsUse {
		    get;
	    }

    }
}
