/*
 * Quad-menu command that lays a cable canal. Support hands the selection to a new
 * LayCableCanalCommandSupportChecker. Invoke builds a LayCableCanalCommandAction around the
 * injected lay service and passes the objects to it. The command appears under the fixed name
 * CW_LAY_CABLE_CANAL with a localized label, and it accepts selections of more than one object.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.LayCableCanal;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.ObjectLib.SCS;

namespace Prisarix.ObjectLib.SCS.Quad
{
    [CommonPrisarixCommandsQuadGroup]
    sealed class LayCableCanalQuadCommand : IQuadMenuCommand, INameable
    {
        private readonly ICableCanalLayService _cableCanalLayService;

        public LayCableCanalQuadCommand(ICableCanalLayService cableCanalLayService)
        {
            _cableCanalLayService = cableCanalLayService;
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            // A fresh checker is built on every query, so no state carries over between
            // selections.
            var checker = new LayCableCanalCommandSupportChecker();

            return checker.Support(objects);
        }

        public void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            // Each invocation gets its own action; only the injected service is shared between
            // them.
            var action = new LayCableCanalCommandAction(_cableCanalLayService);
            action.Invoke(objects);
        }
        
        public string Name => "CW_LAY_CABLE_CANAL";
        /// <summary>
        /// Looked up on each read, so the label follows the current localization.
        /// </summary>
        public string Label => WireCommonLocalizationDictionary.LayCableCanal.GetLocalizedString();

        /// <summary>
        /// Lets the quad menu offer this command when several objects are selected.
        /// </summary>
        public bool SupportMultipleObjects => true;
    }
}
