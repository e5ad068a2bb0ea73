/*
 * A quad-menu command that delegates both steps. Support asks a fresh
 * MoveAcadNodeToWallCommandSupportChecker whether the selected objects qualify. Invoke runs a
 * fresh MoveAcadNodeToWallCommandAction with the injected IWallsRouterJiggerTools. Name is a fixed
 * identifier, Label a localized caption, and several objects are accepted at once.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.CadContextMenu.Commands.MoveAcadNodeToWall;
using Prisarix.Acad.Localization;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.Platform.Localization;


namespace Prisarix.Piping.Common.Quad
{
    [CommonPrisarixCommandsQuadGroup]
    sealed class MoveAcadNodeToWallQuadCommand : IQuadMenuCommand, INameable
    {
        private readonly IWallsRouterJiggerTools _wallsRouterJigger;

        public MoveAcadNodeToWallQuadCommand(IWallsRouterJiggerTools wallsRouterJigger)
        {
            _wallsRouterJigger = wallsRouterJigger;
        }

        public bool Support(ReadOnlyCollection <IAcadObject> objects)
        {
            var checker = new MoveAcadNodeToWallCommandSupportChecker();
            return checker.Support(objects);
        }

        public void Invoke(ReadOnlyCollection <IAcadObject> objects)
        {
            // A new action is built per call, so only the injected tools are shared between
            // invocations.
            var action = new MoveAcadNodeToWallCommandAction(_wallsRouterJigger);
            action.Invoke(objects);
        }

        public string Name => "CW_MOVE_TO_WALL";
        public string Label => CadToolwareLocalizationDictionary.Передвинуть_к_Стене.GetLocalizedString();
        public bool SupportMultipleObjects => true;
    }
}
