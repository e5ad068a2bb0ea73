namespace Prisarix.ASU.AddIn.Reconciliation;

using System;
using System.Collections.Immutable;
using System.Linq;

using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.AddIn.Reports.SignalList;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS.Localization;
using Prisarix.Data;
using Prisarix.Platform.Localization;

/// <summary>
/// Столбец таблицы «Список сигналов», сверяемый с проектом: его имя, заголовки,
/// значение в строке таблицы, правило сравнения и объект проекта, в котором
/// значение хранится.
/// </summary>
public sealed class IoColumn {
    /// <summary>
    /// Разделитель вариантов заголовка столбца в словаре локализации.
    /// </summary>
    private const char HeaderSeparator = '|';

    /// <summary>
    /// Имя столбца.
    /// </summary>
    private readonly Func<string> _title;

    /// <summary>
    /// Словарь локализации заголовка столбца в таблице.
    /// </summary>
    private readonly AsuAddinLocalizationDictionary _headers;

    /// <summary>
    /// Значение столбца в строке таблицы.
    /// </summary>
    private readonly Func<AsuSignalListRecord, string> _value;

    /// <summary>
    /// Совпадает ли значение таблицы со значением проекта.
    /// </summary>
    private readonly Func<string, string, bool> _alike;

    /// <summary>
    /// Объект проекта, в котором хранится значение столбца сигнала.
    /// </summary>
    private readonly Func<DeviceConnection, IDbObject?> _mendedIn;

    /// <param name="signalTypeOfItsSide">
    /// Столбец типа сигнала той же стороны, к которому относится этот столбец
    /// типа канала.
    /// </param>
    private IoColumn(
        Func<string> title,
        AsuAddinLocalizationDictionary headers,
        Func<AsuSignalListRecord, string> value,
        Func<string, string, bool> alike,
        Func<DeviceConnection, IDbObject?> mendedIn,
        IoColumn? signalTypeOfItsSide = null) {
        _title = title;
        _headers = headers;
        _value = value;
        _alike = alike;
        _mendedIn = mendedIn;
        // Set only for the channel-type columns, each pointing to the signal-type column of the
        // same side, field or controller.
        SignalTypeOfItsSide = signalTypeOfItsSide;
    }

    /// <summary>
    /// Имя столбца.
    /// </summary>
    public string Title => _title();

    /// <summary>
    /// Столбец типа сигнала той же стороны – задан у столбцов типа канала.
    /// </summary>
    public IoColumn? SignalTypeOfItsSide { get; }

    /// <summary>
    /// Является ли заголовок заголовком тега.
    /// </summary>
    public static bool IsTag(string header) {
        Guard.ThrowIf.Argument.IsNull(header, nameof(header));
        // Tag headers belong to no column in All, so they are matched separately.
        return IsOneOf(AsuAddinLocalizationDictionary.ЗаголовкиТега, header);
    }

    /// <summary>
    /// Является ли заголовок общим заголовком «Тип сигнала».
    /// </summary>
    public static bool IsBareSignalType(string header) {
        Guard.ThrowIf.Argument.IsNull(header, nameof(header));
        // The general signal-type header names neither side, so no single column claims it.
        return IsOneOf(AsuAddinLocalizationDictionary.ЗаголовокТипаСигнала, header);
    }

    /// <summary>
    /// Является ли заголовок заголовком этого столбца. Сравнивается свёрнутый
    /// текст заголовка.
    /// </summary>
    public bool IsNamed(string header) {
        Guard.ThrowIf.Argument.IsNull(header, nameof(header));
        // Matching uses folded text, so two columns whose variants fold to the same text would
        // both claim one header.
        return IsOneOf(this._headers, header);
    }

    /// <summary>
    /// Значение столбца в строке таблицы.
    /// </summary>
    public string ValueOf(AsuSignalListRecord record) {
        Guard.ThrowIf.Argument.IsNull(record, nameof(record));
        // The value is read from the record as is; comparison rules and folding apply only later.
        return _value(record);
    }

