/*
 * Three arrow directions, where NONE is the default value 0.
 */
namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator;

enum ArrowDirection
{
    NONE,
    DOWN,
    UP
}
