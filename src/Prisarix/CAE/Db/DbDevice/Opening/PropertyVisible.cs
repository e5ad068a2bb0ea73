using Prisarix.Kit.Reflection;

namespace Prisarix.CAE.Db.DbDevice.Opening;

/// <summary>
/// Свойства, показываемые в <see cref="Prisarix.Wpf.PropertyGrid.CustomPropertyGrid" />
/// </summary>
public static class PropertyVisible
{
    /// <summary>
    /// Форма отверстия - прямоугольная?
    /// </summary>
    public sealed class IsRectangleOpeningForm : IFilterPropertyProvider
    {
        /// <summary>
        /// The instance is captured in the constructor, so Visible reads the form of the opening as
        /// it is at the moment of the query.
        /// </summary>
        private readonly DbOpening _dbOpening;

        /// <inheritdoc />
        public IsRectangleOpeningForm(DbOpening dbOpening)
        {
            Guard.ThrowIf.Argument.IsNull(dbOpening, nameof(dbOpening));
            _dbOpening = dbOpening;
        }

        /// <inheritdoc />
        /// И если форма прямоугольная, то свойство видимо; иначе - скрыто.
        public bool Visible => _dbOpening.Form == OpeningForm.Rectangle;
    }

    /// <summary>
    /// Форма отверстия - круглая?
    /// </summary>
    public sealed class IsCircleOpeningForm : IFilterPropertyProvider
    {
        private readonly DbOpening _dbOpening;

        /// <inheritdoc />
        public IsCircleOpeningForm(DbOpening dbOpening)
        {
            Guard.ThrowIf.Argument.IsNull(dbOpening, nameof(dbOpening));
            _dbOpening = dbOpening;
        }

        /// <inheritdoc />
        /// И если форма круглая, то свойство видимо; иначе - скрыто.
        public bool Visible => _dbOpening.Form == OpeningForm.Circle;
    }
}
