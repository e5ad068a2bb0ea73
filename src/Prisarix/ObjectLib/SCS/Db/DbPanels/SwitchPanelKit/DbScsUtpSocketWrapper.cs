/*
 * Represents one socket module placed in a slot of a switch-panel kit. It links to a socket
 * database object and acts as a space element with a position and three transformation axes. Its
 * graphics are the linked object's 3D view entities transformed by that placement. They are cached
 * until the position, an axis or the linked object changes. Slot counting goes through
 * SwitchPanelKitModuleSizeProvider. Removal from the context menu asks for confirmation and then
 * hands the module to the parent kit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Db.Space;
using Prisarix.CAE.Model.Localization;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.Platform;
using static Prisarix.Platform.Images;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using static Prisarix.ObjectLib.SCS.Db.Images;
using Prisarix.Reflection;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Enum = System.Enum;
using SystemIcons = System.Drawing.SystemIcons;
#pragma warning disable CS0108

namespace Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit;

[ItemSerializable]
public sealed class DbScsUtpSocketWrapper : DbLinkedKitItem<DbScsUtpSocket>, IDbSpaceElementItem, ISpaceItemMatrix3d, IPortModule
{
    /// <summary>
    /// One-based slot of the module in the kit; SlotBitmapAllocator.Free writes 0 here to mark the
    /// module as unplaced.
    /// </summary>
    private int _slotNumber;
    private Point3d _transformationAxeX = Point3d.AxeX;
    private Point3d _transformationAxeY = Point3d.AxeY;
    private Point3d _transformationAxeZ = Point3d.AxeZ;
    private Point3d _position;

    /// <summary>
    /// Null means stale; the next GetGraphics call rebuilds the list from the current placement.
    /// </summary>
    private IReadOnlyList<IShellEntity>? _cachedGraphics;

    [PropertyAttribute(Text = ObjectLibScsLocalizationDictionary.НомерСлотаВПанели, Category = ObjectLibScsLocalizationDictionary.СвойстваСборкиПатчПанели, ReadOnly = true)]
    [DatabaseSerializable]
    public int SlotNumber
    {
        get => _slotNumber;
        set
        {
            _slotNumber = value;
            // Text embeds the slot number, so a slot change must also raise a text change.
            OnTextChanged();
        }
    }

    public bool Moveable => false;

    public int ElementId => 0;

    public override string Text => $"{LinkedDbObject?.DbName} {LinkedDbObject?.PortType} " +
                                   $"[{LocalizationManager.Localize<ObjectLibScsLocalizationDictionary>(ObjectLibScsLocalizationDictionary.Слот)}: {SlotNumber}]";

    public DbSpaceItemType ItemType => DbSpaceItemType.SpaceElement;

    public SpaceItemId ItemId { get; } = SpaceItemIdFactory.GetNewId();

    public IDbSpaceItemInstance<IDbSpaceItem> GetItemInstance()
    {
        // The matrix is built from the current position and axes on every call, so each instance
        // reflects the latest placement.
        return new DbSpaceElementItemInstance(this, new Matrix3d(_position, TransformationAxeX, TransformationAxeY, TransformationAxeZ));
    }

    public IDbSpace? AsSpace()
    {
        // Without a linked object there is no space; otherwise the space holds the linked object
        // with this wrapper as its only item.
        return LinkedDbObject is null
            ? null
            : new DbWrapperSpace(LinkedDbObject, new DbScsUtpSocketWrapper[1] { this });
    }

    [DatabaseSerializable]
    [PropertyAttribute(Text = PlatformLocalizationDictionary.Положение, Category = PlatformLocalizationDictionary.Данные)]
    public Point3d Position
    {
        get => _position;
        set
        {
            // Coordinates within 1e-9 count as equal and keep the cache; for example, a shift of
            // 1e-10 along X does not invalidate the graphics.
            if (Math.Abs(_position.X - value.X) < 1e-9 && Math.Abs(_position.Y - value.Y) < 1e-9 && Math.Abs(_position.Z - value.Z) < 1e-9)
                return;
            _position = value;
            InvalidateGraphics();
        }
    }

    /// <summary>
    /// The axis setters invalidate the cache on every assignment, even when the value is unchanged.
    /// </summary>
    public Point3d TransformationAxeX
    {
        get => _transformationAxeX;
        set
        {
            _transformationAxeX = value;
            InvalidateGraphics();
        }
    }

    public Point3d TransformationAxeY
    {
        get => _transformationAxeY;
        set
        {
            _transformationAxeY = value;
            InvalidateGraphics();
        }
    }

    public Point3d TransformationAxeZ
    {
        get => _transformationAxeZ;
        set
        {
            _transformationAxeZ = value;
            InvalidateGraphics();
        }
    }

    public IDbGraphicProvider? GraphicProvider => LinkedDbObject;

    [PropertyAttribute(Text = PlatformLocalizationDictionary.DbId, Category = PlatformLocalizationDictionary.Данные, HasResetMenuItem = true)]
    [RefreshProperties(RefreshProperties.All)]
    [Editor(typeof(DbIdEditorModal), typeof(UITypeEditor))]
    [TypeConverter(typeof(DbIdConverterWithSelector<DbScsUtpSocketModuleDbIdSelector>))]
    public override int DbId
    {
        get => base.DbId;
        set => base.DbId = value;
    }

    public void UpdateGraphicProvider()
    {
    }

    private void InvalidateGraphics() => _cachedGraphics = null;

    protected override void AfterSetLinkedObject()
    {
        InvalidateGraphics();
    }

    public IEnumerable<IShellEntity> GetGraphics()
    {
        if (_cachedGraphics != null)
            return _cachedGraphics;
        // If any link in the chain is null, an empty array is returned and nothing is cached, so
        // the next call tries again.
        var graphicView = GraphicProvider?.Db3dView?.GraphicView?.Entities;
        if (graphicView == null)
            return Array.Empty<IShellEntity>();
        // ToList materializes the transformed entities once, so later calls reuse them until the
        // cache is invalidated.
        _cachedGraphics = graphicView.Select(e => e.TransformBy(Position, TransformationAxeX, TransformationAxeY, TransformationAxeZ)).ToList();
        return _cachedGraphics;
    }

    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
        var items = new List<ContextMenuCommandItem>();
        if (isReadOnly)
            return items;
        var removeItem = new ContextMenuCommandItem("_remove", PlatformLocalizationDictionary.Удалить, Prisarix.Platform.Images.Remove)
        {
            ClickDelegate = RemoveItem,
        };
        items.Add(removeItem);
        return items;
    }

    private void RemoveItem(MenuItemClickEventArgs eventArgs)
    {
        var msg = string.Format(LocalizationManagerExtension.GetLocalizedString<CaeModelLocalizationDictionary>(CaeModelLocalizationDictionary.ВыВыПодтверждаетеУдалениеЭлементаXX), Text);
        // Only a Yes answer proceeds; with no parent the null-conditional call does nothing.
        if (CwPlatform.ResolveNotNull<IMessageBox>()
                .Show(msg, LocalizationManagerExtension.GetLocalizedString<StudioKitLocalizationDictionary>(StudioKitLocalizationDictionary.БольшеНеПоказывать), MessageBoxButton.YesNo, MessageBoxImage.Question)
            != DialogResult.Yes)
            return;
        ((DbSwitchPanelKit?) Parent)?.RemoveModule(this);
    }

    /// <summary>
    /// An unlinked module reports zero ports.
    /// </summary>
    public int PortsCount => LinkedDbObject?.PortCount ?? 0;

    /// <summary>
    /// Delegates to the same size provider that the kit sums in ActiveSlotsCount, so both counts
    /// agree.
    /// </summary>
    int IPortModule.OccupiedSlotsCount => SwitchPanelKitModuleSizeProvider.GetOccupiedSlotsCount(this);

    /// <inheritdoc />
    public override IEnumerable<Enum> Images
    {
        get
        {
            return new List<Enum>()
            {
                ObjectLib.SCS.Db.Images.Port,
            };
        }
    }
}
