/*
 * Shows a board property only for a board without a ComplexOwner on which IsDeltaU and
 * IsBoardUpConnection are both true. Failing any of the three conditions hides it.
 */
using Prisarix.Electrica;
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.PropertyVisible;

public partial class PropertyVisible
{
    public sealed class HasNotComplexOwnerAndIsBoardUpConnectionAndIsDeltaU : IFilterPropertyProvider
    {
        private readonly IElBaseBoard _board;

        public HasNotComplexOwnerAndIsBoardUpConnectionAndIsDeltaU(IElBaseBoard board)
        {
            Guard.ThrowIf.Argument.IsNull(board);
            _board = board;
        }

        public bool Visible => _board.ComplexOwner == null && _board is { IsDeltaU: true, IsBoardUpConnection: true };
    }
}
