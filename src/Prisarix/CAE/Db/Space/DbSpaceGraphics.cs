using System;
using System.Collections.Generic;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Db.Space;

/// <summary>
/// Графика для объединения компонентов, необходимых для создания итогового образа <see cref="DbSpace"/>.
/// </summary>
public sealed class DbSpaceGraphics : IDbGraphic
{

    /// <summary>
    /// Событие, генерируемое при изменения графики.
    /// </summary>
    public event EventHandler<EventArgs>? GraphicChanged = delegate { };

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="entities"><see cref="DbSpace"/> сущности.</param>
    /// <exception cref="ArgumentNullException">Если аргумент равен <see langword="null"/>.</exception>
    public DbSpaceGraphics(IReadOnlyList<IShellEntity> entities)
    {
        // The entity list is wrapped as given; callers pass a new list each time.
        this.GraphicView = new GraphicView(entities);
    }

    /// <inheritdoc/>
    public IGraphicView? GraphicView { get; set; }

    /// <inheritdoc/>
    public IGraphicView? SimplifiedGraphicView { get; set; }

    /// <summary>
    /// AutoSelectSize and DbName are plain storage with no effect inside this class.
    /// </summary>
    public bool AutoSelectSize { get; set; }

    /// <inheritdoc/>
    public void SaveChanges()
    {
    }

    public string DbName { get; set; }
}
