/*
 * Water meter fixture for vertical pipes, registered as a UGO type that is hidden from the UGO
 * editor. It extends TbVerticalPipeFixture with a meter design, head-loss limits for normal and
 * fire-fighting use, and a bypass line flag.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Piping.Common.Fixture;
using Prisarix.Piping.Common.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.Equipment;

/// <summary>
/// Объект фурнитуры водогенический счетчик.
/// </summary>
[UgoType(6533, Version = Version, Text = PipingCommonLocalizationDictionary.СчетчикВоды_Вертикальный_,
    IsVisibleInUgoEditor = false)]
public sealed class TbVerticalWaterGauge : TbVerticalPipeFixture, IWaterGauge
{
    /// <summary>
    /// The UgoType attribute's Version refers to this constant, which hides the base class's
    /// Version.
    /// </summary>
    public const int Version = 16;

    public TbVerticalWaterGauge(IAcadNet net) : base(net)
    {
    }

    [UgoProperty]
    [PropertyOrder(307)]
    [Property(Text = PlatformLocalizationDictionary.Величина, Category = PlatformLocalizationDictionary.Величина)]
    public WaterMeterDesign WaterMeterDesign { get; set; }

    /// <summary>
    /// The UGO default and the initializer both use 5, and 10 for the fire limit below, so the two
    /// defaults stay in step.
    /// </summary>
    [UgoProperty(DefValue = 5d)]
    [PropertyOrder(305)]
    [Property(Text = PipingCommonLocalizationDictionary.МаксимальноДопустимаяПотеряНапора_М,
        Category = PlatformLocalizationDictionary.Величина)]
    public double MaxHeadLoss { get; set; } = 5;

    [UgoProperty(DefValue = 10d)]
    [PropertyOrder(306)]
    [Property(Text = PipingCommonLocalizationDictionary.МаксимальноДопустимаяПотеряНапораПриПожаротушении_М,
        Category = PlatformLocalizationDictionary.Величина)]
    public double MaxHeadLossFire { get; set; } = 10;

    [UgoProperty(DefValue = false)]
    [PropertyOrder(310)]
    [Property(Text = PipingCommonLocalizationDictionary.ОбводнаяЛиния,
        Category = PlatformLocalizationDictionary.Величина,
        Description = PipingCommonLocalizationDictionary._Да_ЕслиВодомерныйУзелИмеетОбводнуюЛиниюНаСлучайПожара_)]
    public bool LoopLine { get; set; }

    /// <summary>
    /// Overrides the base value with an empty string for every water gauge.
    /// </summary>
    public override string MarkVariantId => string.Empty;
}
