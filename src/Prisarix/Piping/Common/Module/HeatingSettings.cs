/*
 * Holds the heating options of a project as serializable properties, each tagged with an order, a
 * category and localized text for display in a settings editor. Most numeric setters keep the old
 * value when given an out-of-range one, rather than throwing or clamping. RecommendDiameter is the
 * exception: its setter stores anything, and its getter raises the stored value to MinDiameter.
 * The constructor sets the defaults through the same setters. The last group of properties keeps
 * no local state and reads and writes through a cross-product settings service that is resolved
 * from CwPlatform on first use.
 */
using Evos.Api;
using JetBrains.Annotations;
using Prisarix.Acad.Interop.Enum;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Settings;
using Prisarix.CAE;
using Prisarix.CAE.GUI;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.Localization;
using Prisarix.CAE.SettingsAddIns;
using Prisarix.Common.Extensions;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Kit;
using Prisarix.Kit.Localization;
using Prisarix.Platform;
using Prisarix.Piping.Common.Localization;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Module;

/// <summary>
/// The arguments alternate between a category key and its order value, 10 through 50. So this
/// attribute covers five categories; the categories used further down have no entry here.
/// </summary>
[CategoryOrders(
    PipingCommonLocalizationDictionary.ГидравлическийРасчет, 10,
    PipingCommonLocalizationDictionary.ДвухтрубныйСтояк, 20,
    CaeProjectLocalizationDictionary.Отопление, 30,
    PipingCommonLocalizationDictionary.ОтопительныеПриборы, 40,
    PipingDBLocalizationDictionary.Коллектора, 50)]
public sealed class HeatingSettings : TbSettings, IHeatingSettings
{
    /// <summary>
    /// Neither field has an initializer, so both stay 0 until the constructor assigns 2 and 200
    /// through the property setters.
    /// </summary>
    double _distanceBetweenPipesOnSchema;
    double _defaultDistanceBetweenPipe;

    /// <summary>
    /// An auto-property with no validation that defaults to true.
    /// </summary>
    [Serialize]
    [PropertyOrder(121)]
    [PropertyAttribute(
        Text = CadToolwareLocalizationDictionary.ПослеКоллектораОтображатьСистемуВ3d,
        Category = CaeProjectLocalizationDictionary.Отопление,
        Description = CadToolwareLocalizationDictionary.ПослеКоллектораОтображатьСистемуВ3d)]
    public bool AfterCollectorSystemVisibleIn3D { get; set; } = true;

    /// <summary>
    ///     Расстояние между подающим и обратным стояком на схеме в пространстве листа
    /// </summary>
    [Serialize]
    [PropertyOrder(100)]
    [PropertyAttribute(
        Text = CadToolwareLocalizationDictionary.РасстояниеМеждуПодающимСтоякомИОбратнымНаСхеме,
        Category = CaeProjectLocalizationDictionary.Отопление,
        Description = PipingCommonLocalizationDictionary.РасстояниеЗадаетсяВМмБумажногоПространства_ПослеИзмененияПараметраНеобходимоВыполнитьОбновлениеМодели_)]
    public double DistanceBetweenPipesOnSchema
    {
        get => _distanceBetweenPipesOnSchema;
        set
        {
            // The comparison uses a tolerance, so a value within epsilon of the stored one is
            // dropped and the earlier value stays. The setter has no other effect, so skipping
            // changes nothing visible.
            if (_distanceBetweenPipesOnSchema.EqualsWithEpsilon(value))
                return;

            _distanceBetweenPipesOnSchema = value;
        }
    }

