/*
 * Wraps an Autofac container that is built once in the constructor. Registration order is: a
 * source that resolves any unregistered concrete type, the wrapper itself as IContainer, the
 * collected registrations, and finally the scoped types bound to matching lifetime scopes. Every
 * resolve first looks the type up in the scoped-type map. Scoped types are resolved from the open
 * lifetime scope for their tag, and all others from the root container. BeginLifetimeScope and
 * EndLifetimeScope keep at most one stored scope per scope attribute type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Builder;
using Autofac.Features.ResolveAnything;
using Guard;
using Prisarix.Utils;

namespace Prisarix.Platform.Platform
{
    /// <summary>
    /// Реализует контейнер зависимостей
    /// </summary>
    public sealed class Container : IContainer
    {
        private readonly Autofac.IContainer _container;
        /// <summary>
        /// Keyed by ScopedType value equality, so a new ScopedType for the same attribute type
        /// finds the stored scope.
        /// </summary>
        private readonly Dictionary<IScopedType, ILifetimeScope> _openScopes = new Dictionary<IScopedType, ILifetimeScope>();
        /// <summary>
        /// Assigned by RegisterScopedTypes during construction, and read by every IsRegistered and
        /// Resolve call afterwards.
        /// </summary>
        private IReadOnlyDictionary<Type, IScopedType> _scopedTypes;

        public Container(ITypeCollector typeCollector, IAttributeFilteringData attributeFilteringData)
        {
            ThrowIf.Argument.IsNull(typeCollector, nameof(typeCollector));
            ContainerBuilder builder = new ContainerBuilder();
            ResolveAnything(builder);
            RegisterItself(builder);
            RegisterTypes(builder, typeCollector.TypesForRegistrations, attributeFilteringData);
            RegisterScopedTypes(builder, typeCollector.ScopedTypes);
            try
            {
                // A build failure is shown to the user before being rethrown, because the
                // container is unusable without it.
                _container = builder.Build() ?? throw new NullReferenceException();
            }
            catch (Exception ex)
            {
                WinMessageBox.Show(ex.ToString(), "Error");

                // Each inner exception gets its own message box, from outermost to innermost.
                for (var currentEx = ex.InnerException; currentEx != null; currentEx = currentEx.InnerException)
                {
                    WinMessageBox.Show(currentEx.ToString(), "Error");
                }

                throw;
            }
        }

        /// <summary>
        /// Проверяет зарегистрирован ли тип данных в контейнере
        /// </summary>
        /// <typeparam name="T">Тип для проверки регистрации в контейнере</typeparam>
        /// <returns>True - если тип зарегистрирован в контейнере; False - если тип не зарегистрирован в контейнере</returns>
        public bool IsRegistered<T>()
        {
            // For a scoped type whose scope has not been begun, the _openScopes indexer throws
            // KeyNotFoundException instead of returning false.
            if (!_scopedTypes.TryGetValue(typeof(T), out IScopedType scopedType))
            {
                return _container.IsRegistered<T>();
            }

            return _openScopes[scopedType].IsRegistered<T>();
        }

        /// <summary>
        /// Возвращает экземпляр конкретного типа T
        /// Т.е. создаст экземпляр со всеми зависимостями
        /// </summary>
        /// <typeparam name="T">Тип для создания</typeparam>
        /// <param name="args">Агрументы конструктора</param>
        /// <returns>Экземпляр типа T</returns>
        public T Resolve<T>(object[] args)
        {
            return (T)Resolve(typeof(T), args);
        }

        /// <summary>
        /// Возвращает экземпляр конкретного типа T
        /// Т.е. создаст экземпляр со всеми зависимостями
        /// </summary>
        /// <param name="type">Тип для создания</param>
        /// <param name="args">Агрументы конструктора</param>
        /// <returns>Экземпляр типа type</returns>
        public object Resolve(Type type, object[] args)
        {
            // Only the first constructor that GetConstructors returns is considered. No overload
            // matching against args takes place.
            var constructor = type.GetConstructors().FirstOrDefault();
            if (constructor == null)
            {
                throw new Exception($"Couldn't get constructor SelectObjectEditorSelector method! {type}");
            }

            var openParameters = constructor.GetParameters();
            var parameters = new List<object>();
            foreach (var openParameter in openParameters)
            {
                // Each parameter takes the first argument that is an instance of its type. Null
                // arguments never match, and one argument can fill several parameters. For a
                // constructor (ILogger log, string name) with args ["a"], name gets "a" and log is
                // resolved from the container.
                var arg = args.FirstOrDefault(a => openParameter.ParameterType.IsInstanceOfType(a));
                if (arg != null)
                {
                    parameters.Add(arg);
                }
                else
                {
                    // Unmatched parameters go through Resolve(Type), so scoped parameter types
                    // come from their open scope.
                    var parameter = Resolve(openParameter.ParameterType);
                    parameters.Add(parameter);
                }
            }

            // The object is built by reflection outside Autofac, so no lifetime scope owns or
            // disposes it.
            return constructor.Invoke(parameters.ToArray());
        }

        public object Resolve(Type type)
        {
            ThrowIf.Argument.IsNull(type, nameof(type));
            if (!_scopedTypes.TryGetValue(type, out IScopedType scopedType))
            {
                return _container.Resolve(type);
            }

            // A scoped type mapped to a null value throws InvalidOperationException. A scope that
            // is not open throws KeyNotFoundException.
            return _openScopes[scopedType ?? throw new InvalidOperationException()].Resolve(type);
        }

        public T Resolve<T>()
        {
            if (!_scopedTypes.TryGetValue(typeof(T), out IScopedType scopedType))
            {
                return _container.Resolve<T>();
            }

            return _openScopes[scopedType ?? throw new InvalidOperationException()].Resolve<T>();
        }

        public T ResolveNotNull<T>()
        {
            T result = Resolve<T>();
            // Turns a null resolution into an exception, so callers can rely on a non-null result.
            ThrowIf.Variable.IsNull(result, nameof(result));
            return result;
        }

        public void BeginLifetimeScope<T>() where T : ScopeComponentAttribute
        {
            // The scope tag is a ScopedType of the attribute type. It equals the tag used in
            // RegisterScopedTypes, so types marked with T resolve to one instance per open scope.
            ScopedType scopedType = new ScopedType(typeof(T));
            var scope = _container.BeginLifetimeScope(scopedType);
            // When a scope for T is already stored, the earlier stored scope stays in use for
            // resolution.
            if (!_openScopes.ContainsKey(scopedType))
            {
                _openScopes.Add(scopedType, scope);
            }
        }

        public void EndLifetimeScope<T>() where T : ScopeComponentAttribute
        {
            // Disposing the scope releases the instances it owns. Ending a scope that was never
            // begun throws KeyNotFoundException.
            ScopedType scopedType = new ScopedType(typeof(T)); _openScopes[scopedType].Dispose(); _openScopes.Remove(scopedType);
        }

        private static void RegisterTypes(
            ContainerBuilder builder,
            IEnumerable<IRegistration> registrations,
            IAttributeFilteringData attributeFilteringData)
        {
            foreach (IRegistration registration in registrations)
            {
                IRegistrationBuilder<object, IConcreteActivatorData, SingleRegistrationStyle> container;
                // A registration with a factory is registered through
                // RegisterCustomInstantiationType. Otherwise the type is registered by reflection.
                if (registration.CreateAction != null)
                {
                    container = builder.RegisterCustomInstantiationType(
                        registration.Type,
                        registration.CreateAction);
                }
                else
                {
                    // Properties are injected only when they carry PropertyInjectionAttribute.
                    // Constructor parameters marked for attribute filtering are filled by
                    // WithCustomAttributeFiltering.
                    container = builder.RegisterType(registration.Type)
                                       .PropertiesAutowired(
                                            (info, o) => info.GetCustomAttribute<PropertyInjectionAttribute>() != null)
                                       .WithCustomAttributeFiltering(attributeFilteringData);
                }

                // The flags are independent and may combine. For example, AsImplementedInterfaces
                // | SingleInstance gives one shared instance exposed under each interface the type
                // implements.
                if (registration.RegistrationType.HasFlag(RegistrationType.AsImplementedInterfaces))
                {
                    container.AsImplementedInterfaces();
                }

                if (registration.RegistrationType.HasFlag(RegistrationType.AutoActivate))
                {
                    container.AutoActivate();
                }

                if (registration.RegistrationType.HasFlag(RegistrationType.SingleInstance))
                {
                    container.SingleInstance();
                }
            }
        }

        private void RegisterScopedTypes(ContainerBuilder builder, IReadOnlyDictionary<Type, IScopedType> scopedTypes)
        {
            _scopedTypes = scopedTypes;
            foreach (var pair in _scopedTypes)
            {
                var scopedType = pair.Value;
                var type = pair.Key;
                // Each scoped type is registered under its concrete type only.
                // InstancePerMatchingLifetimeScope makes Autofac fail to resolve it outside a
                // scope carrying that tag.
                builder.RegisterType(type).InstancePerMatchingLifetimeScope(scopedType);
            }
        }

        private static void ResolveAnything(ContainerBuilder builder)
        {
            // Lets concrete classes with no registration be resolved and constructed anyway.
            builder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource());
        }

        private void RegisterItself(ContainerBuilder builder)
        {
            // Components can receive this wrapper as IContainer, as ScopeComponentManager does.
            builder.RegisterInstance(this)
                   .As<IContainer>();
        }
    }
}
