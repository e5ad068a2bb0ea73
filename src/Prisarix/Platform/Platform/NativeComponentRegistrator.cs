/*
 * Builds container registrations for interfaces marked with NativeComponentAttribute. The
 * constructor finds the first assembly carrying GeneratorBuilderAttribute and builds an interop
 * generator from it. GetRegistrations asks that generator for a type derived from each marked
 * interface. It registers that type as a single instance under its implemented interfaces. Each
 * instance is created by a factory that passes the pointer returned by AcrxCoreService_getIface,
 * looked up by interface name, to the generated type's constructor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.Model.Generator;
using Prisarix.Utils;

namespace Prisarix.Platform.Platform
{
    // ReSharper disable once UnusedType.Global
    [CadDependency(CadPlatform.All)]
    // ReSharper disable once UnusedType.Global
    [CustomRegistrator]
    internal sealed class NativeComponentRegistrator : ICustomRegistrator
    {
        private readonly IInteropAssemblyGenerator _interopAssemblyGenerator;

        /// <summary>
        /// Native lookup taking the interface name as a UTF-16 string with the cdecl calling
        /// convention, and returning a raw pointer.
        /// </summary>
        [DllImport("CwCenterCore.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr AcrxCoreService_getIface(
            [MarshalAs(UnmanagedType.LPWStr)]
            string interfaceName);

        public NativeComponentRegistrator()
        {
            Assembly assembly = PrisarixTypesProvider.GetAssemblies().FirstOrDefault(a => a.GetCustomAttribute<GeneratorBuilderAttribute>() != null);

            GeneratorBuilderAttribute generatorAttribute = assembly?.GetCustomAttribute<GeneratorBuilderAttribute>();

            // Construction fails when no scanned assembly carries GeneratorBuilderAttribute.
            Guard.ThrowIf.Variable.IsNull(generatorAttribute, nameof(generatorAttribute));

            IInteropAssemblyGeneratorBuilder builder = generatorAttribute.CreateBuilder();

            _interopAssemblyGenerator = builder.Build();
        }

        public IReadOnlyList<IRegistration> GetRegistrations()
        {
            var registrations = new List<IRegistration>();
            foreach (Type interfaceType in PrisarixTypesProvider.GetTypes())
            {
                if (interfaceType.GetCustomAttribute<NativeComponentAttribute>() == null)
                {
                    continue;
                }

                // A type is generated for every marked interface on each call, so calling
                // GetRegistrations twice generates the types again.
                Type derivedType = _interopAssemblyGenerator.GenerateType(interfaceType);

                RegistrationType registrationType = RegistrationType.AsImplementedInterfaces
                                                    | RegistrationType.SingleInstance;

                // The factory captures this iteration's derivedType and interfaceType, so each
                // registration builds its own interface's wrapper.
                Func<object> ctor = () =>
                {
                    // The native pointer is fetched only when the container first creates the
                    // single instance, not at registration time.
                    return Activator.CreateInstance(derivedType, AcrxCoreService_getIface(interfaceType.Name));
                };

                var registration = new Registration(derivedType, registrationType, ctor);

                registrations.Add(registration);
            }

            return registrations;
        }

        /// <summary>
        /// Calls to this method are compiled only when the DEBUG symbol is defined.
        /// </summary>
        [Conditional("DEBUG")]
        private void SaveAssembly()
        {
            _interopAssemblyGenerator.SaveAssembly();
        }
    }
}
