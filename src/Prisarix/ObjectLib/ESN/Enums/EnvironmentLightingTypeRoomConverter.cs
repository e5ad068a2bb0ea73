/*
 * Supplies the titles of DbEnvironment.EnvLightingTypeEnum, sorted, as the value list.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.ObjectLib.WireCommon.Db;
using DbEnvironment = Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.Reflection;
using Prisarix.Studio;

namespace Prisarix.ObjectLib.ESN.Enums;

public sealed class EnvironmentLightingTypeRoomConverter : ValueListConverterNonExclusive<object, string>
{
    protected override List<string> GetValues(object obj)
    {
        // Unlike the light-look converter, duplicate or blank titles are kept as they come.
        var result = EnumManager.GetEnumManager(typeof(DbEnvironment.EnvLightingTypeEnum)).Values
            .Select(v => v.Title).ToList();
        result.InsertionSort();
        return result;
    }
}
