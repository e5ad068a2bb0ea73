/*
 * Quad menu entry that copies grooming from a selected object to others. Support uses the same
 * GroomingCommandsSupportChecker as the grooming command, so both entries appear for the same
 * selections. Invoke creates a CopyGroomingToCommandAction over the wire trace segment utilities
 * and hands it the selection. Checker and action are rebuilt on every call.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.Electrica.AddIn.CadContextMenu.CopyGroomingTo;
using Prisarix.Electrica.AddIn.CadContextMenu.Grooming;
using Prisarix.Electrica.Module.Grooming1;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.AddIn.Quad_commands
{
    [CommonPrisarixCommandsQuadGroup]
    public sealed class CopyGroomingToQuadCommand : IQuadMenuCommand
    {
        private readonly IWireTraceSegmentUtils _wireTraceSegmentUtils;

        public CopyGroomingToQuadCommand(IWireTraceSegmentUtils wireTraceSegmentUtils)
        {
            Guard.ThrowIf.Argument.IsNull(wireTraceSegmentUtils, nameof(wireTraceSegmentUtils));
            _wireTraceSegmentUtils = wireTraceSegmentUtils;
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            // The checker takes no service, so support here depends on the selected objects alone.
            var supportChecker = new GroomingCommandsSupportChecker();
            return supportChecker.Support(objects);
        }

        public void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            // The injected segment utilities are the only dependency the copy action receives.
            var commandAction = new CopyGroomingToCommandAction(_wireTraceSegmentUtils);
            commandAction.Invoke(objects);
        }

        public string Name => "CW_QUAD_COPY_GROOMING_TO";
        public string Label => WireCommonLocalizationDictionary.T_CW_QUAD_MENU_COPY_GROOMING_TO.GetLocalizedString();
        /// <summary>
        /// Only a single selected object is accepted.
        /// </summary>
        public bool SupportMultipleObjects => false;
    }
}
