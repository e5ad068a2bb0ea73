using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.Platform.Platform;

namespace Prisarix.Tests.Platform
{
    /// <summary>
    /// The platform's container as CwPlatform.InitializeContainer builds it from the type scan (the components found by
    /// their registration attributes, any other concrete type made on demand), over the given types only: the scan of the
    /// whole library needs the CAD host's interop. What the CAD host or the user would answer is handed in as host
    /// services. It is CwPlatform's container until disposed, so a test that uses it changes process-wide state and runs
    /// in the collection of Scs/AdmissibilityCheckTests.
    /// </summary>
    internal sealed class PlatformJoin : IDisposable
    {
        private static readonly FieldInfo ContainerField =
            typeof(CwPlatform).GetField("_container", BindingFlags.Static | BindingFlags.NonPublic)!;

        private readonly object _saved;

        public PlatformJoin(params Type[] scanned)
            : this(scanned, Array.Empty<(Type, object)>())
        {
        }

        public PlatformJoin(Type[] scanned, params (Type Service, object Instance)[] host)
        {
            _saved = ContainerField.GetValue(null);
            var types = scanned.ToList();
            var collector = new WithHost(new TypeCollector(types), host);
            ContainerField.SetValue(null, new Container(collector, new AttributeFilteringData(types)));
        }

        public void Dispose() => ContainerField.SetValue(null, _saved);

        private sealed class WithHost : ITypeCollector
        {
            private readonly ITypeCollector _scan;
            private readonly IReadOnlyList<IRegistration> _host;

            public WithHost(ITypeCollector scan, (Type Service, object Instance)[] host)
            {
                _scan = scan;
                _host = host.Select(h => (IRegistration)new Registration(h.Service, RegistrationType.SingleInstance, () => h.Instance)).ToList();
            }

            public IReadOnlyDictionary<Type, IScopedType> ScopedTypes => _scan.ScopedTypes;

            public IReadOnlyList<IRegistration> TypesForRegistrations => _scan.TypesForRegistrations.Concat(_host).ToList();
        }
    }
}
