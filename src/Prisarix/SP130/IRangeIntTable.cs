/*
 * A contract for tables that look up a double value from an integer argument.
 */
namespace Prisarix.SP130;

public interface IRangeIntTable
{
    double GetValue(int arg);
}