    /// <summary>
    ///     Значение по умолчанию при создании нового двухтрубного стояка. Указывает расстояние между подающей и обратной
    ///     трубами внутри стояка.
    /// </summary>
    [Serialize]
    [PropertyOrder(130)]
    [PropertyAttribute(
        Text = PipingCommonLocalizationDictionary.РасстояниеМеждуТрубами_Мм,
        Category = PipingCommonLocalizationDictionary.ДвухтрубныйСтояк,
        Description = PipingCommonLocalizationDictionary.ЗначениеПоУмолчаниюПриСозданииДвухтрубногоСтояка)]
    public double DefaultDistanceBetweenPipe
    {
        get => _defaultDistanceBetweenPipe;
        set
        {
            // Zero or negative values are ignored silently. For example, assigning 0 after
            // construction leaves the 200 set by the constructor.
            if (value <= 0)
                return;

            _defaultDistanceBetweenPipe = value;
        }
    }

    /// <summary>
    /// The initializer and the constructor both give 1.2, so the default holds whichever runs last.
    /// </summary>
    double _maxWaterVelocity = 1.2;

    /// <summary>
    ///     Максимально допустимая скорость теплоносителя.
    /// </summary>
    [Serialize]
    [PropertyOrder(150)]
    [PropertyAttribute(
        Text = PipingCommonLocalizationDictionary.МаксимальноДопустимаяСкоростьТеплоноситетяVmaxМс,
        Category = PipingCommonLocalizationDictionary.ГидравлическийРасчет,
        Description = PipingCommonLocalizationDictionary.МаксимальноДопустимаяСкоростьТеплоноситетяVmaxМс)]
    public double MaxWaterVelocity
    {
        get => _maxWaterVelocity;
        set
        {
            // Only negatives are rejected here; 0 is accepted, unlike DefaultDistanceBetweenPipe,
            // where 0 is refused.
            if (value < 0)
                return;

            _maxWaterVelocity = value;
        }
    }

    double _minDiameter = 15;

    /// <summary>
    ///     Минимальный диаметр трубы.
    /// </summary>
    [Serialize]
    [PropertyOrder(160)]
    [PropertyAttribute(
        Text = PipingCommonLocalizationDictionary.МинимальныйДиаметрТрубdminМм,
        Category = PipingCommonLocalizationDictionary.ГидравлическийРасчет,
        Description = PipingCommonLocalizationDictionary.МинимальныйДиаметрТрубdminМм)]
    public double MinDiameter
    {
        get => _minDiameter;
        set
        {
            // Same rule as MaxWaterVelocity: negatives are kept out and 0 is allowed.
            // RecommendDiameter relies on this value as its lower bound.
            if (value < 0)
                return;

            _minDiameter = value;
        }
    }

    double _recommendDiameter = 15;

    /// <summary>
    ///     Рекомендуемый диаметр трубы.
    /// </summary>
    [Serialize]
    [PropertyOrder(170)]
    [PropertyAttribute(
        Text = PipingCommonLocalizationDictionary.РекоменуемыйДиаметрТрубdminМм,
        Category = PipingCommonLocalizationDictionary.ГидравлическийРасчет,
        Description = PipingCommonLocalizationDictionary.РекоменуемыйДиаметрТрубdminМм)]
    public double RecommendDiameter
    {
        // The clamp happens on read and is written back to the field. With a stored 15 and
        // MinDiameter 20, a read returns 20 and stores 20. If MinDiameter is then lowered to 10,
        // reads return 20, not the original 15.
        get
        {
            if (_recommendDiameter < MinDiameter)
                _recommendDiameter = MinDiameter;

            return _recommendDiameter;
        }
        // No check here: any value, even a negative one or one below MinDiameter, is stored and
        // only corrected on the next read.
        set => _recommendDiameter = value;
    }

    double _allowedRingsPressureDifference = 15;

    /// <summary>
    ///     Максимально допустимая разница потерь давления между главным и малым циркуляционными кольцами
    /// </summary>
    [Serialize]
    [PropertyOrder(180)]
    [PropertyAttribute(
        Text = PipingCommonLocalizationDictionary.МаксимальноДопустимаяРазницаПотерьДавления,
        Category = PipingCommonLocalizationDictionary.ГидравлическийРасчет,
        Description = PipingCommonLocalizationDictionary.МаксимальноДопустимаяРазницаПотерьДавленияМеждуГлавнымИМалымЦиркуляционнымиКольцами)]
    public double AllowedRingsPressureDifference
    {
        get => _allowedRingsPressureDifference;
        set
        {
            // Values flagged by NegativeOrZero are ignored, keeping the previous value, which is
            // 15 by default.
            if (value.NegativeOrZero())
                return;

            _allowedRingsPressureDifference = value;
        }
    }

