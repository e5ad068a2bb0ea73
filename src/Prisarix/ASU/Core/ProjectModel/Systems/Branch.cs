using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Systems;

/// <summary>
///     Ветвь дерева проекта — системный элемент или узел, вместе со своим
///     поддеревом. Перемещается и копируется в другую ветвь как единое целое.
/// </summary>
public abstract class Branch
{
    #region Конструктор
    /// <summary>
    ///     Создаёт ветвь. Наследники определяются только в текущей сборке.
    /// </summary>
    private protected Branch()
    {
    }
    #endregion

    #region Свойства
    /// <summary>
    ///     Возвращает ключ корневой записи ветви.
    /// </summary>
    public abstract ProjectRowKey Key
    {
        get;
    }
    /// <summary>
    ///     Возвращает идентификатор родительской ветви текущей записи.
    /// </summary>
    internal abstract int ParentId
    {
        get;
    }
    #endregion

    #region Функции
    /// <summary>
    ///     Проверяет возможность размещения ветви в указанной целевой ветви.
    /// </summary>
    internal abstract bool FitsInto(DbAsuSystemElement target);
    /// <summary>
    ///     Проверяет принадлежность указанного системного элемента поддереву ветви.
    /// </summary>
    internal abstract bool Holds(ProjectTree tree, DbAsuSystemElement element);
    /// <summary>
    ///     Перемещает ветвь вместе с её поддеревом в указанную целевую ветвь.
    /// </summary>
    internal abstract void MoveInto(DbAsuSystemElement target, BranchPlacement placement, IProjectStore store);
    /// <summary>
    ///     Добавляет элементы поддерева ветви в переданный контейнер.
    /// </summary>
    internal abstract void Gather(ProjectTree tree, BranchContents contents);
    /// <summary>
    ///     Создаёт копии ветви и её поддерева в целевой ветви с заменой обозначений записей при необходимости.
    /// </summary>
    internal abstract Branch CopyIn(BranchCopy copy);
    #endregion

    #region Статические функции
    /// <summary>
    ///     Создаёт ветвь по корневому системному элементу.
    /// </summary>
    public static Branch Of(DbAsuSystemElement element)
    {
        // Null is rejected before a branch is built, so every branch always wraps a real root
        // record.
        Guard.ThrowIf.Argument.IsNull(element);
        // The element overload always yields an element branch and the node overload a node
        // branch; callers choose the kind by the static type they pass.
        return new ElementBranch(element);
    }
    /// <summary>
    ///     Создаёт ветвь по корневому узлу.
    /// </summary>
    public static Branch Of(DbAsuNodeInstance node)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        // Any move or copy then goes through the node branch, whose subtree is its children and
        // cabinets.
        return new NodeBranch(node);
    }
    #endregion
}

/// <summary>
///     Поддерево ветви — её системный элемент или узел, их дети и шкафы.
/// </summary>
internal sealed class BranchContents
{
    #region Свойства
    /// <summary>
    ///     Возвращает системные элементы поддерева ветви.
    /// </summary>
    public List<DbAsuSystemElement> Elements
    {
        // The list is created with the container and has no setter, so Gather implementations add
        // to it and never replace it; an empty subtree leaves it empty, not null.
        get;
    } = new();
    /// <summary>
    ///     Возвращает узлы поддерева ветви.
    /// </summary>
    public List<DbAsuNodeInstance> Nodes
    {
        // Nodes and elements are kept in separate lists, so order is kept only within each kind.
        get;
    } = new();
    /// <summary>
    ///     Возвращает шкафы поддерева ветви.
    /// </summary>
    public List<DbAsuCabinet> Cabinets
    {
        // Cabinets are gathered with the branch, so a move or copy takes them along with the
        // elements and nodes.
        get;
    } = new();
    #endregion
}
