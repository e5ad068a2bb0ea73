using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

using Guard;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Systems;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Rows;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Systems;

/// <summary>The stored system element shown as a project tree row.</summary>
public sealed class SystemElementTreeItem : ItemComposite, IElementRow, IProjectRow, IKeyedRow<TreeRowKey>,
                                            ICabinetHostRow, IBranchRow, ISignalRow, IDeletableRow
    {
    /// <summary>
    /// The model is read on every query rather than cached, so the row's parent, delete question
    /// and signals follow later edits.
    /// </summary>
    private readonly AsuProjectModel _model;
    private readonly IEditorDialogs _dialogs;
    private readonly CommandMenu     _menu;

    /// <summary>Starts a new instance, opened on a stored system element.</summary>
    /// <param name="element">The element, never <see langword="null"/>.</param>
    /// <param name="services">The editor services, never <see langword="null"/>.</param>
    /// <exception cref="ArgumentNullException"><paramref name="element"/> or
    /// <paramref name="services"/> is <see langword="null"/>.</exception>
    public SystemElementTreeItem(DbAsuSystemElement element, RowServices services)
        {
        ThrowIf.Argument.IsNull(element);
        ThrowIf.Argument.IsNull(services);

        // The element is the row's identity: its key, container, cabinet host and branch all come
        // from it.
        Element = element;
        _model    = services.Model;
        _dialogs  = services.Dialogs;
        // The menu is shared with other rows, so the context menu is built from the same commands
        // for every row.
        _menu     = services.Menu;
        }

    /// <summary>The stored system element of the row.</summary>
    public DbAsuSystemElement Element { get; }

    #region IItem members

    /// <summary><inheritdoc cref="IItem.Text" /></summary>
    public override string Text => Element.DisplayTitle();

    /// <summary><inheritdoc cref="IItem.Images" /></summary>
    public override IEnumerable<Enum> Images => new List<Enum> { SystemElementKindImages.Image(Element.Kind) };

    #endregion

    #region IProjectRow members

    /// <summary><inheritdoc cref="IProjectRow.Key" /></summary>
    public TreeRowKey Key => Element.Key();

    /// <summary><inheritdoc cref="IProjectRow.ParentKey" /></summary>
    public TreeRowKey? ParentKey => _model.Systems.ParentOf(Element)?.Key();

    #endregion

    #region IElementRow members

    /// <summary><inheritdoc cref="IElementRow.Container" /></summary>
    public DbAsuSystemElement Container => Element;

    #endregion

    #region ICabinetHostRow members

    /// <summary><inheritdoc cref="ICabinetHostRow.ElementForCabinet" /></summary>
    public DbAsuSystemElement ElementForCabinet => Element;

    #endregion

    #region IBranchRow members

    /// <summary><inheritdoc cref="IBranchRow.Branch" /></summary>
    public Branch? Branch => Branch.Of(Element);

    #endregion

    #region ISignalRow members

    /// <summary><inheritdoc cref="ISignalRow.Devices" /></summary>
    public ImmutableArray<NodeDevice> Devices => Children.OfType<ISignalRow>().SelectMany(child => child.Devices)
                                                         .ToImmutableArray();

    /// <summary><inheritdoc cref="ISignalRow.Signals" /></summary>
    public ImmutableArray<DeviceConnection> Signals => Children.OfType<ISignalRow>().SelectMany(child => child.Signals)
                                                               .ToImmutableArray();

    #endregion

    #region IProjectRow members

    /// <summary><inheritdoc cref="IProjectRow.ExpandedByDefault" /></summary>
    public bool ExpandedByDefault => true;

    /// <summary><inheritdoc cref="IDeletableRow.CanDelete" /></summary>
    public bool CanDelete => true;

    /// <summary><inheritdoc cref="IDeletableRow.CanDeleteWithOthers" /></summary>
    public bool CanDeleteWithOthers => true;

    /// <summary><inheritdoc cref="IDeletableRow.DeleteQuestion" /></summary>
    public string DeleteQuestion => string.Format(LocalizationManagerExtension.GetLocalizedString(DeletesContent
                                                                   ? AsuProjectEditorLocalizationDictionary.УдалитьСистемуСодержимым
                                                                   : AsuProjectEditorLocalizationDictionary.УдалитьСистему),
                                                   Text);

    /// <summary><inheritdoc cref="IDeletableRow.DeletesContent" /></summary>
    public bool DeletesContent => _model.Systems.ChildrenOf(Element).Any()
                                  || _model.Nodes.NodesOf(Element).Any()
                                  || _model.CabinetDevices.DevicesOf(Element).Any()
                                  || HoldsControllersOfNodes();

    /// <summary>A cabinet of the element may hold controllers of nodes.</summary>
    private bool HoldsControllersOfNodes()
        => _model.Cabinets.Layout().Cabinets.Any(contents => contents.Element.DbId == Element.DbId &&
                                                             !contents.NodeControllers.IsEmpty);

    /// <summary><inheritdoc cref="IProjectRow.CreateProperties" /></summary>
    public object CreateProperties() => new SystemElementProperties(_model, Element, _dialogs);

    /// <summary><inheritdoc cref="IDeletableRow.Delete" /></summary>
    public bool Delete() => _model.Systems.Delete(Element);

    #endregion

    #region ItemComposite members

    /// <summary><inheritdoc cref="IItem.GetMenuItems(bool)" /></summary>
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        => _menu.Of(this, isReadOnly);

    /// <summary><inheritdoc cref="IItem.GetMenuItems(bool, List{IItem})" /></summary>
    /// <exception cref="ArgumentNullException"><paramref name="selectedObjects"/> is
    /// <see langword="null"/>.</exception>
    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(
        bool           isReadOnly,
        List<IItem>    selectedObjects)
        {
        // The multi-selection menu covers all selected rows, not just this one, which is why it
        // takes the whole list.
        ThrowIf.Argument.IsNull(selectedObjects);

        // The list is copied into an immutable array, so later changes to the caller's list do not
        // reach the menu.
        return _menu.Of(selectedObjects.ToImmutableArray(), isReadOnly);
        }

    #endregion

        /// <inheritdoc/>
        ImmutableArray<DeviceConnection> ISignalRow.SignalsToMove => ImmutableArray<DeviceConnection>.Empty;

        /// <inheritdoc/>
        DeviceConnection? ISignalRow.Signal => null;
    }
