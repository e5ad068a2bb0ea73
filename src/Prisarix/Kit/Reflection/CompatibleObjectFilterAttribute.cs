using System;
using System.Linq;

namespace Prisarix.Kit.Reflection
{
    /// <summary>
    /// Ограничивает объекты, которые можно выбрать значением свойства: фильтр указанного типа
    /// (<see cref="IPropertyCompatibleFilterProvider"/>, при необходимости и
    /// <see cref="IPropertyCompatibleNewInstanceInitializer"/>) решает, подходит ли объект.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class CompatibleObjectFilterAttribute : Attribute
    {
        /// <param name="filterType">Тип, реализующий <see cref="IPropertyCompatibleFilterProvider"/>.</param>
        public CompatibleObjectFilterAttribute(Type filterType)
        {
            FilterType = filterType;
        }

        /// <summary>
        /// Тип фильтра.
        /// </summary>
        public Type FilterType { get; }

        /// <summary>
        /// Создаёт фильтр для объекта-владельца свойства: конструктор с одним параметром, которому
        /// подходит владелец, получает его; иначе берётся конструктор без параметров. Null, если тип
        /// не задан, не реализует <see cref="IPropertyCompatibleFilterProvider"/> или подходящего
        /// конструктора нет.
        /// </summary>
        public IPropertyCompatibleFilterProvider CreateFilter(object owner)
        {
            if (FilterType == null || !typeof(IPropertyCompatibleFilterProvider).IsAssignableFrom(FilterType))
            {
                return null;
            }

            var ownerCtor = owner == null
                ? null
                : FilterType.GetConstructors().FirstOrDefault(c =>
                {
                    var parameters = c.GetParameters();
                    return parameters.Length == 1 && parameters[0].ParameterType.IsInstanceOfType(owner);
                });
            if (ownerCtor != null)
            {
                return (IPropertyCompatibleFilterProvider)ownerCtor.Invoke(new[] { owner });
            }

            return FilterType.GetConstructor(Type.EmptyTypes) is { } defaultCtor
                ? (IPropertyCompatibleFilterProvider)defaultCtor.Invoke(null)
                : null;
        }

        /// <summary>
        /// Whether <paramref name="obj"/> may be chosen for the property of <paramref name="owner"/>;
        /// every object may when the attribute gives no filter.
        /// </summary>
        public bool IsCompatibleInstance(object owner, object obj)
        {
            var filter = CreateFilter(owner);
            return filter == null || filter.IsCompatible(obj);
        }

        /// <summary>
        /// Prepares an object made new for the property of <paramref name="owner"/>, when the
        /// filter also initializes new objects.
        /// </summary>
        public void InitializeNewInstance(object owner, object obj)
        {
            if (CreateFilter(owner) is IPropertyCompatibleNewInstanceInitializer initializer)
            {
                initializer.InitializeNew(obj);
            }
        }
    }
}
