using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Extensions;

namespace Eldeza.Cds.Core.Components
{
    /// <summary>
    ///     Если какой-либо компонент регистрируется как внешний, то требуется ручное управление его жизнью
    /// </summary>
    public class ComponentsScope : IDisposable
    {
        /// <summary>
        /// Maps each registered type to its factory. A key here, not in _components, decides
        /// whether this scope owns the type.
        /// </summary>
        readonly Dictionary<Type, Func<object>>
            _creators = new Dictionary<Type, Func<object>>(); //методы регистрации компонентов

        /// <summary>
        /// Cache of built components, so Resolve creates each type at most once per scope.
        /// </summary>
        readonly Dictionary<Type, object>
            _components = new Dictionary<Type, object>(); //зарегистрированные объекты-компоненты

        /// <summary>
        /// Dispose walks this list backwards, so components created later are disposed before the
        /// ones created earlier.
        /// </summary>
        readonly List<object>
            _componentsCreationOrder =
                new List<object>();  //список объектов компонентов в том порядке, в котором они создавались

        /// <summary>
        /// Instances passed in already built. Dispose skips them, and their owner has to dispose
        /// them.
        /// </summary>
        readonly HashSet<object>
            _externalComponents =
                new HashSet<object>(); //список объектов, созданных внешним кодом


        /// <summary>
        /// A null baseScope makes this the root scope. Otherwise, lookups that miss here fall
        /// through to the base scope.
        /// </summary>
        protected ComponentsScope(ComponentsScope baseScope)
        {
            BaseScope = baseScope;
        }

        ComponentsScope BaseScope { get; }


        /// <summary>
        ///     Метод разрешения зависимости <br />
        ///     Разрешает обекты компонентов, с учётом компонентов базовой области видимости
        /// </summary>
        /// <typeparam name="T">
        ///     Типа компонента <br />
        /// </typeparam>
        /// <returns>
        ///     Объект-компонент
        /// </returns>
        public T Resolve<T>()
            where T : class
        {
            // Only types registered in this scope are built here. A component therefore lives in
            // the scope that registered it, even when a child scope resolves it.
            if (_creators.ContainsKey(typeof(T))) return (T)_components.GetOrAdd(typeof(T), CreateT<T>);

            // Walks up the chain of base scopes. It throws only if no scope in the chain
            // registered T.
            if (BaseScope != null) return BaseScope.Resolve<T>();

            throw new InvalidOperationException("Component of type " + typeof(T).FullName + " is not registered");
        }


        /// <summary>
        ///     Попытка разрешить зависимость
        /// </summary>
        /// <param name="type">
        ///     Тип компонента
        /// </param>
        /// <param name="component">
        ///     Результат разрешения, объект компонента
        /// </param>
        /// <returns>
        ///     Признак успешного разрешения
        /// </returns>
        public bool TryResolve(Type type, out object component)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            component = null;

            if (_creators.TryGetValue(type, out var creator))
            {
                if (!_components.TryGetValue(type, out component))
                {
                    component = creator();
                    _componentsCreationOrder.Add(component);
                    _components[type] = component;
                }
            }
            else if (BaseScope != null) _ = BaseScope.TryResolve(type, out component);

            // False means neither this scope nor any base scope has the type registered.
            return component != null;
        }


        T CreateT<T>()
            where T : class
        {
            var component = (T)_creators[typeof(T)]();
            if (component == null) throw new NullReferenceException();

            // Recording happens at creation, not at registration, so only components that were
            // actually built get disposed.
            _componentsCreationOrder.Add(component);
            return component;
        }


        /// <summary>
        ///     Регистрация компонента<br />
        /// </summary>
        /// <param name="creator">
        ///     Метод, создающий компонент
        /// </param>
        protected void Register<T>(Func<T> creator)
        {
            Guard.ThrowIf.Argument.IsNull(creator, nameof(creator));

            IsValidComponent<T>();

            // Wraps the factory so that a null result fails at creation time, with the factory's
            // type name in the message.
            _creators[typeof(T)] = () =>
            {
                var component = creator();
                if (component == null) throw new NullReferenceException(creator.GetType().Name);

                return component;
            };
        }


        /// <summary>
        ///     Регистрация компонента, созданного внешним классом<br />
        ///     Управление жизненым циклом обекта <paramref name="component" /> в этом случае на совести кода устанавливающего
        ///     зависимость
        /// </summary>
        /// <param name="component">
        ///     Компонент
        /// </param>
        protected void Register<T>([DisallowNull] T component)
        {
            Guard.ThrowIf.Argument.IsNull(component, nameof(component));

            // The lambda always returns this same instance, so the scope never builds a new one.
            Register(() => component);

            _ = _externalComponents.Add(component);
        }


        void IsValidComponent<T>()
        {
            // A type may be registered only once across the whole chain. Registering a type a base
            // scope already has throws.
            if (_creators.ContainsKey(typeof(T))) throw new InvalidOperationException("Component of type " + typeof(T).FullName + " is already registered");

            if (BaseScope != null) BaseScope.IsValidComponent<T>();
        }

        public void Dispose()
        {
            // The list is reversed in place and cleared afterwards, so a second Dispose call does
            // nothing.
            _componentsCreationOrder.Reverse();

            // Components that do not implement IDisposable are skipped.
            foreach (var component in _componentsCreationOrder)
                if (!_externalComponents.Contains(component))
                    (component as IDisposable)?.Dispose();

            _componentsCreationOrder.Clear();
        }
    }
}
