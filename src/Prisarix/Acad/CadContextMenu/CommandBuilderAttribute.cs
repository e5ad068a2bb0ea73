/*
 * Tags classes for the type-registrar mechanism it derives from; the trace command builders carry
 * it.
 */
using System;
using Prisarix.Platform.Platform;

namespace Prisarix.Acad.CadContextMenu;

[AttributeUsage(AttributeTargets.Class)]
public sealed class CommandBuilderAttribute : TypeRegistrarAttribute
{
}
