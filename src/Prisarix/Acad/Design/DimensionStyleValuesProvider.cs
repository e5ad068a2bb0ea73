/*
 * Supplies the drawing's dimension style names as a property's value list. It asks the
 * platform-resolved draw manager for them on each call and ignores the object passed in. A null
 * result throws through Guard.
 */
using System.Collections.Generic;
using System.Linq;

using Prisarix.Acad.Interop.NativeComponent;

using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.Acad.Design
{
    /// <summary>
    ///     Преобразователь свойства объекта Ugo в список стилей размеров
    /// </summary>
    public sealed class DimensionStyleValuesProvider : ValueListConverter<IAcadObject, string>
    {
        protected override List<string> GetValues(IAcadObject obj)
        {
            CwPlatform.ResolveNotNull<ICwCadDrawManager>().GetDimStyles(out var styles);

            Guard.ThrowIf.Variable.IsNull(styles, nameof(styles));

            return styles.ToList();
        }
    }
}
