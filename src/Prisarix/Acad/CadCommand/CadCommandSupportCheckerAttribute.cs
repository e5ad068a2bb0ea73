/*
 * A class-only marker attribute that derives from TypeRegistrarAttribute and adds no members of
 * its own.
 */
using Prisarix.Platform.Platform;
using System;

namespace Prisarix.Acad.CadCommand;

[AttributeUsage(AttributeTargets.Class)]
public sealed class CadCommandSupportCheckerAttribute : TypeRegistrarAttribute
{
}
