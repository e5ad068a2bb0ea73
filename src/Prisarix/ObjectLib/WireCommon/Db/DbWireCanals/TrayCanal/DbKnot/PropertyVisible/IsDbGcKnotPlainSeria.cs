using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot.PropertyVisible
{
    public partial class PropertyVisible
    {
        /// <summary>
        /// Видимость свойства серии плоскости трапеции с боковыми гранями
        /// </summary>
        public sealed class IsDbGcKnotPlainSeria : IFilterPropertyProvider
        {
            /// <summary>
            /// Плоскости
            /// </summary>
            private readonly IDbGcKnotPlainProvider _plainProvider;
            /// <summary>
            /// Конструктор класса <see cref="IsDbGcKnotPlainSeria"/>.
            /// </summary>
            /// <param name="plainProvider">Плоскости 2D</param>
            public IsDbGcKnotPlainSeria(IDbGcKnotPlainProvider plainProvider)
            {
                Guard.ThrowIf.Argument.IsNull(plainProvider, nameof(plainProvider));
                _plainProvider = plainProvider;
            }
            /// <summary>
            /// Видимость
            /// </summary>
            public bool Visible
            {
                get
                {
                    // The value is read from the provider on every access and is never cached, so
                    // it follows later changes to the plain.
                    return _plainProvider.IsSeriaVisible;
                }
            }
        }
    }
}
