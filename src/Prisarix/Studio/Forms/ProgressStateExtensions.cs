using System.Collections.Immutable;
using System.Threading;
using Prisarix.Utils;

namespace Prisarix.Studio.Forms
{
    public static class ProgressStateExtensions
    {
        /// <summary>
        /// Sets the maximum to the item count and moves the value to i + 1 after each item, e.g. 4
        /// items end at 4 of 4. Cancellation is checked before each item, so a cancelled run stops
        /// between items and leaves the value at the count finished so far.
        /// </summary>
        public static void ForEach<T>(this IProgressState state, ImmutableArray<T> items, System.Action<T> work)
        {
            Guard.ThrowIf.Argument.IsNull(state, nameof(state));
            Guard.ThrowIf.Argument.IsNull(work, nameof(work));
            state.ProgressMaximum = items.Length;
            state.ProgressValue = 0;
            for (var i = 0; i < items.Length; i++)
            {
                state.CancellationToken.ThrowIfCancellationRequested();
                work(items[i]);
                state.ProgressValue = i + 1;
            }
        }

        /// <summary>
        /// Moves the value one step on, after a piece of work is done.
        /// </summary>
        public static void IncrementCount(this IProgressState state)
        {
            Guard.ThrowIf.Argument.IsNull(state, nameof(state));
            state.ProgressValue++;
        }

        /// <summary>
        /// Throws <see cref="System.OperationCanceledException"/> when the user has cancelled, so
        /// the work stops between its pieces.
        /// </summary>
        public static void CheckisCanceled(this IProgressState state)
        {
            Guard.ThrowIf.Argument.IsNull(state, nameof(state));
            state.CancellationToken.ThrowIfCancellationRequested();
        }
    }
}
