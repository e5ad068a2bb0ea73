/*
 * Direction flags with distinct bits so they combine, and NONE is zero.
 */
using System;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator;

[Flags]
public enum SchemaInterfaceDirection
{
    NONE = 0,
    UP = 1,
    CENTER = 2,
    DOWN = 4
}
