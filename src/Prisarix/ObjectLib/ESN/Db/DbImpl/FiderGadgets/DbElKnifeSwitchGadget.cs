/*
 * Knife-switch gadget bound to DbElKnifeSwitch records. Nominal current, count and characteristics
 * all come from DbElKnifeSwitchGadgetBase.
 */
using System;
using Prisarix.Studio.Reflection;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets;

/// <summary>
/// Рубильник
/// </summary>
[ItemSerializable]
[RectPropertyGridMenuProvider(typeof(DbElFiderGadgetRectMenu))]
[CategoryOrders(PlatformLocalizationDictionary.Данные, 1, PlatformLocalizationDictionary.Характеристики, 2)]
public sealed class DbElKnifeSwitchGadget : DbElKnifeSwitchGadgetBase
{
    /// <summary>
    /// DbIdType and GetGadgetType both name DbElKnifeSwitch and must match.
    /// </summary>
    public override Type? DbIdType => typeof(DbElKnifeSwitch);

    /// <summary>
    /// Информация о типе объекта
    /// </summary>
    protected override Type GetGadgetType() => typeof(DbElKnifeSwitch);
}
