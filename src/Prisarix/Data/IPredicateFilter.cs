using System;

namespace Prisarix.Data
{
    /// <summary>
    /// Фильтр элементов дерева базы данных. Слабый фильтр действует, только пока включены слабые фильтры.
    /// </summary>
    /// <typeparam name="T">Тип фильтруемых элементов.</typeparam>
    public interface IPredicateFilter<T>
    {
        /// <summary>
        /// Возвращает true для элемента, который скрывается.
        /// </summary>
        Predicate<T> Filter { get; }

        /// <summary>
        /// Фильтр содержит слабые фильтры.
        /// </summary>
        bool HasWeakFilters { get; }

        /// <summary>
        /// Названия слабых фильтров для показа пользователю.
        /// </summary>
        string WeakFiltersString { get; }

        /// <summary>
        /// Слабые фильтры включены.
        /// </summary>
        bool IsUseWeakFilters { get; set; }

        /// <summary>
        /// Сбрасывает состояние фильтра перед новым проходом по дереву.
        /// </summary>
        void Reset();
    }
}
