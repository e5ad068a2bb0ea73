/*
 * Quad menu entry for the standpipes of a floor. It is offered only when the first selected object
 * is a TbFloorContour. When invoked, it passes the selection to a MoveStandPipesCommandAction
 * built on the injected service.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.CadContexMenu.MoveStandPipes;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Module;
using Prisarix.Platform.Localization;

namespace Prisarix.Piping.Common.Quad
{
    [CommonPrisarixCommandsQuadGroup]
    internal sealed class MoveStandPipesQuadCommand : IQuadMenuCommand, INameable
    {
        private readonly IMoveStandPipesService _service;

        public MoveStandPipesQuadCommand(IMoveStandPipesService service)
        {
            Guard.ThrowIf.Argument.IsNull(service);
            _service = service;
        }

        /// <summary>
        /// Only the first object is checked. An empty selection gives null, so the command is not
        /// offered.
        /// </summary>
        public bool Support(ReadOnlyCollection<IAcadObject> objects) => objects.FirstOrDefault() is TbFloorContour;

        public void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            // A fresh action is built for each invocation, so no state is carried over between
            // uses.
            var cmd = new MoveStandPipesCommandAction(_service);
            cmd.Invoke(objects);
        }

        public string Name => "CW_MOVE_STANDPIPES";
        public string Label => PipingCommonLocalizationDictionary.Перенести_СовместитьСтоякиИзЭтажа.GetLocalizedString();
        public bool SupportMultipleObjects => false;
    }
}
