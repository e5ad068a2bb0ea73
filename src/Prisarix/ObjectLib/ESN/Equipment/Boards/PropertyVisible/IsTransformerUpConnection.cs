/*
 * Shows a board property only while the board filter reports IsTransformerUpConnection. The value
 * is read again whenever Visible is queried.
 */
using Prisarix.Electrica;
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.PropertyVisible;

public partial class PropertyVisible
{
    public sealed class IsTransformerUpConnection : IFilterPropertyProvider
    {
        private readonly IElBoardFilter _filter;

        public IsTransformerUpConnection(IElBoardFilter filter)
        {
            Guard.ThrowIf.Argument.IsNull(filter);
            _filter = filter;
        }
        public bool Visible => _filter.IsTransformerUpConnection;
    }
}
