/*
 * Supplies the CAD font names as a value list for an IAcadObject. The names are read while a
 * DisposableDataBaseSetter built from the object's paper id is alive.
 */
using System.Collections.Generic;

using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.Acad.Design
{
    /// <summary>
    ///     Преобразователь свойства объекта Ugo в список имён шрифтов
    /// </summary>
    public sealed class FontNameValuesProvider : ValueListConverter<IAcadObject, string>
    {
        protected override List<string> GetValues(IAcadObject acadObject)
        {
            var result = new List<string>();

            // A null object yields an empty list and touches no service.
            if (acadObject == null)
                return result;

            // The using block disposes the setter after the names are copied, even if the font
            // query or Guard throws.
            using (new Prisarix.Cad.Impl.DisposableDataBaseSetter(acadObject.AcId.paperId, CwPlatform.ResolveNotNull<Interop.NativeComponent.IAcadDBSetter>()))
            {
                CwPlatform.ResolveNotNull<Interop.NativeComponent.ICwCadFontManager>().GetAcadFonts(out var names);

                Guard.ThrowIf.Variable.IsNull(names, nameof(names));

                result.AddRange(names);
            }

            return result;
        }
    }
}
