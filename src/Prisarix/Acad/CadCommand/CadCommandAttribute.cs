/*
 * A class-only marker attribute that derives from TypeRegistrarAttribute and adds no members of
 * its own.
 */
using System;
using Prisarix.Platform.Platform;

namespace Prisarix.Acad.CadCommand;

[AttributeUsage(AttributeTargets.Class)]
public sealed class CadCommandAttribute : TypeRegistrarAttribute
{
}
