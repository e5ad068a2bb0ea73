using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.SelfLoader
{
    /// <summary>
    /// In a program started by <see cref="ApplicationLoader"/> (a database editor, outside the CAD host) the container
    /// gets the components that can run there. Each product's CAD add-in was an assembly of its own that such a program
    /// did not load; here they share one library, so the platform's type scan finds them all. Left out are:
    /// <list type="bullet">
    /// <item>a library component that serves a service which the program's own components (its entry assembly) serve:
    /// the program's own application information and user data path stand for that service;</item>
    /// <item>the CAD host's code: the CAD implementation and its native wrappers, components limited to a CAD platform
    /// (<see cref="CadDependencyAttribute"/>) and components that call the CAD engine's native modules;</item>
    /// <item>then, repeatedly, every component whose constructors all ask for a service that no component left in
    /// provides (the add-ins' modules and services over the CAD drawing), and every component that keeps in a field an
    /// object of a plain class which holds a service that only components left out provide: the component makes that
    /// object itself through the platform's resolve (Prisarix.CAE's system settings over the CAD host's services).</item>
    /// </list>
    /// In the CAD host (which starts the container itself) every type passes.
    /// </summary>
    [TypeFilter]
    internal sealed class OutsideCadHostTypeFilter : ITypeFilter
    {
        /// <summary>Namespaces of the CAD host's own code.</summary>
        private static readonly string[] CadHostNamespaces = { "Prisarix.Cad.Impl", "CppInterop" };

        /// <summary>File names of the CAD engine's native modules begin so (CwWoEngine.dll, CwCenterCore.dll...).</summary>
        private const string CadEngineModulePrefix = "Cw";

        private static readonly object Gate = new object();
        private static HashSet<Type> _leftOut;

        public bool Filter(Type type)
        {
            if (!ApplicationLoader.StartedOutsideCadHost)
            {
                return true;
            }

            lock (Gate)
            {
                _leftOut ??= CollectLeftOut();
            }

            return !_leftOut.Contains(type);
        }

        private static HashSet<Type> CollectLeftOut()
        {
            var entry = Assembly.GetEntryAssembly();
            var components = PrisarixTypesProvider.GetTypes()
                                                  .Where(t => t.IsClass && !t.IsAbstract && t.GetCustomAttribute<TypeRegistrarAttribute>() != null)
                                                  .Distinct()
                                                  .ToList();
            var own = components.Where(t => t.Assembly == entry).ToList();
            var ownServices = new HashSet<Type>(own.SelectMany(t => t.GetInterfaces()).Where(i => i.Assembly != entry));

            var leftOut = new HashSet<Type>();
            foreach (var type in components)
            {
                if (type.Assembly == entry)
                {
                    continue;
                }

                if (type.GetInterfaces().Any(ownServices.Contains) || IsCadHostCode(type))
                {
                    leftOut.Add(type);
                }
            }

            // A component that cannot be built from what is left goes too, and with it what needed it. Once that has
            // settled, a component holding an object over services that only the components left out serve goes, and
            // what needed it.
            RemoveUnbuildable(components, leftOut, entry);
            var settled = components.Where(t => !leftOut.Contains(t)).ToList();
            var componentSet = new HashSet<Type>(components);
            var plainInterfaces = new HashSet<Type>(PrisarixTypesProvider.GetTypes()
                                                                         .Where(t => t.IsClass && !componentSet.Contains(t))
                                                                         .SelectMany(t => t.GetInterfaces()));
            var holders = settled.Where(t => t.Assembly != entry && HoldsLeftOutService(t, settled, leftOut, plainInterfaces)).ToList();
            if (holders.Count > 0)
            {
                leftOut.UnionWith(holders);
                RemoveUnbuildable(components, leftOut, entry);
            }

            return leftOut;
        }

        private static void RemoveUnbuildable(List<Type> components, HashSet<Type> leftOut, Assembly entry)
        {
            bool changed;
            do
            {
                changed = false;
                var kept = components.Where(t => !leftOut.Contains(t)).ToList();
                foreach (var type in kept)
                {
                    if (type.Assembly != entry && !CanBuild(type, kept, leftOut))
                    {
                        leftOut.Add(type);
                        changed = true;
                    }
                }
            } while (changed);
        }

        private static bool IsCadHostCode(Type type)
        {
            var ns = type.Namespace ?? string.Empty;
            if (CadHostNamespaces.Any(n => ns == n || ns.StartsWith(n + ".", StringComparison.Ordinal)))
            {
                return true;
            }

            if (type.GetCustomAttribute<CadDependencyAttribute>(false) != null)
            {
                return true;
            }

            return type.GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                       .Select(m => m.GetCustomAttribute<System.Runtime.InteropServices.DllImportAttribute>())
                       .Any(d => d != null && d.Value.StartsWith(CadEngineModulePrefix, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Whether an instance field of the component is of a plain class of its library (not a component) with an
        /// instance field of a service: an interface that only components implement (no plain class does), which
        /// components left out serve and no component left in does.
        /// </summary>
        private static bool HoldsLeftOutService(Type type, IReadOnlyList<Type> kept, HashSet<Type> leftOut, HashSet<Type> plainInterfaces)
        {
            const BindingFlags instanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            return type.GetFields(instanceFields)
                       .Select(f => f.FieldType)
                       .Where(held => held != type && held.Assembly == type.Assembly && held.IsClass && !held.IsAbstract &&
                                      held.GetCustomAttribute<TypeRegistrarAttribute>() == null)
                       .Any(held => held.GetFields(instanceFields)
                                        .Select(f => f.FieldType)
                                        .Any(service => service.IsInterface && !plainInterfaces.Contains(service) &&
                                                        leftOut.Any(service.IsAssignableFrom) &&
                                                        !kept.Any(service.IsAssignableFrom)));
        }

        /// <summary>
        /// As the container chooses: some public constructor whose every parameter it can supply.
        /// </summary>
        private static bool CanBuild(Type type, IReadOnlyList<Type> kept, HashSet<Type> leftOut)
        {
            var constructors = type.GetConstructors();
            return constructors.Length == 0 ||
                   constructors.Any(c => c.GetParameters().All(p => p.HasDefaultValue || CanSupply(p.ParameterType, kept, leftOut)));
        }

        private static bool CanSupply(Type service, IReadOnlyList<Type> kept, HashSet<Type> leftOut)
        {
            if (service.IsArray)
            {
                return true;
            }

            if (service.IsGenericType)
            {
                var definition = service.GetGenericTypeDefinition();
                // sequences may be empty; lazy and factory parameters are resolved only when used
                if (definition == typeof(IEnumerable<>) || definition == typeof(IList<>) || definition == typeof(List<>) ||
                    definition == typeof(ICollection<>) || definition == typeof(IReadOnlyList<>) ||
                    definition == typeof(IReadOnlyCollection<>) || definition == typeof(Lazy<>) ||
                    service.FullName?.StartsWith("System.Func`", StringComparison.Ordinal) == true)
                {
                    return true;
                }
            }

            if (service.IsValueType || service == typeof(string))
            {
                return false;
            }

            if (service.IsInterface || service.IsAbstract)
            {
                // the container registers itself; Autofac's own scopes are always there
                if (service.IsAssignableFrom(typeof(Container)) || service.Namespace?.StartsWith("Autofac", StringComparison.Ordinal) == true)
                {
                    return true;
                }

                return kept.Any(service.IsAssignableFrom);
            }

            // a concrete class the container makes on demand, unless it is a component left out
            return !leftOut.Contains(service);
        }
    }
}
