/*
 * Represents one child of a space that points at a database object and places it with a position
 * and three axes. The same placement builds the matrix handed out by GetItemInstance and moves
 * each entity returned by GetGraphics, which DbSpace.Db3dView merges. UpdateGraphicProvider
 * reloads the referenced object through the database proxy; GraphicProvider and AsSpace then read
 * whatever object is current. A label, when set, prefixes the title.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Graphic;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

using IDataObject = Prisarix.Data.IDataObject;

namespace Prisarix.CAE.Db.Space;

/// <summary>
/// Элемент <see cref="IDbSpace"/>.
/// </summary>
[ItemSerializable]
public sealed class DbSpaceElement : DbUtilityUnit, IDbSpaceElementItem
{

    #region DbUtilityUnit

    /// <summary>
    /// Метка элемента <see cref="DbSpace"/>.
    /// Отображается в <see cref="IDbGraphic"/> <see cref="DbSpace"/>.
    /// </summary>
    [DatabaseSerializable]
    [Property(Text = PlatformLocalizationDictionary.Label, Category = PlatformLocalizationDictionary.Parameters)]
    public string Label
    {
        get => this._label;
        set
        {
            this._label = value;
            // Triggers title recomputation so the new label shows through GetTitleName at once.
            this.TitleNameChanged();
        }
    }
    /// <summary>
    /// Starts null; GetTitleName treats null and empty alike, giving the plain object text.
    /// </summary>
    private string _label;

    /// <summary>
    /// Уникальный идентификатор элемента <see cref="IDbSpace"/>, независимый от интерфейса.
    /// </summary>
    public SpaceItemId ItemId { get; } = SpaceItemIdFactory.GetNewId();

    /// <summary>
    /// Получение экземпляра элемента с матрицей трансформации.
    /// </summary>
    /// <returns>Экземпляр элемента.</returns>
    public IDbSpaceItemInstance<IDbSpaceItem> GetItemInstance()
    {
        var matrix = new Matrix3d(this.Position, this.TransformationAxeX, this.TransformationAxeY, this.TransformationAxeZ);
        return new DbSpaceElementItemInstance(this, matrix);
    }
    /// <summary>
    /// A UtilityObject that is neither a space nor a space provider, or is null, yields null, which
    /// GetItemsRecursive treats as a leaf.
    /// </summary>
    public IDbSpace? AsSpace()
    {
        if (UtilityObject is IDbSpace dbSpace)
        {
            return dbSpace;
        }
        if (UtilityObject is IDbSpaceProvider spaceProvider)
        {
            return spaceProvider.Space;
        }
        return null;
    }

    #endregion // DbUtilityUnit

    #region IDbSpaceElementItem

    /// <summary>
    /// Позиция.
    /// </summary>
    [DatabaseSerializable]
    [Property(Text = PlatformLocalizationDictionary.Position, Category = PlatformLocalizationDictionary.Parameters)]
    public Point3d Position { get; set; }

    /// <summary>
    /// Ось трансформации X.
    /// </summary>
    [DatabaseSerializable]
    public Point3d TransformationAxeX { get; set; } = Point3d.AxeX;

    /// <summary>
    /// Ось трансформации Y.
    /// </summary>
    [DatabaseSerializable]
    public Point3d TransformationAxeY { get; set; } = Point3d.AxeY;

    /// <summary>
    /// Ось трансформации Z.
    /// </summary>
    [DatabaseSerializable]
    public Point3d TransformationAxeZ { get; set; } = Point3d.AxeZ;

    public IDbGraphicProvider? GraphicProvider
    {
        get
        {
            return this.UtilityObject as IDbGraphicProvider;
        }
    }

    /// <summary>
    /// Looks the record up by DbIdType and DbId; when none is found the previous object stays, and
    /// a found object that is not IDbObject clears it to null.
    /// </summary>
    public void UpdateGraphicProvider()
    {
        var id = this.DbId;
        var databaseProxyComponent = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>();
        var dataObject = databaseProxyComponent.GetDataObject(this.DbIdType, id);
        if (dataObject != null)
        {
            this.UtilityObject = dataObject.Object as IDbObject;
        }
    }

    /// <summary>
    /// Внутренний уникальный идентификатор элемента <see cref="DbSpace"/>.
    /// </summary>
    [DatabaseSerializable]
    public int ElementId { get; set; }

    /// <inheritdoc/>
    public DbSpaceItemType ItemType => DbSpaceItemType.Element;

    /// <summary>
    /// Each entity goes through TransformBy with this element's position and axes and is collected
    /// into a new list; a null entity throws through the guard.
    /// </summary>
    public IEnumerable<IShellEntity> GetGraphics()
    {
        var entities = this.GraphicProvider?.Db3dView?.GraphicView?.Entities;
        if (entities == null)
        {
            // Any missing link from provider to entity list gives an empty sequence instead of
            // null.
            return Array.Empty<IShellEntity>();
        }
        var result = new List<IShellEntity>();
        foreach (var elementShell in entities)
        {
            Guard.ThrowIf.Variable.IsNull(elementShell, nameof(elementShell));
            var item = elementShell.TransformBy(this.Position, this.TransformationAxeX, this.TransformationAxeY, this.TransformationAxeZ);
            result.Add(item);
        }
        return result;
    }

    /// <summary>
    /// Производить перемещения с помощью дополнительных точек.
    /// </summary>
    public bool Moveable => true;

    #endregion // IDbSpaceElementItem

    /// <summary>
    /// Always counts as one; assigned values are discarded.
    /// </summary>
    public override double SpecCount
    {
        get => 1;
        set
        {
        }
    }

    protected override string GetTitleName(IDataObject dataObject)
    {
        if (string.IsNullOrEmpty(Label))
        {
            return dataObject.Text;
        }

        // Example: label A1 over object text Pump yields [A1] Pump.
        return $"[{Label}] {dataObject.Text}";
    }
}
