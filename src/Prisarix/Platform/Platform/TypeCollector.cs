/*
 * Scans a type list once, in the constructor, and sorts its entries into three collections.
 * Classes with CustomRegistratorAttribute become custom registrator instances. Each
 * ScopeComponentAttribute-marked type is mapped to a ScopedType of its attribute's type. Types
 * with a TypeRegistrarAttribute-derived attribute become registrations. One type can land in
 * several of these collections. TypesForRegistrations merges the direct registrations with
 * whatever every custom registrator returns. Scan failures are shown in a message box and
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Prisarix.Platform.Platform
{
    internal sealed class TypeCollector : ITypeCollector
    {
        private readonly IReadOnlyList<Type> _types;
        private readonly Dictionary<Type, IScopedType> _scopedTypes = new Dictionary<Type, IScopedType>();
        private readonly List<IRegistration> _typesForRegistrations = new List<IRegistration>();
        private readonly List<ICustomRegistrator> _customRegistrators = new List<ICustomRegistrator>();

        internal TypeCollector(IReadOnlyList<Type> types)
        {
            try
            {
                _types = types;
                CollectTypes();
            }
            catch (Exception ex)
            {
                WinMessageBox.Show(ex.ToString(), "Error");
                throw;
            }
        }

        public IReadOnlyList<IRegistration> TypesForRegistrations
        {
            get
            {
                var result = new List<IRegistration>();
                result.AddRange(_typesForRegistrations);
                // Each read builds a new list and calls GetRegistrations on every registrator
                // again, so repeated reads repeat that work.
                result.AddRange(_customRegistrators.SelectMany(r => r.GetRegistrations()));
                return result;
            }
        }

        public IReadOnlyDictionary<Type, IScopedType> ScopedTypes => _scopedTypes;

        private void CollectTypes()
        {
            foreach (Type type in _types)
            {
                if (type.GetCustomAttribute<CustomRegistratorAttribute>(false) != null)
                {
                    // The class needs a public parameterless constructor. A marked class that does
                    // not implement ICustomRegistrator is created and then dropped.
                    ICustomRegistrator customRegistrator = Activator.CreateInstance(type) as ICustomRegistrator;
                    if (customRegistrator != null)
                    {
                        _customRegistrators.Add(customRegistrator);
                    }
                }

                var scopedAttribute = type.GetCustomAttribute<ScopeComponentAttribute>(false);
                if (scopedAttribute != null)
                {
                    // The key is the concrete attribute type, so every class marked with the same
                    // scope attribute shares one scope tag.
                    var scopedType = new ScopedType(scopedAttribute.GetType());
                    // Dictionary.Add throws if the same type appears twice in the list.
                    _scopedTypes.Add(type, scopedType);
                }

                // TypeRegistrarAttribute is abstract, so this matches any derived attribute,
                // searching inherited attributes as well.
                var registrarAttribute = type.GetCustomAttribute<TypeRegistrarAttribute>();
                if (registrarAttribute != null)
                {
                    RegistrationType registrationType = GetRegistrationFlags(registrarAttribute);
                    var registration = new Registration(type, registrationType);
                    _typesForRegistrations.Add(registration);
                }
            }
        }

        private RegistrationType GetRegistrationFlags(TypeRegistrarAttribute registrarAttribute)
        {
            // AsImplementedInterfaces is always set. With the defaults, Singletone true and
            // AutoActivate false, the result is AsImplementedInterfaces | SingleInstance.
            var result = RegistrationType.AsImplementedInterfaces;

            if (registrarAttribute.Singletone)
            {
                result |= RegistrationType.SingleInstance;
            }

            if (registrarAttribute.AutoActivate)
            {
                result |= RegistrationType.AutoActivate;
            }

            return result;
        }
    }
}
