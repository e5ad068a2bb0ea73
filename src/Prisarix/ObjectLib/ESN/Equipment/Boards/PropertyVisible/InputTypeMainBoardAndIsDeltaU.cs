/*
 * Shows a board property only when the board filter's BoardInputType is MAIN_BOARD and its
 * IsDeltaU flag is set. Both values are read on each access.
 */
using Prisarix.Electrica;
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.PropertyVisible;

public partial class PropertyVisible
{
    public sealed class InputTypeMainBoardAndIsDeltaU : IFilterPropertyProvider
    {
        private readonly IElBoardFilter _filter;

        public InputTypeMainBoardAndIsDeltaU(IElBoardFilter filter)
        {
            Guard.ThrowIf.Argument.IsNull(filter);
            _filter = filter;
        }

        public bool Visible => _filter.BoardInputType == BoardInputType.MAIN_BOARD && _filter.IsDeltaU;
    }
}
