/*
 * Base for a single filter whose Filter returns true when the item should be excluded, with an
 * optional weak mode that can be switched off.
 */
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.Data
{
    using System;

    /// <inheritdoc />
    public abstract class PredicateFilterBase<T> : IPredicateFilter<T>
    {
        /// <param name="isWeak">способность фильтра отменяться.</param>
        /// <param name="name">строка с фильтром для отображения в UI.</param>
        protected PredicateFilterBase(bool isWeak, string name = null)
        {
            IsWeak = isWeak;
            Text = name;
            // Predicate is read when Filter runs, not here, so a derived class may set it after
            // this constructor. A weak filter applies only while IsUseWeakFilters is true.
            // Example: for a weak filter that is switched off, every item gives false and none is
            // excluded.
            Filter = x => (IsUseWeakFilters || !IsWeak) && !Predicate(x);
        }

        private bool IsWeak { get; }

        private string Text { get; }

        /// <inheritdoc />
        public bool HasWeakFilters => IsWeak;

        /// <inheritdoc />
        public string WeakFiltersString => Text;

        public bool IsUseWeakFilters { get; set; }

        public Predicate<T> Filter { get; }

        /// <inheritdoc />
        protected abstract Predicate<T> Predicate { get; }
        
        public abstract void Reset();
    }
}