    /// <summary>
    /// Its PropertyOrder of 180 equals that of AllowedRingsPressureDifference, but the two sit in
    /// different categories.
    /// </summary>
    double _minimumHeatingElementSymbolWidthMm = 240;

    /// <summary>
    /// Минимально допустимая ширина УГО отопительных приборов на плане в мм
    /// </summary>
    [Serialize]
    [PropertyOrder(180)]
    [PropertyAttribute(
        Text = PipingCommonLocalizationDictionary.МинимальнаяШиринаУгоОтопительныхПриборовНаПлане,
        Category = PipingCommonLocalizationDictionary.ОтопительныеПриборы,
        Description = PipingCommonLocalizationDictionary.МинимальнаяШиринаУгоОтопительныхПриборовНаПлане_Описание)]
    public double MinimumHeatingElementSymbolWidth
    {
        get => _minimumHeatingElementSymbolWidthMm;
        set
        {
            // Values below 1 are rejected, so 0.5 is ignored while 1 is accepted. An accepted
            // value is then stored only if it differs from the current one by more than the
            // tolerance.
            if (value < 1)
                return;

            if (!_minimumHeatingElementSymbolWidthMm.EqualsWithEpsilon(value))
                _minimumHeatingElementSymbolWidthMm = value;
        }
    }
    
    /// <summary>
    ///     Высота установки радиатора.
    /// </summary>
    double _radiatorMountingHeightMm = 200;

    /// <summary>
    ///     Высота установки радиатора.
    /// </summary>
    [Serialize]
    [PropertyOrder(190)]
    [PropertyAttribute(
        Text = PipingCommonLocalizationDictionary.ВысотаУстановкиРадиатора_Мм,
        Category = PipingCommonLocalizationDictionary.ОтопительныеПриборы,
        Description = PipingCommonLocalizationDictionary.ВысотаУстановкиРадиатора_Мм)]
    public double RadiatorMountingHeightMm
    {
        get => _radiatorMountingHeightMm;
        set
        {
            // Negatives are ignored and 0 is allowed. RadiatorChokeOffsetLengthMm and the
            // convector and collector properties follow this same two-step pattern.
            if (value < 0)
                return;

            if (!_radiatorMountingHeightMm.EqualsWithEpsilon(value))
                _radiatorMountingHeightMm = value;
        }
    }

    double _radiatorChokeOffsetLengthMm = 200;

    /// <summary>
    ///     Длина отвода штуцеров радиатора.
    /// </summary>
    [Serialize]
    [PropertyOrder(200)]
    [PropertyAttribute(
        Text = PipingCommonLocalizationDictionary.ДлинаОтводаШтуцеровРадиатора_Мм,
        Category = PipingCommonLocalizationDictionary.ОтопительныеПриборы,
        Description = PipingCommonLocalizationDictionary.ДлинаОтводаШтуцеровРадиатора_Мм)]
    public double RadiatorChokeOffsetLengthMm
    {
        get => _radiatorChokeOffsetLengthMm;
        set
        {
            if (value < 0)
                return;

            if (!_radiatorChokeOffsetLengthMm.EqualsWithEpsilon(value))
                _radiatorChokeOffsetLengthMm = value;
        }
    }

    /// <summary>
    /// An enum option with no validation that defaults to TwinTube. ConvectorChokeDisplayType is
    /// its counterpart for convectors.
    /// </summary>
    [Serialize]
    [PropertyOrder(210)]
    [PropertyAttribute(
        Text = PipingCommonLocalizationDictionary.ОтображениеСдвоенныхШтуцеровРадиатораНаСхеме,
        Category = PipingCommonLocalizationDictionary.ОтопительныеПриборы,
        Description = PipingCommonLocalizationDictionary.ОтображениеСдвоенныхШтуцеровРадиатораНаСхеме)]
    public TubeSystemDisplayType RadiatorChokeDisplayType { get; set; } = TubeSystemDisplayType.TwinTube;

