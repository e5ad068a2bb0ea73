/*
 * Treats two database rows as one record when both their DbId and their runtime type match; a null
 * row never matches.
 */
using Prisarix.Data;

namespace Prisarix.ASU.Core.ProjectModel.Catalog;

public static class CatalogRecordExtensions {
  public static bool IsSameRecord(this IDbIdProvider? row, IDbIdProvider record) {
    Guard.ThrowIf.Argument.IsNull(record);
    return row is not null
           && row.DbId == record.DbId
           && row.GetType() == record.GetType();
  }
}
