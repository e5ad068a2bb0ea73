/*
 * Supplies the database's text style names as a property's value list. It accepts any object and
 * does not use it. Unlike the font and layer providers, it sets no database from a paper id first.
 */
using System.Collections.Generic;
using System.Linq;

using Prisarix.Acad.Interop.NativeComponent;

using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.Acad.Design
{
    /// <summary>
    ///     Преобразователь свойства объекта Ugo в список стилей текста
    /// </summary>
    public class TextStyleValuesProvider : ValueListConverter<object, string>
    {
        protected override List<string> GetValues(object objects)
        {
            var textStyleMgr = CwPlatform.ResolveNotNull<ICwCadTextStyleMgr>();

            textStyleMgr.GetDbTextStyles(out var styles);

            // A null style array throws here instead of returning an empty list.
            Guard.ThrowIf.Variable.IsNull(styles, nameof(styles));

            return styles.ToList();
        }
    }
}
