/*
 * Shows a board property only while the board has no ComplexOwner. Any owner hides it, and the
 * check is made on each read.
 */
using Prisarix.Electrica;
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.PropertyVisible;

public partial class PropertyVisible
{
    public sealed class HasNotComplexOwner : IFilterPropertyProvider
    {
        private readonly IElBaseBoard _board;

        public HasNotComplexOwner(IElBaseBoard board)
        {
            Guard.ThrowIf.Argument.IsNull(board);
            _board = board;
        }

        public bool Visible => _board.ComplexOwner == null;
    }
}
