/*
 * Returns the mark variant id string for a DbOpening.
 */
using Prisarix.CAE.Db.DbDevice.Opening;

namespace Prisarix.CAE.Objects.Opening;

public interface IOpeningMarkIdProvider
{
	string GetMarkVariantId(DbOpening opening);
}
