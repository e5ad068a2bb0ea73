using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.ProjectEditor.Signals;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Tables;

/// <summary>
/// Таблицы выбранных строк:
/// <list type="bullet">
///   <item><description>
///     сетка устройств;
///   </description></item>
///   <item><description>
///     сетка сигналов со счетчиком каналов;
///   </description></item>
///   <item><description>
///     свойства выбранного сигнала.
///   </description></item>
/// </list>
/// </summary>
public sealed class TablesPanel : IEditorPanel, INotifyPropertyChanged
{
    #region Поля
    private SignalRowFactory _signalRows = SignalRowFactory.None;
    private NodeDeviceRowFactory _deviceRows = NodeDeviceRowFactory.None;
    private ImmutableArray<IItem> _shown = ImmutableArray<IItem>.Empty;
    #endregion

    #region Свойства
    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Устройства выбранных строк.
    /// </summary>
    public GridRows<NodeDeviceRow> DeviceRows { get; private set; } =
        new GridRows<NodeDeviceRow>(new List<NodeDeviceRow>());

    /// <summary>
    /// Каналы выбранных строк.
    /// </summary>
    public GridRows<SignalRow> SignalRows { get; private set; } =
        new GridRows<SignalRow>(new List<SignalRow>());

    /// <summary>
    /// Выбранный сигнал — тот, чьи свойства показаны. Пусто, когда сигнал
    /// не выбран.
    /// </summary>
    public SignalRow? SelectedSignalRow { get; private set; }

    /// <summary>
    /// Свойства выбранного сигнала.
    /// </summary>
    public object? SelectedProperties => SelectedSignalRow?.Properties;

    /// <summary>
    /// Надпись пустой сетки устройств.
    /// </summary>
    public string DevicesPlaceholder =>
        DeviceRows.Count > 0 ? string.Empty :
        _shown is [IProjectRow row] && row.CanHoldNodes()
            ? EmptyTableText(
                AsuProjectEditorLocalizationDictionary.СтрокаВыбранаИмеетУзлы)
            : EmptyTableText(
                AsuProjectEditorLocalizationDictionary.СтрокаБезУзлов);

    /// <summary>
    /// Надпись пустой сетки сигналов.
    /// </summary>
    public string SignalsPlaceholder =>
        SignalRows.Count > 0 ? string.Empty :
        EmptyTableText(
            AsuProjectEditorLocalizationDictionary.НетСигналов);

    /// <summary>
    /// Подсказка над таблицами.
    /// </summary>
    public GuideTip GuideTip { get; } = GuideTip.Of(
        AsuProjectEditorLocalizationDictionary.УстройстваИСигналы,
        AsuProjectEditorLocalizationDictionary.ПодсказкаТаблиц);

    /// <summary>
    /// Счетчик каналов сетки сигналов.
    /// </summary>
    public string ChannelCounter { get; private set; } = string.Empty;
    #endregion

    #region Команды
    /// <summary>
    /// Until this is called, both factories are the None instances held in the fields.
    /// </summary>
    internal void Use(SignalRowFactory signalRows, NodeDeviceRowFactory deviceRows)
    {
        Guard.ThrowIf.Argument.IsNull(signalRows);
        Guard.ThrowIf.Argument.IsNull(deviceRows);

        _signalRows = signalRows;
        _deviceRows = deviceRows;
    }

    /// <summary>
    /// Собирает сетки заново по строкам, показанным в дереве.
    /// </summary>
    /// <param name="rows">Строки, выбранные сейчас в дереве.</param>
    /// <param name="keepPick">
    /// Оставить выбранный сигнал, если его строка осталась в сетке.
    /// </param>
    public void Show(ImmutableArray<IItem> rows, bool keepPick)
    {
        // The key is read before anything is replaced, because SelectedSignalRow still refers to a
        // row of the old grid; the pick is restored by key since the new grid holds new row
        // objects.
        var pick = keepPick ? SelectedSignalRow?.Key : null;
        var signals = rows.OfType<ISignalRow>().SelectMany(
            row => row.Signals).ToImmutableArray();
        var devices = rows.OfType<ISignalRow>().SelectMany(
            row => row.Devices).ToImmutableArray();

        // Built once and used both for the grid and for finding the kept pick, so the pick is an
        // object that sits in SignalRows.
        var signalRows = _signalRows.RowsOf(signals);

        // _shown must be set before the placeholders are read, since EmptyTableText asks for a row
        // choice only while it is empty.
        _shown = rows;
        DeviceRows = new GridRows<NodeDeviceRow>(
            _deviceRows.RowsOf(devices));
        SignalRows = new GridRows<SignalRow>(signalRows);
        ChannelCounter = SignalRegistry.CounterOf(signals);

        // A kept pick whose key is not among the new rows falls back to null, so the properties
        // pane never shows a signal that left the grid.
        SelectedSignalRow = pick is { } key
            ? signalRows.FirstOrDefault(signal => signal.Key == key)
            : null;

        // Placeholders depend on _shown and on both row counts, so they are raised after all of
        // these are replaced; the view reads SignalRows and SelectedSignalRow together, so both
        // are set before any event fires.
        Raise(
            nameof(DeviceRows), nameof(SignalRows), nameof(ChannelCounter),
            nameof(SelectedSignalRow), nameof(SelectedProperties),
            nameof(DevicesPlaceholder), nameof(SignalsPlaceholder));
    }

    /// <summary>
    /// Снимает выбор сигнала.
    /// </summary>
    public void ReturnToRow() => SelectSignal(null);

    /// <summary>
    /// Выбор строки сетки сигналов.
    /// </summary>
    public void SelectSignal(SignalRow? row)
    {
        // Picking the already chosen row raises nothing, which also stops the loop when the grid
        // reports back the pick the view has just given it.
        if (ReferenceEquals(row, SelectedSignalRow))
        {
            return;
        }

        SelectedSignalRow = row;
        Raise(nameof(SelectedSignalRow), nameof(SelectedProperties));
    }

    /// <summary>
    /// Надпись пустой сетки: пока строки не выбраны — просьба выбрать
    /// строку, иначе переданный текст.
    /// </summary>
    private string EmptyTableText(
        AsuProjectEditorLocalizationDictionary rowHoldsNothing)
    {
        // With no rows shown the grid asks the user to pick a row, whatever the row would hold.
        var key = _shown.IsEmpty
            ? AsuProjectEditorLocalizationDictionary.ВыберитеСтроку
            : rowHoldsNothing;
        return LocalizationManagerExtension.GetLocalizedString(key);
    }

    /// <summary>
    /// Raises one event per name, in the given order.
    /// </summary>
    private void Raise(params string[] propertyNames)
    {
        foreach (var propertyName in propertyNames)
        {
            PropertyChanged?.Invoke(
                this, new PropertyChangedEventArgs(propertyName));
        }
    }
    #endregion
}
