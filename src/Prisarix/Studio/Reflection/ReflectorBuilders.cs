/*
 * Registers item reflection, then enum value reflection, on one reflector.
 */
using Prisarix.Reflection;

namespace Prisarix.Studio.Reflection;

public static class ReflectorBuilders
{
    public static void Build(IReflector reflector)
    {
        ItemReflectorBuilder.Build(reflector);
        EnumReflector.Build(reflector);
    }
}
