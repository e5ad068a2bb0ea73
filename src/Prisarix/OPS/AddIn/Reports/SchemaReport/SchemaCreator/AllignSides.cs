/*
 * Side flags with distinct bits, so several sides combine by bitwise OR.
 */
using System;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator;

[Flags]
enum AllignSides
{
    NONE = 0,
    TOP = 1,
    BOTTOM = 2,
    LEFT = 4,
    RIGHT = 8,
    /// <summary>
    /// Summing 1+2+4+8 gives 15, with all four side bits set.
    /// </summary>
    ALL = TOP + BOTTOM + LEFT + RIGHT
}
