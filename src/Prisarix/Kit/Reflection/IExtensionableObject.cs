using System;
using System.Diagnostics.CodeAnalysis;

namespace Prisarix.Kit.Reflection
{
    /// <summary>
    /// Интерфейс для объектов, возвращающих типы дополнений.
    /// </summary>
    public interface IExtensionableObject
    {
        /// <summary>
        /// Возвращает дополнение заданного типа.
        /// </summary>
        /// <typeparam name="T">Тип дополнения.</typeparam>
        /// <returns>Дополнение.</returns>
        public T? GetExtension<T>() where T : class;

        /// <summary>
        /// Пытается получить дополнение заданного типа.
        /// </summary>
        /// <typeparam name="T">Тип получаемого дополнения.</typeparam>
        /// <param name="extension">Возвращаемое дополнение или <c>null</c>, если хранилище не содержит дополнения этого типа.</param>
        /// <returns><c>true</c>, если дополнение успешно получено, <c>false</c> в противном случае.</returns>
        public bool TryGetExtension<T>([NotNullWhen(true)] out T? extension) where T : class;

        /// <summary>
        /// Возвращает дополнение заданного типа.
        /// </summary>
        /// <param name="extensionType">Тип дополнения.</param>
        /// <returns>Дополнение.</returns>
        public object? GetExtension(Type extensionType);
    }
}
