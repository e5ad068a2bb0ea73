/*
 * Caches object.GetType so generated IL can call it on any reference.
 */
using System.Linq;
using System.Reflection;

namespace Prisarix.NativeWrappersGenerator.TypesInfo
{
  internal sealed class ObjectInfo
  {
    internal static MethodInfo GetTypeMethodInfo { get; } = typeof(object).GetMethods().First(m => m.Name == nameof(object.GetType));
  }
}
