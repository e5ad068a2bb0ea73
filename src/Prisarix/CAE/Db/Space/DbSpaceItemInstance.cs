using Prisarix.Common.Guard;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Db.Space
{

    /// <summary>
    /// Элемент <see cref="IDbSpace"/> с инстансом.
    /// </summary>
    /// <typeparam name="T">Тип <see cref="IDbSpaceItem"/>.</typeparam>
    public class DbSpaceItemInstance<T>
        : IDbSpaceItemInstance<T>
        where T : class, IDbSpaceItem
    {

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="item">Элемент пространства.</param>
        /// <param name="rotation">Матрица трансформации.</param>
        /// <exception cref="ArgumentNullException">Если аргумент равен <see langword="null"/>.</exception>
        protected DbSpaceItemInstance(T item, Matrix3d rotation)
        {

            // Both arguments are checked before any state is assigned, so a failed construction
            // leaves no partial instance.
            Guard.ThrowIf.Argument.IsNull(rotation, nameof(rotation));
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));

            this.TransformationMatrix = rotation;
            this.Item = item;
        }

        /// <inheritdoc/>
        public Matrix3d TransformationMatrix { get; private set; }

        /// <inheritdoc/>
        public void TransformBy(Matrix3d transformation)
        {
            // The new transformation is appended after the current matrix, so the order of
            // successive calls matters.
            this.TransformationMatrix *= transformation;
        }

        /// <inheritdoc/>
        public T Item { get; }

    }

}
