using System;
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils.Point3d;

#nullable enable

namespace Prisarix.CAE.Db.Space;

/// <summary>
/// Элемент <see cref="IDbSpace"/>, в который завёрнут <typeparamref name="T"/>.
/// </summary>
public abstract class DbSpaceWrapperItem<T>
    : IDbSpaceElementItem
    where T : class
{

    /// <summary>
    /// Элемент.
    /// </summary>
    protected T Item { get; }

    /// <summary>
    /// The placement is held by reference; Position and the axes read and write straight through to
    /// it.
    /// </summary>
    private readonly ISpaceItemMatrix3d _element;

    /// <summary>
    /// Уникальный идентификатор элемента <see cref="IDbSpace"/>, независимый от интерфейса.
    /// </summary>
    public SpaceItemId ItemId { get; } = SpaceItemIdFactory.GetNewId();

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="item">Элемент.</param>
    /// <param name="element">Элемент пространства.</param>
    /// <exception cref="ArgumentNullException">Если аргумент равен <see langword="null"/>.</exception>
    protected DbSpaceWrapperItem(T item, ISpaceItemMatrix3d element)
    {
        // Both arguments are required; the placement properties and GetGraphics would otherwise
        // fail on later use.
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));
        Guard.ThrowIf.Argument.IsNull(element, nameof(element));

        this.Item = item;
        this._element = element;
    }

    /// <inheritdoc/>
    public DbSpaceItemType ItemType => DbSpaceItemType.Element;

    /// <summary>
    /// Получение экземпляра элемента с матрицей трансформации.
    /// </summary>
    /// <returns>Экземпляр элемента.</returns>
    public IDbSpaceItemInstance<IDbSpaceItem> GetItemInstance()
    {
        var matrix = new Matrix3d(this.Position, this.TransformationAxeX, this.TransformationAxeY, this.TransformationAxeZ);
        return new DbSpaceElementItemInstance(this, matrix);
    }

    public IDbSpace? AsSpace()
    {
        if (Item is IDbSpace item) 
        { 
            return item; 
        }
        if (Item is IDbSpaceProvider spaceProvider)
        {
            return spaceProvider.Space;
        }
        return null;
    }

    #region ISpaceItemMatrix3d

    /// <inheritdoc/>
    public Point3d Position
    {
        get => this._element.Position;
        set => this._element.Position = value;
    }

    /// <inheritdoc/>
    public Point3d TransformationAxeX
    {
        get => this._element.TransformationAxeX;
        set => this._element.TransformationAxeX = value;
    }

    /// <inheritdoc/>
    public Point3d TransformationAxeY
    {
        get => this._element.TransformationAxeY;
        set => this._element.TransformationAxeY = value;
    }

    /// <inheritdoc/>
    public Point3d TransformationAxeZ
    {
        get => this._element.TransformationAxeZ;
        set => this._element.TransformationAxeZ = value;
    }

    #endregion // ISpaceItemMatrix3d

    public abstract IDbGraphicProvider? GraphicProvider { get; }

    /// <summary>
    /// Wrapped items hold their object directly, so there is nothing to reload.
    /// </summary>
    public void UpdateGraphicProvider()
    {
    }

    /// <inheritdoc/>
    public IEnumerable<IShellEntity> GetGraphics()
    { 
        var entities = this.GraphicProvider?.Db3dView?.GraphicView?.Entities;
        if (entities == null)
        {
            return Array.Empty<IShellEntity>();
        }
        // Unlike DbSpaceElement, entities are returned without applying Position or the axes;
        // callers that need placement apply the instance matrix.
        return entities;
    }

    /// <summary>
    /// Производить перемещения с помощью дополнительных точек.
    /// </summary>
    public virtual bool Moveable => true;

    /// <summary>
    /// A wrapper has no element number of its own.
    /// </summary>
    public virtual int ElementId => 0;

    /// <summary>
    /// Reports the wrapped type, which DbSpace compares against to find nested opening kits.
    /// </summary>
    public Type DbIdType => typeof(T);
}
