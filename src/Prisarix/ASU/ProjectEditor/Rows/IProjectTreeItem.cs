using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Arrangements;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ASU.ProjectEditor.Systems;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Rows;

namespace Prisarix.ASU.ProjectEditor.Rows;

/// <summary>
/// Элемент в дереве проекта, которому узел отображает свои свойства.
/// </summary>
public interface IProjectTreeItem : IKeyedRow<TreeRowKey>
{
    /// <summary>Текст для отображения узла.</summary>
    string Text { get; }

    /// <summary>Ключ родительского узла дерева.</summary>
    TreeRowKey? ParentKey { get; }

    /// <summary>Сигналы элемента.</summary>
    ImmutableArray<DeviceConnection> Signals { get; }

    /// <summary>Возвращает модель свойств узла.</summary>
    object CreateProperties();

    /// <summary>Элемент проекта, в котором можно разместить шкаф.</summary>
    DbAsuSystemElement? Container => null;

    /// <summary>Возвращает шкаф, если узел относится к нему.</summary>
    DbAsuCabinet? Cabinet => null;

    /// <summary>Возвращает элемент проекта для добавления шкафа.</summary>
    DbAsuSystemElement? ElementForCabinet => Container ?? Cabinet?.Element;

    /// <summary>Возвращает роль модуля, если узел относится к модулю.</summary>
    IModulePlace? ModulePlace => null;

    /// <summary>Возвращает значение, куда расположен модуль. </summary>
    ArrangedKey? Arranged => default;

    /// <summary>Куда подключать сигналы, назначенные на узле дерева.</summary>
    ISignalTarget? SignalTarget => null;

    /// <summary>Возвращает сигналы, которые нужно передвинуть с узла дерева.</summary>
    ImmutableArray<DeviceConnection> SignalsToMove => ImmutableArray<DeviceConnection>.Empty;

    /// <summary>Возвращает устройства, заказанные на узле дерева.</summary>
    ImmutableArray<NodeDevice> Devices => NodeDevices.Of(Signals);

    /// <summary>Может ли узел дерева быть удален.</summary>
    bool CanDelete => false;

    /// <summary>Возвращает текст вопроса об удалении узла дерева.</summary>
    string DeleteQuestion => string.Empty;

    /// <summary>Может ли основной узел быть отключен от внешней сущности.</summary>
    bool CanDisconnect => false;

    /// <summary>
    /// Удаляет узел дерева.
    /// </summary>
    /// <returns>
    /// Возвращает true, если узел удален.
    /// </returns>
    bool Delete() => false;

    /// <summary>
    /// Отключает основной узел от внешней сущности.
    /// </summary>
    /// <returns>
    /// Возвращает true, если основной узел отключен.
    /// </returns>
    bool Disconnect() => false;
}
