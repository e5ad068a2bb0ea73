/*
 * Shows a board property only for a board with no ComplexOwner whose BoardInputType is MAIN_BOARD.
 * Either a complex owner or another input type hides it.
 */
using Prisarix.Electrica;
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.PropertyVisible;

public partial class PropertyVisible
{
    public sealed class HasNotComplexOwnerAndInputTypeMainBoard : IFilterPropertyProvider
    {
        private readonly IElBaseBoard _board;

        public HasNotComplexOwnerAndInputTypeMainBoard(IElBaseBoard board)
        {
            Guard.ThrowIf.Argument.IsNull(board);
            _board = board;
        }

        public bool Visible => _board.ComplexOwner == null && _board.BoardInputType == BoardInputType.MAIN_BOARD;
    }
}
