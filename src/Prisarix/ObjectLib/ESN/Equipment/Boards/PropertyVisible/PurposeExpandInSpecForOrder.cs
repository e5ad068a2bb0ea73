/*
 * Shows a board property only when ExpandInSpec is true and PurposeExpandInSpec is FOR_ORDER. Any
 * other purpose, or the flag being off, hides it.
 */
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.PropertyVisible;

public partial class PropertyVisible
{
    public sealed class PurposeExpandInSpecForOrder: IFilterPropertyProvider
    {
        private readonly IElBoard _board;

        public PurposeExpandInSpecForOrder(IElBoard board)
        {
            Guard.ThrowIf.Argument.IsNull(board);
            _board = board;
        }

        public bool Visible => _board is { ExpandInSpec: true, PurposeExpandInSpec: BoardPurposeExpandInSpec.FOR_ORDER };
    }
}
