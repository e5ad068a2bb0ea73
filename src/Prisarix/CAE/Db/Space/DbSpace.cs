/*
 * Models a named group of child elements that is edited from the tree and drawn as one graphic.
 * The add command, offered only when editable, asks the database proxy for an object, refuses a
 * choice that would make the group contain itself, and appends a DbSpaceElement numbered from
 * LastElementId. OnRefresh renumbers missing or repeated element numbers so that counter stays
 * above all of them, and Db3dView merges the placed graphics of the children under a re-entry
 * flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.Data;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

using IDataObject = Prisarix.Data.IDataObject;

namespace Prisarix.CAE.Db.Space;

/// <summary>
/// <see cref="DbSpace"/> — группы оборудования (материалов)
/// </summary>
[ItemSerializable]
public class DbSpace : DbKit, IDbSpace, IDbGraphicProvider, IObjectWithDimensions
{

    /// <summary>
    /// Set only while Db3dView gathers child graphics; if a child's graphic provider leads back to
    /// this space, the nested read returns an empty graphic instead of recursing without end.
    /// </summary>
    private bool _getDb3dViewInProgress;

    /// <summary>
    /// Уникальный идентификатор <see cref="DbSpace"/>, независимый от интерфейса.
    /// </summary>
    public SpaceId SpaceId { get; } = SpaceIdFactory.GetNewId();

    /// <summary>
    /// Название <see cref="DbSpace"/>.
    /// </summary>
    [PropertyOrder(100)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Name, Name = "Name", Main = true, Category = PlatformLocalizationDictionary.General)]
    [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter), true)]
    public override string DbName
    {
        get => _dbName;
        set
        {
            _dbName = value;
            // Text is given the same value on every set, so both properties read alike afterwards.
            this.Text = value;
        }
    }

    /// <summary>
    /// Starts empty so DbName reads as an empty string rather than null before the first
    /// assignment.
    /// </summary>
    private string _dbName = string.Empty;

    /// <summary>
    /// Получение пунктов меню.
    /// </summary>
    /// <param name="isReadOnly">Только для чтения.</param>
    /// <returns>Пункты меню.</returns>
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
        var result = new List<ContextMenuCommandItem>();
        if (isReadOnly == false)
        {
            var addItemCommand = new ContextMenuCommandItem("_addItem", PlatformLocalizationDictionary.AddItem, Platform.Images.AddItem, null);
            addItemCommand.ClickDelegate = AddElementClick;
            result.Add(addItemCommand);
        }
        return result;
    }

    /// <summary>
    /// Добавление элемента в группу.
    /// </summary>
    /// <param name="args">Аргументы клика по пункту меню.</param>
    private void AddElementClick(MenuItemClickEventArgs args)
    {
        this.AddNewElementClick();
    }

    /// <summary>
    /// Тип добавляемого сабжа.
    /// </summary>
    protected virtual Type SpaceElementType => typeof(IDbGraphicProvider);

    /// <summary>
    /// Добавление нового сабжа.
    /// </summary>
    private void AddNewElementClick()
    {
        var databaseProxyComponent = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>();
        var types = new List<Type>();
        // The selection is limited to SpaceElementType, which derived spaces can override to
        // narrow what may be picked.
        types.Add(SpaceElementType);

        if (!databaseProxyComponent.TrySelectDbObjectFromTables(types, null, this.DataSource, out var selectedSubject))
        {
            return;
        }

        if (selectedSubject is not IDbObject dbObject)
        {
            return;
        }

        // Rejects picking this space itself, or any object whose space already holds, at any
        // depth, an element pointing back here.
        if (this.HasRecursion(dbObject))
        {
            return;
        }

        var dataTypeSource = this.DataSource.DataTypedSources[dbObject.GetType()];
        // The pre-increment keeps numbers unique and rising: with LastElementId at 5 the new
        // element gets 6 and the counter is left at 6.
        var element = new DbSpaceElement()
        {
            ElementId = ++this.LastElementId,
        };
        this.Children.Add(element);

        element.UtilityTypeId = dataTypeSource.Name;
        element.DbId = dbObject.DbId;
        element.UtilityObject = dbObject;

        this.OnStructureChanged();
    }

    /// <summary>
    /// Example: space A holds an element for space B; picking A while editing B fails the direct
    /// check, then A's recursive items contain an element whose object equals B, so the result is
    /// true.
    /// </summary>
    private bool HasRecursion(IDbObject dbObject)
    {
        if (this.IsEqualDbObjects(this, dbObject))
        {
            return true;
        }

        var foundSpace = dbObject as IDbSpace;
        if (foundSpace == null && dbObject is IDbSpaceProvider spaceProvider)
        {
            foundSpace = spaceProvider.Space;
        }

        // GetItemsRecursive tracks visited spaces by reference, so a cycle already stored in the
        // data does not make this search loop.
        if (foundSpace != null
            && foundSpace
                .GetItemsRecursive()
                .OfType<DbSpaceElement>()
                .Any(i => IsEqualDbObjects(this, i.UtilityObject)))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Matches by exact runtime type and DbId, not by reference: two separately loaded copies of
    /// one record match, a derived type with the same DbId does not, and a null right side never
    /// does.
    /// </summary>
    private bool IsEqualDbObjects(IDbIdProvider dbObjectLeft, IDbIdProvider? dbObjectRight)
    {
        if (dbObjectRight == null)
        {
            return false;
        }

        if (dbObjectLeft.GetType() != dbObjectRight.GetType())
        {
            return false;
        }

        if (dbObjectLeft.DbId != dbObjectRight.DbId)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Последний добавленный идентификатор элемента <see cref="DbSpace"/>.
    /// </summary>
    [DatabaseSerializable]
    public int LastElementId { get; set; } = 0;

    /// <summary>
    /// Element numbers are repaired after every refresh, because children may carry zero, negative
    /// or repeated numbers.
    /// </summary>
    protected override void OnRefresh()
    {
        base.OnRefresh();
        this.AssignMissingElementIds();
    }

    private void AssignMissingElementIds()
    {
        var items = this.Children.OfType<DbSpaceElement>().ToList();
        foreach (var item in items)
        {
            this.LastElementId = Math.Max(this.LastElementId, item.ElementId);
        }
        var seenIds = new HashSet<int>();
        foreach (var item in items)
        {
            // Example: numbers 3, 0, 3 with counter 1 give counter 3 after the first pass; then 3
            // is kept, 0 becomes 4 and the second 3 becomes 5.
            if (item.ElementId <= 0 || !seenIds.Add(item.ElementId))
            {
                item.ElementId = ++this.LastElementId;
                // Recording the new number makes a later element that already carries it count as
                // a duplicate and get renumbered too.
                seenIds.Add(item.ElementId);
            }
        }
    }

    /// <summary>
    /// Сохранить <see cref="DbSpace"/>.
    /// </summary>
    public void SaveSpace()
    {
        (this.DataObject as IItemObject)?.SaveObject(this);
    }

    #region ObjectWithDimensions

    /// <inheritdoc/>
    public double Width => default;

    /// <inheritdoc/>
    public double Height => default;

    /// <inheritdoc/>
    public double Depth => default;

    #endregion // ObjectWithDimensions

    #region IDbGraphicProvider

    /// <summary>
    /// Builds a new DbSpaceGraphics on each read; the finally block clears the re-entry flag even
    /// if a child throws, so later reads are not stuck returning empty graphics.
    /// </summary>
    public IDbGraphic Db3dView
    {
        get
        {
            var entities = new List<IShellEntity>();
            if (_getDb3dViewInProgress)
            {
                return new DbSpaceGraphics(entities);
            }

            try
            {
                _getDb3dViewInProgress = true;

                var items = this.Children
                    .OfType<IDbSpaceElementItem>()
                    .ToList();

                foreach (var item in items)
                {
                    var itemEntities = item?.GraphicProvider?.Db3dView?.GraphicView?.Entities;
                    if (itemEntities == null)
                    {
                        continue;
                    }

                    entities.AddRange(item.GetGraphics());
                }
            }
            finally
            {
                _getDb3dViewInProgress = false;
            }
            return new DbSpaceGraphics(entities);
        }
    }

    /// <summary>
    /// First refreshes the spaces behind children whose DbIdType is DbOpeningKit, then asks every
    /// child to reload its own graphic provider.
    /// </summary>
    public void UpdateGraphicProvider()
    {
        // Если был добавлен рекурсивный сабж, то не обновлять pgv, чтобы избежать бесконечной рекурсии при просмотре модели
        var elements = this.Children.OfType<IDbSpaceElementItem>().ToList();
        foreach (var subSpace in elements
            .Where(e => e?.DbIdType == typeof(DbDevice.Opening.DbOpeningKit))
            .ToList())
        {
            var dbObject = (subSpace as DbMaterialSet.DbUtilityUnit)?.UtilityObject;
            if (dbObject is null || this.HasRecursion(dbObject))
            {
                continue;
            }

            subSpace.AsSpace()?.UpdateGraphicProvider();
        }

        foreach (var element in elements)
        {
            element?.UpdateGraphicProvider();
        }
    }

    #endregion // IDbGraphicProvider

    #region IDbSpace

    public IReadOnlyList<IDbSpaceItem> Items => this.Children.OfType<IDbSpaceItem>().ToList();

    public IReadOnlyList<IDbSpaceItemInstance<IDbSpaceItem>> Instances
    {
        get
        {
            var result = new List<IDbSpaceItemInstance<IDbSpaceItem>>();
            foreach (var item in this.Items)
            {
                var instance = item.GetItemInstance();
                result.Add(instance);
            }
            return result;
        }
    }

    #endregion // IDbSpace

}
