/*
 * UZDP gadget bound to DbElUzdp records. Its nominal current, count and characteristics all come
 * from DbElKnifeSwitchGadgetBase.
 */
using System;
using Prisarix.Studio.Reflection;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.Reflection;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets;

/// <summary>
/// УЗДП
/// </summary>
[ItemSerializable]
[RectPropertyGridMenuProvider(typeof(DbElFiderGadgetRectMenu))]
[CategoryOrders(PlatformLocalizationDictionary.Данные, 1, PlatformLocalizationDictionary.Характеристики, 2)]
public sealed class DbElUzdpGadget : DbElKnifeSwitchGadgetBase
{
    /// <summary>
    /// DbIdType and GetGadgetType both name DbElUzdp.
    /// </summary>
    public override Type? DbIdType => typeof(DbElUzdp);

    /// <summary>
    /// Информация о типе объекта
    /// </summary>
    protected override Type GetGadgetType() => typeof(DbElUzdp);
}
