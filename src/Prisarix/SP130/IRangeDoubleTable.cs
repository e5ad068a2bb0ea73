/*
 * A contract for tables that map a double argument to a double value.
 */
namespace Prisarix.SP130;

public interface IRangeDoubleTable
{
    double GetValue(double arg);
}
