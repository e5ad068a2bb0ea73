/*
 * Shows a complex board property only when IsBoardUpConnection is true and IsKTP is false. One
 * property pattern checks both on each read.
 */
using Prisarix.Electrica;
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.PropertyVisible;

public partial class PropertyVisible
{
    public sealed class IsBoardUpConnectionAndIsNotKtp : IFilterPropertyProvider
    {
        private readonly IElComplexBoard _board;

        public IsBoardUpConnectionAndIsNotKtp(IElComplexBoard board)
        {
            Guard.ThrowIf.Argument.IsNull(board);
            _board = board;
        }

        public bool Visible => _board is { IsBoardUpConnection: true, IsKTP: false };
    }
}
