/*
 * A contract for tables that give a double value for each SpNetCategory.
 */
namespace Prisarix.SP130;

public interface ISocketSpTable
{
    double GetValue(SpNetCategory argument);
}
