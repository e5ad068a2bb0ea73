/*
 * Voltmeter gadget bound to DbElVoltmeter records. It takes its count behaviour from
 * DbCustomCountFiderGadget and is marked as a measuring gadget when it is initialized.
 */
using System;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.Studio.Reflection;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.Reflection;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets;

/// <summary>
/// Вольтметр
/// </summary>
[ItemSerializable]
[RectPropertyGridMenuProvider(typeof(DbElFiderGadgetRectMenu))]
[CategoryOrders(PlatformLocalizationDictionary.Данные, 1, PlatformLocalizationDictionary.Характеристики, 2)]
public sealed class DbElVoltmeterGadget : DbCustomCountFiderGadget
{
    public override void Initialize()
    {
        base.Initialize();
        // The type is set after base.Initialize so the base call cannot overwrite the MEASURE
        // type.
        FiderGadgetType = ElFiderGadgetType.MEASURE;
    }

    /// <summary>
    /// DbIdType and GetGadgetType both name DbElVoltmeter.
    /// </summary>
    public override Type? DbIdType => typeof(DbElVoltmeter);

    /// <summary>
    /// Информация о типе объекта
    /// </summary>
    protected override Type GetGadgetType() => typeof(DbElVoltmeter);
}
