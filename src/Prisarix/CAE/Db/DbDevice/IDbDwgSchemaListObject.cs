/*
 * Exposes a settable list of DbDwgFiles records on the implementing object.
 */
using Prisarix.Data.DbObjects;
using System.Collections.Generic;

namespace Prisarix.CAE.Db.DbDevice
{
    public interface IDbDwgSchemaListObject
    {
        List<DbDwgFiles> DbDwgSchemaList { get; set; }
    }
}
