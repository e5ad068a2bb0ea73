/*
 * Shows a board property only for a board with IsTransformerUpConnection set and no ComplexOwner.
 * The pattern check runs first, so the owner is read only when that flag holds.
 */
using Prisarix.Electrica;
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.PropertyVisible;

public partial class PropertyVisible
{
    public sealed class IsTransformerUpConnectionAndNotHasComplexOwner : IFilterPropertyProvider
    {
        private readonly IElBaseBoard _board;

        public IsTransformerUpConnectionAndNotHasComplexOwner(IElBaseBoard board)
        {
            Guard.ThrowIf.Argument.IsNull(board);
            _board = board;
        }

        public bool Visible => _board is {IsTransformerUpConnection: true} && _board.ComplexOwner == null;
    }
}
