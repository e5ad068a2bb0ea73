// Stand-in (CAD host, not the product): the add-in's wrappers of native components come from a prebuilt interop
// assembly "Prisarix.CppInterop" (the CppInterop namespace holds its types without their bodies, which are calli through the native
// vtables that the wrapper generator of Prisarix.NativeWrappersGenerator emits). The one library of this build has no such assembly, so the
// host makes it before the add-in starts, with the add-in's own generator: each interface gets the type that the
// generator's GenerateNewType emits, in a run-time assembly of that name, where the add-in's GenerateType finds it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Serialization;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.Utils;

namespace CadHost
{
    internal static class InteropAssembly
    {
        private const string AssemblyDllName = "Prisarix.CppInterop";
        private const string AssemblyRootNamespace = "CppInterop";
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private const BindingFlags PrivateStatic = BindingFlags.NonPublic | BindingFlags.Static;

        /// <summary>
        /// Makes the interop assembly with a wrapper type for every [NativeComponent] interface of the library (and
        /// every interface their methods take or return). Returns the interfaces whose wrappers could not be made.
        /// </summary>
        public static IReadOnlyList<string> Build(Assembly library, Action<string> log)
        {
            var generatorType = typeof(InteropAssemblyGenerator);
            var generator = FormatterServices.GetUninitializedObject(generatorType);

            var assemblyBuilder = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName(AssemblyDllName), AssemblyBuilderAccess.Run);
            var moduleBuilder = (ModuleBuilder)generatorType.GetMethod("CreateModuleBuilder", PrivateStatic).Invoke(null, new object[] { assemblyBuilder });
            var internalStructGeneratorType = generatorType.Assembly.GetType("Prisarix.NativeWrappersGenerator.Generators.InternalStructGenerator", true);
            var internalStructGenerator = Activator.CreateInstance(internalStructGeneratorType, Private, null, new object[] { AssemblyRootNamespace, moduleBuilder }, null);

            var types = SafeTypes(library);
            var interfaces = types.Where(t => t.IsInterface && t.IsPublic)
                                  .GroupBy(t => ImplementationTypeName(t))
                                  // of two interfaces of one name (ILine), the interop's own (Prisarix.Acad.Interop), whatever the
                                  // order of the library's types
                                  .ToDictionary(g => g.Key, g => g.OrderByDescending(t => t.GetCustomAttribute<NativeComponentAttribute>() != null)
                                                                  .ThenByDescending(t => t.Namespace?.StartsWith("Prisarix.Acad.Interop") == true)
                                                                  .First());
            var generateNewType = generatorType.GetMethod("GenerateNewType", Private);

            Set(generator, "_arxStringUtils", new ArxStringUtils());
            Set(generator, "_assemblyBuilder", assemblyBuilder);
            Set(generator, "_moduleBuilder", moduleBuilder);
            Set(generator, "_internalStructGenerator", internalStructGenerator);
            Set(generator, "_generatedTypes", new Dictionary<Type, Type>());
            Set(generator, "_nativeFields", new Dictionary<Type, FieldInfo>());
            Set(generator, "_constructors", new Dictionary<Type, ConstructorInfo>());
            Set(generator, "_interopAssembly", new GeneratingAssembly(assemblyBuilder, name =>
            {
                if (!interfaces.TryGetValue(name, out var interfaceType))
                {
                    return null;
                }

                log($"interop: {name}");
                try
                {
                    return (Type)generateNewType.Invoke(generator, new object[] { interfaceType });
                }
                catch (TargetInvocationException ex)
                {
                    throw ex.InnerException ?? ex;
                }
            }));

            var failed = new List<string>();
            foreach (var component in types.Where(t => t.IsInterface && t.GetCustomAttribute<NativeComponentAttribute>() != null))
            {
                try
                {
                    ((InteropAssemblyGenerator)generator).GenerateType(component);
                }
                catch (Exception ex)
                {
                    failed.Add($"{component.FullName}: {(ex as TargetInvocationException)?.InnerException?.Message ?? ex.Message}");
                }
            }

            return failed;
        }

        /// <summary>
        /// Prints the vtable slots of each [NativeComponent] interface, then of each [NativeAPI] interface (the native
        /// objects the components hand out), in the order of the generator's MethodGenerator.
        /// </summary>
        public static void PrintVtables(Assembly library)
        {
            var methodGeneratorType = typeof(InteropAssemblyGenerator).Assembly.GetType("Prisarix.NativeWrappersGenerator.Generators.MethodGenerator", true);
            var buildMethods = methodGeneratorType.GetMethod("BuildMethods", PrivateStatic);
            // The components, then the interfaces of the native objects their methods hand out ([NativeAPI]).
            foreach (var component in SafeTypes(library).Where(t => t.IsInterface && (t.GetCustomAttribute<NativeComponentAttribute>() != null || t.GetCustomAttribute<NativeAPIAttribute>() != null))
                                                          .OrderBy(t => t.GetCustomAttribute<NativeComponentAttribute>() == null).ThenBy(t => t.Name))
            {
                Console.WriteLine(component.FullName);
                foreach (MethodItem item in (IEnumerable<MethodItem>)buildMethods.Invoke(null, new object[] { component }))
                {
                    var parameters = string.Join(", ", item.Info.GetParameters().Select(p => $"{p.ParameterType.Name} {p.Name}"));
                    Console.WriteLine($"  {item.Index}: {item.ReturnType.Name} {item.Name}({parameters})");
                }
            }
        }

        private static Type[] SafeTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null).ToArray();
            }
        }

        // The generator's own naming: a leading "I" is dropped and "Implementation" added, under "CppInterop".
        private static string ImplementationTypeName(Type interfaceType)
        {
            var name = interfaceType.Name.StartsWith("I") ? interfaceType.Name.Substring(1) : interfaceType.Name;
            return $"{AssemblyRootNamespace}.{name}Implementation";
        }

        private static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, Private).SetValue(target, value);

        /// <summary>
        /// The interop assembly as the generator reads it: a wrapper type asked for by name is made on first request
        /// (so a wrapper whose methods take another interface gets that interface's wrapper made first).
        /// </summary>
        private sealed class GeneratingAssembly : Assembly
        {
            private readonly AssemblyBuilder _assemblyBuilder;
            private readonly Func<string, Type> _generate;
            private readonly Dictionary<string, Type> _made = new Dictionary<string, Type>();

            public GeneratingAssembly(AssemblyBuilder assemblyBuilder, Func<string, Type> generate)
            {
                _assemblyBuilder = assemblyBuilder;
                _generate = generate;
            }

            public override AssemblyName GetName() => _assemblyBuilder.GetName();

            public override string FullName => _assemblyBuilder.FullName;

            public override Type GetType(string name) => GetType(name, false, false);

            public override Type GetType(string name, bool throwOnError) => GetType(name, throwOnError, false);

            public override Type GetType(string name, bool throwOnError, bool ignoreCase)
            {
                if (!_made.TryGetValue(name, out var type))
                {
                    type = _generate(name);
                    _made[name] = type;
                }

                if (type == null && throwOnError)
                {
                    throw new TypeLoadException(name);
                }

                return type;
            }
        }
    }
}
