using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Cabling;

/// <summary>
/// Свойства группы кабельных линий, которые исходят от одной точки.
/// </summary>
public sealed class CableGroupProperties
{
    /// <summary>
    /// Создает свойства группы.
    /// </summary>
    /// <param name="start">Точка начала.</param>
    /// <param name="lines">Число линий.</param>
    /// <param name="cables">Число кабелей.</param>
    internal CableGroupProperties(string start, int lines, int cables)
    {
        // Only the start text is checked; the counts are taken as they come, including zero.
        Guard.ThrowIf.Argument.IsNull(start, nameof(start));
        Start = start;
        Lines = lines;
        Cables = cables;
    }

    /// <summary>
    /// Точка начала.
    /// </summary>
    [PropertyOrder(1)]
    [Property(Text = AsuProjectEditorLocalizationDictionary.Начало, ReadOnly = true)]
    public string Start { get; }

    /// <summary>
    /// Число линий, которые исходят от этой точки.
    /// </summary>
    [PropertyOrder(2)]
    [Property(Text = AsuProjectEditorLocalizationDictionary.Линий, ReadOnly = true)]
    public int Lines { get; }

    /// <summary>
    /// Число кабелей в этих линиях.
    /// </summary>
    [PropertyOrder(3)]
    [Property(Text = AsuProjectEditorLocalizationDictionary.Кабелей, ReadOnly = true)]
    public int Cables { get; }
}

/// <summary>
/// Узел дерева, который задает кабельные линии, исходящие от одной точки.
/// </summary>
public sealed class CableGroupTreeItem : ItemComposite, IProjectRow, ICablesRow
{
    private readonly CablePoint _start;
    private readonly CommandMenu _menu;

    /// <summary>
    /// Создает узел.
    /// </summary>
    /// <param name="start">Точка начала линий.</param>
    /// <param name="menu">Контекстное меню.</param>
    internal CableGroupTreeItem(CablePoint start, CommandMenu menu)
    {
        Guard.ThrowIf.Argument.IsNull(start, nameof(start));
        Guard.ThrowIf.Argument.IsNull(menu, nameof(menu));
        _start = start;
        _menu = menu;
        // The key is derived from the start point, so two groups with the same start would share
        // one key.
        Key = CableRowKeys.Of(start);
    }

    /// <summary>
    /// Текст в дереве — само место.
    /// </summary>
    public override string Text => _start.Title;

    /// <summary>
    /// Изображение — шкаф, когда начало этой группы это шкаф.
    /// </summary>
    public override IEnumerable<Enum> Images => new List<Enum>
    {
        _start.IsCabinet ? (Enum)CabinetImages.Cabinet : NodeImages.Node,
    };

    /// <summary>
    /// Ключ.
    /// </summary>
    public TreeRowKey Key { get; }

    /// <summary>
    /// Ключ родителя: у группы его нет.
    /// </summary>
    public TreeRowKey? ParentKey => null;

    /// <summary>
    /// Отображать дочерние элементы раскрытыми.
    /// </summary>
    public bool ExpandedByDefault => true;

    /// <summary>
    /// Все кабели линий группы.
    /// </summary>
    public ImmutableArray<CableOfLine> Cables =>
        Children.OfType<ICablesRow>().SelectMany(row => row.Cables).ToImmutableArray();

    /// <summary>
    /// Свойства для страницы свойств.
    /// </summary>
    public object CreateProperties() => new CableGroupProperties(_start.Title, Children.Count, Cables.Length);

    /// <inheritdoc/>
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) => _menu.Of(this, isReadOnly);

    /// <inheritdoc/>
    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
    {
        Guard.ThrowIf.Argument.IsNull(selectedObjects, nameof(selectedObjects));
        // The menu for a multiple selection is built from a snapshot of the selected objects, not
        // from this item alone.
        return _menu.Of(selectedObjects.ToImmutableArray(), isReadOnly);
    }
}
