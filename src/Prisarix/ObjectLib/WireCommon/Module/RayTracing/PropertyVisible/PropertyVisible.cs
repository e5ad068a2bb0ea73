using Prisarix.Kit.Reflection;
using Prisarix.Acad.RayTracing;

namespace Prisarix.ObjectLib.WireCommon.Module.RayTracing.PropertyVisible
{
    /// <summary>
    /// Вложение фильтруемых правил видимости свойств
    /// </summary>
    public class PropertyVisible
    {
        /// <summary>
        /// Проверка видимости свойств для остальных источников освещенности
        /// </summary>
        public sealed class IsLightingShadowComplexArePlanar : IFilterPropertyProvider
        {
            private readonly IAreaObjectShadowComplex _lighting;

            /// <summary>
            /// Создает объект
            /// </summary>
            public IsLightingShadowComplexArePlanar(IAreaObjectShadowComplex lighting)
            {
                // The filter needs a complex to query, so a null owner is rejected.
                Guard.ThrowIf.Argument.IsNull(lighting, nameof(lighting));
                _lighting = lighting;
            }

            /// <summary>
            /// Является сущность поверхностью
            /// </summary>
            public bool Visible => _lighting.IsPlanar;
        }
    }
}