    /// <summary>
    /// A default of 200 mm, the same as the radiator mounting height.
    /// </summary>
    double _convectorMountingHeightMm = 200;

    /// <summary>
    ///     Высота установки конвектора.
    /// </summary>
    [Serialize]
    [PropertyOrder(220)]
    [PropertyAttribute(
        Text = PipingCommonLocalizationDictionary.ВысотаУстановкиКонвектора_Мм,
        Category = PipingCommonLocalizationDictionary.ОтопительныеПриборы,
        Description = PipingCommonLocalizationDictionary.ВысотаУстановкиКонвектора_Мм)]
    public double ConvectorMountingHeightMm
    {
        get => _convectorMountingHeightMm;
        set
        {
            if (value < 0)
                return;

            if (!_convectorMountingHeightMm.EqualsWithEpsilon(value))
                _convectorMountingHeightMm = value;
        }
    }

    /// <summary>
    /// A default of 200 mm, the same as the radiator choke offset length.
    /// </summary>
    double _convectorChokeOffsetLengthMm = 200;

    /// <summary>
    ///     Длина отвода штуцеров конвектора.
    /// </summary>
    [Serialize]
    [PropertyOrder(230)]
    [PropertyAttribute(
        Text = PipingCommonLocalizationDictionary.ДлинаОтводаШтуцеровКонвектора_Мм,
        Category = PipingCommonLocalizationDictionary.ОтопительныеПриборы,
        Description = PipingCommonLocalizationDictionary.ДлинаОтводаШтуцеровКонвектора_Мм)]
    public double ConvectorChokeOffsetLengthMm
    {
        get => _convectorChokeOffsetLengthMm;
        set
        {
            if (value < 0)
                return;

            if (!_convectorChokeOffsetLengthMm.EqualsWithEpsilon(value))
                _convectorChokeOffsetLengthMm = value;
        }
    }

    [Serialize]
    [PropertyOrder(240)]
    [PropertyAttribute(
        Text = PipingCommonLocalizationDictionary.ОтображениеСдвоенныхШтуцеровКонвекторовНаСхеме,
        Category = PipingCommonLocalizationDictionary.ОтопительныеПриборы,
        Description = PipingCommonLocalizationDictionary.ОтображениеСдвоенныхШтуцеровКонвекторовНаСхеме)]
    public TubeSystemDisplayType ConvectorChokeDisplayType { get; set; } = TubeSystemDisplayType.TwinTube;

    /// <summary>
    /// A default of 500 mm, higher than the 200 mm used for radiators and convectors.
    /// </summary>
    double _collectorMountingHeightMm = 500;

    /// <summary>
    ///     Высота установки коллектора.
    /// </summary>
    [Serialize]
    [PropertyOrder(250)]
    [PropertyAttribute(
        Text = PipingCommonLocalizationDictionary.ВысотаУстановкиКоллектора_Ммм,
        Category = PipingCommonLocalizationDictionary.ОтопительныеПриборы,
        Description = PipingCommonLocalizationDictionary.ВысотаУстановкиКоллектора_Ммм)]
    public double CollectorMountingHeightMm
    {
        get => _collectorMountingHeightMm;
        set
        {
            if (value < 0)
                return;

            if (!_collectorMountingHeightMm.EqualsWithEpsilon(value))
                _collectorMountingHeightMm = value;
        }
    }

    /// <summary>
    /// Defaults are assigned through the setters, so each passes the same validation as user input.
    /// Because RecommendDiameter is clamped only when read, setting it before or after MinDiameter
    /// gives the same result.
    /// </summary>
    public HeatingSettings()
    {
        DistanceBetweenPipesOnSchema = 2;
        DefaultDistanceBetweenPipe = 200;
        MaxWaterVelocity = 1.2;
        MinDiameter = 15;
        RecommendDiameter = 15;
        // HtSettingService.UseFixtureInAcson reads this flag, so it starts as true for every new
        // settings object.
        UseFixtureInAcson = true;
    }
    