    /// <summary>
    /// Совпадает ли значение таблицы со значением проекта. Пустое значение
    /// таблицы совпадает только с пустым значением проекта.
    /// </summary>
    public bool Alike(string table, string project) {
        Guard.ThrowIf.Argument.IsNull(table, nameof(table));
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        // An empty table value is checked against emptiness of the project value, so the column's
        // own rule only ever sees a non-empty table value.
        return IoText.IsNone(table) ? IoText.IsNone(project) : _alike(table, project);
    }

    /// <summary>
    /// Объект, в котором значение столбца сигнала и держится.
    /// </summary>
    public IDbObject? MendedIn(DeviceConnection signal) {
        // Null means the value has no separate object to edit.
        return _mendedIn(signal);
    }

    private static bool IsOneOf(AsuAddinLocalizationDictionary headers, string header) {
        var folded = IoText.Fold(header);
        // Each header string from the dictionary may list several variants separated by '|'; a
        // header that folds to empty never matches, even if a variant is empty too.
        return folded.Length > 0
               && headers.GetLocalizedString().Split(HeaderSeparator).Any(name => IoText.Fold(name) == folded);
    }

    /// <summary>
    /// Адрес совпадает, если в проекте он не задан или совпадает его номер.
    /// </summary>
    private static bool SameAddress(string table, string project) {
        // An address not set in the project accepts any table value; otherwise the two are
        // compared as numbers.
        return IoText.IsNone(project) || IoText.SameNumber(table, project);
    }

    /// <summary>
    /// Значение столбца хранится в шаблоне узла сигнала.
    /// </summary>
    private static IDbObject? InTemplate(DeviceConnection signal) {
        // Name, connection scheme, limits and unit are stored on the signal node's template, so
        // editing them affects every signal sharing that template.
        return signal.Node.Template;
    }

    /// <summary>
    /// Значение столбца хранится в устройстве сигнала.
    /// </summary>
    private static IDbObject? InCatalog(DeviceConnection signal) {
        // Field-side types and the static characteristic are stored on the device of the signal.
        return signal.Device;
    }

    /// <summary>
    /// Значение столбца не связано с отдельным объектом для правки.
    /// </summary>
    private static IDbObject? InProject(DeviceConnection signal) {
        // Controller, cabinet, address, channel and controller-side type columns return no object,
        // so their values have no single place to edit.
        return null;
    }

    /// <summary>
    /// Имя сигнала.
    /// </summary>
    public static IoColumn Name { get; } = new(
        static () => AsuDbLocalizationDictionary.ОбозначениеСигнала.GetLocalizedString(),
        AsuAddinLocalizationDictionary.ЗаголовкиНаименования,
        record => record.SignalName,
        IoText.SameText,
        InTemplate);

    /// <summary>
    /// Тип сигнала на полевом устройстве.
    /// </summary>
    public static IoColumn FieldSignalType { get; } = new(
        static () => AsuAddinLocalizationDictionary.ТипСигналаНаПолевомУстройстве.GetLocalizedString(),
        AsuAddinLocalizationDictionary.ЗаголовкиТипаСигналаНаПолевомУстройстве,
        record => record.FieldSignalType,
        IoText.SameList,
        InCatalog);

    /// <summary>
    /// Тип канала на полевом устройстве.
    /// </summary>
    public static IoColumn FieldChannelType { get; } = new(
        static () => AsuAddinLocalizationDictionary.ТипКаналаНаПолевомУстройстве.GetLocalizedString(),
        AsuAddinLocalizationDictionary.ЗаголовкиТипаКаналаНаПолевомУстройстве,
        record => record.FieldChannelType,
        IoText.SameText,
        InCatalog,
        FieldSignalType);

    /// <summary>
    /// Схема подключения.
    /// </summary>
    private static IoColumn ConnectionScheme { get; } = new(
        static () => AsuDbLocalizationDictionary.СхемаПодключения.GetLocalizedString(),
        AsuAddinLocalizationDictionary.ЗаголовкиСхемыПодключения,
        record => record.ConnectionScheme,
        IoText.SameText,
        InTemplate);

    /// <summary>
    /// Нижний предел сигнала.
    /// </summary>
    public static IoColumn LowerLimit { get; } = new(
        static () => AsuDbLocalizationDictionary.НижнийПределИзмерения.GetLocalizedString(),
        AsuAddinLocalizationDictionary.ЗаголовкиНижнегоПредела,
        record => record.LowerLimit,
        IoText.SameNumber,
        InTemplate);

