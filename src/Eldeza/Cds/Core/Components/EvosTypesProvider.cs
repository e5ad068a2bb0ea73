/*
 * Finds types in a fixed set of assemblies and builds instances of them, filling constructor
 * parameters from a ComponentsScope. The constructor scans the scope's own assembly and the one in
 * Assemblies once, keeps every type not marked with InterceptorProxyClassAttribute, and stores the
 * result in Types. Every filtering method starts from EnumerateTypes over that list. GetInstances
 * chains TypesWithAttribute into CreateInstance, which asks the scope for each constructor
 * argument.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using Evos.Api.Model.Output;
using Eldeza.Core.Container;
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;

namespace Eldeza.Cds.Core.Components
{
    [SuppressMessage("ReSharper", "PossibleMultipleEnumeration")]
    public sealed class EvosTypesProvider : IEvosTypesProvider
    {
        readonly ComponentsScope _applicationScope;

        /// <summary>
        /// Holds only the assembly that defines ResultOutput; the constructor appends it after the
        /// scope's assembly.
        /// </summary>
        public ConstantList<Assembly> Assemblies { get; } =
            new List<Assembly> { typeof(ResultOutput).Assembly }.Distinct().ToConstantList();

        public EvosTypesProvider(ComponentsScope applicationScope)
        {
            Guard.ThrowIf.Argument.IsNull(applicationScope, nameof(applicationScope));
            _applicationScope = applicationScope;

            // GetType gives the runtime type, so a derived scope contributes the assembly where it
            // is declared, not the one of ComponentsScope.
            var assemblies = new List<Assembly> { applicationScope.GetType().Assembly };
            assemblies.AddRange(Assemblies);

            Types = GetTypes(assemblies.ToConstantList());
        }

        /// <summary>
        /// The type list is fixed when the method is called, but Where and Select run lazily, so
        /// every enumeration of the result constructs a new set of instances.
        /// </summary>
        public IEnumerable<T> GetInstances<T, TAttribute>()
            where T : class
            where TAttribute : Attribute
        {
            // ToList fixes the set of types before any instances are built. Types that are not T
            // are skipped before construction, and WhereNotNull drops any null results.
            return TypesWithAttribute<TAttribute>()
                .ToList()
                .Where(t => typeof(T).IsAssignableFrom(t))
                .Select(t => CreateInstance<T>(t) as T)
                .WhereNotNull();
        }


        object CreateInstance<T>(Type t)
            where T : class
        {
            // GetConstructors returns public instance constructors only, so a type without one
            // reaches the exception below.
            ConstructorInfo constructor = t.GetConstructors().FirstOrDefault();
            if (constructor == null) throw new ArgumentException(t.Name + " hasn't constructor");

            ParameterInfo[] parameters = constructor.GetParameters();
            if (parameters.Length == 0)
                return Activator.CreateInstance(t);

            var parameterValues = new object[parameters.Length];

            for (var i = 0; i < parameters.Length; i++)
            {
                Type pType = parameters[i].ParameterType;
                // The scope may create and cache a component the first time it is asked for; the
                // first parameter it cannot supply stops construction of the whole type.
                if (_applicationScope.TryResolve(pType, out object parameter))
                {
                    parameterValues[i] = parameter;
                }
                else
                {
                    throw new ArgumentException("Can't resolve parameter " + pType.Name + " of constructor for type " +
                                                t.Name);
                }
            }

            return Activator.CreateInstance(t, parameterValues);
        }

        public ConstantList<Type> Types { get; }

        public TypeEnumeration EnumerateTypes()
        {
            return new TypeEnumeration(Types.AsEnumerable());
        }


        public TypeEnumeration TypesWithAttribute<TAttribute>()
            where TAttribute : Attribute
        {
            return EnumerateTypes().WithAttribute<TAttribute>();
        }


        public TypeEnumeration TypesWithBase<TBase>()
        {
            return EnumerateTypes().WhereAssignableTo<TBase>();
        }


        public TypeEnumeration TypesWithBase(Type baseType)
        {
            Guard.ThrowIf.Argument.IsNull(baseType, nameof(baseType));

            return EnumerateTypes().WhereAssignableTo(baseType);
        }


        ConstantList<Type> GetTypes(ConstantList<Assembly> assemblies)
        {
            // The capacity is the number of assemblies, not types; the builder grows as types are
            // added.
            ConstantList<Type>.Builder types = ConstantList.CreateBuilder<Type>(assemblies.Count);
            foreach (Assembly assembly in assemblies)
                foreach (Type type in assembly.GetTypes())
                    if (type.GetCustomAttribute<InterceptorProxyClassAttribute>() == null)
                        types.Add(type);

            return types.MoveToConstant();
        }
    }
}
