using Prisarix.ASU.Core.ProjectModel.Arrangements;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.Core.ProjectModel.Catalog;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Schemes;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Spatial;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Systems;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.Core.ProjectModel.Undo;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Store;
using System;

namespace Prisarix.ASU.Core.ProjectModel;

/// <summary>Единая модель открытого проекта ASU: разделы проекта поверх общего хранилища и общих кешей
/// дерева, меток, сигналов и раскладки шкафов.</summary>
public sealed class AsuProjectModel
{
    private readonly IProjectStore _store;

    /// <summary>Модель с настройками по умолчанию.</summary>
    /// <param name="store">Хранилище таблиц проекта.</param>
    public AsuProjectModel(IProjectStore store) : this(store, ModelSettings.Default)
    {
        // The chained constructor has already run before this check, so a null store is rejected
        // there first; this line is only reached with a non-null store.
        Guard.ThrowIf.Argument.IsNull(store, nameof(store));
    }

    /// <summary>Модель со значениями, переданными вызывающей стороной.</summary>
    /// <param name="store">Хранилище таблиц проекта.</param>
    /// <param name="settings">Настройки проекта и системы меток.</param>
    public AsuProjectModel(IProjectStore store, ModelSettings settings)
    {
        Guard.ThrowIf.Argument.IsNull(store, nameof(store));
        // Settings is checked member by member because its Project and Marking parts are required,
        // and a failure on either is reported under the settings argument name.
        Guard.ThrowIf.Argument.IsNull(settings.Project, nameof(settings));
        Guard.ThrowIf.Argument.IsNull(settings.Marking, nameof(settings));
        _store = store;
        Settings = settings.Project;
        // The tree cache is built first because the marks, signal and layout caches all read
        // through it; the caches are shared, so every section sees the same cached state.
        var tree = new ProjectTreeCache(store);
        var marking = new ProjectMarksCache(tree, settings.Marking);
        var signals = new SignalRowsCache(tree);
        // The layout cache depends on both the tree and the signal rows, so it has to be created
        // after them.
        var layout = new CabinetLayoutCache(tree, signals, settings);
        Systems = new ProjectSystems(store, tree, settings.Marking);
        Nodes = new ProjectNodes(store, tree, marking, signals);
        Arrangements = new ProjectArrangements(store, tree, layout);
        Wiring = new CabinetWiring(store, tree, layout);
        CabinetDevices = new CabinetDevices(store, tree, layout, marking);
        Cabinets = new ProjectCabinets(store, tree, layout, marking);
        DeviceLinks = new ProjectDeviceLinks(store, tree, layout, new CableLineHeads(store, tree));
        SignalTexts = new ProjectSignalTexts(store, tree);
        SignalActions = new ProjectSignalActions(store, signals);
        NodeParts = new ProjectNodeParts(store, tree);
        // Placeables takes the Arrangements section itself, so Arrangements must be assigned
        // before this line.
        Placeables = new AsuPlaceables(tree, signals, Arrangements, settings.Marking);
        // Territories needs Systems and Placeables already built, and Spatial below needs
        // Territories, which fixes this order.
        Territories = new ProjectTerritories(store, Systems, Placeables);
        Spatial = new SpatialModel(new ProjectSpatialStore(store), Placeables,
            new AsuLevelBuildings(Systems, Territories));
        Cables = new ProjectCables(store, tree, layout, Placeables);
        Branches = new ProjectBranches(store, tree, marking);
        Schemes = new ProjectSchemes(store);
        // Marking gets AsOneStep so that a re-marking across several tables becomes a single
        // history step when a history is present, and runs in place when it is not.
        Marking = new ProjectMarking(store, tree, marking, AsOneStep);
        CatalogUses = new ProjectCatalogUses(tree);
    }

    /// <summary>Модель, изменения которой запоминаются историей команд; все её хранилища берутся из
    /// записывающего слоя истории.</summary>
    /// <param name="history">История команд открытого проекта.</param>
    /// <param name="settings">Настройки проекта и системы меток.</param>
    public AsuProjectModel(ProjectHistory history, ModelSettings settings) : this(StoreOf(history), settings)
    {
        Guard.ThrowIf.Argument.IsNull(history, nameof(history));
        History = history;
    }

