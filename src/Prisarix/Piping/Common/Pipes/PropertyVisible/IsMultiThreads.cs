/*
 * Shows a property only while a multi-thread provider reports multi-thread mode, as a filter a
 * property sheet can query.
 */
using Prisarix.Kit.Reflection;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Pipes.PropertyVisible
{
    public partial class PropertyVisible
    {
        public sealed class IsMultiThreads : IFilterPropertyProvider
        {
            /// <summary>
            /// The provider is stored instead of its flag, so a later change to the flag shows up
            /// on the next Visible read.
            /// </summary>
            private readonly BrineRiaMultiThreadsProvider _isMultiThreads;

            public IsMultiThreads(BrineRiaMultiThreadsProvider isMultiThreads)
            {
                Guard.ThrowIf.Argument.IsNull(isMultiThreads, nameof(isMultiThreads));
                _isMultiThreads = isMultiThreads;
            }

            /// <summary>
            /// Visibility follows the provider's multi-thread flag as it is read.
            /// </summary>
            public bool Visible => _isMultiThreads.IsMultiThreads;
        }
    }
}
