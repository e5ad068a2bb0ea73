using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot.PropertyVisible
{
    public partial class PropertyVisible
    {
        /// <summary>
        /// Видимость свойства профиля трапеции с боковыми гранями в плоскости
        /// </summary>
        public sealed class IsDbGcKnotPlainProfile : IFilterPropertyProvider
        {
            /// <summary>
            /// Плоскости
            /// </summary>
            private readonly IDbGcKnotPlainProvider _plainProvider;
            /// <summary>
            /// Конструктор класса <see cref="IsDbGcKnotPlainProfile"/>.
            /// </summary>
            /// <param name="plainProvider">Плоскость</param>
            public IsDbGcKnotPlainProfile(IDbGcKnotPlainProvider plainProvider)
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
                    return _plainProvider.IsProfileVisible;
                }
            }
        }
    }
}