    /// <summary>История команд, если проект открыт с её записью; иначе null.</summary>
    public ProjectHistory? History { get; }

    /// <summary>Настройки проекта.</summary>
    public IProjectSettings Settings { get; }

    /// <summary>Расстановка и перестановка меток; изменения вносятся одним шагом истории.</summary>
    public ProjectMarking Marking { get; }

    /// <summary>Системы проекта.</summary>
    public ProjectSystems Systems { get; }

    /// <summary>Узлы проекта.</summary>
    public ProjectNodes Nodes { get; }

    /// <summary>Шкафы.</summary>
    public ProjectCabinets Cabinets { get; }

    /// <summary>Устройства шкафов.</summary>
    public CabinetDevices CabinetDevices { get; }

    /// <summary>Связи устройств шкафов.</summary>
    public ProjectDeviceLinks DeviceLinks { get; }

    /// <summary>Проводка шкафов.</summary>
    public CabinetWiring Wiring { get; }

    /// <summary>Тексты подключения сигналов.</summary>
    public ProjectSignalTexts SignalTexts { get; }

    /// <summary>Действия по сигналам.</summary>
    public ProjectSignalActions SignalActions { get; }

    /// <summary>Части узлов.</summary>
    public ProjectNodeParts NodeParts { get; }

    /// <summary>Структуры и плеи узлов.</summary>
    public ProjectArrangements Arrangements { get; }

    /// <summary>Плеи объектов проекта.</summary>
    public AsuPlaceables Placeables { get; }

    /// <summary>Территории систем.</summary>
    public ProjectTerritories Territories { get; }

    /// <summary>Пространственный слой проекта: плеи и уровни зданий.</summary>
    public SpatialModel Spatial { get; }

    /// <summary>Линии и кабели.</summary>
    public ProjectCables Cables { get; }

    /// <summary>Шлейфы.</summary>
    public ProjectBranches Branches { get; }

    /// <summary>Схемы.</summary>
    public ProjectSchemes Schemes { get; }

    /// <summary>Отчёт об использовании каталога изделий.</summary>
    public ProjectCatalogUses CatalogUses { get; }

    /// <summary>Событие об изменении любой части проекта — таблицы, настроек или системы меток.</summary>
    public event EventHandler? Changed
    {
        add
        {
            // One handler is attached to three sources, so a single edit may raise it more than
            // once; removal has to detach it from the same three sources.
            _store.Changed += value;
            Settings.Changed += value;
            Marking.Settings.Changed += value;
        }
        remove
        {
            _store.Changed -= value;
            Settings.Changed -= value;
            Marking.Settings.Changed -= value;
        }
    }

    /// <summary>Выполняет команду проекта как одну попытку: успех становится шагом истории, неудача откатывается.
    /// Без истории команда выполняется на месте.</summary>
    public bool Attempt(Func<bool> command)
    {
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));
        // Without a history the command's false result is returned as is and nothing is rolled
        // back.
        return History?.Attempt(command) ?? command.Invoke();
    }

    /// <summary>Выполняет действие над несколькими таблицами как один шаг истории, без проверки результата.
    /// Без истории действие выполняется на месте.</summary>
    public void AsOneStep(Action command)
    {
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));
        if (History != null)
        {
            History.AsOneStep(command);
            return;
        }
        command.Invoke();
    }

    /// <summary>Заголовок таблицы строки, если он есть; иначе null.</summary>
    /// <param name="row">Строка таблицы проекта.</param>
    public string? TableTitleOf(IDbObject row)
    {
        Guard.ThrowIf.Argument.IsNull(row, nameof(row));
        return _store.TableTitleOf(row);
    }

    private static IProjectStore StoreOf(ProjectHistory? history)
    {
        // The null check lives here because the history's store is needed in the constructor chain
        // before the body can validate the history.
        return history?.Store ?? throw new ArgumentNullException(nameof(history));
    }
}
