/*
 * Supplies the list of doubles for an object's database record of type T by parsing that record's
 * CurrentScale string. A null object, a missing record or a record of another type yields an empty
 * list.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.Studio;
using Prisarix.Studio.Utils;

namespace Prisarix.ObjectLib.ESN.DbObjects;

internal sealed class InstCurrentValuesProvider<T>
    : ValueListConverter<IAcadObject, double>
    where T : class, ICurrentScaleProvider
{
    protected override List<double> GetValues(IAcadObject acadObject)
    {
        if (acadObject?.RefToDb is T data)
        {
            return StringToDoubleParser.ConvertStringToDoubleList(data.CurrentScale);
        }

        return [];
    }
}
