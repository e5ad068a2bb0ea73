/*
 * Context-menu command that removes a vertex from a contour. On Invoke it takes the first selected
 * object and, if that object is an IAcadContour, passes it to
 * ICaeContourService.RemVertexFromContour.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.ObjectService;
using Prisarix.Utils;

namespace Prisarix.CAE.CadContextMenu.VertexToContourCommands
{
    /// <summary>
    /// Представляет команду для удаления вершины из контура.
    /// </summary>
    [CadCommand]
    public sealed class RemoveVertexFromContourCadCommand : IRemoveVertexFromContourCadCommand
    {
        private readonly ICaeContourService _caeContourService;
        private readonly ICadOpenService _openService;

        public RemoveVertexFromContourCadCommand(ICaeContourService caeContourService, ICadOpenService openService)
        {
            Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));
            Guard.ThrowIf.Argument.IsNull(caeContourService, nameof(caeContourService));

            _caeContourService = caeContourService;
            _openService = openService;
        }

        /// <summary>
        /// Group and Name identify this command, and Type gives its WithAcadMdiFrame kind.
        /// </summary>
        public string Group => "CONTEXT_MENU_COMMANDS";

        public string Name => "REMOVE_VERTEX_FROM_CONTOUR";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.WithAcadMdiFrame;

        public void Invoke()
        {
            
            // Only the first selected object is used. An empty selection, or a first object that
            // is not a contour, ends the command without a message.
            if (_openService.GetSelectedAcadObjects().FirstOrDefault() is not IAcadContour contour)
            {
                return;
            }
            _caeContourService.RemVertexFromContour(contour);
        }
    }
}
