/*
 * Shows a complex board property only when its BoardInputType is MAIN_BOARD and IsKTP is false. A
 * board with IsKTP set hides it whatever its input type.
 */
using Prisarix.Electrica;
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.PropertyVisible;

public partial class PropertyVisible
{
    public sealed class InputTypeMainBoardAndNotIsKtp : IFilterPropertyProvider
    {
        private readonly IElComplexBoard _board;

        public InputTypeMainBoardAndNotIsKtp(IElComplexBoard board)
        {
            Guard.ThrowIf.Argument.IsNull(board);
            _board = board;
        }

        public bool Visible => _board.BoardInputType == BoardInputType.MAIN_BOARD && !_board.IsKTP;
    }
}
