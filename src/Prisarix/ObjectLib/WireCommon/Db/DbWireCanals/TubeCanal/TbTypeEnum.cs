/*
 * Tube canal kinds Rigid, Flexible, Web and Naked, 0 to 3, are each paired with a caption.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Drawing;
using Prisarix.Studio.Tree;
using System;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal
{
    /// <summary>
    /// NAKED is an alias of Naked, so both hold 3; independent is 5, has no caption, and leaves 4
    /// unnamed.
    /// </summary>
    [Enum(new object[] { TbTypeEnum.Rigid, WireCommonLocalizationDictionary.Жесткая, TbTypeEnum.Flexible, WireCommonLocalizationDictionary.Гибкая, TbTypeEnum.Web, WireCommonLocalizationDictionary.Сетчатая, TbTypeEnum.Naked, WireCommonLocalizationDictionary.ОткрытаяПрокладка })]
    public enum TbTypeEnum { Rigid = 0, Flexible = 1, Web = 2, Naked = 3,
        // Members the callers name beyond the ones above.
        NAKED = Naked,
        independent = 5 };
}
