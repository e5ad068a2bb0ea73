/*
 * Shows a complex board property only when IsTransformerUpConnection is true and IsKTP is false.
 * One property pattern tests both on each read.
 */
using Prisarix.Electrica;
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.PropertyVisible;

public partial class PropertyVisible
{
    public sealed class IsTransformerUpConnectionAndNotIsKtp : IFilterPropertyProvider
    {
        private readonly IElComplexBoard _board;

        public IsTransformerUpConnectionAndNotIsKtp(IElComplexBoard board)
        {
            Guard.ThrowIf.Argument.IsNull(board);
            _board = board;
        }

        public bool Visible => _board is { IsTransformerUpConnection: true, IsKTP: false };
    }
}
