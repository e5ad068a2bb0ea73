using System;
using System.Linq;
using System.Reflection;

namespace Prisarix.Kit.Reflection
{
    /// <summary>
    /// Создаёт построитель динамического значения свойства (фильтр видимости, признак «только
    /// чтение», текст, описание) для конкретного экземпляра объекта.
    /// </summary>
    /// <typeparam name="T">Интерфейс, который реализует построитель.</typeparam>
    /// <remarks>
    /// Построитель создаётся первым открытым конструктором своего типа. Параметр, которому
    /// подходит сам объект (его тип, базовый тип или интерфейс), получает объект; остальные
    /// параметры берутся из контейнера компонентов. Автотест динамических свойств читает тип
    /// построителя через закрытое свойство <see cref="Type"/>.
    /// </remarks>
    public sealed class DynamicPropertyAttributeBase<T>
        where T : class
    {
        private ConstructorInfo _constructor;

        public DynamicPropertyAttributeBase(Type type)
        {
            Type = type ?? throw new ArgumentNullException(nameof(type));
        }

        /// <summary>
        /// Тип построителя, переданный в атрибут.
        /// </summary>
        internal Type Type { get; }

        /// <summary>
        /// Создаёт построитель для объекта <paramref name="instance"/>.
        /// </summary>
        public T Create(object instance)
        {
            ConstructorInfo constructor = _constructor ?? (_constructor = GetConstructor());
            ParameterInfo[] parameters = constructor.GetParameters();
            var arguments = new object[parameters.Length];

            for (int i = 0; i < parameters.Length; i++)
            {
                Type parameterType = parameters[i].ParameterType;
                arguments[i] = parameterType.IsInstanceOfType(instance)
                    ? instance
                    : CwPlatform.Resolve(parameterType);
            }

            object builder = constructor.Invoke(arguments);
            if (!(builder is T result))
            {
                throw new InvalidCastException($"Type {Type.FullName} does not implement {typeof(T).FullName}.");
            }

            return result;
        }

        private ConstructorInfo GetConstructor()
        {
            // The constructor with the fewest parameters is taken, so a parameterless one wins
            // when there is one.
            ConstructorInfo constructor = Type.GetConstructors()
                .OrderBy(c => c.GetParameters().Length)
                .FirstOrDefault();

            if (constructor == null)
            {
                throw new InvalidOperationException($"Type {Type.FullName} has no public constructor.");
            }

            return constructor;
        }
    }
}
