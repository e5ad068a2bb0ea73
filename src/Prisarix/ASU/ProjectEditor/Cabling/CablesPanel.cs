/*
 * Holds the state behind the bottom table of the cables tab: the cables of the selected tree rows,
 * the table rows built for them, the picked row, per-type totals and the path of the cable in
 * sight. Show rebuilds all of this from tree rows, while SelectCable changes only the pick and the
 * path. Both raise PropertyChanged so a bound view can redraw. Table rows and lengths depend on a
 * row factory set through Use, and until then the table stays empty and lengths count as not
 * computed. The show-on-plan command asks the project cables service to show the route of the
 * cable in sight.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;

using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Location;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Commands;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Cabling;

/// <summary>
///     Нижняя панель вкладки *Кабели* — таблица <see cref="CableOfLine">кабелей</see> и длин.
/// </summary>
public sealed class CablesPanel : IEditorPanel, INotifyPropertyChanged
{
    private readonly Core.ProjectModel.AsuProjectModel _model;

    private readonly Cables.IProjectCables _cables;

    private readonly Location.IProjectPlans _plans;

    /// <summary>
    /// Null until Use is called, and every reader handles that by building no rows and treating
    /// routes as absent.
    /// </summary>
    private CableRowFactory? _rows;

    /// <summary>
    /// Cables from the latest Show, kept for the path's fallback to a single shown cable.
    /// </summary>
    private ImmutableArray<CableOfLine> _shown = [];

    internal CablesPanel(Core.ProjectModel.AsuProjectModel model, Cables.IProjectCables cables, Location.IProjectPlans plans)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(cables);
        Guard.ThrowIf.Argument.IsNull(plans);
        _model = model;
        _cables = cables;
        _plans = plans;
        // The command can run only while a path is in sight.
        ShowPathCommand = new RelayCommand(_ => ShowPath(), _ => CablePath != null);
    }

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>Выбранная строка кабеля.</summary>
    public CableRow? SelectedCableRow { get; private set; }

    /// <summary>Строки таблицы кабелей.</summary>
    public GridRows<CableRow> CableRows { get; private set; } = new(new List<CableRow>());

    /// <inheritdoc />
    public object? SelectedProperties => SelectedCableRow;

    /// <inheritdoc />
    public GuideTip GuideTip { get; } = GuideTip.Of(AsuProjectEditorLocalizationDictionary.Кабели, AsuProjectEditorLocalizationDictionary.ПодсказкаТаблицыКабелей);

    /// <inheritdoc />
    public string? Placeholder
    {
        get
        {
            // An empty string rather than null is returned when rows exist.
            if (CableRows.Count > 0)
            {
                return string.Empty;
            }
            return LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.ВыберитеСтроку);
        }
    }

    /// <summary>Время расчёта длин, для подсказки над таблицей.</summary>
    public string? CountedAt
    {
        get
        {
            // Without a factory or without computed routes, the tip says the lengths are not
            // counted.
            CableRoutes? routes = _rows?.Routes;
            if (routes == null)
            {
                return LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.ДлиныНеПосчитаны);
            }
            return string.Format(CultureInfo.CurrentCulture, LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.Посчитано_0_), routes.At.ToString("g", CultureInfo.CurrentCulture));
        }
    }

    /// <summary>Итоги по типам кабелей — для текста под таблицей.</summary>
    public ImmutableArray<string> Totals { get; private set; } = ImmutableArray<string>.Empty;

    /// <summary>Путь кабеля на виду — пусто, пока такого кабеля нет.</summary>
    public CablePath? CablePath { get; private set; }

    /// <summary>Команда *Показать на плане*.</summary>
    public ICommand ShowPathCommand { get; }

    /// <summary>Кабель, чей путь показан: выбранный, а без выбора — единственный на экране.</summary>
    private CableOfLine? InSight => SelectedCableRow?.Source ?? (_shown.Length == 1 ? _shown[0] : null);

    /// <summary>Ставит фабрику строк — нужна для сборки таблицы и пути.</summary>
    internal void Use(CableRowFactory rows)
    {
        Guard.ThrowIf.Argument.IsNull(rows);
        _rows = rows;
    }

    /// <summary>Показывает кабели выбранных строк иерархии. Выбор строки сохраняется по её ключу, если его просили сохранить.</summary>
    public void Show(ImmutableArray<IItem> rows, bool keepPick)
    {
        // The key is read before the rows are replaced, because the old row objects are dropped
        // below.
        TreeRowKey? selecting = keepPick ? SelectedCableRow?.Key : null;
        _shown = rows.OfType<ICablesRow>().SelectMany(row => row.Cables).ToImmutableArray();
        CableRowFactory? factory = _rows;
        // Without a factory the cables are still remembered and totaled, but the table gets no
        // rows.
        List<CableRow> built = factory == null? new(): _shown.Select(factory.RowOf).ToList();
        CableRows = new(built);
        // The new row with the same key becomes selected. If no row has that key, or keepPick is
        // false, the pick is cleared.
        SelectedCableRow = selecting == null? null: Enumerable.FirstOrDefault(built, row => row.Key == selecting);
        Totals = CableTotals.Of(_shown, _rows?.Routes);
        // The path is computed after the pick is set, because InSight falls back to the only shown
        // cable when nothing is picked.
        CablePath = PathInSight();
        Raise(nameof(CableRows), nameof(SelectedCableRow), nameof(Placeholder), nameof(CountedAt), nameof(Totals), nameof(CablePath));
    }

    /// <summary>Сбрасывает выбор строки таблицы.</summary>
    public void ReturnToRow()
    {
        SelectCable(null);
    }

    /// <summary>Запоминает выбранную строку таблицы и обновляет путь кабеля на виду.</summary>
    public void SelectCable(CableRow? row)
    {
        // Picking the row that is already selected changes nothing and raises no event.
        if (row == SelectedCableRow)
        {
            return;
        }
        SelectedCableRow = row;
        CablePath = PathInSight();
        Raise(nameof(SelectedCableRow), nameof(SelectedProperties), nameof(CablePath));
    }

    /// <summary>Путь кабеля на виду с запасом длины из настроек проекта.</summary>
    private CablePath? PathInSight()
    {
        CableOfLine? cable = InSight;
        // The reserve is read from the project settings on each call, so a changed setting takes
        // effect on the next pick or Show.
        return cable == null? null: CablePath.Of(cable, _rows?.Routes, CableReserve.Percent(_model.Settings.CableReserve), _plans);
    }

    /// <summary>Показывает трассу кабеля на виду.</summary>
    private void ShowPath()
    {
        // Nothing happens when no path is in sight, even if the command is invoked directly.
        if (CablePath == null)
        {
            return;
        }
        CableOfLine? cable = InSight;
        if (cable != null)
        {
            // Only the span key is passed on to the project cables service.
            _cables.ShowRoute(cable.Span.Key);
        }
    }

    /// <summary>Сообщает о смене свойств.</summary>
    private void Raise(params string[] propertyNames)
    {
        foreach (string name in propertyNames)
        {
            // One event is raised per name, in the given order.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}

/// <summary>Текст состояния кабеля.</summary>
public static class CableSpanStateTexts
{
    /// <summary>Название состояния — для таблицы и подсказок.</summary>
    public static string Text(this CableSpanState state)
    {
        // Each state maps to one localized label. NoPath takes its text from the database
        // library's dictionary, while PathNotFound takes it from the editor's dictionary. Any
        // other value throws.
        return state switch
               {
                   CableSpanState.NotComputed => LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.НеПосчитан),
                   CableSpanState.NoPath => LocalizationManagerExtension.GetLocalizedString(ObjectLib.ASU.Db.Localization.AsuDbLocalizationDictionary.НетПути),
                   CableSpanState.Computed => LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.Оценка),
                   CableSpanState.Done => LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.Проложен),
                   CableSpanState.NotOnPlan => LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.НетНаПлане),
                   CableSpanState.NoRoutes => LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.НетТрасс),
                   CableSpanState.NotDocked => LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.НеПристыкован),
                   CableSpanState.PathNotFound => LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.НетПути),
                   _ => throw new ArgumentOutOfRangeException(nameof(state), state, null)
               };
    }
}
