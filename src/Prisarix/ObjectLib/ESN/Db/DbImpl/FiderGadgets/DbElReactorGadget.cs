/*
 * Shows a reactor record as a fider gadget. It adds the read-only nominal current and an
 * "In=<current>A" characteristics string to what DbCustomCountFiderGadget provides.
 */
using System;
using Prisarix.Studio.Reflection;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Extensions;

// ReSharper disable StringLiteralTypo

namespace Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets;

/// <summary>
/// Реактор 3х фазный
/// </summary>
[ItemSerializable]
[RectPropertyGridMenuProvider(typeof(DbElFiderGadgetRectMenu))]
[CategoryOrders(PlatformLocalizationDictionary.Данные, 1, PlatformLocalizationDictionary.Характеристики, 2)]
public sealed class DbElReactorGadget : DbCustomCountFiderGadget
{
    /// <summary>
    /// Номинальный ток
    /// </summary>
    [PropertyOrder(100)]
    [Property(Text = WireCommonLocalizationDictionary.НоминальныйТок, Category = PlatformLocalizationDictionary.Данные, ReadOnly = true)]
    public double Inom => ((DbElResistReactor?)DbObject)?.DbInom ?? 0;

    /// <summary>
    /// DbIdType and GetGadgetType both name DbElResistReactor. Inom uses a direct cast rather than
    /// as, so DbObject must be either null or a DbElResistReactor.
    /// </summary>
    public override Type? DbIdType => typeof(DbElResistReactor);

    /// <summary>
    /// Информация о типе объекта
    /// </summary>
    protected override Type GetGadgetType() => typeof(DbElResistReactor);

    /// <summary> Технические характеристики эл.устройства </summary>
    protected override string FiderGadgetCharacteristics =>
        $"In={DoubleParser.ToString(Inom, null)}A   ";
}
