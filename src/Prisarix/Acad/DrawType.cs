/*
 * Two drawing kinds, 1 and 2. No member has value 0, so default(DrawType) names neither.
 */
namespace Prisarix.Acad;

public enum DrawType
{
    POLYLINE = 1,
    BLOCK = 2
}
