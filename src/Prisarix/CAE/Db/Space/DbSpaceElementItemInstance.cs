using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Db.Space
{

    /// <summary>
    /// Элемент <see cref="IDbSpace"/> с инстансом.
    /// </summary>
    public sealed class DbSpaceElementItemInstance : DbSpaceItemInstance<IDbSpaceElementItem>
    {

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="item">Элемент пространства.</param>
        /// <param name="transformMatrix">Матрица трансформации.</param>
        /// <exception cref="ArgumentNullException">Если аргумент равен <see langword="null"/>.</exception>
        public DbSpaceElementItemInstance(IDbSpaceElementItem item, Matrix3d transformMatrix)
            : base(item, transformMatrix) { }

    }

}
