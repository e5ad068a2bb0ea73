/*
 * Context-menu command that inserts a vertex into a contour. On Invoke it reads the current
 * selection and takes the first object. That object is passed to
 * ICaeContourService.AddVertexToContour only if it is an IAcadContour.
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
    /// Представляет команду для добавления вершины в контур.
    /// </summary>
    [CadCommand]
    public sealed class InsertVertexToContourCadCommand : IInsertVertexToContourCadCommand
    {
        private readonly ICaeContourService _caeContourService;
        private readonly ICadOpenService _openService;

        public InsertVertexToContourCadCommand(ICaeContourService caeContourService, ICadOpenService openService)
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

        public string Name => "INSERT_VERTEX_TO_CONTOUR";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.WithAcadMdiFrame;

        public void Invoke()
        {
            var objects = _openService.GetSelectedAcadObjects();
            // A null selection throws. An empty selection, or a first object that is not a
            // contour, ends the command without a message.
            Guard.ThrowIf.Variable.IsNull(objects, nameof(objects));
            if (objects.FirstOrDefault() is not IAcadContour contour)
            {
                return;
            }
            _caeContourService.AddVertexToContour(contour);
        }
    }
}
