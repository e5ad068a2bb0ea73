/*
 * Wraps one cable on a span between two devices as a row of the cables hierarchy tree, and uses
 * the span key as the row key. Display text, the property object and context menus are all
 * produced on demand from the held cable and the shared services. The row keeps no state of its
 * own beyond its two keys. Through the Cables property it hands its single cable to code that
 * gathers cables from selected rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;

using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Cabling;

/// <summary>
///     Кабель на трассе между двумя устройствами — строка иерархии вкладки *Кабели*.
/// </summary>
public sealed class CableSpanTreeItem : Item, ICableLineRow, ICablesRow
{
    private readonly CableOfLine _cable;

    private readonly CableTreeServices _services;

    internal CableSpanTreeItem(CableOfLine cable, TreeRowKey parentKey, CableTreeServices services)
    {
        // Both arguments are required, and a null cable or a null services object throws before
        // any key is derived.
        Guard.ThrowIf.Argument.IsNull(cable);
        Guard.ThrowIf.Argument.IsNull(services);
        _cable = cable;
        _services = services;
        // The row key is derived from the span key alone, and the parent key is stored as given
        // without any check.
        Key = CableRowKeys.Of(cable.Span.Key);
        ParentKey = parentKey;
    }

    /// <inheritdoc />
    public override string Text => string.Format(CultureInfo.CurrentCulture, LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.Кабель_0_От_1_До_2_), _cable.Number, _cable.Span.From.Title, _cable.Span.To.Title);

    /// <inheritdoc />
    public override IEnumerable<Enum> Images => Array.Empty<Enum>();

    /// <inheritdoc />
    public TreeRowKey Key { get; }

    /// <inheritdoc />
    public TreeRowKey? ParentKey { get; }

    /// <inheritdoc />
    public CableLineKey? CableLine => _cable.Line.Key;

    /// <inheritdoc />
    public CableSpanKey? CableSpan => _cable.Span.Key;

    /// <summary>Кабель строки — одна трасса и её линия.</summary>
    public ImmutableArray<CableOfLine> Cables => ImmutableArray.Create(_cable);

    /// <inheritdoc />
    public object CreateProperties()
    {
        // Properties are delegated to the services' row builder for this cable on every call, and
        // nothing is cached here.
        return _services.Rows.RowOf(_cable);
    }

    /// <inheritdoc />
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
        return _services.Menu.Of(this, isReadOnly);
    }

    /// <inheritdoc />
    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
    {
        Guard.ThrowIf.Argument.IsNull(selectedObjects);
        // With several rows selected, the menu is built from the whole selection rather than from
        // this row. A null list throws first.
        return _services.Menu.Of(selectedObjects.ToImmutableArray(), isReadOnly);
    }
}
