/*
 * Context-menu CAD command that lays cable canals on the currently selected objects. Invoke reads
 * the selection from the open service and passes it to a LayCableCanalCommandAction, which
 * forwards the contours to the lay service.
 */
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using System;
using Guard;

namespace Prisarix.ObjectLib.WireCommon.LayCableCanal
{
    [CadCommand]
    public sealed class LayCableCanalCadCommand : ILayCableCanalCadCommand
    {
        private readonly ICadOpenService _openService;
        private readonly SCS.ICableCanalLayService _service;

        public LayCableCanalCadCommand(SCS.ICableCanalLayService service, ICadOpenService openService)
        {
            ThrowIf.Argument.IsNull(openService, nameof(openService));
            ThrowIf.Argument.IsNull(service, nameof(service));
            _service = service;
            _openService = openService;
        }

        public string Group { get; } = "CONTEXT_MENU_COMMANDS";

        public string Name { get; } = "LAY_CABLE_CANAL";

        public CadCommandTypeEnum Type { get; } = CadCommandTypeEnum.ObjectTransform;

        /// <summary>
        /// A null selection fails the variable guard under the name "objects". An empty selection
        /// still reaches the action.
        /// </summary>
        public void Invoke()
        {
            var items = _openService.GetSelectedAcadObjects();
            ThrowIf.Variable.IsNull(items, "objects");
            LayCableCanalCommandAction action = new LayCableCanalCommandAction(_service);
            action.Invoke(items);
        }
    }
}
