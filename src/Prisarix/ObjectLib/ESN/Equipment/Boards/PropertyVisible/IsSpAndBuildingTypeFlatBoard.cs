/*
 * Shows a board property only when the board's settings provider reports IsSp and its BuildingType
 * is BUILDING_TYPE_FLAT_ROOM. When IsSp is false, the building type is not read.
 */
using Prisarix.Electrica;
using Prisarix.Kit.Reflection;
using Prisarix.SP130;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards.PropertyVisible;

public partial class PropertyVisible
{
    public sealed class IsSpAndBuildingTypeFlatBoard : IFilterPropertyProvider
    {
        private readonly IElBaseBoard _board;

        public IsSpAndBuildingTypeFlatBoard(IElBaseBoard board)
        {
            Guard.ThrowIf.Argument.IsNull(board);
            _board = board;
        }

        public bool Visible => _board.ElSettingsProvider.IsSp && _board.BuildingType == BuildingTypeEnum.BUILDING_TYPE_FLAT_ROOM;
    }
}
