/*
 * Shows a board property only when the filter's settings provider reports IsSp. The setting is
 * read again each time Visible is queried.
 */
using Prisarix.Electrica;
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.PropertyVisible;

public partial class PropertyVisible
{
    public sealed class BoardFilterIsSp : IFilterPropertyProvider
    {
        private readonly IElBoardFilter _filter;

        public BoardFilterIsSp(IElBoardFilter filter)
        {
            Guard.ThrowIf.Argument.IsNull(filter);
            _filter = filter;
        }

        public bool Visible => _filter.ElSettingsProvider.IsSp;
    }
}
