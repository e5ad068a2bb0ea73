using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Cabling;

/// <summary>
/// Свойства кабельной линии.
/// </summary>
public sealed class CableLineProperties : CableProperties
{
    /// <summary>
    /// Создает свойства линии.
    /// </summary>
    /// <param name="line">Линия.</param>
    /// <param name="cable">Кабель.</param>
    internal CableLineProperties(string line, CableFields cable)
    {
        Guard.ThrowIf.Argument.IsNull(line, nameof(line));
        Guard.ThrowIf.Argument.IsNull(cable, nameof(cable));
        Line = line;
        Cable = cable;
    }

    /// <summary>
    /// Линия.
    /// </summary>
    [PropertyOrder(1)]
    [Property(Text = AsuProjectEditorLocalizationDictionary.Линия, ReadOnly = true)]
    public string Line { get; }
}

/// <summary>
/// Узел дерева, который задает кабельную линию.
/// </summary>
public sealed class CableLineTreeItem : ItemComposite, ICableLineRow, IProjectRow, ICablesRow
{
    private readonly CableLine _line;
    private readonly CableTreeServices _services;

    /// <summary>
    /// Создает узел.
    /// </summary>
    /// <param name="line">Кабельная линия.</param>
    /// <param name="parentKey">Ключ группы от ее начала.</param>
    /// <param name="services">Службы дерева.</param>
    internal CableLineTreeItem(CableLine line, TreeRowKey parentKey, CableTreeServices services)
    {
        Guard.ThrowIf.Argument.IsNull(line, nameof(line));
        Guard.ThrowIf.Argument.IsNull(services, nameof(services));
        _line = line;
        _services = services;
        // The key comes from the line's own key, while the parent key is passed in from the group
        // the line is placed under.
        Key = CableRowKeys.Of(line.Key);
        ParentKey = parentKey;
    }

    /// <summary>
    /// Текст в дереве.
    /// </summary>
    public override string Text => _line.Head.Title;

    /// <summary>
    /// Изображение в дереве — кабельная линия.
    /// </summary>
    public override IEnumerable<Enum> Images => new List<Enum>
    {
        CabinetImages.Connect,
    };

    /// <summary>
    /// Ключ.
    /// </summary>
    public TreeRowKey Key { get; }

    /// <summary>
    /// Ключ группы, в которой эта линия лежит.
    /// </summary>
    public TreeRowKey? ParentKey { get; }

    /// <summary>
    /// Ключ линии.
    /// </summary>
    public CableLineKey? CableLine => _line.Key;

    /// <summary>
    /// Ключ отрезка, когда он единственный в линии.
    /// </summary>
    public CableSpanKey? CableSpan => _line.Spans.Length == 1 ? _line.Spans[0].Key : null;

    /// <summary>
    /// Все кабели линии.
    /// </summary>
    public ImmutableArray<CableOfLine> Cables =>
        Children.OfType<ICablesRow>().SelectMany(row => row.Cables).ToImmutableArray();

    /// <summary>
    /// Свойства для страницы свойств.
    /// </summary>
    public object CreateProperties() =>
        new CableLineProperties(_line.Head.Title, _services.Rows.FieldsOf(new RowCable(CableLine, CableSpan)));

    /// <inheritdoc/>
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) => _services.Menu.Of(this, isReadOnly);

    /// <inheritdoc/>
    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
    {
        Guard.ThrowIf.Argument.IsNull(selectedObjects, nameof(selectedObjects));
        // The menu for a multiple selection is built from a snapshot of the selected objects, as
        // for groups.
        return _services.Menu.Of(selectedObjects.ToImmutableArray(), isReadOnly);
    }
}
