/*
 * Shows a board property only while the board's ExpandInSpec flag is set, read again on each
 * access of Visible.
 */
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.PropertyVisible;

public partial class PropertyVisible
{
    public sealed class ExpandInSpecification: IFilterPropertyProvider
    {
        private readonly IElBoard _board;

        public ExpandInSpecification(IElBoard board)
        {
            Guard.ThrowIf.Argument.IsNull(board);
            _board = board;
        }

        public bool Visible => _board.ExpandInSpec;
    }
}
