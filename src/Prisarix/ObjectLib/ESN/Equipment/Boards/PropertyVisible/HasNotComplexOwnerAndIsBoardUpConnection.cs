/*
 * Shows a board property only for a board without a ComplexOwner that has IsBoardUpConnection set.
 * This provider is internal to its assembly.
 */
using Prisarix.Electrica;
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.PropertyVisible;

public partial class PropertyVisible
{
    internal sealed class HasNotComplexOwnerAndIsBoardUpConnection : IFilterPropertyProvider
    {
        private readonly IElBaseBoard _board;

        public HasNotComplexOwnerAndIsBoardUpConnection(IElBaseBoard board)
        {
            Guard.ThrowIf.Argument.IsNull(board);
            _board = board;
        }

        public bool Visible => _board.ComplexOwner == null && _board.IsBoardUpConnection;
    }
}
