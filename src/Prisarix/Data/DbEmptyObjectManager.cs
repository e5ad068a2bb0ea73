/*
 * Keeps one prototype empty instance per concrete IDbObject type found in assemblies marked with
 * DataAssemblyAttribute. RefreshEmptyObjects must run before GetEmptyDbObject returns anything. It
 * discovers the types once and rebuilds the static cache on each call.
 */
using System;
using System.Collections.Generic;
using Prisarix.Utils;

namespace Prisarix.Data
{
    public class DbEmptyObjectManager
    {
        private static readonly Dictionary<Type, IDbObject> _emptyObjects = new Dictionary<Type, IDbObject>();

        public static IDbObject GetEmptyDbObject(Type type)
        {
            if (type is null)
            {
                return null;
            }

            // A null type, or a type that is not cached because it is abstract or no refresh has
            // run yet, yields null.
            _emptyObjects.TryGetValue(type, out var result);
            return result;
        }

        public static void RefreshEmptyObjects()
        {
            // Type discovery happens only once; later refreshes reuse DbTypes and only recreate
            // the instances.
            if (DbTypes is null)
            {
                LoadTypes();
            }

            _emptyObjects.Clear();

            foreach (var type in DbTypes)
            {
                // Abstract types are skipped because they cannot be instantiated. This includes
                // interfaces such as IDbObject itself, which IsAssignableFrom also matches.
                if (type.IsAbstract)
                {
                    continue;
                }

                // Each concrete type needs a public parameterless constructor. The new instance is
                // passed to itself as its empty object.
                var emptyObj = Activator.CreateInstance(type) as IDbObject;
                emptyObj.SetEmptyObject(emptyObj);
                _emptyObjects.Add(type, emptyObj);
            }
        }

        private static void LoadTypes()
        {
            DbTypes = new List<Type>();

            var types = PrisarixTypesProvider.GetAssemblies();
            foreach (var ass in types)
            {
                if (ass.GetCustomAttributes(typeof(DataAssemblyAttribute), false).Length > 0)
                {
                    LoadAssembly(ass);
                }
            }
        }

        private static void LoadAssembly(System.Reflection.Assembly ass)
        {
            var types = ass.GetTypes();
            foreach (var type in types)
            {
                if (typeof(IDbObject).IsAssignableFrom(type))
                {
                    DbTypes.Add(type);
                }
            }
        }

        public static List<Type> DbTypes { get; private set; }
    }
}
