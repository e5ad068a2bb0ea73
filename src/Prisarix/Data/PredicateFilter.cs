using System;

namespace Prisarix.Data
{
    /// <inheritdoc />
    public class PredicateFilter<T> : PredicateFilterBase<T>
    {
        /// <param name="isWeak">способность фильтра отменяться.</param>
        /// <param name="predicate">условие фильтрации</param>
        /// <param name="name">строка с фильтром для отображения в UI.</param>
        public PredicateFilter(bool isWeak, Predicate<T> predicate, string name = null) : base(isWeak, name)
        {
            // The base constructor already built Filter, but Filter reads Predicate only when
            // called, so assigning it here is in time.
            Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));
            Predicate = predicate;
        }

        /// <inheritdoc />
        protected override Predicate<T> Predicate { get; }
        
        /// <summary>
        /// Has no state to reset.
        /// </summary>
        public override void Reset()
        {
        }
    }
}
