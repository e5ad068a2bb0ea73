using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.ASU.ProjectEditor.Cabling;

/// <summary>
/// Строка таблицы кабелей: номер, тип кабеля, начало, конец, длина, длина с запасом,
/// ручная подстановка и состояние. Отображает модель <see cref="CableOfLine"/>.
/// </summary>
public sealed class CableRow : CableProperties
{
    /// <summary>
    /// Ключ строки в аккордеоне.
    /// </summary>
    internal TreeRowKey Key { get; init; }

    /// <summary>
    /// Кабель проекта, из которого составлена строка.
    /// </summary>
    internal CableOfLine Source { get; init; } = null!;

    /// <summary>
    /// Задаёт поля кабеля строки.
    /// </summary>
    internal void CableBy(CableFields fields)
    {
        // Rows are built with an object initializer, so the cable fields are set afterwards
        // through this call rather than through init.
        Guard.ThrowIf.Argument.IsNull(fields);
        Cable = fields;
    }

    #region Свойства

    /// <inheritdoc />
    [ColumnInfo(Name = nameof(Number), Text = WireCommonLocalizationDictionary.Номер, ColumnNumber = 0, ReadOnly = true)]
    public string Number { get; init; } = string.Empty;

    /// <inheritdoc />
    [ColumnInfo(Name = nameof(CableType), Text = WireCommonLocalizationDictionary.Тип_кабеля_R_, ColumnNumber = 1, ReadOnly = true)]
    public string CableType { get; init; } = string.Empty;

    /// <inheritdoc />
    [ColumnInfo(Name = nameof(Start), Text = AsuProjectEditorLocalizationDictionary.Начало, ColumnNumber = 2, ReadOnly = true)]
    public string Start { get; init; } = string.Empty;

    /// <inheritdoc />
    [ColumnInfo(Name = nameof(End), Text = AsuProjectEditorLocalizationDictionary.Конец, ColumnNumber = 3, ReadOnly = true)]
    public string End { get; init; } = string.Empty;

    /// <summary>
    /// Длина, м. Единственный источник — трассировка пролёта; пока трассировки нет, пусто.
    /// </summary>
    [ColumnInfo(Name = nameof(Length), Text = AsuProjectEditorLocalizationDictionary.Длина_М, ColumnNumber = 4, ReadOnly = true)]
    public string Length { get; init; } = string.Empty;

    /// <summary>
    /// Длина с запасом, м.
    /// </summary>
    [ColumnInfo(Name = nameof(LengthWithReserve), Text = AsuProjectEditorLocalizationDictionary.СЗапасом_М, ColumnNumber = 5, ReadOnly = true)]
    public string LengthWithReserve { get; init; } = string.Empty;

    /// <summary>
    /// Ручная подстановка длины, м. Пусто, пока подстановки нет.
    /// </summary>
    [ColumnInfo(Name = nameof(Manual), Text = AsuProjectEditorLocalizationDictionary.Вручную_М, ColumnNumber = 6, ReadOnly = true)]
    public string Manual { get; init; } = string.Empty;

    /// <summary>
    /// Состояние маршрута пролёта.
    /// </summary>
    [ColumnInfo(Name = nameof(State), Text = AsuProjectEditorLocalizationDictionary.Состояние, ColumnNumber = 7, ReadOnly = true)]
    public string State { get; init; } = string.Empty;

    #endregion
}