    /// <summary>
    /// Верхний предел сигнала.
    /// </summary>
    public static IoColumn UpperLimit { get; } = new(
        static () => AsuDbLocalizationDictionary.ВерхнийПределИзмерения.GetLocalizedString(),
        AsuAddinLocalizationDictionary.ЗаголовкиВерхнегоПредела,
        record => record.UpperLimit,
        IoText.SameNumber,
        InTemplate);

    /// <summary>
    /// Единица измерения сигнала.
    /// </summary>
    public static IoColumn MeasureUnit { get; } = new(
        static () => AsuDbLocalizationDictionary.ЕдиницаИзмерения.GetLocalizedString(),
        AsuAddinLocalizationDictionary.ЗаголовкиЕдиницыИзмерения,
        record => record.MeasureUnit,
        IoText.SameUnit,
        InTemplate);

    /// <summary>
    /// Статическая характеристика сигнала.
    /// </summary>
    public static IoColumn StaticCharacteristic { get; } = new(
        static () => AsuDbLocalizationDictionary.СтатическаяХарактеристика.GetLocalizedString(),
        AsuAddinLocalizationDictionary.ЗаголовкиНСХ,
        record => record.StaticCharacteristic,
        IoText.SameText,
        InCatalog);

    /// <summary>
    /// Позиция контроллера или модуля.
    /// </summary>
    private static IoColumn ControllerPosition { get; } = new(
        static () => AsuAddinLocalizationDictionary.ПозицияКонтроллераИлиМодуля.GetLocalizedString(),
        AsuAddinLocalizationDictionary.ЗаголовкиПозицииКонтроллера,
        record => record.ControllerPosition,
        IoText.SameText,
        InProject);

    /// <summary>
    /// Позиция шкафа.
    /// </summary>
    private static IoColumn CabinetPosition { get; } = new(
        static () => AsuDbLocalizationDictionary.ПозицияШкафа.GetLocalizedString(),
        AsuAddinLocalizationDictionary.ЗаголовкиПозицииШкафа,
        record => record.CabinetPosition,
        IoText.SameText,
        InProject);

    /// <summary>
    /// Адрес в сети.
    /// </summary>
    public static IoColumn Address { get; } = new(
        static () => ObjectLibOpsLocalizationDictionary.ЛогическийАдрес.GetLocalizedString(),
        AsuAddinLocalizationDictionary.ЗаголовкиАдреса,
        record => record.Address,
        SameAddress,
        InProject);

    /// <summary>
    /// Номер канала.
    /// </summary>
    private static IoColumn Channel { get; } = new(
        static () => AsuAddinLocalizationDictionary.НомерКанала.GetLocalizedString(),
        AsuAddinLocalizationDictionary.ЗаголовкиНомераКанала,
        record => record.Channel,
        IoText.SameNumber,
        InProject);

    /// <summary>
    /// Тип сигнала на контроллере.
    /// </summary>
    public static IoColumn ChannelSignalType { get; } = new(
        static () => AsuAddinLocalizationDictionary.ТипСигналаНаКонтроллере.GetLocalizedString(),
        AsuAddinLocalizationDictionary.ЗаголовкиТипаСигналаНаКонтроллере,
        record => record.ChannelSignalType,
        IoText.SameList,
        InProject);

    /// <summary>
    /// Тип канала на контроллере.
    /// </summary>
    public static IoColumn ChannelType { get; } = new(
        static () => AsuAddinLocalizationDictionary.ТипКаналаНаКонтроллере.GetLocalizedString(),
        AsuAddinLocalizationDictionary.ЗаголовкиТипаКаналаНаКонтроллере,
        record => record.ChannelType,
        IoText.SameText,
        InProject,
        ChannelSignalType);

    /// <summary>
    /// Все столбцы в порядке вывода сверки.
    /// </summary>
    public static ImmutableArray<IoColumn> All { get; } = ImmutableArray.Create(
        Name,
        FieldChannelType,
        FieldSignalType,
        ConnectionScheme,
        LowerLimit,
        UpperLimit,
        MeasureUnit,
        StaticCharacteristic,
        ControllerPosition,
        CabinetPosition,
        Address,
        Channel,
        ChannelType,
        ChannelSignalType);
}
