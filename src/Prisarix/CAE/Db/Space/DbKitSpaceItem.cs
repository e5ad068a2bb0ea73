using Prisarix.Common.Guard;
using Prisarix.Graphic.Interfaces;
using DbPrefabModelKit = Prisarix.CAE.Db.DbDevice.DbPrefabModelKit;

#nullable enable

namespace Prisarix.CAE.Db.Space;

/// <summary>
/// Элемент <see cref="IDbSpace"/>, заключающий в себе <see cref="DbPrefabModelKit"/>.
/// </summary>
public sealed class DbKitSpaceItem : DbSpaceWrapperItem<DbPrefabModelKit>
{

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="kit">Оборудование.</param>
    /// <param name="matrix">Матрица трансформации.</param>
    /// <exception cref="ArgumentNullException">Если аргумент равен <see langword="null"/>.</exception>
    public DbKitSpaceItem(DbPrefabModelKit kit, ISpaceItemMatrix3d matrix)
        : base(kit, matrix)
    {

        // The base constructor runs before these checks, so it must itself reject null arguments;
        // these checks repeat the contract at this level.
        Guard.ThrowIf.Argument.IsNull(kit, nameof(kit));
        Guard.ThrowIf.Argument.IsNull(matrix, nameof(matrix));

    }

    /// <inheritdoc/>
    public override IDbGraphicProvider GraphicProvider
    {
        get
        {
            // The wrapped kit itself supplies the graphics, so the member's 3D view is the kit's
            // own view, unmodified by this wrapper.
            return this.Item;
        }
    }

}