    private ICrossProductSettingsService _crossProductSettings;
    /// <summary>
    /// Resolved on the first access to any delegating property below, then cached in the field.
    /// Reading or writing those properties, including during serialization, triggers this lookup.
    /// </summary>
    private ICrossProductSettingsService CrossProductSettingsService => _crossProductSettings ??= CwPlatform.ResolveNotNull<ICrossProductSettingsService>();

    [Serialize]
    [PropertyOrder(260)]
    [PropertyAttribute(
        Text = PlatformLocalizationDictionary.ПравилаРассчитанныеНаРазмещениеВидимойЧастиНадписи_,
        Category = KitLocalizationDictionary.ТекстовыеОформительскиеНадписи,
        Description = PlatformLocalizationDictionary.ПравилаРассчитанныеНаРазмещениеВидимойЧастиНадписиВПространствеЛистаИлиМоделиИНаходящейсяВСлое_НадписиПрограммы_)]
    public NoteLayerRule DefaultNoteLayerRule
    {
        // Reads and writes go straight to the service, and this object keeps no copy of the value.
        get => CrossProductSettingsService.DefaultNoteLayerRule;
        set => CrossProductSettingsService.DefaultNoteLayerRule = value;
    }

    [Serialize]
    [PropertyOrder(1000)]
    [PropertyAttribute(
        Category = CaeProjectLocalizationDictionary.СерверСогласования,
        Text = CaeProjectLocalizationDictionary.Адрес)]
    public string CollaborationServerAddress
    {
        get => CrossProductSettingsService.EvosCollaborationServerUrl;
        // A null is stored as an empty string, so the service never receives null through this
        // property. The project and branch setters below do the same.
        set => CrossProductSettingsService.EvosCollaborationServerUrl = value ?? string.Empty;
    }

    /// <summary>
    /// EditorType selects ServerStatusView as the editor for this property instead of a default
    /// text field.
    /// </summary>
    [Serialize]
    [PropertyOrder(1100)]
    [PropertyAttribute(
        Category = CaeProjectLocalizationDictionary.СерверСогласования,
        Text = CaeProjectLocalizationDictionary.Проект,
        EditorType = typeof(ServerStatusView))]
    public string CollaborationServerProject
    {
        get => CrossProductSettingsService.EvosCollaborationServerProject;
        set => CrossProductSettingsService.EvosCollaborationServerProject = value ?? string.Empty;
    }

    [Serialize]
    [PropertyOrder(1110)]
    [PropertyAttribute(
        Category = CaeProjectLocalizationDictionary.СерверСогласования,
        Text = CaeProjectLocalizationDictionary.Ветка)]
    public string CollaborationServerBranch
    {
        get => CrossProductSettingsService.EvosCollaborationServerBranch;
        set => CrossProductSettingsService.EvosCollaborationServerBranch = value ?? string.Empty;
    }

    [Serialize]
    [PropertyOrder(1200)]
    [PropertyAttribute(
        Category = CaeModelLocalizationDictionary.МаркировкаПроемов,
        Text = CaeProjectLocalizationDictionary.ПредельныеДиаметрыОтверстийДляСокращеннойМаркировки,
        Description = CaeProjectLocalizationDictionary.МаркировкаПересекающихсяПроемов_ПредельныеДиаметрыОтверстийДляСокращеннойМаркировки)]
    public double OpeningSizeLimitOfAbbreviatedMarking
    {
        get => CrossProductSettingsService.OpeningSizeLimitOfAbbreviatedMarking;
        // Negative sizes are clamped to 0 (for example, -5 is stored as 0) instead of being
        // ignored as in the heating setters above.
        set => CrossProductSettingsService.OpeningSizeLimitOfAbbreviatedMarking = value.Less(0) ? 0 : value;
    }
}
